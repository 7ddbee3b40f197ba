// Stand-in for the Plugin.InputKit package (not served by any registry here): RadioButton and
// RadioButtonGroupView (the platform stand-in shows the button as "(o) Text" / "( ) Text"). A tap
// checks it and raises Clicked; checking one unchecks the other RadioButtons in the same parent
// layout, e.g. its RadioButtonGroupView.
using System;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class RadioButton : CheckableView
    {
        /// <summary>Raised when the user taps the button.</summary>
        public event EventHandler Clicked;

        public override void Tap()
        {
            IsChecked = true;
            Clicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnCheckedChanged()
        {
            if (IsChecked && Parent is Layout<View> layout)
            {
                foreach (var other in layout.Children.OfType<RadioButton>().Where(r => r != this))
                {
                    other.IsChecked = false;
                }
            }
            base.OnCheckedChanged();
        }
    }

    /// <summary>A StackLayout of RadioButtons, of which at most one is checked.</summary>
    public class RadioButtonGroupView : StackLayout
    {
    }
}
