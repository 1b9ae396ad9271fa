/*
 * Holds the map and contact actions shared by Magasin pages. A subclass passes its Magasin to
 * OnCurrentMagasinUpdate, which stores it in _currentMagasin. From that field come the camera
 * position, the pin, HasHoraires, and the call and itinerary actions. Pins and the two actions
 * read _currentMagasin directly, so OnCurrentMagasinUpdate has to run before they are used. The
 * pin label comes from PinLabel, which a subclass supplies.
 */
using Bill.Core;
using Bill.Data;
using Bill.Models.Magasin;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Position = Xamarin.Forms.GoogleMaps.Position;

namespace Bill.UI.Magasin
{
    public class MagasinViewModelBase : PageViewModelBase
    {
        #region Services
        protected readonly FirebaseStatisticService _firebaseStatisticService;
        #endregion

        #region Fields
        private Models.Magasin.Magasin _currentMagasin;
        private Position _cameraPosition;
        #endregion

        #region Observables properties

        public Position CameraPosition
        {
            get => _cameraPosition;
            set
            {
                SetDataBoundProperty(ref _cameraPosition, value);
            }
        }

        /// <summary>
        /// Builds a new collection holding one pin on every read, using the label and city current
        /// at that moment. It is re-read when OnCurrentMagasinUpdate raises Pins.
        /// </summary>
        public ObservableCollection<Pin> Pins
        {
            get => new ObservableCollection<Pin>
            {
                new Pin
                {
                Position = new Position(_currentMagasin.Latitude, _currentMagasin.Longitude),
                Label = PinLabel,
                Address = _currentMagasin.City,
                Type = PinType.Place,
                Icon = BitmapDescriptorFactory.FromBundle("icone_adresse_monmagasin")
            }};
        }

        public bool HasHoraires
        {
            get
            {
                // True only when Horaires holds at least one entry; it is false when there is no
                // Magasin yet.
                return _currentMagasin?.Horaires != null && _currentMagasin?.Horaires.Count > 0;
            }
        }

        /// <summary>
        /// Virtual so a subclass can choose the label. It is only read when Pins is evaluated, so
        /// it has to be set before Pins is raised.
        /// </summary>
        protected virtual string PinLabel { get; set; }


        #endregion

        #region Commands
        public Command CallMagasinCommand => new Command(CallMagasin);
        public CommandAsync RoadMapCommand => new CommandAsync(RoadMapAsync);
        public Command MapPopupCommand => new Command(MapPopup);

        #endregion

        #region Constructor

        public MagasinViewModelBase(BatchProxyService.TrackView trackView)
            : base(StatisticsInfo.Modules.Store, trackView)
        {
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        }

        #endregion

        #region functions

        protected void OnCurrentMagasinUpdate(Models.Magasin.Magasin magasinModel)
        {
            // The field is stored first because the camera, Pins and HasHoraires all read it.
            _currentMagasin = magasinModel;
            CameraPosition = new Position(_currentMagasin.Latitude, _currentMagasin.Longitude);
            OnPropertyChanged(nameof(Pins));
            OnPropertyChanged(nameof(HasHoraires));
        }

        private void CallMagasin()
        {
            try
            {
                _firebaseStatisticService.SendCallEvent(_currentMagasin);
                // Spaces and dots are stripped before dialing, so "01 23.45" becomes "012345". Any
                // failure, including a missing phone, is logged and not shown to the user.
                PhoneDialer.Open(_currentMagasin.Phone.Replace(" ", string.Empty).Replace(".", string.Empty));
            }
            catch (Exception e)
            {
                Logger.WriteLog(e);
            }
        }

        private Task RoadMapAsync()
        {
            try
            {
                _firebaseStatisticService.SendItineraireEvent(_currentMagasin);
                // Only an exception thrown before the task is returned reaches the catch. A fault
                // inside the returned task surfaces to whoever awaits RoadMapCommand.
                return Xamarin.Essentials.Map.OpenAsync(new Location(_currentMagasin.Latitude, _currentMagasin.Longitude), new MapLaunchOptions() { Name = _currentMagasin.Name, NavigationMode = NavigationMode.Default });
            }
            catch (Exception e)
            {
                Logger.WriteLog(e);
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Commun_PasDeConnexion_Description);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Virtual so a subclass can change what the map tap opens.
        /// </summary>
        protected virtual void MapPopup()
        {
            NavigationService.PushModal<ItineraryViewModel>(true, false);
        }

        #endregion
    }
}
