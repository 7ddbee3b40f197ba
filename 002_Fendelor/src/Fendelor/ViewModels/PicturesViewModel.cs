namespace Fendelor.ViewModels
{
    /// <summary>
    /// Binding context that DomainWiseList takes on its first appearance.
    /// </summary>
    public class PicturesViewModel
    {
    }
}
