// Stand-in for the Plugin.InputKit package (not served by any registry here): what its CheckBox
// and RadioButton share: IsChecked, Text, TextColor and TextFontSize, shown as one Label
// ("[x] Text", "(o) Text", ...), and a TapGestureRecognizer that does what a user's tap does (Tap()).
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public abstract class CheckableView : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked),
            typeof(bool), typeof(CheckableView), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((CheckableView)b).OnCheckedChanged());
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
            typeof(string), typeof(CheckableView), null, propertyChanged: (b, o, n) => ((CheckableView)b).Refresh());
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
            typeof(Color), typeof(CheckableView), Color.Default, propertyChanged: (b, o, n) => ((CheckableView)b).Refresh());
        public static readonly BindableProperty TextFontSizeProperty = BindableProperty.Create(nameof(TextFontSize),
            typeof(double), typeof(CheckableView), 14.0, propertyChanged: (b, o, n) => ((CheckableView)b).Refresh());

        private readonly Label label = new Label();
        private readonly string checkedMark;
        private readonly string uncheckedMark;

        protected CheckableView(string checkedMark, string uncheckedMark)
        {
            this.checkedMark = checkedMark;
            this.uncheckedMark = uncheckedMark;
            Content = label;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => Tap();
            GestureRecognizers.Add(tap);
            Refresh();
        }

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

        /// <summary>What a user's tap does.</summary>
        public abstract void Tap();

        protected virtual void OnCheckedChanged()
        {
            Refresh();
        }

        private void Refresh()
        {
            label.Text = (IsChecked ? checkedMark : uncheckedMark) + Text;
            label.TextColor = TextColor;
            label.FontSize = TextFontSize;
        }
    }
}
