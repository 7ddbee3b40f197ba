using Xamarin.Forms;

namespace Syvidor.CommonCode
{
    /// <summary>
    /// Screen sizes in device-independent units, taken from the app's main page.
    /// </summary>
    public static class AppDimensions
    {
        public static int DeviceHeight
        {
            get { return (int)Application.Current.MainPage.Height; }
        }
    }
}
