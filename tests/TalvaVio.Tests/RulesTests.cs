/*
 * Unit tests that call the app's field checks, the special-character filter, the XAML converters
 * and Iterator directly, without a server or a screen. Expected time texts are built from the
 * app's own resource strings, so they match whatever language the resources give for the current
 * culture. The Iterator tests run the action on real threads and use events and sleeps to control
 * when things overlap.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading;
using TalvaVio.BindingConverters;
using TalvaVio.Extensions;
using Xunit;

namespace TalvaVio.Tests
{
    /// <summary>
    /// Registration field checks (J7), the special-character filter used on every free-text
    /// input (J7, J10, J16), the converters bound in XAML and the iterator behind the status poll
    /// and the countdown.
    /// </summary>
    public class RulesTests
    {
        // AppResources is internal; read the same strings the app shows.
        private static readonly ResourceManager Texts =
            new ResourceManager("TalvaVio.Resources.AppResources", typeof(App).Assembly);

        // Replaces each {Key} in the template with the resource text of that key.
        private static string WithTexts(string template)
        {
            // Each {Word} is replaced with that key's resource text, e.g. "2 {Hours}" becomes "2 "
            // followed by the Hours text. GetString with no culture uses the thread's current UI
            // culture.
            return Regex.Replace(template, @"\{(\w+)\}", m => Texts.GetString(m.Groups[1].Value));
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("123456789", false)]
        [InlineData("1234567890", true)]
        [InlineData("12345abcde", false)]
        public void IsValidPhone_NeedsTenCharactersThatParseAsNumber(string input, bool expected)
        {
            // Nine digits fail and ten digits pass. Ten characters that include letters fail
            // because they do not parse as a number.
            Assert.Equal(expected, ValidationService.IsValidPhone(input));
        }

        [Theory]
        [InlineData(0, 0, true)]
        [InlineData(0, 1, false)]
        [InlineData(-120, 0, true)]
        [InlineData(-120, -1, false)]
        public void IsValidDob_AcceptsOnlyTodayBackTo120Years(int years, int days, bool expected)
        {
            // Built like the page joins its three entries: year-month-day.
            var dob = DateTime.Today.AddYears(years).AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            Assert.Equal(expected, ValidationService.IsValidDob(dob));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("2001-02-30")]
        public void IsValidDob_RejectsTextThatIsNotADate(string input)
        {
            // "2001-02-30" has the right shape, but February has no 30th, so it does not parse as
            // a date.
            Assert.False(ValidationService.IsValidDob(input));
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("12345678901", false)]
        [InlineData("1234567890AB", true)]
        [InlineData("1234567890ABC", false)]
        public void IsValidHealthCard_NeedsExactlyTwelveCharacters(string input, bool expected)
        {
            // Lengths of 11, 12 and 13 cover the only length that passes and one on each side of
            // it.
            Assert.Equal(expected, ValidationService.IsValidHealthCard(input));
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("a@b", false)]
        [InlineData("a@b.ca", true)]
        [InlineData("first.o'neil+tag@mail.example-host.org", true)]
        [InlineData("a b@c.de", false)]
        [InlineData("@c.de", false)]
        public void IsValidEmail_NeedsNameAtDomainWithDot(string input, bool expected)
        {
            Assert.Equal(expected, ValidationService.IsValidEmail(input));
        }

        [Theory]
        [InlineData(null, null)]
        [InlineData("Jean-Luc O'Neil, 3.5 days", "Jean-Luc O'Neil, 3.5 days")]
        // Only symbols leave nothing, so the page counts such input as an empty field.
        [InlineData("\\!$(){}[]<>+?^=*&|@#%/~±_", "")]
        public void RemoveSpecialsChars_DropsOnlyTheListedSymbols(string input, string expected)
        {
            // Hyphen, apostrophe, comma and period are kept. A null input returns null, since an
            // extension method can be called on a null receiver.
            Assert.Equal(expected, input.RemoveSpecialsChars());
        }

        [Fact]
        public void RemoveSpecialsCharsConverter_FiltersBothWays()
        {
            // Bound to Entry.Text (TwoWay) on the follow-up page: typed text reaches the answer filtered.
            var converter = new RemoveSpecialsCharsConverter();

            // Both directions drop "#" and "@", so text typed into the bound entry is filtered the
            // same way as text shown in it.
            Assert.Equal("pain 3 home", converter.Convert("pain #3 @home", typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal("pain 3 home", converter.ConvertBack("pain #3 @home", typeof(string), null, CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        [InlineData(null, true)]
        public void InverseBoolConverter_InvertsBothWays(object value, bool expected)
        {
            var converter = new InverseBoolConverter();

            // null is treated like false, so it comes out true in both directions.
            Assert.Equal(expected, converter.Convert(value, typeof(bool), null, CultureInfo.InvariantCulture));
            Assert.Equal(expected, converter.ConvertBack(value, typeof(bool), null, CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData("Required", true)]
        public void StringToBoolConverter_ShowsOnlyWhenThereIsText(string value, bool expected)
        {
            var converter = new StringToBoolConverter();

            // Only the presence of text matters here: null gives false and any non-empty message
            // gives true.
            Assert.Equal(expected, converter.Convert(value, typeof(bool), null, CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData(0, false, "0 {Minutes}")]
        [InlineData(1, true, "1 {MinuteAbbreviated}")]
        [InlineData(60, true, "1 {HourAbbreviated}")]
        [InlineData(120, false, "2 {Hours}")]
        [InlineData(61, false, "1 {Hour} 1 {Minute}")]
        [InlineData(150, true, "2 {HoursAbbreviated} 30 {MinutesAbbreviated}")]
        public void FormatTime_Minutes_LeavesOutZeroPartsAndPicksSingularOrPlural(int minutes, bool abbreviated, string expected)
        {
            // For 150 minutes abbreviated: 150 / 60 = 2 hours and 150 % 60 = 30 minutes, both
            // plural. For 61: 1 hour and 1 minute, both singular. 60 drops its zero minutes, while
            // 0 still shows "0 Minutes".
            Assert.Equal(WithTexts(expected), TimeToStringConverter.FormatTime(minutes, abbreviated));
        }

        [Fact]
        public void FormatTime_TimeSpan_CountsDaysAsHoursAndDropsSeconds()
        {
            // 1 day 2 hours gives 26 hours, and the 59 seconds are dropped, not rounded up to 31
            // minutes.
            var time = new TimeSpan(1, 2, 30, 59);

            Assert.Equal(WithTexts("26 {Hours} 30 {Minutes}"), TimeToStringConverter.FormatTime(time));
        }

        [Fact]
        public void TimeToStringConverter_AcceptsMinutesAndTimeSpan()
        {
            // Hospital list binds int minutes, the wait page binds a TimeSpan.
            var converter = new TimeToStringConverter();
            var expected = WithTexts("1 {Hour} 30 {Minutes}");

            // 90 minutes gives one singular hour and 30 plural minutes, whether it comes in as an
            // int or as a TimeSpan.
            Assert.Equal(expected, converter.Convert(90, typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal(expected, converter.Convert(TimeSpan.FromMinutes(90), typeof(string), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void Iterator_StopAndStartWhileTheActionRuns_LeavesOneLoop()
        {
            // The first call signals that it is running and then blocks, so Stop and Start happen
            // while an action is still in flight.
            var firstCallRuns = new ManualResetEventSlim();
            var releaseFirstCall = new ManualResetEventSlim();
            int calls = 0, running = 0, mostAtOnce = 0;
            bool firstCallDone = false;
            var iterator = new Iterator(() =>
            {
                // running counts actions in progress. After the first call finishes, mostAtOnce
                // records the highest count, so a second loop left running beside the first would
                // push it to 2.
                int now = Interlocked.Increment(ref running);
                if (Interlocked.Increment(ref calls) == 1)
                {
                    firstCallRuns.Set();
                    releaseFirstCall.Wait();
                    firstCallDone = true;
                }
                else if (firstCallDone)
                {
                    mostAtOnce = Math.Max(mostAtOnce, now);
                    Thread.Sleep(30);
                }
                Interlocked.Decrement(ref running);
            }, TimeSpan.FromMilliseconds(1));

            iterator.Start();
            firstCallRuns.Wait();
            iterator.Stop();
            iterator.Start();
            releaseFirstCall.Set();
            // With 30 ms per call and a 1 ms interval, 500 ms gives the remaining loop enough time
            // to make more than three calls.
            Thread.Sleep(500);
            iterator.Stop();

            Assert.True(calls > 3);
            Assert.Equal(1, mostAtOnce);
        }

        [Fact]
        public void Iterator_GoesOnAfterTheActionThrows()
        {
            int calls = 0;
            var iterator = new Iterator(() =>
            {
                // Only the first call throws. IsRunning and the later calls show that the loop
                // keeps going after the action throws.
                if (Interlocked.Increment(ref calls) == 1)
                    throw new InvalidOperationException("first call");
            }, TimeSpan.FromMilliseconds(10));

            iterator.Start();
            Thread.Sleep(300);

            Assert.True(iterator.IsRunning);
            Assert.True(calls > 1);
            iterator.Stop();
        }
    }
}
