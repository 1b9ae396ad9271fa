/*
 * Shared base for store pages: it keeps the store last passed to OnCurrentMagasinUpdate and
 * derives the map camera, the single pin and the hours flag from it. Subclasses call
 * OnCurrentMagasinUpdate whenever their store changes, and they must set PinLabel before that call
 * because Pins reads it. The call and itinerary commands act on the same stored store and record
 * the action through the statistics service resolved in the constructor. Exceptions raised while
 * starting either action are logged and not rethrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Bill.ViewModels.Magasin
{
    public class MagasinViewModelBase : PageViewModelBase
    {
        /// <summary>
        /// Resolved once in the constructor and also used by subclasses for their own tap events.
        /// </summary>
        protected readonly FirebaseStatisticService _firebaseStatisticService;

        #region Property

        /// <summary>
        /// Set only by OnCurrentMagasinUpdate. Pins, CallMagasin and RoadMapAsync read it directly.
        /// </summary>
        private MagasinItemViewModel _currentMagasin;

        private Position _cameraPosition;

        public Position CameraPosition
        {
            get => _cameraPosition;
            set => SetDataBoundProperty(ref _cameraPosition, value);
        }

        /// <summary>
        /// Every read builds a new collection holding one pin at the store's coordinates, labelled
        /// with PinLabel and addressed with the store's city.
        /// </summary>
        public ObservableCollection<Pin> Pins => new ObservableCollection<Pin>(new[] 
        { new Pin
            {
                Position = new Position(_currentMagasin.Latitude, _currentMagasin.Longitude),
                Label = PinLabel,
                Address = _currentMagasin.City,
                Type = PinType.Place,
                Icon = BitmapDescriptorFactory.FromBundle("icone_adresse_monmagasin")
            }
        });

        /// <summary>
        /// A null store gives false, because the nullable result is compared with true.
        /// </summary>
        public bool HasHoraires => _currentMagasin?.Horaires.Any() == true;
        public bool HasStationService => _currentMagasin?.InfoCarburants?.Carburants?.Any() == true;

        protected virtual string PinLabel { get; set; }
        #endregion

        public MagasinViewModelBase(Business.Services.Statistics.StatisticsInfo.Modules statisticModule, BatchProxyService.TrackView trackView) :
            base(statisticModule, trackView)
        {
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        }

        protected void OnCurrentMagasinUpdate(MagasinItemViewModel magasinModel)
        {
            _currentMagasin = magasinModel;
            // The camera moves to the store's coordinates first, then Pins and HasHoraires are
            // announced so that the map and the hours section redraw.
            CameraPosition = new Position(_currentMagasin.Latitude, _currentMagasin.Longitude);

            OnPropertyChanged(nameof(Pins));
            OnPropertyChanged(nameof(HasHoraires));
        }


        #region Commands

        /// <summary>
        /// The call and itinerary commands are each logged under their own statistics module.
        /// </summary>
        public CommandWithLogging CallMagasinCommand => new CommandWithLogging(CallMagasin, Business.Services.Statistics.StatisticsInfo.Modules.CallMagasin);

        public CommandWithLoggingAsync RoadMapCommand => new CommandWithLoggingAsync(RoadMapAsync, Business.Services.Statistics.StatisticsInfo.Modules.Itinerary);

        public Command MapPopupCommand => new Command(MapPopup);

        void CallMagasin()
        {
            try
            {
                _firebaseStatisticService.SendCallEvent(_currentMagasin);

                // Spaces and dots are removed before dialing, so "01 23.45" becomes "012345".
                PhoneDialer.Open(_currentMagasin.Phone.Replace(" ", string.Empty).Replace(".", string.Empty));
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
            }
        }

        Task RoadMapAsync()
        {
            try
            {
                _firebaseStatisticService.SendItineraireEvent(_currentMagasin);

                // Opens the platform maps app at the store position, labelled with the store name.
                // An exception thrown before the task is returned is logged, shown as an error
                // popup and turned into a completed task.
                return Xamarin.Essentials.Map.OpenAsync(new Location(_currentMagasin.Latitude, _currentMagasin.Longitude),
                                     new MapLaunchOptions
                                     {
                                         Name = _currentMagasin.Name,
                                         NavigationMode = NavigationMode.Default
                                     });
            }
            catch (Exception e)
            {
                Logger.WriteLog(e);
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Commun_PasDeConnexion_Description);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Subclasses may override this to show something other than the itinerary modal.
        /// </summary>
        protected virtual void MapPopup()
        {
            NavigationService.PushModal<ItineraryViewModel>();
        }

        #endregion
    }
}
