/*
 * Displays one prospectus, either page by page in a pager or as a mosaic of pages. It receives its
 * id, speed, universal id, title and validity as string parameters added by the list view model.
 * LoadAsync loads the details from the cache, then from the server, and hands the model to
 * ProspectusManager, which loads pages, pre-downloads them, deletes stored data and records
 * reading history. Each change of CurrentPageIndex and each appearance sends a statistics event
 * keyed by the universal id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Prospectus.Catalogue;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.ViewModels.Prospectus.Catalogue
{
    /// <summary>
    /// View model handling the prospectus's displayer
    /// </summary>
    public class ProspectusReaderViewModel : PageViewModelCacheAware
    {
        #region Constants

        /// <summary>
        /// Parameter keys shared with ProspectusListViewModel, which fills them through
        /// AddParameter; this class reads them from Parameters.
        /// </summary>
        internal const string ProspectusIdKey = "id";
        internal const string ProspectusUniversalIdKey = "universalId";
        internal const string ProspectusVitesseKey = "vitesse";
        internal const string ProspectusTitreKey = "titre";
        internal const string ProspectusValiditeKey = "validite";

        #endregion

        #region Private Attributes

        private readonly FirebaseStatisticService _firebaseStatisticService;
        /// <summary>
        /// Becomes true once a server fetch has been made. From then on LoadAsync returns true
        /// without loading again.
        /// </summary>
        private bool _isInitialise;
        private double _scroll;
        /// <summary>
        /// Details from the cache pass, compared with the server response so identical content is
        /// not reloaded.
        /// </summary>
        private ProspectusDetailsResponse _oldDetailsProspectus;
        private bool _isPager;
        private bool _isDisappearing;
        private bool _isMosaic;
        private string _titre;
        private string _validite;
        private ProspectusModel _prospectus;
        /// <summary>
        /// -1 means no page selected yet. The first completed load moves it to 0.
        /// </summary>
        private int _currentPageIndex = -1;

        #endregion

        #region Publics properties

        public Action<int> OnScroll { get; set; }

        public Command SwitchModeCommand => new Command(SwitchMode);

        public Command<ProspectusPage> PageTappedCommand => new Command<ProspectusPage>(ShowPage);

        public Command ShowErrataCommand => new Command(ShowErrata);


        public bool IsPager
        {
            get => _isPager;
            set => SetDataBoundProperty(ref _isPager, value);
        }

        public bool IsDisappearing
        {
            get => _isDisappearing;
            set => SetDataBoundProperty(ref _isDisappearing, value);
        }

        public bool IsProspectusReady => Prospectus != null;

        public bool IsMosaic
        {
            get => _isMosaic;
            set => SetDataBoundProperty(ref _isMosaic, value);
        }

        public string Titre
        {
            get => _titre;
            set => SetDataBoundProperty(ref _titre, value);
        }

        public string Validite
        {
            get => _validite;
            set => SetDataBoundProperty(ref _validite, value);
        }

        /// <summary>
        /// Prospectus's document model
        /// </summary>
        public ProspectusModel Prospectus 
        {
            get => _prospectus;
            set
            {
                // IsProspectusReady is derived from Prospectus, so its notification is raised only
                // when the model really changes.
                if (SetDataBoundProperty(ref _prospectus, value))
                {
                    OnPropertyChanged(nameof(IsProspectusReady));
                }
            }
        }

        public int CurrentPageIndex
        {
            get => _currentPageIndex;
            set
            {
                // The event fires only on an actual change and sends a 1-based page number. For
                // example, index 0 is reported as "1" and index 4 as "5".
                if (SetDataBoundProperty(ref _currentPageIndex, value))
                {
                    PageViewModelParameter parameter = Parameters.FirstOrDefault(parameter => parameter.Key == ProspectusUniversalIdKey);
                    // Without a universal id parameter, no page statistic is sent.
                    if (parameter == null)
                    {
                        return;
                    }
                    
                    _firebaseStatisticService.SendProspectusPageDisplayedEvent(parameter.Value,
                        (CurrentPageIndex + 1).ToString(), StatisticsInfo.Modules.Prospectus,
                        ScreenName);
                }
            }
        }

        public double Scroll
        {
            get => _scroll;
            set => SetDataBoundProperty(ref _scroll, value);
        }

        /// <summary>
        /// Prospectus's document loader
        /// </summary>
        public ProspectusManager ProspectusManager { get; } = new ProspectusManager();
 
        #endregion

        #region Constructor

        public ProspectusReaderViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Prospectus, BatchProxyService.TrackView.None)
        {
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
            _isInitialise = false;
            _isMosaic = false;
            _scroll = 0;
            _isDisappearing = false;
        }

        #endregion

        #region Override methods

        public override void OnAppearing()
        {
            base.OnAppearing();
            
            // Each appearance sends an open event, but only when a universal id parameter exists.
            PageViewModelParameter parameter = Parameters.FirstOrDefault(parameter => parameter.Key == ProspectusUniversalIdKey);
            if (parameter == null)
            {
                return;
            }
                    
            _firebaseStatisticService.SendProspectusOpenEvent(parameter.Value,
                StatisticsInfo.Modules.Prospectus, ScreenName);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsDisappearing = true;

            if (Prospectus != null)
            {
                // Stopping the downloads runs on a thread-pool task, so OnDisappearing returns
                // without waiting for it. Nothing is stopped when no prospectus was loaded.
                Task.Run(() => ProspectusManager.StopDownloading());
            }
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the prospectus's reader (with its cache)
        /// </summary>
        /// <param name="forceServerData">
        /// If the data shoud be load from cache or from the service
        /// </param>
        /// <returns>
        /// Returns `true` if data has been loaded correctly
        /// Otherwise returns `false`
        /// </returns>
        private async Task<bool> LoadAsync(bool forceServerData = false)
        {
            // Once _isInitialise is true, the whole body is skipped and true is returned.
            if (!_isInitialise)
            {
                string idString =
                    Parameters.FirstOrDefault(parameter => parameter.Key == ProspectusIdKey)?.Value;
                
                string vitesseString =
                    Parameters.FirstOrDefault(parameter => parameter.Key == ProspectusVitesseKey)?.Value;
                
                PageViewModelParameter prospectusTitreString = Parameters.FirstOrDefault(parameter =>
                    parameter.Key == ProspectusTitreKey);

                PageViewModelParameter prospectusValiditeString = Parameters.FirstOrDefault(parameter =>
                    parameter.Key == ProspectusValiditeKey);
                
                // A missing id or vitesse returns false before any request is made. A non-numeric
                // value makes the Parse calls below throw FormatException.
                if (idString == null || vitesseString == null)
                {
                    return false;
                }

                long id = long.Parse(idString);
                int vitesse = int.Parse(vitesseString);
                
                // The model's UniqueKey names the cache entry and the reading-history record for
                // this prospectus.
                ProspectusModel prospectus = new ProspectusModel(id, vitesse);
                
                ProspectusDetailPayload prospectusDetailPayload = new ProspectusDetailPayload
                {
                    IdProspectus = id, Vitesse = vitesse
                };
                ProspectusDetailsResponse prospectusDetailsResponse;

                if (!forceServerData)
                {
                    CRCCacheService cache = DependencyService.Get<CRCCacheService>();

                    prospectusDetailsResponse = await cache.Get<ProspectusDetailsResponse>(
                        new ServiceDescriptor(ServiceDescriptor.DETAIL_PROSPECTUS,
                            prospectus.UniqueKey),
                        ViewModelCancellationToken);

                    // On a cache miss, the title and validity passed as parameters fill the
                    // header. Prospectus stays null, so IsProspectusReady remains false until the
                    // server pass.
                    if (!prospectusDetailsResponse.IsSuccessful)
                    {
                        if (prospectusTitreString != null && prospectusValiditeString != null)
                        {
                            Titre = prospectusTitreString.Value;
                            Validite = prospectusValiditeString.Value;
                        }

                        return false;
                    }

                    // Kept so the server pass can tell whether anything changed.
                    _oldDetailsProspectus = prospectusDetailsResponse;
                }
                else
                {
                    CRCCacheService cache = DependencyService.Get<CRCCacheService>();

                    prospectusDetailsResponse = await cache.FetchAsync<ProspectusDetailsResponse>(
                            new ServiceDescriptor(ServiceDescriptor.DETAIL_PROSPECTUS,
                                prospectus.UniqueKey),
                            ViewModelCancellationToken,
                            prospectusDetailPayload);

                    // Set before the result is checked, so even a failed or unchanged server
                    // response ends initialisation. Later calls then do nothing.
                    _isInitialise = true;

                    
                    // A failed or unchanged server response returns false and leaves the
                    // cache-loaded content on screen.
                    if (!prospectusDetailsResponse.IsSuccessful ||
                        prospectusDetailsResponse == null ||
                        _oldDetailsProspectus != null &&
                        _oldDetailsProspectus.IsEqualWith(prospectusDetailsResponse))
                    {
                        return false;
                    }

                    // Stored data for this prospectus is deleted before the new details are
                    // loaded.
                    await ProspectusManager.DeleteData(prospectus);
                }

                Titre = prospectusDetailsResponse.Titre;
                Validite = prospectusDetailsResponse.Validite;
                prospectus.Errata = prospectusDetailsResponse.Errata;
                Prospectus = prospectus;
                
                await Task.Delay(TimeSpan.FromMilliseconds(500));

                // ProspectusManager receives both the model and the details to load the pages.
                ProspectusManager.Load(prospectus, prospectusDetailsResponse);

                // A page index of 0 is set only when no page is selected. After the cache pass has
                // moved to page 0 or the user has paged further, the server pass keeps that
                // position and sends no new event.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsPager = true;
                    if (_currentPageIndex == -1)
                    {
                        CurrentPageIndex = 0;
                    }
                });

                // The reading-history update is started without being awaited.
                ProspectusManager.UpdateReadingHistory(prospectus.UniqueKey).FireAndForget();
            }
            return true;
        }

        /// <summary>
        /// Switch the selected reader libray, depending on what the user wants
        /// </summary>
        private void SwitchMode()
        {
            // The order matters: the second line reads the field the first line just set. From
            // pager (IsPager true, IsMosaic false), IsPager becomes false and IsMosaic true. From
            // mosaic, IsPager becomes true and IsMosaic false.
            IsPager = _isMosaic;
            IsMosaic = !_isPager;

            if (IsMosaic)
            {
                // Raising Prospectus again makes the mosaic rebind. After 50 ms, OnScroll receives
                // the current index so the view can scroll to that page.
                OnPropertyChanged(nameof(Prospectus));
                Task.Delay(50).ContinueWith(arg => OnScroll?.Invoke(CurrentPageIndex));
                
                if (Prospectus?.Pages != null)
                {
                    // The mosaic shows every page, so all of them are requested for download.
                    ProspectusManager.PreDownloadPages(Prospectus, Prospectus.Pages.Length);
                }
            }
        }

        /// <summary>
        /// Handle the errata opening
        /// </summary>
        private void ShowErrata()
        {
            // Without errata nothing opens.
            if (Prospectus?.Errata == null)
            {
                return;
            }
            
            NavigationService.PushModal(
                new ErrataReaderPageViewModel { Errata = Prospectus.Errata }, 
                true);
        }

        /// <summary>
        /// Handle the prospectus's page showing
        /// </summary>
        /// <param name="page">
        /// The prospectus's page to display
        /// </param>
        private void ShowPage(ProspectusPage page)
        {
            // Resetting to -1 first forces a change even when the tapped page is already current,
            // so the setter runs again. Number is 1-based: tapping page 3 gives index 2.
            // SwitchMode then leaves the mosaic for the pager.
            CurrentPageIndex = -1;
            CurrentPageIndex = page.Number - 1;
            SwitchMode();
        }

        #endregion
    }
}
