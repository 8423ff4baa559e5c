/*
 * Xamarin.Forms Entry subclass that adds a bindable HasPadding flag, defaulting to true and
 * binding two-way.
 */
using Xamarin.Forms;

namespace TalvaVio.CustomComponents
{
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty HasPaddingProperty = BindableProperty.Create("CustomEntry", typeof(bool), typeof(CustomEntry), true, BindingMode.TwoWay, null);

        public bool HasPadding
        {
            get => (bool)GetValue(HasPaddingProperty);
            set => SetValue(HasPaddingProperty, value);
        }
    }
}
