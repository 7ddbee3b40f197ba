// Stand-in for the Plugin.InputKit package (not served by any registry here): CheckBox, shown as
// "[x] Text" / "[ ] Text" in a Label. A tap (Tap(), or the TapGestureRecognizer it carries) toggles
// IsChecked; every change of IsChecked raises CheckChanged.
using System;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class CheckBox : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked),
            typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((CheckBox)b).OnCheckedChanged());
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
            typeof(string), typeof(CheckBox), null, propertyChanged: (b, o, n) => ((CheckBox)b).Refresh());
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color), typeof(CheckBox), Color.Default, propertyChanged: (b, o, n) => ((CheckBox)b).Refresh());
        public static readonly BindableProperty TextFontSizeProperty = BindableProperty.Create(nameof(TextFontSize),
            typeof(double), typeof(CheckBox), 14.0, propertyChanged: (b, o, n) => ((CheckBox)b).Refresh());

        private readonly Label label = new Label();

        public CheckBox()
        {
            Content = label;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => Tap();
            GestureRecognizers.Add(tap);
            Refresh();
        }

        public event EventHandler CheckChanged;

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

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public double TextFontSize
        {
            get { return (double)GetValue(TextFontSizeProperty); }
            set { SetValue(TextFontSizeProperty, value); }
        }

        /// <summary>What a user's tap does: toggle IsChecked (which raises CheckChanged).</summary>
        public void Tap()
        {
            if (IsEnabled)
            {
                IsChecked = !IsChecked;
            }
        }

        private void OnCheckedChanged()
        {
            Refresh();
            CheckChanged?.Invoke(this, new CheckBoxEventArgs(IsChecked));
        }

        private void Refresh()
        {
            label.Text = (IsChecked ? "[x] " : "[ ] ") + Text;
            label.TextColor = TextColor;
            label.FontSize = TextFontSize;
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
