// Stand-in for the Plugin.InputKit package (not served by any registry here): what its CheckBox
// and RadioButton share: IsChecked, Text, TextColor and TextFontSize (kept only: nothing draws),
// and Tap(), what a user's tap does (the platform stand-in shows the control as one line and calls
// Tap on "tap"/"check").
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public abstract class CheckableView : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked),
            typeof(bool), typeof(CheckableView), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((CheckableView)b).OnCheckedChanged());
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
            typeof(string), typeof(CheckableView), null);

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color TextColor { get; set; }

        public double TextFontSize { get; set; }

        /// <summary>What a user's tap does.</summary>
        public abstract void Tap();

        protected virtual void OnCheckedChanged()
        {
        }
    }
}
