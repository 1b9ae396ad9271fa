// Stand-in for Pin, PinType, BitmapDescriptor and BitmapDescriptorFactory of the
// Xamarin.Forms.GoogleMaps package: a marker on the map with its label, address, icon and tag.
namespace Xamarin.Forms.GoogleMaps
{
    public enum PinType
    {
        Generic,
        Place,
        SavedPin,
        SearchResult,
    }

    public enum BitmapDescriptorType
    {
        Default,
        Bundle,
    }

    public sealed class BitmapDescriptor
    {
        internal BitmapDescriptor(BitmapDescriptorType type, string bundleName)
        {
            Type = type;
            BundleName = bundleName;
        }

        public BitmapDescriptorType Type { get; }
        public string BundleName { get; }
    }

    public static class BitmapDescriptorFactory
    {
        /// <summary>An icon from the app's bundled images (drawables on Android), by name.</summary>
        public static BitmapDescriptor FromBundle(string bundleName) => new BitmapDescriptor(BitmapDescriptorType.Bundle, bundleName);
    }

    public class Pin : BindableObject
    {
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(PinType), typeof(Pin), PinType.Generic);
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(Position), typeof(Pin), default(Position));
        public static readonly BindableProperty AddressProperty = BindableProperty.Create(nameof(Address), typeof(string), typeof(Pin), default(string));
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin), default(string));
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(BitmapDescriptor), typeof(Pin), default(BitmapDescriptor));

        public PinType Type
        {
            get => (PinType)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        public Position Position
        {
            get => (Position)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public BitmapDescriptor Icon
        {
            get => (BitmapDescriptor)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>Any object the app attaches to the pin.</summary>
        public object Tag { get; set; }
    }
}
