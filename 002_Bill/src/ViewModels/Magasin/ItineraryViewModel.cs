/*
 * Shows a single store on a map. When the page appears it uses Place, or the current magasin if no
 * Place was set. It adds a pin at those coordinates and raises SetCameraPosition so the view can
 * move the camera there at zoom 14.
 */
using Bill.Business.Services.Statistics;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Bill.ViewModels.Magasin
{
    public class ItineraryViewModel : PageViewModelBase
    {
        #region Private Variables

        private ObservableCollection<Pin> _pins = new ObservableCollection<Pin>();
        private MagasinItemViewModel _place;

        #endregion

        #region Public Propeties

        public ObservableCollection<Pin> Pins
        {
            get => _pins;
            set => SetDataBoundProperty(ref _pins, value);
        }

        public MagasinItemViewModel Place
        {
            get => _place;
            set => SetDataBoundProperty(ref _place, value);
        }

        /// <summary>
        /// Marks every pin tap as handled, so the map control skips its default handling of the
        /// tap.
        /// </summary>
        public ICommand PinClickedCommand => new Command<PinClickedEventArgs>(args =>
        {
            args.Handled = true;
        });

        #endregion

        #region Events

        /// <summary>
        /// Raised during each load with the camera update built from Place; nothing happens when no
        /// handler is attached.
        /// </summary>
        public event System.EventHandler<CameraUpdate> SetCameraPosition;

        #endregion

        public ItineraryViewModel() : base(trackingModule: StatisticsInfo.Modules.Itinerary)
        { }

        public override void OnAppearing()
        {
            base.OnAppearing();
            LoadAsync();
        }

        /// <summary>
        /// Runs synchronously despite its name, so IsLoading is set true and then false within the
        /// same call and IsLoaded ends true.
        /// </summary>
        private void LoadAsync()
        {
            IsLoading = true;

            if (Place == null)
            {
                Place = new MagasinItemViewModel(AppContext.Context.CurrentMagasin);
            }

            if (Place != null)
            {
                var position = new Position(Place.Latitude, Place.Longitude);
                var pin = new Pin
                {
                    Position = position,
                    Address = Place.City,
                    Type = PinType.Place,
                    Label = Place.Name,
#pragma warning disable CS0618 // Type or member is obsolete
                    Icon = BitmapDescriptorFactory.FromBundle("icone_adresse"),
#pragma warning restore CS0618 // Type or member is obsolete
                };
                // Centers on the store's own position rather than on a region, using a fixed zoom
                // level of 14.
                CameraUpdate cameraUpdate = CameraUpdateFactory.NewPositionZoom(position, 14);

                SetCameraPosition?.Invoke(this, cameraUpdate);
                Pins.Add(pin);
            }

            IsLoading = false;
            IsLoaded = true;
        }
    }
}
