// Stand-in for Xamarin.Essentials' DeviceDisplay (the served package's netstandard build throws
// NotImplementedInReferenceAssemblyException): the display is read from Xamarin.Forms' Device.Info,
// which the phone sets.
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(Device.Info.PixelScreenSize.Width, Device.Info.ScalingFactor);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double density)
        {
            Width = width;
            Density = density;
        }

        public double Width { get; }
        public double Density { get; }
    }
}
