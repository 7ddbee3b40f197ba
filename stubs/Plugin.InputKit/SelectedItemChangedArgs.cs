// Stand-in for the Plugin.InputKit package (not served by any registry here): the arguments of a
// selection change, named as a handler parameter type by the app.
using System;

namespace Plugin.InputKit.Shared.Utils
{
    public class SelectedItemChangedArgs : EventArgs
    {
    }
}
