/*
 * Drives a product information page that loads either from an EAN or from a promotion product id.
 * AddParameter records which origin applies and its key. OnAppearingAsync and the refresh command
 * then call LoadAsync, which fetches data through ScanService or the CRC cache, stores it in
 * InfoProduit and in a typed companion property, derives the display flags and sends statistics.
 * Audio tracks are grouped into DiskAudio collections, and selecting a track rebuilds the
 * previous/next actions over the flattened track list. The memo command adds the product with
 * metadata whose key and expiration date depend on the origin.
 */
using Bill.Business.Models;
using Bill.Business.Models.InfoProduit;
using Bill.Business.Models.Liste;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.ViewModels.ListeMemo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.InfoProduit
{
    public class InfoProduitViewModel : PageViewModelBase
    {
        /// <summary>
        /// Navigation parameter keys compared by exact string equality in AddParameter, so callers
        /// must pass these same constants.
        /// </summary>
        internal const string EanKey = "ean";
        internal const string PromotionProductIdKey = "promotionproduitid";
        internal const string ScreenOriginKey = "ecranorigine";

        /// <summary>
        /// Duration given to every track when the audio content is listenable; DurationDisplay
        /// renders it as "00:30".
        /// </summary>
        private const int AudioSecondsLength = 30;

        /// <summary>
        /// Resolved once here for the open event. LoadAsync resolves the service again for screen
        /// views.
        /// </summary>
        private readonly FirebaseStatisticService _firebaseStatisticService;

        /// <summary>
        /// Previous/next track actions rebuilt by AudioItemSelected; each is null at the matching
        /// end of the track list.
        /// </summary>
        private Action _previousMusicAction;
        private Action _nextMusicAction;
        private InfoProduitBase _infoProduit;
        private bool _isCarouselSwipingEnabled;
        /// <summary>
        /// Starts true so the carousel is shown until LoadAsync has counted the photos.
        /// </summary>
        private bool _isPhotoCarouselVisible = true;
        private InfoProduitProspectus _infoProduitProspectus;
        private bool _isProductDescVisible;
        private bool _isAddProductDescVisible;
        private bool _isUnitPrice;
        private bool _hasProductPackaging;
        private bool _hasProspectusInfos;
        private bool _hasEan;
        private InfoProduitDetails _infoProduitDetails;
        private bool _hasBackButton;
        private bool _hasScanButton;
        private AudioItem _selectedAudioItem;
        private bool _hasAudioContent;
        private bool _isListenable;
        private bool _hasVideoContent;
        private bool _isVideoPlayable;
        private bool _hasInfoOmnibus;
        private bool _hasPricePerUnit;
        private bool _addedToMemo;

        private string _productValidity;
        private string _pricePerUnit;
        private List<DiskAudio> _disksItems;

        /// <summary>
        /// Holds the enum's default value until a ScreenOriginKey parameter arrives. It is passed
        /// to ScanService and sent as an int in the promotion payload.
        /// </summary>
        private InfoProduitTagOrigin _infoProduitTagOrigin;

        public InfoProduitViewModel()
            : base(Business.Services.Statistics.StatisticsInfo.Modules.InfoProduct)
        {
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();

            // The back button is on for every instance; nothing in this class turns it off.
            HasBackButton = true;
        }

        /// <summary>
        /// Each getter call builds a new command object rather than returning a cached one.
        /// </summary>
        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);

        public CommandAsync AddProductToMemoCommand => new CommandAsync(AddToMemoAsync);

        public Command GoToMemoCommand => new Command(GoToMemo);

        public Command ReScanCommand => new Command(GotoScanScreen);
        public CommandAsync PlayVideoCommand => new CommandAsync(GotoVideoScreenAsync);

        public Command ShowInfoOmnibusCommand => new Command(ShowInfoOmnibus);

        /// <summary>
        /// "Info produit" for an EAN page, "Catalogue" for a promotion id, null if neither
        /// parameter was given. LoadAsync and AddToMemoAsync branch on these literal strings.
        /// </summary>
        public string ServiceOriginId { get; private set; }
        public string Ean { get; private set; }
        /// <summary>
        /// Stays 0 for EAN pages and when the parameter does not parse.
        /// </summary>
        public long PromotionProductId { get; private set; }

        public List<DiskAudio> DisksItems
        {
            get => _disksItems;
            set => SetDataBoundProperty(ref _disksItems, value);
        }

        public AudioItem SelectedAudioItem
        {
            get => _selectedAudioItem;
            set
            {
                // Neighbour actions are recomputed only when the selection really changes.
                if (SetDataBoundProperty(ref _selectedAudioItem, value))
                {
                    AudioItemSelected(_selectedAudioItem);
                }
            }
        }

        public Action PreviousMusicAction
        {
            get => _previousMusicAction;
            set => SetDataBoundProperty(ref _previousMusicAction, value);
        }

        public Action NextMusicAction
        {
            get => _nextMusicAction;
            set => SetDataBoundProperty(ref _nextMusicAction, value);
        }

        public bool IsPhotoCarouselVisible
        {
            get => _isPhotoCarouselVisible;
            private set => SetDataBoundProperty(ref _isPhotoCarouselVisible, value);
        }

        public InfoProduitBase InfoProduit
        {
            get => _infoProduit;
            set => SetDataBoundProperty(ref _infoProduit, value);
        }

        public InfoProduitProspectus InfoProduitProspectus
        {
            get => _infoProduitProspectus;
            set
            {
                if (SetDataBoundProperty(ref _infoProduitProspectus, value))
                {
                    // Clearing the prospectus also clears HasProspectuInfos and ProductValidity.
                    HasProspectuInfos = _infoProduitProspectus != null;
                    ProductValidity = value?.ProductValidity;
                }
            }
        }

        public InfoProduitDetails InfoProduitDetails
        {
            get => _infoProduitDetails;
            set
            {
                if (SetDataBoundProperty(ref _infoProduitDetails, value))
                {
                    // These flags are derived only when a different details object is assigned.
                    HasEan = !string.IsNullOrEmpty(_infoProduitDetails.Ean);
                    HasAudioContent = InfoProduitDetails?.IsAudio ?? false;
                    HasVideoContent = InfoProduitDetails?.IsVideo ?? false;
                }
            }
        }

        public string ProductValidity
        {
            get => _productValidity;
            set => SetDataBoundProperty(ref _productValidity, value);
        }

        public bool IsCarouselSwipingEnabled
        {
            get => _isCarouselSwipingEnabled;
            set => SetDataBoundProperty(ref _isCarouselSwipingEnabled, value);
        }

        public bool HasBackButton
        {
            get => _hasBackButton;
            set => SetDataBoundProperty(ref _hasBackButton, value);
        }

        public bool HasScanButton
        {
            get => _hasScanButton;
            set => SetDataBoundProperty(ref _hasScanButton, value);
        }

        public bool HasProspectuInfos
        {
            get => _hasProspectusInfos;
            set => SetDataBoundProperty(ref _hasProspectusInfos, value);
        }

        public bool HasEan
        {
            get => _hasEan;
            set => SetDataBoundProperty(ref _hasEan, value);
        }

        public bool HasAudioContent
        {
            get => _hasAudioContent;
            set => SetDataBoundProperty(ref _hasAudioContent, value);
        }

        public bool HasVideoContent
        {
            get => _hasVideoContent;
            set => SetDataBoundProperty(ref _hasVideoContent, value);
        }

        public bool IsListenable
        {
            get => _isListenable;
            set => SetDataBoundProperty(ref _isListenable, value);
        }

        public bool IsVideoPlayable
        {
            get => _isVideoPlayable;
            set => SetDataBoundProperty(ref _isVideoPlayable, value);
        }

        public bool IsProductDescVisible
        {
            get => _isProductDescVisible;
            set => SetDataBoundProperty(ref _isProductDescVisible, value);
        }

        public bool IsAddProductDescVisible
        {
            get => _isAddProductDescVisible;
            set => SetDataBoundProperty(ref _isAddProductDescVisible, value);
        }

        public bool IsUnitPrice
        {
            get => _isUnitPrice;
            set => SetDataBoundProperty(ref _isUnitPrice, value);
        }

        public bool HasProductPackaging
        {
            get => _hasProductPackaging;
            set => SetDataBoundProperty(ref _hasProductPackaging, value);
        }

        public bool HasInfoOmnibus
        {
            get => _hasInfoOmnibus;
            set => SetDataBoundProperty(ref _hasInfoOmnibus, value);
        }

        public string PricePerUnit
        {
            get => _pricePerUnit;
            set => SetDataBoundProperty(ref _pricePerUnit, value);
        }

        public bool HasPricePerUnit
        {
            get => _hasPricePerUnit;
            set => SetDataBoundProperty(ref _hasPricePerUnit, value);
        }

        public bool AddedToMemo
        {
            get => _addedToMemo;
            set => SetDataBoundProperty(ref _addedToMemo, value);
        }

        private async Task RefreshAsync()
        {
            // IsRefreshing covers only the pull-to-refresh state; LoadAsync handles IsLoading and
            // IsLoaded itself.
            IsRefreshing = true;

            await LoadAsync();

            ThreadHelper.InvokeOnUIThread(() => { IsRefreshing = false; });
        }

        internal override void AddParameter(string key, string value)
        {
            // The base call stores the parameter first, so the Parameters searches below include
            // the current one.
            base.AddParameter(key, value);

            if (key == ScreenOriginKey)
            {
                // Accepts an enum member name or a numeric string. Returning here keeps an origin
                // parameter from re-running the id lookups.
                _infoProduitTagOrigin = (InfoProduitTagOrigin)Enum.Parse(typeof(InfoProduitTagOrigin), value);
                return;
            }

            // Searches every parameter collected so far, not just the current one. Once an EAN is
            // present it wins over a promotion id on every later call.
            var eanParam = Parameters.FirstOrDefault(parameter => parameter.Key == EanKey);
            if (eanParam != null)
            {
                ServiceOriginId = "Info produit";
                Ean = eanParam.Value;
                return;
            }

            var promotionProductIdParam = Parameters.FirstOrDefault(parameter => parameter.Key == PromotionProductIdKey);
            if (promotionProductIdParam != null)
            {
                ServiceOriginId = "Catalogue";
                // A failed parse leaves parseOut at 0, so PromotionProductId becomes 0.
                int.TryParse(promotionProductIdParam.Value, out var parseOut);
                PromotionProductId = parseOut;
                return;
            }
        }

        /// <summary>
        /// Data is reloaded each time the page appears, not only the first time.
        /// </summary>
        public override Task OnAppearingAsync() => LoadAsync();

        private async Task LoadAsync()
        {
            try
            {
                // Loading flags are set on the UI thread before any await, so the view shows
                // progress immediately.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoaded = false;
                    IsLoading = true;
                });

                // EAN path: the product is analysed as a manual entry and results come back
                // through callbacks.
                if (ServiceOriginId == "Info produit")
                {
                    DependencyService.Get<FirebaseStatisticService>().SendScreenView(Business.Services.Statistics.StatisticsInfo.Modules.InfoProduct, ScreenName);

                    await DependencyService.Get<ScanService>().AnalyzeAsync(
                        Ean,
                        "SAISIE",
                        null,
                        _infoProduitTagOrigin,
                        (type, data) =>
                        {
                            // Only InfoProduitDetails results are stored; any other result type
                            // just clears the no-connection state.
                            if (data is InfoProduitDetails scanDataInfoProduct)
                            {
                                // The same object feeds both the shared flags computed below and
                                // the EAN, audio and video flags set by the InfoProduitDetails
                                // setter.
                                InfoProduit = scanDataInfoProduct;
                                InfoProduitDetails = scanDataInfoProduct;
                                ProcessInfoProductDetails(scanDataInfoProduct);
                            }

                            NoConnectionNoData = false;
                        },
                        scanErrorMessage =>
                        {
                            // The error message is not shown; only the no-connection state is
                            // raised.
                            NoConnectionNoData = true;
                        },
                        ViewModelCancellationToken);
                }
                else
                {
                    // Promotion path, also taken when ServiceOriginId is null, in which case
                    // PromotionProductId is 0.
                    DependencyService.Get<FirebaseStatisticService>().SendScreenView(Business.Services.Statistics.StatisticsInfo.Modules.Promotions, ScreenName);

                    var payload = new InfoProduitPayload
                    {
                        ProductId = PromotionProductId,
                        Origin = (int)_infoProduitTagOrigin
                    };

                    // forceUpdate is set, so each appearance fetches fresh data; a null
                    // result is treated as no connection and skips the derived flags.
                    var infoProduitProspectus = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<InfoProduitProspectus>(new ServiceDescriptor(ServiceDescriptor.PROMOTIONS_INFOS_PRODUIT, PromotionProductId.ToString()), ViewModelCancellationToken, payload: payload, forceUpdate: true);
                    if (infoProduitProspectus == null)
                    {
                        NoConnectionNoData = true;
                        // Returning inside try still runs the finally block, so the loading flags
                        // are reset.
                        return;
                    }

                    InfoProduit = infoProduitProspectus;
                    InfoProduitProspectus = infoProduitProspectus;
                    NoConnectionNoData = false;
                }

                if (InfoProduit != null)
                {
                    IsUnitPrice = !string.IsNullOrWhiteSpace(InfoProduit.OriginPriceFormatted);
                    // Only photos with TypeImage 0 count. For example, three photos of which two
                    // have type 0 make the carousel visible and swipeable; one such photo shows it
                    // without swiping; none hides it.
                    var photos = InfoProduit.GeneralPhotos?.Where(x => x.TypeImage == 0).ToList() ?? new List<ProductImage>();
                    IsPhotoCarouselVisible = photos.Any();
                    IsCarouselSwipingEnabled = photos.Count > 1;
                    HasInfoOmnibus = !string.IsNullOrWhiteSpace(InfoProduit.InfoOmnibus);
                    // The text is built even when data is missing; with no PricePerUnit it starts
                    // with " / ". HasPricePerUnit decides visibility from LabelPerUnit alone.
                    PricePerUnit = $"{InfoProduit.PricePerUnit?.PriceInDecimal("€")} / {InfoProduit.LabelPerUnit}";
                    HasPricePerUnit = InfoProduit.LabelPerUnit != null;
                }

                // On the promotion path this overwrites HasInfoOmnibus with the prospectus value.
                if (InfoProduitProspectus != null)
                {
                    IsProductDescVisible = !string.IsNullOrWhiteSpace(InfoProduitProspectus.ProductDesc);
                    IsAddProductDescVisible = !string.IsNullOrWhiteSpace(InfoProduitProspectus.AddProductDesc);
                    HasProductPackaging = !string.IsNullOrWhiteSpace(InfoProduitProspectus.ProductPackaging);
                    HasInfoOmnibus = !string.IsNullOrWhiteSpace(InfoProduitProspectus.InfoOmnibus);
                }

                if (InfoProduit != null)
                {
                    // The EAN is sent only for EAN pages, and PromotionProductId is sent as "0"
                    // there; the price is converted to double for the event.
                    _firebaseStatisticService.SendFicheProduitOpenEvent(InfoProduit.Libelle, PromotionProductId.ToString(), ServiceOriginId == "Info produit" ? InfoProduitDetails.Ean : null, decimal.ToDouble(InfoProduit.Price), InfoProduitProspectus?.UniversalId);
                }
            }
            finally
            {
                // Runs on success, early return or exception, so the page never stays in the
                // loading state.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoaded = true;
                    IsLoading = false;
                });
            }
        }

        private async Task AddToMemoAsync()
        {
            DateTime? expirationDate;
            string uniqueKey = null;
            // Catalogue items expire with the catalogue, EAN items use the EAN as unique key and
            // never expire, and any other origin uses the prospectus ExpirationDate.
            switch (ServiceOriginId)
            {
                case "Catalogue":
                    expirationDate = InfoProduitProspectus.CatalogExpirationDate;
                    break;
                case "Info produit":
                    uniqueKey = InfoProduitDetails.Ean;
                    expirationDate = null;
                    break;
                default:
                    expirationDate = InfoProduitProspectus.ExpirationDate;
                    break;
            }

            // The current store's Name is recorded with the memo entry.
            var metadata = new ExpMemoMetadata(ServiceOriginId, PromotionProductId.ToString(), uniqueKey, expirationDate, AppContext.Context.CurrentMagasin.Name);

            var result = await ListeMemoManager.Shared.AddAsync(InfoProduit.Libelle, uniqueKey, PromotionProductId, metadata, decimal.ToDouble(InfoProduit.Price));
            // AddedToMemo is only ever set to true here; nothing in this class resets it.
            if (result)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    AddedToMemo = true;
                });
            }
        }

        private void GoToMemo()
        {
            NavigationService.Push<ListeMemoViewModel>();
        }

        private void GotoScanScreen()
        {
            // Rescanning pops back to the previous page instead of pushing a new scan screen.
            NavigationService.Pop();
        }

        private Task GotoVideoScreenAsync()
        {
            var url = InfoProduitDetails?.VideoContent?.Url;

            // Does nothing when the details have no video URL.
            return url == null ? Task.CompletedTask : NavigationService.PushPopupAsync(new InfoProduitVideoPlayerViewModel(url));
        }

        private void ShowInfoOmnibus()
        {
            // Shows the omnibus text with an empty title.
            MessageHelper.DisplayInformation(string.Empty, InfoProduit.InfoOmnibus);
        }

        private void ProcessInfoProductDetails(InfoProduitDetails scanDataInfoProduct)
        {
            // Audio is checked first, so content flagged as both audio and video only gets the
            // audio setup.
            if (scanDataInfoProduct.IsAudio)
            {
                IsListenable = scanDataInfoProduct.AudioContent.IsListenable;

                // GroupBy keeps disks in the order they first appear and tracks in their original
                // order within each disk.
                var disksGroups = scanDataInfoProduct.AudioContent.AudioTracks.Select(track => new AudioItem { Title = track.Title, Disk = track.Disk, Url = track.Url, DurationSeconds = this.IsListenable ? AudioSecondsLength : 0 })
                    .ToList().GroupBy(aI => aI.Disk);
                // SingleDisk is true when all tracks share one disk value, so the view can handle
                // a lone disk differently.
                var severalDisk = disksGroups.Count() > 1;
                var disks = disksGroups
                    .Select(gAudioItem => new DiskAudio(gAudioItem.ToList()) { Disk = gAudioItem.Key, SingleDisk = !severalDisk }).ToList();

                foreach (var diskAudio in disks)
                {
                    // Numbering restarts on every disk; for example, disks A and B with two and
                    // three tracks give A: 1, 2 and B: 1, 2, 3.
                    var index = 1;
                    foreach (var audioItem in diskAudio)
                    {
                        audioItem.Index = index++;
                    }
                }
                DisksItems = disks;
            }
            else if (scanDataInfoProduct.IsVideo)
            {
                IsVideoPlayable = scanDataInfoProduct.VideoContent.IsPLayable;
            }
        }

        private void AudioItemSelected(AudioItem selectedAudioItem)
        {
            // Tracks from all disks are flattened, so previous/next crosses disk boundaries in
            // display order.
            var allAudioItems = DisksItems.SelectMany(disk => disk.ToList()).ToList();
            var index = allAudioItems.IndexOf(selectedAudioItem);

            // The first track gets no previous action. For example, with five tracks, index 0
            // nulls Previous and index 4 nulls Next.
            if (index == 0)
            {
                PreviousMusicAction = null;
            }
            else
            {
                // The closure captures this index and list. Assigning SelectedAudioItem re-enters
                // this method through the setter and rebuilds both actions for the new track.
                PreviousMusicAction = () =>
                {
                    SelectedAudioItem = allAudioItems[index - 1];
                };
            }

            if (index == allAudioItems.Count - 1)
            {
                NextMusicAction = null;
            }
            else
            {
                NextMusicAction = () =>
                {
                    SelectedAudioItem = allAudioItems[index + 1];
                };
            }

        }
    }

    public class AudioItem
    {
        public int Index { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int DurationSeconds { get; set; }
        /// <summary>
        /// Zero seconds shows nothing; 30 gives "00:30".
        /// </summary>
        public string DurationDisplay => DurationSeconds == 0 ? string.Empty : $"00:{DurationSeconds.ToString("00")}";
        public string Disk { get; set; }
    }

    /// <summary>
    /// One disk's tracks as an observable collection, tagged with its Disk value for grouped
    /// display.
    /// </summary>
    public class DiskAudio : ObservableRangeCollection<AudioItem>
    {
        public string Disk { get; set; }
        public bool SingleDisk { get; set; }

        public DiskAudio(IEnumerable<AudioItem> audioItems) : base(audioItems)
        {
        }
    }
}
