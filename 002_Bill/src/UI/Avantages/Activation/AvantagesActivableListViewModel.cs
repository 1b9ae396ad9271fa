/*
 * Builds the page of advantages the user can still activate, from a cached or freshly fetched
 * advantages list, splitting them into a personal group and a non-personal group. Each item view
 * model gets callbacks into this class, so removing, undoing and column placement all go through
 * the group collections held here. The non-personal group shows at most four items, and the rest
 * wait in a queue that refills the group after removals or is appended whole by the "show more"
 * command. The last personal and non-personal lists and the set of first-time advantage ids decide
 * whether a later load rebuilds the groups at all. After a server load the page may also show a
 * one-time onboarding tutorial and refreshes the hidden-advantages button.
 */
using Bill.Core;
using Bill.Data;
using Bill.Models;
using Bill.Models.Avantages;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.BatchProxyService;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.Avantages.Activation.Item;
using Bill.UI.Avantages.Activated;
using Bill.UI.Avantages.Hidden;
using Bill.UI.Avantages.Item;
using Bill.UI.UserControls;
using Bill.Utils;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Bill.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Avantages.Activation
{
    public class AvantagesActivableListViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Maximum number of non-personal items visible before "show more" is used; the queue, the
        /// more button and the restore logic all compare against it.
        /// </summary>
        private const int AvantageNonPersoToDisplayCount = 4;
        /// <summary>
        /// Non-personal items beyond the first four, in list order; they are dequeued from the
        /// front when a visible one is removed.
        /// </summary>
        private Queue<AvantageActivableItemViewModel> _avantagesNonPersoReserve;
        /// <summary>
        /// Total non-personal items from the last rebuild, before the four-item cut, adjusted as
        /// items are removed or restored.
        /// </summary>
        protected int NotPersonalAvantagesActivableCount { get; set; }
        /// <summary>
        /// Cache key whose mere presence marks the onboarding tutorial as already shown.
        /// </summary>
        internal const string IsTutorialDoneKey = "IsAvantagesTutorialDone";
        private bool _isOnboardingTutorialDisplayed;
        private bool _hasHiddenAvantage;
        private bool _allMyAvantageIsVisible;
        private int _avantagesActivableCount;
        private ObservableCollection<AvantagesGroupViewModel> _avantagesActivable;
        /// <summary>
        /// Personal list from the last rebuild; LoadDataAsync compares the next load against it to
        /// skip needless rebuilds.
        /// </summary>
        private List<AvantageResponse> _oldAvantagesPersoList = null;
        private List<AvantageResponse> _oldAvantagesNonPersoList = null;
        private bool _hasFid;
        private bool _hasOptinAlreadyBeenAsked;
        /// <summary>
        /// Ids the manager reports as seen for the first time; items whose Id is here are built as
        /// "new".
        /// </summary>
        private List<string> _avantageDisplayedForTheFirstTimeList;
        /// <summary>
        /// Set after a server load has recorded the current ids, so later loads reuse the same
        /// first-time list until OnAppearing resets it.
        /// </summary>
        private bool _hasNewIndicatorsBeenProcessed;
        private bool _isEmptyModeVisible;

        /// <summary>
        /// Raised after each removal so listeners can react to items moving between positions.
        /// </summary>
        internal event EventHandler AvantagesDispositionChanged;
        public bool HasFid
        {
            get => _hasFid;
            set => SetDataBoundProperty(ref _hasFid, value);
        }
        public int AvantagesActivableCount
        {
            get => _avantagesActivableCount;
            set
            {
                if (SetDataBoundProperty(ref _avantagesActivableCount, value))
                {
                    OnPropertyChanged(nameof(AvantagesActivableLabel));
                }
            }
        }

        public ObservableCollection<AvantagesGroupViewModel> AvantagesActivableGroups
        {
            get => _avantagesActivable;
            set => SetDataBoundProperty(ref _avantagesActivable, value);
        }

        public bool IsOnboardingTutorialDisplayed
        {
            get => _isOnboardingTutorialDisplayed;
            set => SetDataBoundProperty(ref _isOnboardingTutorialDisplayed, value);
        }

        public bool HasHiddenAvantage
        {
            get => _hasHiddenAvantage;
            set => SetDataBoundProperty(ref _hasHiddenAvantage, value);
        }

        public bool IsEmptyModeVisible
        {
            get => _isEmptyModeVisible;
            set => SetDataBoundProperty(ref _isEmptyModeVisible, value);
        }

        public Command ShowMoreCommand => new Command(ShowMore);

        public Command ShowHiddenCommand => new Command(ShowHiddenAvantages);

        public Command ShowActivatedAvantageCommand => new Command(ShowActivatedAvantage);

        public Command GoToRootCommand => new Command(() => NavigationService.PopToRoot());

        public Command ShowOptinPopinCommand => new Command(ShowOptinPopin);

        public Command ShowAvantageActivatedCommand => new Command(ShowAvantageActivated);

        /// <summary>
        /// True only while more than four non-personal items exist and ShowMore has not run; for
        /// example 6 items gives true until ShowMore is used.
        /// </summary>
        public bool IsMoreButtonVisible => NotPersonalAvantagesActivableCount > AvantageNonPersoToDisplayCount && !_allMyAvantageIsVisible;
        /// <summary>
        /// Formats the total activable count, not the number of queued items.
        /// </summary>
        public string SeeMoreTextButton => string.Format(TextResources.Avantage_Activable_VoirPlus, AvantagesActivableCount);

        public string AvantagesActivableLabel
        {
            get
            {
                // Zero and one both use the singular header.
                if (AvantagesActivableCount <= 1)
                {
                    return string.Format(TextResources.Avantage_Activable_EnTeteSingulier, AvantagesActivableCount);
                }
                return string.Format(TextResources.Avantage_Activable_EnTete, AvantagesActivableCount);
            }
        }

        /// <summary>
        /// The &amp;&amp; order matters: CurrentAccount is only dereferenced when HasFid, which is
        /// set from CurrentAccount being non-null, is true.
        /// </summary>
        public bool ShowIncitationOptin => HasFid && !App.AppContext.CurrentAccount.Optins.IsOptinProfilage && !_hasOptinAlreadyBeenAsked;

        public OnboardingTutorialViewModel OnboardingTutorialViewModel { get; private set; }

        /// <summary>
        /// The base class is given a cache-then-server loading mode, which is why both
        /// LoadDataFromCache and LoadDataFromServer are overridden.
        /// </summary>
        public AvantagesActivableListViewModel() : base(LoadingMode.LoadFromCacheThenServer, Services.Statistics.StatisticsInfo.Modules.Avantage, TrackView.None)
        {
        }

        protected override void OnAppearing()
        {
            _hasOptinAlreadyBeenAsked = false;

            // Refresh process if request backeground refresh
            _hasNewIndicatorsBeenProcessed = false;
            // Must run before ShowIncitationOptin is re-evaluated, since that property reads
            // HasFid first.
            HasFid = App.AppContext.CurrentAccount != null;
            OnPropertyChanged(nameof(ShowIncitationOptin));
            base.OnAppearing();
        }
        /// <summary>
        /// Load the page from the cache .
        /// </summary>
        /// <returns></returns>
        public override Task<bool> LoadDataFromCache()
        {
            return LoadDataAsync(loadFromServer: false);
        }
        /// <summary>
        /// Load the page from the server.
        /// </summary>
        public override async Task<bool> LoadDataFromServer()
        {
            var dataLoadingResult = await LoadDataAsync(loadFromServer: true);

            // The tutorial and awaited hidden-button refresh happen only after a server load, so a
            // cache load never marks the tutorial as done.
            DisplayTutorial();
            await UpdateHiddenAvantageButtonVisibility();
            return dataLoadingResult;
        }

        /// <summary>
        /// Returns true when at least one group is on screen; false on a failed fetch or when both
        /// lists are empty.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool loadFromServer)
        {
            CRCCacheService crcCache = DependencyService.Get<CRCCacheService>();
            // load avantages info
            AvantagesInfoResponse avantagesInfo = !loadFromServer ?
                                                  await crcCache.Get<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken, fallbackToFsCache:false) :
                                                  await crcCache.FetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken, fallbackToFsCache: false);

            // A failed cache or server response leaves the current groups untouched.
            if (!avantagesInfo.IsSuccessful)
                return false;

            // Must run before items are built, because IsAvantageNew reads the list this call
            // fills.
            await CompareNewAvantagesAsync(avantagesInfo, loadFromServer);

            ObservableCollection<AvantagesGroupViewModel> avantageGroupList = new ObservableCollection<AvantagesGroupViewModel>();
            List<string> newAvantageActivableVisibleIdList = new List<string>();

            // Get avantage activable
            var avantageActivableToDisplay = await AvantagesManager.Current.GetAvantageActivableListToDisplayAsync(avantagesInfo);

            // Sort Avantage
            List<AvantageResponse> avantagesPersoList = avantageActivableToDisplay.Where(bon => bon.Type == AvantageResponse.AvantageType.ComCaisse || bon.Type == AvantageResponse.AvantageType.Achat).ToList();
            // Types outside these five fall into neither group.
            List<AvantageResponse> avantagesNonPersoList = avantageActivableToDisplay.Where(bon => bon.Type == AvantageResponse.AvantageType.FENMELIN || bon.Type == AvantageResponse.AvantageType.Perso || bon.Type == AvantageResponse.AvantageType.ComCaisseSansCoupon).ToList();

            // No need to refresh the page if there are only new indicators to update
            if (_oldAvantagesPersoList.IsEqualWith(avantagesPersoList) && _oldAvantagesNonPersoList.IsEqualWith(avantagesNonPersoList) &&
                (_avantageDisplayedForTheFirstTimeList?.Any() != true))
            {
                // Nothing visible changed, so the existing groups are kept and only their presence
                // is reported.
                return AvantagesActivableGroups?.Any() == true;
            }

            // Avantage Perso
            // Both lists are stored even when empty, so the next load compares against them.
            _oldAvantagesPersoList = avantagesPersoList;
            // Storing these before building means an identical next load takes the early return
            // above.
            _oldAvantagesNonPersoList = avantagesNonPersoList;
            if (avantagesPersoList.Any())
            {
                AvantagesGroupViewModel avantagesPersoGroup = new AvantagesGroupViewModel
                {
                    Label = TextResources.Avantage_Activable_TitrePerso
                };

                // Each item gets a setter for the page busy state, a removal handler bound to this
                // group, and a column test bound to this group.
                avantagesPersoGroup.AddRange(avantagesPersoList.Select(avantagePerso => new AvantageActivableItemViewModel(avantagePerso, IsAvantageNew(avantagePerso), (isLoading) => IsLoading = isLoading, (avantageItem) => OnAvantageRemoved(avantagesPersoGroup, avantageItem), (avantageItem) => IsItemOnRight(avantagesPersoGroup, avantageItem))), action: NotifyCollectionChangedAction.Add);
                avantageGroupList.Add(avantagesPersoGroup);
                //Add permit to determine, for the next time a refresh will be launch (with backgrond refresh asked)
                newAvantageActivableVisibleIdList.AddRange(avantagesPersoList.Select(avantage => avantage.Id).ToList());
            }

            // Avantage Non Perso
            if (avantagesNonPersoList.Any())
            {
                // Counted before the four-item filter, so IsMoreButtonVisible sees the full total.
                NotPersonalAvantagesActivableCount = avantagesNonPersoList.Count();

                // The two labels below are also how removal, restore and ShowMore recognize the
                // non-personal group, so renaming either text resource changes that behaviour.
                AvantagesGroupViewModel avantagesNonPersoGroup = new AvantagesGroupViewModel
                {
                    Label = avantagesPersoList.Any() ? TextResources.Avantage_Activable_TitreNonPerso : TextResources.Avantage_Activable_TitreNonPersoUniqueSection,
                };

                List<AvantageActivableItemViewModel> avantagesNonPersoListToDisplay = avantagesNonPersoList.Select(avanatageNonPerso =>
                    new AvantageActivableItemViewModel(avanatageNonPerso,
                        IsAvantageNew(avanatageNonPerso),
                        (isLoading) => IsLoading = isLoading,
                        (avantageItem) => OnAvantageRemoved(avantagesNonPersoGroup, avantageItem),
                        (avantageItem) => IsItemOnRight(avantagesNonPersoGroup, avantageItem))).ToList();
                // Keeps only the first four unless ShowMore has already run; the rest go to the
                // reserve queue.
                avantagesNonPersoListToDisplay = FilterAvantageNonPersoList(avantagesNonPersoListToDisplay);
                avantagesNonPersoGroup.AddRange(avantagesNonPersoListToDisplay, NotifyCollectionChangedAction.Add);
                avantageGroupList.Add(avantagesNonPersoGroup);
                //Add permit to determine, for the next time a refresh will be launch (with backgrond refresh asked)
                newAvantageActivableVisibleIdList.AddRange(avantagesNonPersoList.Select(avantage => avantage.Id).ToList());
            }


            // Taken from the full list returned by the manager, not from the two groups.
            AvantagesActivableCount = avantageActivableToDisplay.Count;
            // The whole collection is replaced rather than edited, so bindings receive a single
            // change.
            AvantagesActivableGroups = avantageGroupList;

            OnDataUpdated();

            IsEmptyModeVisible = AvantagesActivableGroups?.Any() != true;

            return !IsEmptyModeVisible;
        }

        /// <summary>
        /// Computed at call time, so it follows the item's current index: index 0 is left, 1 right,
        /// 2 left, and an item shifts column when an earlier one is removed.
        /// </summary>
        private bool IsItemOnRight(AvantagesGroupViewModel avantagesPersoGroup, AvantageActivableItemViewModel avantageItem)
        {
            return avantagesPersoGroup.IndexOf(avantageItem) % 2 != 0;
        }

        /// <summary>
        /// Runs once per appearance: a cache load fills the first-time list without recording
        /// anything, and the following server load replaces it and stores the current ids, so those
        /// ids are not reported as new next time.
        /// </summary>
        private async Task CompareNewAvantagesAsync(AvantagesInfoResponse avantagesInfo, bool loadFromServer)
        {
            if (!_hasNewIndicatorsBeenProcessed)
            {
                // A missing AvantagesActivable list is treated as no ids rather than failing.
                List<string> idAvantagesActivableList = avantagesInfo.AvantagesActivable?.Select(avantage => avantage.Id).ToList() ?? new List<string>();
                _avantageDisplayedForTheFirstTimeList = await AvantagesManager.Current.CompareNewAvantagesActivableAsync(idAvantagesActivableList);

                if (loadFromServer)
                {
                    _hasNewIndicatorsBeenProcessed = true;
                    // Marked as processed before caching, so later loads in this appearance reuse
                    // the list computed here.
                    await AvantagesManager.Current.CacheAvantagesActivableIdListAsync(idAvantagesActivableList);
                }
            }
        }

        /// <summary>
        /// With 7 items and "show more" not used, items 1 to 4 are returned and items 5 to 7 are
        /// queued in order; with 4 or fewer, or after ShowMore, all are returned and the queue is
        /// empty.
        /// </summary>
        protected List<AvantageActivableItemViewModel> FilterAvantageNonPersoList(List<AvantageActivableItemViewModel> avantagesNonPersoList)
        {
            // Once ShowMore has run, everything stays visible on later rebuilds, and the queue
            // then stays empty.
            _avantagesNonPersoReserve = new Queue<AvantageActivableItemViewModel>();
            if (!_allMyAvantageIsVisible && avantagesNonPersoList.Count > AvantageNonPersoToDisplayCount)
            {
                avantagesNonPersoList.Skip(AvantageNonPersoToDisplayCount).ForEach(avantageItemViewModel => _avantagesNonPersoReserve.Enqueue(avantageItemViewModel));
                avantagesNonPersoList = avantagesNonPersoList.Take(AvantageNonPersoToDisplayCount).ToList();
            }
            return avantagesNonPersoList;
        }

        public bool IsAvantageNew(AvantageResponse avantage)
        {
            // Matches by Id against the list filled by CompareNewAvantagesAsync.
            return _avantageDisplayedForTheFirstTimeList.Any(avantageId => avantage.Id == avantageId);
        }

        protected void OnDataUpdated()
        {
            // Not awaited; HasHiddenAvantage updates whenever the manager answers.
            UpdateHiddenAvantageButtonVisibility().FireAndForget();
            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));
        }

        /// <summary>
        /// Invoked by an item when it leaves the list; the returned action, when not null, puts the
        /// item and the counts back.
        /// </summary>
        protected virtual Action OnAvantageRemoved(AvantagesGroupViewModel avantageGroup, AvantageActivableItemViewModel avantageItem)
        {
            Action undoAction = null;

            AvantagesActivableCount--;
            // The group is identified by its label, matching the two labels set in LoadDataAsync.
            var isAvantageNotPersonal = avantageGroup.Label == TextResources.Avantage_Activable_TitreNonPerso || avantageGroup.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection;
            if (isAvantageNotPersonal)
            {
                NotPersonalAvantagesActivableCount--;
            }
            // Shared by both undo paths so counts are restored before the item or group reappears.
            void restoreActivableAvantageCount()
            {
                AvantagesActivableCount++;
                if (isAvantageNotPersonal)
                {
                    NotPersonalAvantagesActivableCount++;
                }
            }
            // Removing the last item removes the whole group; the undo then reinserts the group at
            // its old position among the groups.
            if (avantageGroup.Count == 1)
            {
                var avantageGroupIndex = AvantagesActivableGroups.IndexOf(avantageGroup);
                AvantagesActivableGroups.Remove(avantageGroup);
                undoAction = () =>
                {
                    restoreActivableAvantageCount();

                    RestoreItemAtIndex(AvantagesActivableGroups, avantageGroup, avantageGroupIndex);
                };
            }
            else
            {
                // Located by Id rather than by reference; when no item has that Id nothing is
                // removed and no undo action is returned.
                var itemIndex = avantageGroup.Select(avantageOfGroup => avantageOfGroup.Id).ToList().IndexOf(avantageItem.Id);
                if (itemIndex >= 0)
                {
                    avantageGroup.RemoveAt(itemIndex);
                    undoAction = () =>
                    {
                        restoreActivableAvantageCount();

                        RestoreItemAtIndex(avantageGroup, avantageItem, itemIndex);
                    };
                }
            }

            IsEmptyModeVisible = AvantagesActivableGroups?.Any() != true;

            // If avantage removed was Non Perso, we retrieve an avantage for the queue
            if (isAvantageNotPersonal && _avantagesNonPersoReserve?.Any() == true && avantageGroup.Count < AvantageNonPersoToDisplayCount)
            {
                avantageGroup.Add(_avantagesNonPersoReserve.Dequeue());
            }

            UpdateHiddenAvantageButtonVisibility().FireAndForget();

            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));

            AvantagesDispositionChanged?.Invoke(this, EventArgs.Empty);

            return undoAction;
        }

        /// <summary>
        /// Reinserts an item into its collection, capping the index at the current count: an old
        /// index of 3 in a collection now holding 2 items inserts at position 2, the end.
        /// </summary>
        protected virtual void RestoreItemAtIndex<T>(ObservableCollection<T> hostCollection, T item, int previousItemIndex)
        {
            // Insert it back in the collection
            previousItemIndex = Math.Min(previousItemIndex, hostCollection.Count);
            hostCollection.Insert(previousItemIndex, item);

            IsEmptyModeVisible = AvantagesActivableGroups?.Any() != true;

            // An undo can push the non-personal group past four while items are still hidden, so
            // the last visible item goes back to the queue.
            if (hostCollection is AvantagesGroupViewModel group)
            {
                if (group.Label == TextResources.Avantage_Activable_TitreNonPerso || group.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection)
                {
                    // For example 4 visible and 1 queued after a refill; the undo inserts the
                    // item, making 5, so the last one is moved back to the end of the queue.
                    if (!_allMyAvantageIsVisible && group.Count > AvantageNonPersoToDisplayCount)
                    {
                        var lastItem = group.Last();
                        group.Remove(lastItem);
                        _avantagesNonPersoReserve.Enqueue((AvantageActivableItemViewModel)lastItem);
                    }
                }
            }

            UpdateHiddenAvantageButtonVisibility().FireAndForget();
        }

        /// <summary>
        /// Display the tutorial (onboarding) page.
        /// </summary>
        private void DisplayTutorial()
        {
            // The tutorial is skipped without an account, when already done, when nothing is
            // listed, or while the opt-in incitation is shown.
            if (!HasFid)
            {
                return;
            }

            string isTutorialDone = CacheService.Current.GetStringValueIfExist(IsTutorialDoneKey);

            // Any stored value counts as done; the value itself is never read.
            if (isTutorialDone is object)
            {
                return;
            }

            if (this.AvantagesActivableGroups is null)
            {
                return;
            }

            // Takes the first item of the first non-empty group, in display order.
            var firstItemAvailable = AvantagesActivableGroups
                .SelectMany(avantageGroup => avantageGroup.ToList())
                .OfType<AvantageActivableItemViewModel>()
                .FirstOrDefault();

            if (firstItemAvailable is null)
            {
                return;
            }

            if (ShowIncitationOptin)
            {
                return;
            }

            this.OnboardingTutorialViewModel = new OnboardingTutorialViewModel(firstItemAvailable);
            this.IsOnboardingTutorialDisplayed = true;

            // Persisted right after display so the tutorial appears only once.
            CacheService.Current.AddValueString(IsTutorialDoneKey, true.ToString());
        }
        private async Task UpdateHiddenAvantageButtonVisibility()
        {
            // Asks the manager whether any advantage has been hidden, which decides whether the
            // hidden-list button shows.
            HasHiddenAvantage = await AvantagesManager.Current.GotAvantageHiddenAsync();
        }

        /// <summary>
        /// Appends every queued item to the non-personal group, then sets the flag so later
        /// rebuilds and undos keep all items visible and leave the queue empty.
        /// </summary>
        private void ShowMore()
        {
            // SingleOrDefault finds the one group carrying either non-personal label; without such
            // a group nothing is added, but the queue is still cleared.
            AvantagesActivableGroups.SingleOrDefault(group => group.Label == TextResources.Avantage_Activable_TitreNonPerso || group.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection)?.AddRange(_avantagesNonPersoReserve, action: NotifyCollectionChangedAction.Add);
            _avantagesNonPersoReserve.Clear();
            _allMyAvantageIsVisible = true;
            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));
        }

        private void ShowOptinPopin()
        {
            MessageHelper.DisplayConfirmation(
                TextResources.MesCommunications_Validation_MesBons,
                TextResources.MesCommunications_Validation_Description,
                response =>
                {
                    // Only confirmation acts; cancelling leaves the incitation visible.
                    if (response)
                    {
                        // Set before the request finishes, so the incitation hides at once
                        // whatever the server answers.
                        _hasOptinAlreadyBeenAsked = true;
                        SendOptinProfilageAsync().FireAndForget();
                        OnPropertyChanged(nameof(ShowIncitationOptin));
                    }
                },
                TextResources.Jeux_Reglement_Valider,
                TextResources.Commun_PopUp_Annuler);
        }

        /// <summary>
        /// Sends the current SMS and mail opt-ins unchanged, with profiling opt-in set to true.
        /// </summary>
        private async Task SendOptinProfilageAsync()
        {
            var setOptinPayload = new Models.PCE.SetOptinPayload
            {
                OptinSms = App.AppContext.CurrentAccount.Optins.IsOptinSms,
                OptinProfilage = true, //Need to be true
                OptinMail = App.AppContext.CurrentAccount.Optins.IsOptinMail
            };

            var response = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_PCE_SET_OPTIN, setOptinPayload);
            // The local account flag is only updated after a successful response, so a failed
            // request leaves it false.
            if (response.IsSuccessful)
            {
                App.AppContext.CurrentAccount.Optins.IsOptinProfilage = true;
            }
        }


        private void ShowAvantageActivated()
        {
            // Opens the activated list with generateOnBackupStack set to false, unlike
            // ShowActivatedAvantage.
            NavigationService.Push<AvantagesActivatedListViewModel>(generateOnBackupStack: false);
        }

        private void ShowHiddenAvantages()
        {
            NavigationService.Push<AvantagesHiddenListViewModel>();
        }

        /// <summary>
        /// Opens the same activated list with the default navigation options.
        /// </summary>
        private void ShowActivatedAvantage()
        {
            NavigationService.Push<AvantagesActivatedListViewModel>();
        }
    }
}
