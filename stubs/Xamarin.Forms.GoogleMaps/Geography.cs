// Stand-in for Position, Distance and MapSpan of the Xamarin.Forms.GoogleMaps package: a point on
// the globe, a length, and a region given by its centre and radius.
using System;

namespace Xamarin.Forms.GoogleMaps
{
    public struct Position : IEquatable<Position>
    {
        public Position(double latitude, double longitude)
        {
            Latitude = Math.Min(Math.Max(latitude, -90.0), 90.0);
            // Longitude is kept as given here, while the package's Position also clamps it to the
            // range -180 to 180.
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public bool Equals(Position other) => Latitude == other.Latitude && Longitude == other.Longitude;
        public override bool Equals(object obj) => obj is Position other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Latitude, Longitude);
        public static bool operator ==(Position left, Position right) => left.Equals(right);
        public static bool operator !=(Position left, Position right) => !left.Equals(right);
        public override string ToString() => $"{Latitude}, {Longitude}";
    }

    public struct Distance
    {
        const double MetersPerKilometer = 1000.0;

        public Distance(double meters) => Meters = meters;

        public double Meters { get; }
        public double Kilometers => Meters / MetersPerKilometer;

        public static Distance FromMeters(double meters) => new Distance(meters);
        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * MetersPerKilometer);
    }

    public sealed class MapSpan
    {
        const double EarthRadiusKilometers = 6371.0;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            // The spans are clamped up from 0 here, so a zero span stays zero and gives a zero
            // Radius. The package's MapSpan clamps them up from a small positive minimum instead.
            LatitudeDegrees = Math.Min(Math.Max(latitudeDegrees, 0.0), 90.0);
            LongitudeDegrees = Math.Min(Math.Max(longitudeDegrees, 0.0), 180.0);
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        /// <summary>Half the smaller side of the region.</summary>
        public Distance Radius
        {
            get
            {
                var latKm = LatitudeDegreesToKilometers(LatitudeDegrees);
                var lonKm = LongitudeDegreesToKilometers(Center, LongitudeDegrees);
                return Distance.FromKilometers(Math.Min(latKm, lonKm) / 2);
            }
        }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
            => new MapSpan(center,
                2 * KilometersToLatitudeDegrees(radius.Kilometers),
                2 * KilometersToLongitudeDegrees(center, radius.Kilometers));

        static double LatitudeDegreesToKilometers(double degrees) => degrees * Math.PI / 180 * EarthRadiusKilometers;

        static double KilometersToLatitudeDegrees(double km) => km / EarthRadiusKilometers * 180 / Math.PI;

        static double LongitudeDegreesToKilometers(Position at, double degrees)
            => LatitudeDegreesToKilometers(degrees) * Math.Cos(at.Latitude * Math.PI / 180);

        static double KilometersToLongitudeDegrees(Position at, double km)
        {
            var cos = Math.Cos(at.Latitude * Math.PI / 180);
            return cos <= 0 ? 180 : KilometersToLatitudeDegrees(km) / cos;
        }
    }
}
