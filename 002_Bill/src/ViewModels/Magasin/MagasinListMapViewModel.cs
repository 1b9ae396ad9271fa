/*
 * Drives the store-picking map. On appearing it centers the map on the current magasin, then loads
 * the store list over HTTP or, on failure, from local data. It adds one pin per named store,
 * tagged with the store's Id. Tapping a pin looks that Id up in the loaded list and shows the
 * information frame. The update command switches the current magasin and waits for a
 * CurrentMagasinUpdatedMsg before showing the main tabs.
 */
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Magasin;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Models.Magasin;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Bill.ViewModels.Magasin
{
    public class MagasinListMapViewModel : PageViewModelBase
    {
        #region Private Variables

        private MagasinSearchItemViewModel _selectedPinMagasin;
        private List<MagasinSearchItemViewModel> _listMagasin;
        private bool _pinInformationFrameVisible;
        private ObservableCollection<Pin> _pins;
        private MapSpan _startRegion;

        #endregion

        #region Public Properties

        public MagasinSearchItemViewModel SelectedPinMagasin
        {
            get => _selectedPinMagasin;
            set => SetDataBoundProperty(ref _selectedPinMagasin, value);
        }

        public Command GoToListCommand => new Command(GoToList);
        public Command<PinClickedEventArgs> PinClickedCommand => new Command<PinClickedEventArgs>(OnPinClicked);
        public CommandAsync UpdateMagasinCommand => new CommandAsync(UpdateMagasinAsync);

        public bool PinInformationFrameVisible
        {
            get => _pinInformationFrameVisible;
            set => SetDataBoundProperty(ref _pinInformationFrameVisible, value);
        }
        public ObservableCollection<Pin> Pins
        {
            get => _pins;
            set => SetDataBoundProperty(ref _pins, value);
        }

        public MapSpan StartRegion
        {
            get => _startRegion;
            set => SetDataBoundProperty(ref _startRegion, value);
        }

        #endregion

        public MagasinListMapViewModel() : base(trackingModule: StatisticsInfo.Modules.FirebaseSelectMagasin)
        { }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // LoadAsync runs on a thread-pool thread and is not awaited, so OnAppearing returns at
            // once and exceptions from the load are not surfaced here.
            Task.Run(LoadAsync).ConfigureAwait(false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Drops the CurrentMagasinUpdatedMsg subscription made in UpdateMagasinAsync, so a
            // message that arrives after the page leaves does not trigger navigation.
            Messenger.Default.Unregister(this);
        }

        #region Load datas

        private async Task LoadAsync()
        {
            IsLoading = true;

            if (AppContext.Context.CurrentMagasin != null)
            {
                var magasin = AppContext.Context.CurrentMagasin;

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // Sets a 5 km radius around the current store; the change is posted to the UI
                    // thread because this runs in the background load.
                    StartRegion = MapSpan.FromCenterAndRadius(new Position(magasin.Coordonnees.Latitude, magasin.Coordonnees.Longitude), Distance.FromKilometers(5));
                });
            }

            var magasinSearchResultResponse = await DependencyService.Get<HttpService>().Get<MagasinSearchResultResponse>(ConfigurationSettings.GetMagasinUrl());

            // A null response and one with IsSuccessful false both fall back to the locally stored
            // magasin list.
            if (magasinSearchResultResponse == null || !magasinSearchResultResponse.IsSuccessful)
            {
                magasinSearchResultResponse = DependencyService.Get<LocalDataService>().GetMagasins();
            }

            _listMagasin = magasinSearchResultResponse.MagasinList.Select(magasinItem => new MagasinSearchItemViewModel(magasinItem)).ToList();

            if (_listMagasin != null)
            {
                // Stores with a null or empty Name get no pin, so they cannot be selected from the
                // map.
                foreach (var magasin in _listMagasin.Where(i => !string.IsNullOrEmpty(i.Name)))
                {
                    var position = new Position(magasin.Latitude, magasin.Longitude);
                    // Tag carries the store Id, which OnPinClicked reads back to find the matching
                    // list item.
                    var pin = new Pin
                    {
                        Position = position,
                        Address = magasin.Adress + " " + magasin.ZipAndCity,
                        Type = PinType.Place,
                        Tag = magasin.Id,
                        Label = magasin.Name,
#pragma warning disable CS0618 // Type or member is obsolete
                        Icon = BitmapDescriptorFactory.FromBundle("icone_adresse"),
#pragma warning restore CS0618 // Type or member is obsolete
                    };
                    // Each Add is posted to the UI thread because Pins is bound to the map and
                    // this loop runs on a background thread.
                    ThreadHelper.InvokeOnUIThread(() => Pins.Add(pin));
                }
            }

            IsLoading = false;
            IsLoaded = true;
        }

        private void OnPinClicked(PinClickedEventArgs e)
        {
            // Marking the tap as handled keeps the map from running its own tap handling, so only
            // the information frame responds.
            e.Handled = true;

            var id = (string)e.Pin.Tag;
            // Becomes null when no loaded item has this Id; the frame's visibility is then left
            // unchanged.
            SelectedPinMagasin = _listMagasin.FirstOrDefault(i => i.Id == id);

            if (SelectedPinMagasin != null)
            {
                PinInformationFrameVisible = true;
            }
        }

        private async Task UpdateMagasinAsync()
        {
            if (SelectedPinMagasin != null)
            {
                // Choosing the store that is already current just returns to the root page without
                // any update.
                if (AppContext.Context.CurrentMagasin?.Id == SelectedPinMagasin.Id)
                {
                    NavigationService.PopToRoot();
                    return;
                }

                if (!IsNetworkConnected)
                {
                    Messenger.Default.Send(new DisplayMsg(isPopup: true) { Message = TextResources.Magasin_PopUp_PasInternet });
                    return;
                }

                IsLoading = true;
                // Registered before UpdateMagasin is called, so a completion message sent during
                // the update still finds a handler. The handler shows the main tabs and clears
                // IsLoading on the UI thread.
                Messenger.Default.Register<CurrentMagasinUpdatedMsg>(this, magasinUpdateMessage =>
                {
                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        NavigationService.DisplayMainTabs();
                        IsLoading = false;
                    });
                });

                // On a false result IsLoading is cleared here; on success the message handler
                // above clears it.
                if (!await AppContext.Context.UpdateMagasin(SelectedPinMagasin.Id))
                {
                    ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
                }
            }
        }

        private void GoToList()
        {
            NavigationService.Pop();
        }

        #endregion
    }
}
