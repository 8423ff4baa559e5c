// Stands in for Xamarin.CommunityToolkit.Extensions.ToastExtensions: the toast is shown on the
// stand-in phone screen (a "!!! toast: " line) and the task ends when the toast would go away.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class ToastExtensions
    {
        public static Task DisplayToastAsync(this VisualElement element, string message, int durationMilliseconds = 3000)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            Console.WriteLine("!!! toast: " + message);
            return Task.Delay(Math.Max(durationMilliseconds, 0));
        }
    }
}
