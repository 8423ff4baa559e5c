// Stands in for Xamarin.Essentials.Geolocation: the device position is taken from the
// environment variable TALVAVIO_LOCATION ("lat,lon", invariant culture); no position when unset.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        private const string LocationVariable = "TALVAVIO_LOCATION";

        public static Task<Location> GetLocationAsync()
        {
            string value = Environment.GetEnvironmentVariable(LocationVariable);
            if (string.IsNullOrWhiteSpace(value))
            {
                return Task.FromResult<Location>(null);
            }

            string[] parts = value.Split(',');
            double latitude;
            double longitude;
            // The real Geolocation reads the device, so it never fails like this; here a malformed
            // or out-of-range value faults the returned task.
            if (parts.Length != 2
                || !double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out latitude)
                || !double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
            {
                return Task.FromException<Location>(new FormatException(
                    $"{LocationVariable} must be \"lat,lon\" in invariant culture, got \"{value}\""));
            }

            if (latitude < -90 || latitude > 90 || longitude < -180 || longitude > 180)
            {
                return Task.FromException<Location>(new ArgumentOutOfRangeException(LocationVariable,
                    $"{LocationVariable} is out of range: \"{value}\""));
            }

            return Task.FromResult(new Location(latitude, longitude));
        }
    }
}
