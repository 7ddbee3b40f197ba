// Stand-in for the Acr.UserDialogs package (not served by any registry here): how a loading
// dialog shades the screen behind it.
namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black,
        Gradient
    }
}
