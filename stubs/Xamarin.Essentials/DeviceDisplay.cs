// Stands in for Xamarin.Essentials.DeviceDisplay and DisplayInfo: a fixed phone-sized screen
// (1080 x 1920 pixels, density 3).
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo
        {
            get { return new DisplayInfo(1080, 1920, 3); }
        }
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }
    }
}
