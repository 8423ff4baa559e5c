// Stands in for Xamarin.Essentials.PhoneDialer: says on the screen which number a phone would dial.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }

            Console.WriteLine("!!! dial: " + number);
        }
    }
}
