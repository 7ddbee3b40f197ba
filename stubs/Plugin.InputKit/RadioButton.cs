// Stand-in for the Plugin.InputKit package (not served by any registry here): RadioButton and
// RadioButtonGroupView. The button shows "(o) Text" / "( ) Text" in a Label. A tap (Tap(), or the
// TapGestureRecognizer it carries) checks it and raises Clicked; checking one unchecks the other
// RadioButtons in the same parent layout, e.g. its RadioButtonGroupView.
using System;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class RadioButton : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked),
            typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((RadioButton)b).OnCheckedChanged());
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
            typeof(string), typeof(RadioButton), null, propertyChanged: (b, o, n) => ((RadioButton)b).Refresh());
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color), typeof(RadioButton), Color.Default, propertyChanged: (b, o, n) => ((RadioButton)b).Refresh());
        public static readonly BindableProperty TextFontSizeProperty = BindableProperty.Create(nameof(TextFontSize),
            typeof(double), typeof(RadioButton), 14.0, propertyChanged: (b, o, n) => ((RadioButton)b).Refresh());

        private readonly Label label = new Label();

        public RadioButton()
        {
            Content = label;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => Tap();
            GestureRecognizers.Add(tap);
            Refresh();
        }

        /// <summary>Raised when the user taps the button.</summary>
        public event EventHandler Clicked;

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

        /// <summary>What a user's tap does: check this button, then raise Clicked.</summary>
        public void Tap()
        {
            if (!IsEnabled)
            {
                return;
            }
            IsChecked = true;
            Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void OnCheckedChanged()
        {
            if (IsChecked && Parent is Layout<View> layout)
            {
                foreach (var other in layout.Children.OfType<RadioButton>().Where(r => r != this))
                {
                    other.IsChecked = false;
                }
            }
            Refresh();
        }

        private void Refresh()
        {
            label.Text = (IsChecked ? "(o) " : "( ) ") + Text;
            label.TextColor = TextColor;
            label.FontSize = TextFontSize;
        }
    }

    /// <summary>A StackLayout of RadioButtons, of which at most one is checked.</summary>
    public class RadioButtonGroupView : StackLayout
    {
    }
}
