/*
 * Loads the avantages that can be activated, first from the cache and then from the server, and
 * shows them as bindable groups: a personal group and a non-personal group. Both loads go through
 * LoadDataAsync, which splits the bons by type, builds one item view model per bon and hands each
 * item callbacks into this view model for the loading flag, removal-with-undo and column
 * placement. Only four non-personal items are shown at first; the rest wait in a reserve queue
 * until ShowMore, and removal and restore move items between the group and that queue. The ids
 * shown on each load are cached so the next load can mark unseen bons as new. The view model also
 * gates a one-time onboarding tutorial and a profiling opt-in prompt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.Avantages;
using Bill.Models.PCE;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.Avantages.Activation.Item;
using Bill.UI.Avantages.Item;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Bill.Utils.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using DependencyService = Xamarin.Forms.DependencyService;

namespace Bill.UI.Avantages.Activation
{
    using ItemRemovedAction = Action;

    public class AvantagesToActivateListViewModel : PageViewModelCacheAware
    {
        internal const string IsTutorialDoneKey = "IsAvantagesTutorialDone";

        /// <summary>
        /// Number of non-personal items shown before the "see more" button; the rest go to
        /// _avantagesNonPersoReserve.
        /// </summary>
        private const int AvantageNonPersoToDisplayCount = 4;

        /// <summary>
        /// Counts every non-personal item, including those held in reserve, and drops by one on
        /// each removal, so IsMoreButtonVisible compares the whole non-personal set against the
        /// display limit.
        /// </summary>
        protected int NotPersonalAvantagesToActivateCount { get; set; }

        /// <summary>
        /// Holds, in order, the non-personal items beyond the first four.
        /// FilterAvantageNonPersoList replaces it on each rebuild, removals take from its front,
        /// and restores put the overflow item at its back.
        /// </summary>
        private Queue<AvantageToActivateItemViewModel> _avantagesNonPersoReserve;

        internal event EventHandler AvantagesDispositionChanged;

        private bool _isOnboardingTutorialDisplayed;

        private bool _gotHiddenAvantage;

        /// <summary>
        /// Set to true only by ShowMore; after that, rebuilds and restores keep every non-personal
        /// item visible.
        /// </summary>
        private bool _allMyAvantageIsVisible;

        private int _avantagesToActivateCount;

        private ObservableCollection<AvantagesGroupViewModel> _avantagesToActivate;

        private IEnumerable<Bon> _oldAvantagesPersoList;

        private IEnumerable<Bon> _oldAvantagesNonPersoList;
        private bool _hasFid;
        /// <summary>
        /// Set when the user accepts the opt-in popup and reset in OnAppearing, so the prompt stays
        /// hidden for the rest of this visit even before the server answers.
        /// </summary>
        private bool _alreadyAsk;

        public bool HasFid
        {
            get => _hasFid;
            set => SetDataBoundProperty(ref _hasFid, value);
        }

        public int AvantagesToActivateCount
        {
            get => _avantagesToActivateCount;
            set
            {
                // The header label is derived from this count, so it is notified only when the
                // count really changes.
                if (SetDataBoundProperty(ref _avantagesToActivateCount, value))
                    OnPropertyChanged(nameof(AvantagesToActivateLabel));
            }
        }

        public ObservableCollection<AvantagesGroupViewModel> AvantagesToActivateGroups
        {
            get => _avantagesToActivate;
            set => SetDataBoundProperty(ref _avantagesToActivate, value);
        }

        public bool IsOnboardingTutorialDisplayed
        {
            get => _isOnboardingTutorialDisplayed;
            set => SetDataBoundProperty(ref _isOnboardingTutorialDisplayed, value);
        }

        public bool GotHiddenAvantage
        {
            get => _gotHiddenAvantage;
            set => SetDataBoundProperty(ref _gotHiddenAvantage, value);
        }

        /// <summary>
        /// Each read of these properties builds a new Command instance.
        /// </summary>
        public Command ShowMoreCommand => new Command(ShowMore);
        public Command ShowHiddenCommand => new Command(ShowHiddenAvantages);
        public Command ShowActivatedAvantageCommand => new Command(ShowActivatedAvantage);
        public Command GoToRootCommand => new Command(() => NavigationService.PopToRoot());
        public Command ShowOptinPopinCommand => new Command(ShowOptinPopin);
        public Command ShowAvantageActivatedCommand => new Command(ShowAvantageActivated);

        /// <summary>
        /// With 6 non-personal items and ShowMore not yet used, 6 &gt; 4 and the button shows; with
        /// 4 items it stays hidden.
        /// </summary>
        public bool IsMoreButtonVisible => NotPersonalAvantagesToActivateCount > AvantageNonPersoToDisplayCount && !_allMyAvantageIsVisible;

        /// <summary>
        /// The count in the button text is AvantagesToActivateCount, the total of both groups, not
        /// the number of reserved items.
        /// </summary>
        public string SeeMoreTextButton => string.Format(TextResources.Avantage_Activable_VoirPlus, AvantagesToActivateCount);

        public string AvantagesToActivateLabel
        {
            get
            {
                // A count of 0 or 1 takes the singular header format.
                if (AvantagesToActivateCount > 1)
                    return string.Format(TextResources.Avantage_Activable_EnTete, AvantagesToActivateCount);
                return string.Format(TextResources.Avantage_Activable_EnTeteSingulier, AvantagesToActivateCount);
            }
        }

        public bool GotAvantages => AvantagesToActivateGroups != null && AvantagesToActivateGroups.Any();

        /// <summary>
        /// HasFid being true means CurrentAccount is not null, and the &amp;&amp; stops before
        /// Optins is read when it is null.
        /// </summary>
        public bool ShowIncitationOptin => HasFid && !App.AppContext.CurrentAccount.Optins.IsOptinProfilage && !_alreadyAsk;
        public OnboardingTutorialViewModel OnboardingTutorialViewModel { get; private set; }

        public AvantagesToActivateListViewModel() : base(LoadingMode.LoadFromCacheThenServer, Bill.Services.Statistics.StatisticsInfo.Modules.Avantage, BatchProxyService.TrackView.None) { }

        protected override void OnAppearing()
        {
            _alreadyAsk = false;
            // ShowIncitationOptin is computed, so it gets its own notification after HasFid and
            // _alreadyAsk change.
            HasFid =App.AppContext.CurrentAccount != null;
            OnPropertyChanged(nameof(ShowIncitationOptin));
            base.OnAppearing();
        }

        public override Task<bool> LoadDataFromCache() => LoadDataAsync(false);

        public override async Task<bool> LoadDataFromServer()
        {
            // The tutorial and the hidden-avantage button are updated only after the server load,
            // once the groups it needs have been built.
            bool dataLoadingResult = await LoadDataAsync(true);
            DisplayTutorial();
            await UpdateHiddenAvantageButtonVisibility();
            return dataLoadingResult;
        }

        /// <summary>
        /// Returns false without touching the current groups when the cache or the server yields
        /// nothing; otherwise returns whether any group exists.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool loadFromServer)
        {
            CRCCacheService cacheService = DependencyService.Get<CRCCacheService>();

            AvantagesInfo avantagesInfo;

            if (!loadFromServer)
            {
                avantagesInfo = await cacheService.Get<AvantagesInfo>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);
                if (avantagesInfo == null)
                    return false;
            }
            else
            {
                avantagesInfo = await cacheService.FetchAsync<AvantagesInfo>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);
                if (avantagesInfo == null)
                    return false;
            }

            ObservableCollection<AvantagesGroupViewModel> avantageGroupList = new ObservableCollection<AvantagesGroupViewModel>();
            List<string> newAvantageToActivateVisibleIdList = new List<string>();

            // Ids shown on the previous load. When the entry does not exist yet, IsAvantageNew
            // treats every bon as new.
            List<string> previousAvantageToActivateVisibleIdList = await CacheService.Current.GetDataIfExistAsync<List<string>>("AvantagesToActivateAlreadyShowIdListKey");

            List<Bon> avantageActivableList = await AvantagesManager.GetAvantageActivableListToDisplayAsync(avantagesInfo);

            // Bons whose type matches neither filter appear in no group, yet
            // AvantagesToActivateCount is later taken from the full list.
            List<Bon> avantagesPersoList = avantageActivableList.Where(bon => bon.Type is Bon.BonType.ComCaisse or Bon.BonType.Achat).ToList();
            List<Bon> avantagesNonPersoList = avantageActivableList.Where(bon => bon.Type is Bon.BonType.FENMELIN or Bon.BonType.Perso or Bon.BonType.ComCaisseSansCoupon).ToList();

            // If both lists match the last load, the groups are kept as they are, so a server load
            // that follows a cache load doesn't rebuild the screen. The old lists are stored even
            // when empty, so the next load compares against them.
            if (_oldAvantagesPersoList.IsEqualWith(avantagesPersoList) && _oldAvantagesNonPersoList.IsEqualWith(avantagesNonPersoList))
                return GotAvantages;

            _oldAvantagesPersoList = avantagesPersoList;
            _oldAvantagesNonPersoList = avantagesNonPersoList;
            if (avantagesPersoList.Any())
            {
                AvantagesGroupViewModel avantagesPersoGroup = new AvantagesGroupViewModel { Label = TextResources.Avantage_Activable_TitrePerso };
                // Each item gets three callbacks: it toggles the page's IsLoading, reports its own
                // removal and receives the undo action, and asks whether it sits at an odd index
                // of its group.
                avantagesPersoGroup.AddRange(avantagesPersoList.Select(bonPerso => new AvantageToActivateItemViewModel(bonPerso, IsAvantageNew(bonPerso, previousAvantageToActivateVisibleIdList), (isLoading) => IsLoading = isLoading, (avantageItem) => OnAvantageRemoved(avantagesPersoGroup, avantageItem), (avantageItem) => IsItemOnRight(avantagesPersoGroup, avantageItem))), NotifyCollectionChangedAction.Add);
                avantageGroupList.Add(avantagesPersoGroup);
                newAvantageToActivateVisibleIdList.AddRange(avantagesPersoList.Select(avantage => avantage.Id).ToList());
            }

            if (avantagesNonPersoList.Any())
            {
                NotPersonalAvantagesToActivateCount = avantagesNonPersoList.Count;
                // The non-personal label differs when no personal group exists; removal, restore
                // and ShowMore find the non-personal group by comparing against either label.
                AvantagesGroupViewModel avantagesNonPersoGroup = new AvantagesGroupViewModel { Label = avantagesPersoList.Any() ? TextResources.Avantage_Activable_TitreNonPerso : TextResources.Avantage_Activable_TitreNonPersoUniqueSection };
                List<AvantageToActivateItemViewModel> avantagesNonPersoListViewModel = avantagesNonPersoList.Select(bonNonPerso => new AvantageToActivateItemViewModel(bonNonPerso, IsAvantageNew(bonNonPerso, previousAvantageToActivateVisibleIdList), (isLoading) => IsLoading = isLoading, (avantageItem) => OnAvantageRemoved(avantagesNonPersoGroup, avantageItem), (avantageItem) => IsItemOnRight(avantagesNonPersoGroup, avantageItem))).ToList();
                // Trims the group to four items unless ShowMore was used, queuing the rest.
                avantagesNonPersoListViewModel = FilterAvantageNonPersoList(avantagesNonPersoListViewModel);
                avantagesNonPersoGroup.AddRange(avantagesNonPersoListViewModel, NotifyCollectionChangedAction.Add);
                avantageGroupList.Add(avantagesNonPersoGroup);
                // Ids of reserved items are recorded too, so they are not flagged as new on the
                // next load even though they were never on screen.
                newAvantageToActivateVisibleIdList.AddRange(avantagesNonPersoList.Select(avantage => avantage.Id).ToList());
            }

            // Written after IsAvantageNew has run, so a bon counts as new only on the first load
            // that lists it. A server load after a cache load compares against the ids written by
            // that cache load.
            await CacheService.Current.AddDataAsync("AvantagesToActivateAlreadyShowIdListKey", newAvantageToActivateVisibleIdList);

            AvantagesToActivateCount = avantageActivableList.Count;
            AvantagesToActivateGroups = avantageGroupList;
            OnDataUpdated();

            OnPropertyChanged(nameof(GotAvantages));
            return GotAvantages;
        }

        /// <summary>
        /// Index 0 is left, 1 right, 2 left, and so on, giving a two-column layout.
        /// </summary>
        private bool IsItemOnRight(AvantagesGroupViewModel avantagesPersoGroup, AvantageToActivateItemViewModel avantageItem) => avantagesPersoGroup.IndexOf(avantageItem) % 2 != 0;

        /// <summary>
        /// Resets the reserve on every call. Example with 7 items: the first 4 are returned and the
        /// last 3 are queued in order.
        /// </summary>
        protected List<AvantageToActivateItemViewModel> FilterAvantageNonPersoList(List<AvantageToActivateItemViewModel> avantagesNonPersoList)
        {
            _avantagesNonPersoReserve = new Queue<AvantageToActivateItemViewModel>();
            if (!_allMyAvantageIsVisible && avantagesNonPersoList.Count > AvantageNonPersoToDisplayCount)
            {
                avantagesNonPersoList.Skip(AvantageNonPersoToDisplayCount).ForEach(avantageItemViewModel => _avantagesNonPersoReserve.Enqueue(avantageItemViewModel));
                avantagesNonPersoList = avantagesNonPersoList.Take(AvantageNonPersoToDisplayCount).ToList();
            }

            return avantagesNonPersoList;
        }

        public static bool IsAvantageNew(Bon bon, List<string> avantageToActivateVisibleIdListString)
        {

            // No cached id list means nothing has been shown yet, so the bon is new.
            if (avantageToActivateVisibleIdListString == null)
                return true;

            if (avantageToActivateVisibleIdListString != null && !avantageToActivateVisibleIdListString.Any(avantage => avantage == bon.Id))
                return true;

            return false;
        }

        protected void OnDataUpdated()
        {
            // Not awaited: the hidden-avantage flag updates whenever the manager answers.
            UpdateHiddenAvantageButtonVisibility().FireAndForget();
            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));
        }

        /// <summary>
        /// Removes the item from its group, or removes the whole group when this is its last item,
        /// and returns an undo action that puts it back at the same index. Returns null when the
        /// item's Id is no longer in the group. The counts drop before anything is removed, and the
        /// undo reverses them first.
        /// </summary>
        protected virtual ItemRemovedAction OnAvantageRemoved(AvantagesGroupViewModel avantageGroup, AvantageToActivateItemViewModel avantageItem)
        {
            ItemRemovedAction restoreItemAction = null;
            AvantagesToActivateCount--;
            // The group kind is inferred from its label; the personal group has a different label.
            bool isAvantageNotPersonal = avantageGroup.Label == TextResources.Avantage_Activable_TitreNonPerso || avantageGroup.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection;

            if (isAvantageNotPersonal)
                NotPersonalAvantagesToActivateCount--;

            if (avantageGroup.Count == 1)
            {
                // The group's index is captured before removal so the undo can reinsert it where
                // it was.
                int avantageGroupIndex = AvantagesToActivateGroups.IndexOf(avantageGroup);
                AvantagesToActivateGroups.Remove(avantageGroup);
                restoreItemAction = () =>
                {
                    RestoreAvantageActivable();
                    RestoreItemAtIndex(AvantagesToActivateGroups, avantageGroup, avantageGroupIndex);
                };
            }
            else
            {
                // The item is looked up by Id rather than by reference.
                int itemIndex = avantageGroup.Select(avantageOfGroup => avantageOfGroup.Id).ToList().IndexOf(avantageItem.Id);

                if (itemIndex >= 0)
                {
                    avantageGroup.RemoveAt(itemIndex);
                    restoreItemAction = () =>
                    {
                        RestoreAvantageActivable();
                        RestoreItemAtIndex(avantageGroup, avantageItem, itemIndex);
                    };
                }
            }

            OnPropertyChanged(nameof(GotAvantages));

            if (isAvantageNotPersonal)
            {
                // Refills the visible non-personal group from the front of the reserve. Example: 4
                // shown and 2 reserved; after a removal 3 are shown, so one is dequeued, giving 4
                // shown and 1 reserved.
                if (_avantagesNonPersoReserve?.Any() == true && avantageGroup.Count < AvantageNonPersoToDisplayCount)
                    avantageGroup.Add(_avantagesNonPersoReserve.Dequeue());
            }

            UpdateHiddenAvantageButtonVisibility().FireAndForget();
            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));
            AvantagesDispositionChanged?.Invoke(this, EventArgs.Empty);
            return restoreItemAction;

            // Captured by both undo closures, so the counts go back up only when the undo is
            // actually run.
            void RestoreAvantageActivable()
            {
                AvantagesToActivateCount++;
                if (isAvantageNotPersonal)
                    NotPersonalAvantagesToActivateCount++;
            }
        }

        /// <summary>
        /// Reinserts an item or group at its old index, clamped to the current size. Example: an
        /// old index of 5 in a collection that now holds 3 inserts at 3, the end.
        /// </summary>
        protected virtual void RestoreItemAtIndex<T>(ObservableCollection<T> hostCollection, T item, int previousItemIndex)
        {
            previousItemIndex = Math.Min(previousItemIndex, hostCollection.Count);
            hostCollection.Insert(previousItemIndex, item);
            OnPropertyChanged(nameof(GotAvantages));

            if (hostCollection is AvantagesGroupViewModel avantagesGroupViewModel)
            {
                if (avantagesGroupViewModel.Label == TextResources.Avantage_Activable_TitreNonPerso || avantagesGroupViewModel.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection)
                {
                    // A restore can take the non-personal group past four items when the reserve
                    // had refilled it. The last item then moves to the back of the reserve, so
                    // reserve order can differ from the original order.
                    if (!_allMyAvantageIsVisible && avantagesGroupViewModel.Count > AvantageNonPersoToDisplayCount)
                    {
                        var lastAvantageInList = avantagesGroupViewModel.Last();
                        avantagesGroupViewModel.Remove(lastAvantageInList);
                        _avantagesNonPersoReserve.Enqueue((AvantageToActivateItemViewModel)lastAvantageInList);
                    }
                }
            }

            UpdateHiddenAvantageButtonVisibility().FireAndForget();
        }

        private void DisplayTutorial()
        {
            // Each guard ends the method without marking the tutorial as done, so a later server
            // load can still show it.
            if (!HasFid) return;
            if (CacheService.Current.GetStringValueIfExist(IsTutorialDoneKey) != null) return;
            if (AvantagesToActivateGroups == null) return;
            // The tutorial is anchored on the first item of the first non-empty group.
            AvantageToActivateItemViewModel toActivateItemViewModel = AvantagesToActivateGroups.SelectMany(avantageGroup => avantageGroup.ToList()).OfType<AvantageToActivateItemViewModel>().FirstOrDefault();
            if (toActivateItemViewModel == null) return;
            // The opt-in prompt takes priority; the tutorial waits for a load where the prompt is
            // not shown.
            if (ShowIncitationOptin) return;
            OnboardingTutorialViewModel = new OnboardingTutorialViewModel(toActivateItemViewModel);
            IsOnboardingTutorialDisplayed = true;
            // Stores a non-null value under the key, so the check above skips the tutorial on
            // every later call.
            CacheService.Current.AddValueString(IsTutorialDoneKey, true.ToString());
        }

        private async Task UpdateHiddenAvantageButtonVisibility()
        {
            GotHiddenAvantage = await AvantagesManager.GotAvantageHiddenAsync();
        }

        private void ShowMore()
        {
            // Appends the whole reserve to the non-personal group. SingleOrDefault throws if more
            // than one group carries these labels, and ?. skips the append when there is none.
            AvantagesToActivateGroups.SingleOrDefault(group => group.Label == TextResources.Avantage_Activable_TitreNonPerso || group.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection)?.AddRange(_avantagesNonPersoReserve, NotifyCollectionChangedAction.Add);

            _avantagesNonPersoReserve.Clear();
            // Setting this flag makes later rebuilds and restores keep every non-personal item
            // visible.
            _allMyAvantageIsVisible = true;
            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));
        }

        private void ShowOptinPopin()
        {
            // Only a positive answer acts: the prompt is hidden at once and the request is sent
            // without waiting for its result.
            MessageHelper.DisplayConfirmation(TextResources.MesCommunications_Validation_MesBons, TextResources.MesCommunications_Validation_Description, (response) =>
            {
                if (response)
                {
                    _alreadyAsk = true;
                    SendOptinProfilageAsync().FireAndForget();

                    OnPropertyChanged(nameof(ShowIncitationOptin));
                }
            }, TextResources.Jeux_Reglement_Valider, TextResources.Commun_PopUp_Annuler);
        }

        private async Task SendOptinProfilageAsync()
        {
            // Sends the current SMS and mail choices unchanged, with only profiling turned on.
            SetOptinPayload body = new SetOptinPayload
            {
                OptinSms = App.AppContext.CurrentAccount.Optins.IsOptinSms,
                OptinProfilage = true,
                OptinMail = App.AppContext.CurrentAccount.Optins.IsOptinMail,
            };

            GenericResponse result = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_PCE_SET_OPTIN, body);

            // The local account flag is updated only on success; on failure the prompt returns at
            // the next OnAppearing, which resets _alreadyAsk.
            if (!result.IsSuccessful) return;
            App.AppContext.CurrentAccount.Optins.IsOptinProfilage = true;
        }

        private void ShowAvantageActivated()
        {
            // keepCurrentPage: false replaces this page, unlike the push in ShowActivatedAvantage,
            // which keeps it underneath.
            NavigationService.Push<AvantagesActivatedListViewModel>(useCloseAnimation: false, keepCurrentPage: false);
        }

        private void ShowHiddenAvantages()
        {
            NavigationService.Push<AvantagesHiddenListViewModel>();
        }

        private void ShowActivatedAvantage()
        {
            NavigationService.Push<AvantagesActivatedListViewModel>();
        }
    }
}
