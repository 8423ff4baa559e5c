// Stands in for Xamarin.CommunityToolkit.Converters.EqualConverter: true when the bound value
// equals the ConverterParameter (as text when either one is a string).
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Converters
{
    public class EqualConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string || parameter is string)
            {
                return string.Equals(value?.ToString(), parameter?.ToString(), StringComparison.Ordinal);
            }

            return Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("EqualConverter converts one way only.");
        }
    }
}
