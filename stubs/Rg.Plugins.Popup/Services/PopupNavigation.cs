// Stand-in for the Rg.Plugins.Popup package (not served by any registry here): the one popup
// stack of the app.
using Rg.Plugins.Popup.Contracts;

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }
}
