/*
 * Picker subclass that adds a bindable string Image property, defaulting to an empty string; this
 * class only stores the value.
 */
using Xamarin.Forms;

namespace Syvidor.Controls
{
    public class CustomPickerNew : Picker
    {
        public CustomPickerNew()
        {

        }

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Registered under the name "Image", so bindings and the Image wrapper read and write the
        /// same value.
        /// </summary>
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create("Image", typeof(string), typeof(CustomPickerNew), string.Empty);
    }
}
