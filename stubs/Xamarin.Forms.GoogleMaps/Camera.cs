// Stand-in for CameraUpdate and CameraUpdateFactory of the Xamarin.Forms.GoogleMaps package: a
// move of the map's camera to a position at a zoom level.
using System;

namespace Xamarin.Forms.GoogleMaps
{
    public sealed class CameraUpdate
    {
        internal CameraUpdate(Position position, double zoom)
        {
            Position = position;
            Zoom = zoom;
        }

        public Position Position { get; }
        public double Zoom { get; }

        /// <summary>The region the camera shows after this update: at zoom level z one 256-pixel
        /// tile spans the equator's length / 2^z, taken as the width of the view.</summary>
        internal MapSpan ToRegion()
        {
            const double EquatorMeters = 40075016.686;
            return MapSpan.FromCenterAndRadius(Position, Distance.FromMeters(EquatorMeters / Math.Pow(2, Zoom) / 2));
        }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewPositionZoom(Position position, double zoom) => new CameraUpdate(position, zoom);
    }
}
