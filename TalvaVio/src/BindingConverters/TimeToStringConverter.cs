/*
 * Formats a wait for display: both FormatTime overloads end in the TimeSpan one, which picks
 * singular or plural resource words and drops a zero part, and Convert routes a bound int of
 * minutes or a TimeSpan there.
 */
using System;
using System.Globalization;
using TalvaVio.Resources;
using Xamarin.Forms;

namespace TalvaVio.BindingConverters
{
    /// <summary>
    /// Shows a wait as hours and minutes, e.g. "1 hour 30 minutes", or "1 hr 30 min" when
    /// abbreviated.
    /// </summary>
    public class TimeToStringConverter : IValueConverter
    {
        public static string FormatTime(int minutes, bool abbreviated)
        {
            return FormatTime(TimeSpan.FromMinutes(minutes), abbreviated);
        }

        public static string FormatTime(TimeSpan time, bool abbreviated = false)
        {
            // TotalHours is truncated, so days fold into hours: 1500 minutes gives 25 with the
            // Hours word and no minute part.
            int hours = (int)time.TotalHours;
            int minutes = time.Minutes;

            string hourText = abbreviated
                ? (hours == 1 ? AppResources.HourAbbreviated : AppResources.HoursAbbreviated)
                : (hours == 1 ? AppResources.Hour : AppResources.Hours);
            string minuteText = abbreviated
                ? (minutes == 1 ? AppResources.MinuteAbbreviated : AppResources.MinutesAbbreviated)
                : (minutes == 1 ? AppResources.Minute : AppResources.Minutes);

            // With no hours only minutes are shown, even when they are 0, so a zero wait gives "0"
            // with the Minutes word.
            if (hours == 0)
                return $"{minutes} {minuteText}";

            return minutes == 0 ? $"{hours} {hourText}" : $"{hours} {hourText} {minutes} {minuteText}";
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int minutes ? FormatTime(minutes, false) : FormatTime((TimeSpan)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
