namespace Fendelor.Controls
{
    /// <summary>
    /// The check box of the saved-search rows; it raises InputKit's CheckBoxEventArgs.
    /// </summary>
    public class CheckboxControl : Plugin.InputKit.Shared.Controls.CheckBox
    {
    }
}
