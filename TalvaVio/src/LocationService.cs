/*
 * Reads the device's current position as (x = longitude, y = latitude). If no fix is returned, or
 * the lookup throws, it returns (0, 0), logging the exception in the throwing case.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace TalvaVio
{
	public static class LocationService
	{
		public static async Task<(double x, double y)> GetUserLocation()
		{
			double x = 0;
			double y = 0;

			try
			{
				Location location = await Geolocation.GetLocationAsync();

				if (location != null)
				{
					x = location.Longitude;
					y = location.Latitude;
				}
			}
			catch (Exception ex)
			{
				LogService.Log(ex);
			}

			return (x, y);
		}
	}
}
