// Stands in for Microsoft.AppCenter.AppCenter: starting the services only writes a log line and
// turns on the stand-in crash reports; nothing is sent anywhere.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            services = services ?? new Type[0];
            Console.WriteLine("AppCenter: started with " + string.Join(", ", services.Select(s => s?.Name))
                + " (nothing is sent)");

            if (services.Contains(typeof(Crashes.Crashes)))
            {
                Crashes.Crashes.Enable();
            }
        }
    }
}
