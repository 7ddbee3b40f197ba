// Stand-in for the Plugin.InputKit package (not served by any registry here): CheckBox (the
// platform stand-in shows it as "[x] Text" / "[ ] Text"). A tap toggles IsChecked; every change
// of IsChecked raises CheckChanged.
using System;

namespace Plugin.InputKit.Shared.Controls
{
    public class CheckBox : CheckableView
    {
        public event EventHandler CheckChanged;

        public override void Tap()
        {
            IsChecked = !IsChecked;
        }

        protected override void OnCheckedChanged()
        {
            base.OnCheckedChanged();
            CheckChanged?.Invoke(this, new CheckBoxEventArgs());
        }
    }

    /// <summary>The arguments CheckChanged is raised with (the app's handlers name the type).</summary>
    public class CheckBoxEventArgs : EventArgs
    {
    }
}
