using Xamarin.Forms;

namespace FendeLor.Views
{
    /// <summary>
    /// An empty page.
    /// </summary>
    public class BlanksPage : ContentPage
    {
    }
}
