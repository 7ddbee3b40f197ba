// Stand-in for the Rg.Plugins.Popup package (not served by any registry here): the side a popup
// animation moves from or to. The text-mode platform does not animate; the value is only kept.
namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center
    }
}
