// Stands in for Android.OS.Bundle, the saved state handed to an activity's OnCreate. Nothing is
// ever saved here, so it is always empty (null when the app starts fresh).
namespace Android.OS
{
    public class Bundle
    {
    }
}
