// Stand-in for the Rg.Plugins.Popup package (not served by any registry here): its
// Rg.Plugins.Popup.Events namespace, which the app imports (FilltterListPage) but takes nothing
// from; the package's event arguments stand here as the namespace's one type.
using System;

namespace Rg.Plugins.Popup.Events
{
    public class PopupNavigationEventArgs : EventArgs
    {
    }
}
