// Stand-in for the Plugin.InputKit package (not served by any registry here): CheckBox, shown as
// "[x] Text" / "[ ] Text". A tap toggles IsChecked; every change of IsChecked raises CheckChanged.
using System;

namespace Plugin.InputKit.Shared.Controls
{
    public class CheckBox : CheckableView
    {
        public CheckBox() : base("[x] ", "[ ] ")
        {
        }

        public event EventHandler CheckChanged;

        public override void Tap()
        {
            if (IsEnabled)
            {
                IsChecked = !IsChecked;
            }
        }

        protected override void OnCheckedChanged()
        {
            base.OnCheckedChanged();
            CheckChanged?.Invoke(this, new CheckBoxEventArgs(IsChecked));
        }
    }

    /// <summary>The arguments CheckChanged is raised with: the new state.</summary>
    public class CheckBoxEventArgs : EventArgs
    {
        public CheckBoxEventArgs(bool isChecked)
        {
            IsChecked = isChecked;
        }

        public bool IsChecked { get; }
    }
}
