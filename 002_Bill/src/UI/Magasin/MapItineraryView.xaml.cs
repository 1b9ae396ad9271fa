/*
 * Shows a Google map inside a grid and keeps its pins and camera in step with values bound from
 * outside. Assigning BindablePins or BindableCenter fires a static change callback, which hands
 * the new value to an instance method that updates the map on the UI thread. The first real center
 * only sets the initial camera; later centers move the camera. MapPopupCommand and LabelAddress
 * are only stored here for binding.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Bill.UI.Magasin
{
    public partial class MapItineraryView : Grid
    {
        /// <summary>
        /// Only assigning a new collection runs PinsChanged; items added to the same collection
        /// later are not copied to the map.
        /// </summary>
        public static readonly BindableProperty BindablePinsProperty =
            BindableProperty.Create("BindablePins", typeof(ObservableCollection<Pin>), typeof(MapItineraryView),
                propertyChanged: PinsChanged);

        /// <summary>
        /// The default Position() acts as the "no center yet" marker that CenterChanged compares
        /// against.
        /// </summary>
        public static readonly BindableProperty BindableCenterProperty =
            BindableProperty.Create("BindableCenter", typeof(Position), typeof(MapItineraryView), new Position(),
                propertyChanged: CenterChanged);

        public static readonly BindableProperty MapPopupCommandProperty =
            BindableProperty.Create(nameof(MapPopupCommand), typeof(ICommand), typeof(MapItineraryView));

        public static readonly BindableProperty LabelAddressProperty =
            BindableProperty.Create(nameof(LabelAddress), typeof(string), typeof(MapItineraryView));

        public ObservableCollection<Pin> BindablePins
        {
            get => (ObservableCollection<Pin>) GetValue(BindablePinsProperty);
            set => SetValue(BindablePinsProperty, value);
        }

        public Position BindableCenter
        {
            get => (Position) GetValue(BindableCenterProperty);
            set => SetValue(BindableCenterProperty, value);
        }

        public ICommand MapPopupCommand
        {
            get => (ICommand) GetValue(MapPopupCommandProperty);
            set => SetValue(MapPopupCommandProperty, value);
        }

        public string LabelAddress
        {
            get => (string) GetValue(LabelAddressProperty);
            set => SetValue(LabelAddressProperty, value);
        }

        public MapItineraryView()
        {
            InitializeComponent();

            // Hides the map's on-screen zoom buttons.
            Map.UiSettings.ZoomControlsEnabled = false;
        }

        private static void PinsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (MapItineraryView) bindable;
            // The as-cast yields null for a non-collection value, and ChangePins then does
            // nothing.
            view.ChangePins(newValue as ObservableCollection<Pin>);
        }

        private static void CenterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is Position position)
            {
                var view = (MapItineraryView) bindable;
                // isUpdate is true only when a real center was already set: going from (0,0) to
                // (48.8, 2.3) sets the initial camera, and a later change moves it.
                view.ChangeCenter(position, (Position) oldValue != (Position) BindableCenterProperty.DefaultValue);
            }
        }

        private void ChangeCenter(Position positionUpdate, bool isUpdate)
        {
            if (Map != null)
            {
                // Marshals map access onto the UI thread, since bound values may be set from
                // another thread.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (isUpdate)
                    {
                        Map.MoveCamera(CameraUpdateFactory.NewPositionZoom(positionUpdate, 14));
                    }
                    else
                    {
                        // Before any earlier center exists, only the camera the map opens with is
                        // set.
                        Map.InitialCameraUpdate = CameraUpdateFactory.NewPositionZoom(positionUpdate, 14);
                    }
                });
            }
        }

        private void ChangePins(ObservableCollection<Pin> pins)
        {
            if (Map != null && pins != null)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // Clearing first makes the map show exactly the pins in the new collection.
                    Map.Pins.Clear();
                    foreach (var pin in pins)
                    {
                        Map.Pins.Add(pin);
                    }
                });
            }
        }
    }
}
