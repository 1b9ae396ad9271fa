/*
 * Drives the coupons page: it loads coupon data, splits it into a "to add" list and an "on card"
 * list, and runs the add-to-card, scan and header-jump actions. LoadAsync fetches a CouponsInfo
 * into _couponsInfo and then, on the UI thread, rebuilds both lists through LoadCouponsOnCard and
 * LoadCouponsToAdd, which group coupons under CouponHeaderItem sections built by the GetCoupons*
 * helpers. Adding a coupon marks its item with timed states, removes it from the to-add list and
 * then reloads from cache so both lists and counts are rebuilt. Messenger registrations made in
 * the constructor trigger server reloads when the account or the modal data changes, and
 * OnDisappearing removes them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Bill.Controls.Containers;
using Bill.Core;
using Bill.Core.Collections;
using Bill.Core.Messages.Msg;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Services;
using Bill.Business.Utils.Extensions;
using Bill.ViewModels.Scan;
using Bill.UI.Scan;
using Bill.Business.Resources;
using Bill.Models.Coupons;
using Bill.Business.Models.Services;
using Bill.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Utils.Helpers;
using Bill.Business.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

#pragma warning disable RCS1175, RCS1163
namespace Bill.UI.Coupons
{
    public class CouponsViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Cache key whose stored value marks the onboarding tutorial as done; OnAppearing shows
        /// the onboarding while the value is null or empty, and HideTutorial stores "True" under
        /// it.
        /// </summary>
        internal const string IsDoneTutoKey = "IsDoneBonsTuto";
        /// <summary>
        /// Delay used both to keep the AddSuccesfull state visible before the item is removed and
        /// to wait before reverting a failed add to NotAdded.
        /// </summary>
        private readonly TimeSpan _couponChangeStateTiming = TimeSpan.FromSeconds(2);
        private readonly FirebaseStatisticService _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        /// <summary>
        /// Starts true so CardPresent does not block ActionsButtonAvailable before the first
        /// LoadAsync sets it from the current account.
        /// </summary>
        private bool _cardPresent = true;
        /// <summary>
        /// Coupons whose activation ends within this many days (ceiling of the remaining days) get
        /// a remaining-days label in LoadCouponsToAdd.
        /// </summary>
        private const int MaxDaysToDisplayRemainingLabel = 5;
        private string _magasin;
        private int _couponsItemsToAddCount;
        private bool _noCouponsToAdd;
        private bool _actionsButtonAvailable;
        private int _couponsItemsOnCardCount;
        /// <summary>
        /// Set by OnAppearing and by the account-change handler; the next LoadCouponsOnCard sends
        /// NeedToDisplayCouponOnCard at most once if the card has coupons, then clears it.
        /// </summary>
        private bool _displayCouponsOnCardOnAppearingIfExist;
        private bool _noCouponsOnCard;
        private CouponsInfo _couponsInfo;
        private bool _isOnBoardingVisible;
        
        #region Bindings
        /// <summary>
        /// Each read of these command properties builds a new Command over the matching private
        /// handler.
        /// </summary>
        public Xamarin.Forms.Command<Coupon> CheckCouponCommand => new Xamarin.Forms.Command<Coupon>(CheckCoupon);
        
        public Xamarin.Forms.Command<Coupon> AddCouponToMemoCommand => new Xamarin.Forms.Command<Coupon>(async coupon => await CouponsManager.AddCouponToMemo(coupon));
        public Xamarin.Forms.Command<Coupon> AddCouponCommand => new Xamarin.Forms.Command<Coupon>(async coupon => await AddCouponIntoCardAsync(coupon));


        public CommandAsync<bool> ChangeHeaderCommand => new CommandAsync<bool>(GoToChangeHeaderAsync);

        public Xamarin.Forms.Command<Coupon> ShowCouponCommand => new Xamarin.Forms.Command<Coupon>(ShowCoupon);
        public Xamarin.Forms.Command HideTutorialCommand => new Xamarin.Forms.Command(HideTutorial);
        public Xamarin.Forms.Command HasValidatedOptinCommand => new Xamarin.Forms.Command(HasValidatedOptin);

        public string StatusMessage { get; protected set; }
        public Business.Core.Messages.Msg.DisplayStatusMessage.Severity StatusMessageSeverity { get; protected set; }

        public string Magasin
        {
            get => _magasin;
            private set => this.SetDataBoundProperty(ref _magasin, value);
        }

        public bool CardPresent
        {
            get { return _cardPresent; }
            set { this.SetDataBoundProperty(ref _cardPresent, value); }
        }

        public bool IsOnBoardingVisible
        {
            get { return _isOnBoardingVisible; }
            set { this.SetDataBoundProperty(ref _isOnBoardingVisible, value); }
        }

        #endregion Bindings

        #region Constructor

        public CouponsViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Vouchers)
        {
            // Exposes the most recently constructed instance through the static Current property.
            Current = this;

            // On account change, marks the page as loading, arms the on-card prompt, forces a
            // server reload and resends statistics before marking the page loaded again.
            Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, async action =>
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                    IsLoaded = false;
                });

                _displayCouponsOnCardOnAppearingIfExist = true;
                await LoadDataFromServer();
                ResendStatistic();

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                    IsLoaded = true;
                });
            });
            
            // Same loading sequence as the account-change handler, but it leaves the on-card
            // prompt flag alone and resends no statistics.
            Messenger.Default.Register<DataOnBonHasChangedFromModal>(this, async action =>
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                    IsLoaded = false;
                });
                
                await LoadDataFromServer();
                
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                    IsLoaded = true;
                });
            });
        }
        
        internal static CouponsViewModel Current { get; private set; }

        #endregion Constructor

        public override void OnAppearing()
        {
            // Re-arms the on-card prompt on every appearance, even when the onboarding return
            // below skips loading.
            _displayCouponsOnCardOnAppearingIfExist = true;

            Magasin = App.AppContext.CurrentMagasin?.Name;

            // While the tutorial key is missing, only the onboarding is shown and base.OnAppearing
            // is skipped, so no data load starts; HideTutorial calls OnAppearing again once the
            // key is stored.
            if (string.IsNullOrEmpty(CacheService.Current.GetStringValueIfExist(IsDoneTutoKey)))
            {
                IsOnBoardingVisible = true;
                return;
            }

            base.OnAppearing();
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Removes every Messenger registration of this instance, including the two made in the
            // constructor.
            Messenger.Default.Unregister(this);
        }

        /// <summary>
        /// Counts loads made with a card present in the cache under "CountAccessCouponView": the
        /// first such load stores 1, the second finds 1, registers the notification UI and stores
        /// 2, and any later load finds 2 or more and does nothing.
        /// </summary>
        private void ShowPopinIncitationIfNeeded()
        {
            if (CardPresent)
            {
                var count = CacheService.Current.GetStringValueIfExist("CountAccessCouponView");

                int cnt;
                if (count == null)
                {
                    cnt = 1;
                    CacheService.Current.AddValueString<int>("CountAccessCouponView", cnt);
                }
                else
                {
                    cnt = int.Parse(count);
                    if (cnt == 1)
                    {
                        NotificationHelper.RegisterNotificationUI(NotificationRegisterOrigin.Bons, true);
                        cnt++;
                        CacheService.Current.AddValueString<int>("CountAccessCouponView", cnt);
                    }
                }
            }
        }

        #region Abstract

        /// <summary>
        /// The cache path goes through LoadAsync(false), which keeps the current _couponsInfo when
        /// the CRC cache reports LISTE_BONS as invalidated.
        /// </summary>
        public override Task<bool> LoadDataFromCache() => LoadAsync();

        public override Task<bool> LoadDataFromServer() => LoadAsync(true);

        /// <summary>
        /// Turns on the profiling opt-in for the current account, then forces a server reload
        /// without awaiting it.
        /// </summary>
        private void HasValidatedOptin()
        {
            App.AppContext.CurrentAccount.Optins.IsOptinProfilage = true;
            LoadAsync(true).FireAndForget();
        }
        
        
        /// <summary>
        /// Returns false when no data is available or a server or connection error occurs; any
        /// other exception propagates. The finally block runs on every path, so
        /// ActionsButtonAvailable is re-notified even on failure.
        /// </summary>
        private async Task<bool> LoadAsync(bool forceServerData = false)
        {
            try
            {
                CardPresent = App.AppContext.CurrentAccount != null;

                ShowPopinIncitationIfNeeded();

                // Forced loads request fresh data; otherwise data is requested only while the CRC
                // cache entry is valid, and an invalidated entry leaves _couponsInfo as it was,
                // which is null before any successful load.
                if(forceServerData)
                {
                    StatusMessageSeverity = Business.Core.Messages.Msg.DisplayStatusMessage.Severity.Unknown;
                    _couponsInfo = await CouponsManager.GetCouponData(true, ViewModelCancellationToken);
                }
                else if(!await DependencyService.Get<CRCCacheService>().IsInvalidated(ServiceDescriptor.LISTE_BONS))
                    _couponsInfo = await CouponsManager.GetCouponData(false, ViewModelCancellationToken);

                if(_couponsInfo == null)
                    return false;
                
                // Both lists are rebuilt on the UI thread because they are bound
                // ObservableCollection instances.
                ThreadHelper.InvokeOnUIThread(() =>
                    {
                        LoadCouponsOnCard();
                        LoadCouponsToAdd();
                        NoConnectionNoData = false;
                    });
                    
                StatusMessage = string.Empty;
                StatusMessageSeverity = Business.Core.Messages.Msg.DisplayStatusMessage.Severity.Unknown;
                return true;
            }
            catch(ServerException e)
            {
                StatusMessageSeverity = Business.Core.Messages.Msg.DisplayStatusMessage.Severity.Error;
                StatusMessage = e.UIMessage;
                return false;
            }
            catch(NoConnectionException e)
            {
                StatusMessageSeverity = Business.Core.Messages.Msg.DisplayStatusMessage.Severity.Warning;
                StatusMessage = e.UIMessage;
                return false;
            }
            finally
            {
                // ActionsButtonAvailable is computed from StatusMessage and CardPresent, so its
                // change has to be raised by hand here.
                OnPropertyChanged(nameof(ActionsButtonAvailable));

                // After a forced load, a changed status message is copied into _couponsInfo and
                // written back to the LISTE_BONS cache entry, so later non-forced loads carry the
                // same status.
                if(forceServerData && _couponsInfo != null && _couponsInfo.DataStatusMessage != StatusMessage)
                {
                    _couponsInfo.DataStatusMessage = StatusMessage;
                    _couponsInfo.DataStatusMessageSeverity = StatusMessageSeverity;

                    await DependencyService.Get<CRCCacheService>().InsertAsync(ServiceDescriptor.LISTE_BONS, 0, _couponsInfo);
                }
            }
        }

        #endregion Abstract

        #region Fill collections of coupons

        /// <summary>
        /// Builds the store section for one list: BR coupons whose on-card flag matches, preceded
        /// by a header titled with the current store name; it returns an empty list when none
        /// match, so no empty header is shown.
        /// </summary>
        private List<ICouponItem> GetCouponsMagasin(bool isCouponsOnCard)
        {
            var items = new List<ICouponItem>();

            var couponsMagasin = CouponsManager.GetValidOrderedCoupons(_couponsInfo)
                .Where(c => c.Type == Coupon.CouponType.BR && c.IsCouponOnCard == isCouponsOnCard).ToList();

            if(couponsMagasin.Any())
            {
                var couponsMagasinTitresection = string.Format(TextResources.Coupon_SectionExclusif_Titre, App.AppContext.CurrentMagasin?.Name);
                items.Add(new CouponHeaderItem(couponsMagasinTitresection, couponsMagasin.Count, Coupon.CouponType.BR, isCouponsOnCard));

                foreach(var coupon in couponsMagasin)
                {
                    // Store coupons take their ready-made store validation text instead of the
                    // formatted date text used for FENMELIN coupons.
                    coupon.ValidationText = coupon.CouponMagasinValidationText;
                    items.Add(new CouponItem(coupon, coupon.IsCouponOnCard));
                }
            }

            return items;
        }

        /// <summary>
        /// Builds the FENMELIN_INTERNET section for one list, with validity texts set first and a
        /// header titled with the current month name.
        /// </summary>
        private List<ICouponItem> GetCouponsFenmelin(bool isCouponsOnCard)
        {
            List<ICouponItem> items = new List<ICouponItem>();

            var couponsFenmelin = CouponsManager.GetValidOrderedCoupons(_couponsInfo)
                .Where(c => c.Type == Coupon.CouponType.FENMELIN_INTERNET && c.IsCouponOnCard == isCouponsOnCard)
                .ToList();

            foreach(var coupon in couponsFenmelin)
                SetFenmelinValidityText(coupon, isCouponsOnCard);

            if(couponsFenmelin.Any())
            {
                string couponsFenmelinTitreSection = string.Format(TextResources.Coupon_SectionFenmelin_Titre, DateTime.Now.ToMonthName());
                items.Add(new CouponHeaderItem(couponsFenmelinTitreSection, couponsFenmelin.Count,
                                               Coupon.CouponType.FENMELIN_INTERNET, isCouponsOnCard));
                items.AddRange(couponsFenmelin.Select(coupon => new CouponItem(coupon, coupon.IsCouponOnCard)));
            }

            return items;
        }

        /// <summary>
        /// Builds the personalized section from FENMELIN_CAISSE coupons on the card, whose validity
        /// text always uses the on-card format.
        /// </summary>
        private List<ICouponItem> GetCouponsPersonalizedOnCard()
        {
            List<ICouponItem> items = new List<ICouponItem>();
            // FENMELIN_CAISSE coupons appear only in the on-card list; the to-add list never
            // includes them.
            var couponsPersonalizedOnCard = CouponsManager.GetValidOrderedCoupons(_couponsInfo)
                .Where(c => c.IsCouponOnCard && c.Type == Coupon.CouponType.FENMELIN_CAISSE)
                .ToList();

            foreach(var coupon in couponsPersonalizedOnCard)
                SetFenmelinValidityText(coupon, true);

            if(couponsPersonalizedOnCard.Any())
            {
                string couponsPersonalizedOnCardTitreSection = TextResources.Coupon_SectionPersonaliser_Titre;
                items.Add(new CouponHeaderItem(couponsPersonalizedOnCardTitreSection, couponsPersonalizedOnCard.Count,
                                               Coupon.CouponType.FENMELIN_CAISSE, true));
                items.AddRange(couponsPersonalizedOnCard.Select(coupon => new CouponItem(coupon, coupon.IsCouponOnCard)));
            }

            return items;
        }

        #endregion Fill collections of coupons

        /// <summary>
        /// Opens the coupon details as a modal, passing the coupon id and "False" as the
        /// FromListeMemo parameter.
        /// </summary>
        private void ShowCoupon(Coupon coupon)
        {
            CouponDetailsViewModel viewModel = new CouponDetailsViewModel();
            viewModel.AddParameter("id", coupon.CouponId);
            viewModel.AddParameter("FromListeMemo", false.ToString());
            NavigationService.PushModal(viewModel);
        }

        /// <summary>
        /// Explains why an action is blocked: when StatusMessage is set it resends the status
        /// stored in _couponsInfo, and when there is no status and no current account it shows the
        /// no-account warning instead.
        /// </summary>
        private void DiplayStatus(bool displayNoFid = true)
        {
            if(!string.IsNullOrEmpty(StatusMessage) && _couponsInfo != null)
                Messenger.Default.Send(new DisplayStatusMessage(_couponsInfo.DataStatusMessage, _couponsInfo.DataStatusMessageSeverity));
            // use string directly here bc DataStatusMessage from coupon server is empty if we are not forcing server data
            if(displayNoFid && string.IsNullOrEmpty(StatusMessage) && App.AppContext.CurrentAccount == null)
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Coupon_Bandeau_PasFid, DisplayStatusMessage.Severity.Warning));
        }

        /// <summary>
        /// Picks the on-card or availability format string from _couponsInfo and fills it with the
        /// formatted ActivationEndDate; it does nothing when either the coupon or _couponsInfo is
        /// null.
        /// </summary>
        private void SetFenmelinValidityText(Coupon coupon, bool isCouponsOnCard)
        {
            if(coupon == null || _couponsInfo == null)
                return;

            var activationEndDate = coupon.ActivationEndDate.ToFormattedAbstractDate();
            coupon.ValidationText = string.Format(isCouponsOnCard ? _couponsInfo.ValidityExpirationDateText : _couponsInfo.AvailabilityExpirationDateText, activationEndDate);
        }

        /// <summary>
        /// Offers a choice only when the chosen list has more than one header; the reply is matched
        /// back by ToString, so the first header with that text wins, and a cancelled or unmatched
        /// reply raises no event.
        /// </summary>
        private async Task GoToChangeHeaderAsync(bool onCard)
        {
            ObservableCollection<ICouponItem> items = onCard ? CouponsItemsOnCard : CouponsItemsToAdd;
            var headerItems = items.OfType<CouponHeaderItem>().ToList();

            if(headerItems.Count > 1)
            {
                var headerItemsString = headerItems.Select(headerItem => headerItem.ToString()).ToArray();
                var actionResponse = await ContextActionsHelper.RequestChoice(string.Empty, headerItemsString);

                var selectedItem = headerItems.FirstOrDefault(headerItem => headerItem.ToString() == actionResponse.Choice);

                if(selectedItem != null)
                    OnMoveToHeaderAsked?.Invoke(this, new OnMoveToHeaderEventArgs(selectedItem, onCard));
            }
        }

        /// <summary>
        /// Records the tutorial as done before calling OnAppearing again, so the onboarding check
        /// passes and the normal load starts.
        /// </summary>
        private void HideTutorial()
        {
            CacheService.Current.AddValueString<string>(IsDoneTutoKey, true.ToString());
            IsOnBoardingVisible = false;
            OnAppearing();
        }

        #region Add coupon to card

        public ObservableRangeCollection<ICouponItem> CouponsItemsToAdd
        {
            get => _couponItemsToAdd;
            set => this.SetDataBoundProperty(ref _couponItemsToAdd, value);
        }

        /// <summary>
        /// Setting the count also sets NoCouponsToAdd, for example a count of 0 gives true and 3
        /// gives false.
        /// </summary>
        public int CouponsItemsToAddCount
        {
            get => _couponsItemsToAddCount;
            set
            {
                this.SetDataBoundProperty(ref _couponsItemsToAddCount, value);
                NoCouponsToAdd = _couponsItemsToAddCount == 0;
            }
        }

        public bool NoCouponsToAdd
        {
            get => _noCouponsToAdd;
            set => this.SetDataBoundProperty(ref _noCouponsToAdd, value);
        }
        /// <summary>
        /// Not backed by a field; its change is raised only from LoadAsync's finally block.
        /// </summary>
        public bool ActionsButtonAvailable => string.IsNullOrEmpty(StatusMessage) && CardPresent && IsNetworkConnected;  
        private ObservableRangeCollection<ICouponItem> _couponItemsToAdd = new ObservableRangeCollection<ICouponItem>();

        /// <summary>
        /// Builds the to-add list from store then FENMELIN_INTERNET sections and rewrites the bound
        /// collection only when IsEqualWith reports a difference; the count is refreshed either
        /// way.
        /// </summary>
        private void LoadCouponsToAdd()
        {
            List<ICouponItem> items = new List<ICouponItem>();
            items.AddRange(GetCouponsMagasin(false));
            items.AddRange(GetCouponsFenmelin(false));

            if(!CouponsItemsToAdd.IsEqualWith<IEnumerable<ICouponItem>>(items))
            {
                // search and change coupon's fenmelin validation expiration text according to number of days remaining 
                foreach(var coupon in items.OfType<CouponItem>().Select(item => item.Coupon))
                {
                    // The end date is compared to today's midnight and rounded up, for example an
                    // end at 18:00 today gives 0.75 days and so 1; coupons more than 5 days out
                    // keep their current label.
                    var daysLeftBeforeCouponActivationEnds = coupon.ActivationEndDate - DateTime.Now.Date;
                    var daysLeft = (int) Math.Ceiling(daysLeftBeforeCouponActivationEnds.TotalDays);
                    if(daysLeft <= MaxDaysToDisplayRemainingLabel)
                    {
                        // Labels by days left: 2 to 5 use the plural text, exactly 1 the singular
                        // text, and 0 or fewer, such as an end at today's midnight or in the past,
                        // the last-day text.
                        if(daysLeft > 1)
                            coupon.CouponLastRemainingDaysText = string.Format(TextResources.Coupon_JourRestant_Multiple, daysLeft);

                        else if(daysLeft == 1)
                            coupon.CouponLastRemainingDaysText = string.Format(TextResources.Coupon_JourRestant_Simple, daysLeft);

                        else
                            coupon.CouponLastRemainingDaysText = TextResources.Coupon_JourRestant_Dernier;
                    }
                }

                // set SwipeableItemContainer onSwippedAction item by item
                foreach(var swipeableItemContainer in items.OfType<ISwipeableItem>())
                {
                    // A swipe adds the coupon on a background task; items that are not CouponItem
                    // instances or carry no coupon are ignored.
                    swipeableItemContainer.OnSwippedAction = (item) =>
                    {
                        if((item as CouponItem)?.Coupon == null) return;

                        Task.Run(async () => await AddCouponIntoCardAsync((item as CouponItem)?.Coupon));
                    };
                }

                // set header on the first header item
                var headerItem = (items.OfType<CouponHeaderItem>().FirstOrDefault());
                // Only the first header in the list is flagged, so the view can style the top
                // section differently.
                if(headerItem != null)
                    headerItem.IsFirstHeaderItem = true;

                // change indexes
                int lastUsedIndex = 0;
                // Indexes run across headers and coupons alike, for example header 0, coupons 1
                // and 2, next header 3.
                foreach(var coupon in items)
                    coupon.Index = lastUsedIndex++;

                // The existing collection is cleared and refilled in place instead of being
                // replaced, unlike the on-card list.
                CouponsItemsToAdd.Clear();
                foreach(var coupon in items)
                    CouponsItemsToAdd.Add(coupon);
            }

            RefreshCouponsItemsToAddCount();
        }

        /// <summary>
        /// Counts coupons only, so a list holding one header and three coupons gives 3.
        /// </summary>
        private void RefreshCouponsItemsToAddCount()
        {
            // Count all CouponItem children, excluding headers
            CouponsItemsToAddCount = CouponsItemsToAdd.Count(couponItem => !(couponItem is CouponHeaderItem));
        }

        /// <summary>
        /// Ignores coupons not found by CouponId in the to-add list. When the action is blocked it
        /// shows the reason and returns before touching any item state.
        /// </summary>
        private async Task AddCouponIntoCardAsync(Coupon coupon)
        {
            if(!ActionsButtonAvailable)
            {
                DiplayStatus();
                return;
            }

            if(_couponsInfo != null && coupon != null)
            {
                var impactedCouponItem = CouponsItemsToAdd.OfType<CouponItem>()
                    .FirstOrDefault(couponItem => couponItem.Coupon.CouponId == coupon.CouponId);

                if(impactedCouponItem == null)
                    return;

                // The item shows the in-progress state before the already-on-card check and the
                // server call.
                impactedCouponItem.State = CouponItem.CouponState.AddInProgress;

                if(impactedCouponItem.Coupon.IsCouponOnCard)
                {
                    MessageHelper.DisplayInformation(TextResources.Coupon_DejaSurCarte_TitrePopUp, TextResources.Coupon_DejaSurCarte_DescriptionPopUp);
                    return;
                }

                var response = await CouponsManager.AddCouponIntoCard(_couponsInfo, impactedCouponItem.Coupon);
                // On failure the item keeps AddInProgress for the state delay, then returns to
                // NotAdded on the UI thread.
                if(!response)
                {
                    await Task.Delay(_couponChangeStateTiming).ContinueWith(_ =>
                    {
                        ThreadHelper.InvokeOnUIThread(() =>
                        {
                            impactedCouponItem.State = CouponItem.CouponState.NotAdded;
                        });
                    });
                }
                else
                {
                    ThreadHelper.InvokeOnUIThread(async () =>
                        {
                            _firebaseStatisticService.SendAddCouponEvent(coupon);
                            // The coupon is marked on card locally so the cache reload below files
                            // it under the on-card list, and FENMELIN coupons switch to the
                            // on-card validity format.
                            coupon.IsCouponOnCard = true;

                            if(impactedCouponItem.Coupon.Type == Coupon.CouponType.FENMELIN_CAISSE || impactedCouponItem.Coupon.Type == Coupon.CouponType.FENMELIN_INTERNET)
                                SetFenmelinValidityText(coupon, true);

                            impactedCouponItem.State = CouponItem.CouponState.AddSuccesfull;
                            await Task.Delay(_couponChangeStateTiming);

                            ThreadHelper.InvokeOnUIThread(() =>
                            {
                                impactedCouponItem.State = CouponItem.CouponState.Disappearing;
                                // The item is removed by hand and the first header of the same
                                // coupon type has its count lowered; the cache reload afterwards
                                // rebuilds both lists and their counts.
                                CouponsItemsToAdd.Remove(impactedCouponItem);
                                var associatedHeader = CouponsItemsToAdd.OfType<CouponHeaderItem>()
                                    .FirstOrDefault(item => item.CouponsType == impactedCouponItem.Coupon.Type);
                                if(associatedHeader != null)
                                    associatedHeader.Count--;

                                Task.Run(async () =>
                                {
                                    await LoadDataFromCache();
                                    NotificationHelper.RegisterNotificationUI(NotificationRegisterOrigin.Bons);
                                });
                            });
                        }
                    );
                }
            }
        }

        #endregion Add coupon to card

        #region Coupons on card

        /// <summary>
        /// Raised by GoToChangeHeaderAsync with the chosen header and the list it belongs to.
        /// </summary>
        internal event EventHandler<OnMoveToHeaderEventArgs> OnMoveToHeaderAsked;
        public ObservableCollection<ICouponItem> CouponsItemsOnCard
        {
            get => _couponsItemsOnCard;
            set => this.SetDataBoundProperty(ref _couponsItemsOnCard, value);
        }

        /// <summary>
        /// Setting the count also sets NoCouponsOnCard, which is true only when the count is 0.
        /// </summary>
        public int CouponsItemsOnCardCount
        {
            get => _couponsItemsOnCardCount;
            set
            {
                this.SetDataBoundProperty(ref _couponsItemsOnCardCount, value);

                NoCouponsOnCard = _couponsItemsOnCardCount == 0;
            }
        }

        public bool NoCouponsOnCard
        {
            get => _noCouponsOnCard;
            set => this.SetDataBoundProperty(ref _noCouponsOnCard, value);
        }
        private ObservableCollection<ICouponItem> _couponsItemsOnCard = new ObservableCollection<ICouponItem>();

        /// <summary>
        /// Unlike the to-add list, this one gets no indexes or swipe actions, and a changed list
        /// replaces the whole bound collection.
        /// </summary>
        private void LoadCouponsOnCard()
        {
            List<ICouponItem> items = new List<ICouponItem>();
            // Section order on the card: store, personalized, then FENMELIN_INTERNET. The to-add
            // list uses store, then FENMELIN_INTERNET.
            items.AddRange(GetCouponsMagasin(true));
            items.AddRange(GetCouponsPersonalizedOnCard());
            items.AddRange(GetCouponsFenmelin(true));

            if(!CouponsItemsOnCard.IsEqualWith<IEnumerable<ICouponItem>>(items))
            {
                // set header on the first header item
                var headerItem = (items.OfType<CouponHeaderItem>().FirstOrDefault());
                if(headerItem != null)
                    headerItem.IsFirstHeaderItem = true;

                CouponsItemsOnCard = new ObservableCollection<ICouponItem>(items);
            }

            RefreshCouponsOnCardCount();

            // With cache-then-server loading, the first load after an appearance consumes the
            // flag, so the prompt is sent at most once per appearance or account change and only
            // when the card holds coupons.
            if(CouponsItemsOnCardCount > 0 && _displayCouponsOnCardOnAppearingIfExist)
                Messenger.Default.Send(new NeedToDisplayCouponOnCard());
            _displayCouponsOnCardOnAppearingIfExist = false;
        }

        private void RefreshCouponsOnCardCount()
        {
            // Count all CouponItem children, excluding headers
            CouponsItemsOnCardCount = CouponsItemsOnCard.Count(couponItem => !(couponItem is CouponHeaderItem));
        }

        #endregion Coupons on card

        #region Scan

        /// <summary>
        /// Command entry point that starts the scan flow without awaiting it.
        /// </summary>
        private void CheckCoupon(Coupon coupon) => CheckCouponAsync(coupon).FireAndForget();

        /// <summary>
        /// Checks scan access before opening the modal and passes the result as CanScan, so the
        /// modal opens even when scanning is not allowed, with manual entry enabled and EAN_13 as
        /// the only listed format.
        /// </summary>
        private async Task CheckCouponAsync(Coupon coupon)
        {
            var canScan = await ScanView.CanAccessToScan();
            var modalScanViewModel = new CouponOnCardScanListener(coupon);
            NavigationService.PushModal(new PageModalScanViewModel(modalScanViewModel, new List<string> {"EAN_13"},
                true, true, true)
            {
                SaisieManuelle = true, 
                Tips = TextResources.Scan_ScanControle_ConseilProduit, 
                CanScan = canScan
            }, false);
        }
        #endregion
    }
}
#pragma warning restore RCS1163, RCS1175
