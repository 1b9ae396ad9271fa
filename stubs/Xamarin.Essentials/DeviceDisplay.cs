// Stand-in for Xamarin.Essentials.DeviceDisplay and DisplayInfo: the main display is the one set in the
// BILL_DISPLAY_WIDTH (pixels) and BILL_DISPLAY_DENSITY (pixels per device-independent unit)
// environment variables, else a 1080-pixel-wide phone screen of density 3 (360 units wide).
using System;
using System.Globalization;

namespace Xamarin.Essentials
{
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

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo =>
            new DisplayInfo(Read("BILL_DISPLAY_WIDTH", 1080), Read("BILL_DISPLAY_DENSITY", 3));

        static double Read(string name, double fallback) =>
            double.TryParse(Environment.GetEnvironmentVariable(name), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) && value > 0
                ? value
                : fallback;
    }
}
