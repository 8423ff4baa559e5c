/*
 * Converts an integer count to true when it is above zero; converting back gives the int passed as
 * the parameter for true and 0 for false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TalvaVio.BindingConverters
{
    class CountToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? (int)parameter : 0;
        }
    }
}
