/*
 * Defines two cell subclasses, one a TextCell and one a ViewCell, and each adds a bindable
 * SelectedBackgroundColor that defaults to Color.Default. The code shown only stores this value
 * and does not apply it.
 */
using Xamarin.Forms;

namespace Syvidor.Controls
{
    public class CustomTextCell : TextCell
    {
        /// <summary>
        /// Each class registers its own property with itself as the declaring type. The two
        /// properties are therefore separate, and a value set on one cell type never reaches the
        /// other.
        /// </summary>
        public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create(
            propertyName: "SelectedBackgroundColor",
            returnType: typeof(Color),
            declaringType: typeof(CustomTextCell),
            defaultValue: Color.Default);

        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }

    public class ExtendedViewCell : ViewCell
    {
        public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create(
            propertyName: "SelectedBackgroundColor",
            returnType: typeof(Color),
            declaringType: typeof(ExtendedViewCell),
            defaultValue: Color.Default);

        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}
