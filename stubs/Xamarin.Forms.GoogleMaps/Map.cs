// Stand-in for Map, MapType, UiSettings, PinClickedEventArgs and MapClickedEventArgs of the
// Xamarin.Forms.GoogleMaps package. The map draws nothing; it keeps its pins, the region its camera
// shows and its settings, and the platform side reports taps through SendMapClicked and
// SendPinClicked, which raise MapClicked and PinClicked (an unhandled pin click selects the pin).
using System;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.GoogleMaps
{
    public enum MapType
    {
        Street,
        Satellite,
        Hybrid,
        Terrain,
        None,
    }

    public sealed class UiSettings
    {
        public bool ZoomControlsEnabled { get; set; } = true;
        public bool ZoomGesturesEnabled { get; set; } = true;
        public bool RotateGesturesEnabled { get; set; } = true;
    }

    public sealed class PinClickedEventArgs : EventArgs
    {
        internal PinClickedEventArgs(Pin pin) => Pin = pin;

        public Pin Pin { get; }

        /// <summary>Set by a handler to stop the map's own reaction (selecting the pin).</summary>
        public bool Handled { get; set; }
    }

    public sealed class MapClickedEventArgs : EventArgs
    {
        internal MapClickedEventArgs(Position point) => Point = point;

        public Position Point { get; }
    }

    public class Map : View
    {
        public static readonly BindableProperty MapTypeProperty = BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);
        public static readonly BindableProperty MyLocationEnabledProperty = BindableProperty.Create(nameof(MyLocationEnabled), typeof(bool), typeof(Map), false);
        public static readonly BindableProperty HasRotationEnabledProperty = BindableProperty.Create(nameof(HasRotationEnabled), typeof(bool), typeof(Map), true,
            propertyChanged: (bindable, oldValue, newValue) => ((Map)bindable).UiSettings.RotateGesturesEnabled = (bool)newValue);
        public static readonly BindableProperty SelectedPinProperty = BindableProperty.Create(nameof(SelectedPin), typeof(Pin), typeof(Map), default(Pin), BindingMode.TwoWay);
        public static readonly BindableProperty InitialCameraUpdateProperty = BindableProperty.Create(nameof(InitialCameraUpdate), typeof(CameraUpdate), typeof(Map), default(CameraUpdate),
            propertyChanged: (bindable, oldValue, newValue) => ((Map)bindable).OnInitialCameraUpdateChanged((CameraUpdate)newValue));

        bool _cameraMoved;
        MapSpan _visibleRegion;

        public event EventHandler<PinClickedEventArgs> PinClicked;
        public event EventHandler<MapClickedEventArgs> MapClicked;

        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public UiSettings UiSettings { get; } = new UiSettings();

        public MapType MapType
        {
            get => (MapType)GetValue(MapTypeProperty);
            set => SetValue(MapTypeProperty, value);
        }

        public bool MyLocationEnabled
        {
            get => (bool)GetValue(MyLocationEnabledProperty);
            set => SetValue(MyLocationEnabledProperty, value);
        }

        public bool HasRotationEnabled
        {
            get => (bool)GetValue(HasRotationEnabledProperty);
            set => SetValue(HasRotationEnabledProperty, value);
        }

        public Pin SelectedPin
        {
            get => (Pin)GetValue(SelectedPinProperty);
            set => SetValue(SelectedPinProperty, value);
        }

        /// <summary>Where the camera starts; it has no effect once the camera has been moved.</summary>
        public CameraUpdate InitialCameraUpdate
        {
            get => (CameraUpdate)GetValue(InitialCameraUpdateProperty);
            set => SetValue(InitialCameraUpdateProperty, value);
        }

        /// <summary>The region the camera shows (null until the camera is placed).</summary>
        public MapSpan VisibleRegion
        {
            get => _visibleRegion;
            private set
            {
                _visibleRegion = value;
                OnPropertyChanged();
            }
        }

        public void MoveCamera(CameraUpdate cameraUpdate)
        {
            _cameraMoved = true;
            VisibleRegion = cameraUpdate.ToRegion();
        }

        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            _cameraMoved = true;
            VisibleRegion = mapSpan;
        }

        /// <summary>Called by the platform when the map is tapped outside any pin.</summary>
        public void SendMapClicked(Position point)
        {
            MapClicked?.Invoke(this, new MapClickedEventArgs(point));
        }

        /// <summary>Called by the platform when a pin is tapped; returns whether a handler handled it.</summary>
        public bool SendPinClicked(Pin pin)
        {
            var args = new PinClickedEventArgs(pin);
            PinClicked?.Invoke(this, args);
            if (!args.Handled)
                SelectedPin = pin;
            return args.Handled;
        }

        void OnInitialCameraUpdateChanged(CameraUpdate cameraUpdate)
        {
            if (!_cameraMoved && cameraUpdate != null)
                VisibleRegion = cameraUpdate.ToRegion();
        }
    }
}
