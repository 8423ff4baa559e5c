/*
 * Passes a bound string through the RemoveSpecialsChars extension both ways; a value that is not a
 * string reaches that extension as null.
 */
using System;
using System.Globalization;
using TalvaVio.Extensions;
using Xamarin.Forms;

namespace TalvaVio.BindingConverters
{
    public class RemoveSpecialsCharsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as string).RemoveSpecialsChars();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as string).RemoveSpecialsChars();
        }
    }
}
