using System;
using System.Globalization;
using Xamarin.Forms;

namespace TalvaVio.BindingConverters
{
    /// <summary>
    /// True when the bound string has text, e.g. an error message to show.
    /// </summary>
    public class StringToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
