using Xamarin.Forms;

namespace Fendelor.Controls
{
    /// <summary>
    /// The login entries; a platform renderer would draw them without the underline.
    /// </summary>
    public class CustomEntry : Entry
    {
    }

    /// <summary>
    /// The search entries that sit inside a CustomFrame.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }

    /// <summary>
    /// The rounded frame around search boxes and the navigation bars.
    /// </summary>
    public class CustomFrame : Frame
    {
    }

    /// <summary>
    /// The round badge behind the Dashboard's new-lead count.
    /// </summary>
    public class CircleView : BoxView
    {
    }

    /// <summary>
    /// The picker that Syvidor.Controls names CustomPickerNew.
    /// </summary>
    public class CustomPicker : Syvidor.Controls.CustomPickerNew
    {
    }
}
