/*
 * Formats an integer for display: -1 becomes the localized NA text, no template parameter gives
 * the plain number, and otherwise the parameter is used as a format template around the value.
 */
using System;
using System.Globalization;
using TalvaVio.Resources;
using Xamarin.Forms;

namespace TalvaVio.BindingConverters
{
    public class IntToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var template = parameter as string;
            var number = (int)value;
            if (number == -1) return AppResources.NA;
            if (string.IsNullOrWhiteSpace(template))
                return number.ToString(culture);

            return string.Format(culture, template, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the NA text maps back to -1; any other string returns the int given as the
            // parameter, not a parsed number.
            return (string) value == AppResources.NA ? -1 : (int) parameter;
        }
    }
}
