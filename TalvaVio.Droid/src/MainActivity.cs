using System;
using System.IO;
using TalvaVio.Interfaces;
using Phone;
using Xamarin.Forms;

namespace TalvaVio.Droid
{
    /// <summary>
    /// The head's start: what the Android activity does on a phone, done on the stand-in phone.
    /// </summary>
    public static class MainActivity
    {
        public static void Main()
        {
            OnCreate(Console.Out).Run(Console.In);
        }

        public static PhoneScreen OnCreate(TextWriter output)
        {
            PhonePlatform.Init();
            DependencyService.Register<ISleepModeService, SleepModeService>();

            string apiUrl = Environment.GetEnvironmentVariable("TALVAVIO_API_URL");
            if (!string.IsNullOrEmpty(apiUrl))
                Settings.ApiBaseUrl = apiUrl.TrimEnd('/');

            return new PhoneScreen(new App(), output);
        }
    }
}
