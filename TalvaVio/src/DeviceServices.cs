/*
 * Sorts the main display into Size.SMALL or Size.MEDIUM by its pixel dimensions, and returns the
 * display width.
 */
using TalvaVio.Types;
using Xamarin.Essentials;

namespace TalvaVio
{
	internal class DeviceServices
	{
		private const int smallWidthResolution  = 1080;
		private const int smallHeightResolution = 1920;


		public static Size getSize()
		{
			DisplayInfo displayInfo = DeviceDisplay.MainDisplayInfo;
			double      dWidth  = displayInfo.Width;
			double      dHeight = displayInfo.Height;
			// Both axes must fit inside 1080x1920: a 1080x1920 portrait display is SMALL, but the
			// same display in landscape (1920x1080) is MEDIUM because its width exceeds 1080.
			if (dWidth <= smallWidthResolution && dHeight <= smallHeightResolution)
			{
				return Size.SMALL;
			}

			return Size.MEDIUM;
		}

		public static double getWidth()
		{
			return DeviceDisplay.MainDisplayInfo.Width;
		}
	}
}
