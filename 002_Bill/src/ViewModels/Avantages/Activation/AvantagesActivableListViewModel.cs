/*
 * Drives the page that lists activable offers ("avantages") in two groups: a personal group
 * (online purchase and service types) and a non-personal group (reduction, monthly theme and gift
 * card types). LoadDataFromCache and LoadDataFromServer both go through LoadDataAsync, which flags
 * offers seen for the first time and rebuilds the groups only when the lists changed. The
 * non-personal group shows at most four items, and the rest wait in a reserve queue until ShowMore
 * releases them. Each item view model gets callbacks into this class: removing an item updates the
 * counts, refills the group from the reserve and returns an undo action that reinserts the item.
 * The reserve, the expanded flag and the counts are shared by the loading, removal, restore and
 * ShowMore paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Avantages;
using Bill.Business.Models.PCE;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Collections;
using Bill.Models.Avantages;
using Bill.ViewModels.Avantages.Activated;
using Bill.ViewModels.Avantages.Activation.Item;
using Bill.ViewModels.Avantages.Hidden;
using Bill.ViewModels.Avantages.Item;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.ViewModels.Avantages.Activation
{
    public class AvantagesActivableListViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Number of non-personal items visible while the list is collapsed; extra items go to the
        /// reserve queue.
        /// </summary>
        private const int AvantageNonPersoToDisplayCount = 4;
        /// <summary>
        /// Non-personal items beyond the first four, in list order. It is null until a list first
        /// overflows, is refilled on each rebuild, is dequeued to refill the group after a removal,
        /// and is emptied by ShowMore.
        /// </summary>
        private Queue<AvantageActivableItemViewModel> _avantagesNonPersoReserve;
        private bool _isOnboardingTutorialDisplayed;
        private bool _hasHiddenAvantage;
        /// <summary>
        /// Only ShowMore sets this, and nothing in this class resets it, so later rebuilds keep
        /// every non-personal item visible.
        /// </summary>
        private bool _allMyAvantageIsVisible;
        private int _avantagesActivableCount;
        /// <summary>
        /// Lists from the last rebuild; LoadDataAsync compares against them to skip rebuilding
        /// unchanged data.
        /// </summary>
        private List<AvantageResponse> _oldAvantagesPersoList;
        private List<AvantageResponse> _oldAvantagesNonPersoList;
        private bool _hasFid;
        private bool _hasOptinAlreadyBeenAsked;
        /// <summary>
        /// Ids reported as seen for the first time. IsAvantageNew reads it, and while it holds any
        /// id every load rebuilds the groups.
        /// </summary>
        private List<string> _avantageDisplayedForTheFirstTimeList;
        /// <summary>
        /// Makes the new-offer comparison and id caching happen once per appearance, after the
        /// first server load; OnAppearing clears it.
        /// </summary>
        private bool _hasNewIndicatorsBeenProcessed;
        internal event EventHandler AvantagesDispositionChanged;

        /// <summary>
        /// Non-personal items, reserve included. It drives IsMoreButtonVisible and is adjusted on
        /// removal and undo.
        /// </summary>
        protected int NotPersonalAvantagesActivableCount { get; set; }

        public bool HasFid
        {
            get => _hasFid;
            set => this.SetDataBoundProperty(ref _hasFid, value);
        }

        public int AvantagesActivableCount
        {
            get => _avantagesActivableCount;
            set
            {
                if (this.SetDataBoundProperty(ref _avantagesActivableCount, value))
                {
                    OnPropertyChanged(nameof(AvantagesActivableLabel));
                }
            }
        }

        public bool IsOnboardingTutorialDisplayed
        {
            get => _isOnboardingTutorialDisplayed;
            set => this.SetDataBoundProperty(ref _isOnboardingTutorialDisplayed, value);
        }

        public bool HasHiddenAvantage
        {
            get => _hasHiddenAvantage;
            set => this.SetDataBoundProperty(ref _hasHiddenAvantage, value);
        }

        public Command ShowMoreCommand => new Command(ShowMore);
        
        public Command ShowHiddenCommand => new Command(ShowHiddenAvantages);
        
        public Command ShowActivatedAvantageCommand => new Command(ShowActivatedAvantage);

        public Command GoToRootCommand => new Command(() => NavigationService.PopToRoot());

        public Command ShowOptinPopinCommand => new Command(ShowOptinPopin);

        public Command ShowAvantageActivatedCommand => new Command(ShowAvantageActivated);

        /// <summary>
        /// For example, 6 non-personal items while collapsed gives true; 4 items, or any count
        /// after ShowMore, gives false.
        /// </summary>
        public bool IsMoreButtonVisible => NotPersonalAvantagesActivableCount > AvantageNonPersoToDisplayCount && !_allMyAvantageIsVisible;

        public string SeeMoreTextButton => string.Format(TextResources.Avantage_Activable_VoirPlus, AvantagesActivableCount);

        /// <summary>
        /// 0 and 1 both use the singular header text.
        /// </summary>
        public string AvantagesActivableLabel =>
            AvantagesActivableCount > 1
                ? string.Format(TextResources.Avantage_Activable_EnTete, AvantagesActivableCount)
                : string.Format(TextResources.Avantage_Activable_EnTeteSingulier, AvantagesActivableCount);

        /// <summary>
        /// True only when an account is loaded, profiling opt-in is off and the prompt was not
        /// confirmed during this appearance.
        /// </summary>
        public bool ShowIncitationOptin => HasFid  && !AppContext.Context.CurrentAccount.Optins.IsOptinProfilage && !_hasOptinAlreadyBeenAsked; 

        public OnboardingTutorialViewModel OnboardingTutorialViewModel { get; private set; }
        
        public ObservableRangeCollection<AvantagesGroupViewModel> AvantagesActivableGroups { get; } = new ObservableRangeCollection<AvantagesGroupViewModel>();

        public AvantagesActivableListViewModel()
            : base(LoadingMode.LoadFromCacheThenServer, Business.Services.Statistics.StatisticsInfo.Modules.Avantages, BatchProxyService.TrackView.None)
        {
        }

        /// <summary>
        /// Per-appearance flags are cleared here, so the new-offer processing and the opt-in prompt
        /// start over each time the page appears.
        /// </summary>
        public override void OnAppearing()
        {
            _hasOptinAlreadyBeenAsked = false;
            _hasNewIndicatorsBeenProcessed = false;
            
            // ShowIncitationOptin depends on HasFid and the opt-in flag, so it is notified
            // explicitly here.
            HasFid = AppContext.Context.CurrentAccount != null;
            OnPropertyChanged(nameof(ShowIncitationOptin));
            
            base.OnAppearing();
        }

        #region PageViewModelCacheAware

        public override Task<bool> LoadDataFromCache()
        {
            return LoadDataAsync();
        }

        public override async Task<bool> LoadDataFromServer()
        {
            // The tutorial and hidden-button refresh run even when loading failed; DisplayTutorial
            // then returns early if no groups exist.
            bool dataLoadingResult = await LoadDataAsync(true);

            DisplayTutorial();
            await UpdateHiddenAvantageButtonVisibility();

            return dataLoadingResult;
        }

        #endregion
        
        private async Task<bool> LoadDataAsync(bool loadFromServer = false)
        {
            CRCCacheService parkingService = DependencyService.Get<CRCCacheService>();

            // The cache path reads a stored response, and the server path fetches a fresh one.
            AvantagesInfoResponse avantagesInfo = !loadFromServer 
                                                    ? await parkingService.Get<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken)
                                                    : await parkingService.FetchAsync<AvantagesInfoResponse>(ServiceDescriptor.LISTE_AVANTAGES, ViewModelCancellationToken);
            // On failure the current groups are left untouched.
            if (!avantagesInfo.IsSuccessful)
            {
                return false;
            }

            // Must run before items are built, because IsAvantageNew reads the list this call
            // fills.
            await CompareNewAvantagesAsync(avantagesInfo, loadFromServer);

            ObservableCollection<AvantagesGroupViewModel> avantageGroupList = new ObservableCollection<AvantagesGroupViewModel>();
            List<string> newAvantageActivableVisibleIdList = new List<string>();

            var newAvantageActivableList = await AvantagesManager.Current.GetAvantageActivableListToDisplayAsync(avantagesInfo);
            // Types outside these two filters appear in neither group, but they still count in
            // AvantagesActivableCount because that value uses the full list.
            var newAvantagesPersoList = newAvantageActivableList.Where(bon => bon.Type == AvantageResponse.AvantageType.AchatEnLigne || bon.Type == AvantageResponse.AvantageType.Service).ToList();
            var newAvantagesNonPersoList = newAvantageActivableList.Where(bon => bon.Type == AvantageResponse.AvantageType.Reduction || bon.Type == AvantageResponse.AvantageType.ThemeMois|| bon.Type == AvantageResponse.AvantageType.CartesCadeaux).ToList();

            // Nothing changed and nothing is new, so the existing groups are kept; the result
            // reports whether any group is shown.
            if (_oldAvantagesPersoList.IsEqualWith(newAvantagesPersoList)
                && _oldAvantagesNonPersoList.IsEqualWith(newAvantagesNonPersoList)
                && _avantageDisplayedForTheFirstTimeList?.Any() != true)
            {
                return AvantagesActivableGroups.Any();
            }

            // The previous lists are stored even when empty, so the next load compares against
            // them.
            _oldAvantagesPersoList = newAvantagesPersoList;
            _oldAvantagesNonPersoList = newAvantagesNonPersoList;
            if (newAvantagesPersoList.Any())
            {
                var avantagesPersoGroup = new AvantagesGroupViewModel
                {
                    Label = TextResources.Avantage_Activable_TitrePerso,
                };
                // Each item gets a loading toggle for the page, a removal handler bound to its own
                // group, and a left/right position check against that group.
                avantagesPersoGroup.AddRange(newAvantagesPersoList.Select(avantagePerso => new AvantageActivableItemViewModel(avantagePerso, IsAvantageNew(avantagePerso), isLoading => IsLoading = isLoading, 
                                                                                                                              avantageItem => OnAvantageRemoved(avantagesPersoGroup, avantageItem), avantageItem => IsItemOnRight(avantagesPersoGroup, avantageItem))));
                
                avantageGroupList.Add(avantagesPersoGroup);
                
                newAvantageActivableVisibleIdList.AddRange(newAvantagesPersoList.Select(avantage => avantage.Id).ToList());
            }
            if (newAvantagesNonPersoList.Any())
            {
                // Counted before filtering, so it includes items about to go to the reserve.
                NotPersonalAvantagesActivableCount = newAvantagesNonPersoList.Count();
                var avantagesNonPersoGroup = new AvantagesGroupViewModel
                {
                    Label = newAvantagesPersoList.Any() 
                                ? TextResources.Avantage_Activable_TitreNonPerso
                                : TextResources.Avantage_Activable_TitreNonPersoUniqueSection
                };
                var avantagesNonPersoToDisplayList = newAvantagesNonPersoList.Select(avanatageNonPerso => new AvantageActivableItemViewModel(avanatageNonPerso, IsAvantageNew(avanatageNonPerso), isLoading => IsLoading = isLoading, 
                                                                                                                                              avantageItem => OnAvantageRemoved(avantagesNonPersoGroup, avantageItem), avantageItem => IsItemOnRight(avantagesNonPersoGroup, avantageItem)))
                                                                                 .ToList();
                
                // Caps the visible items at four unless the list was already expanded, and queues
                // the rest.
                avantagesNonPersoToDisplayList = FilterAvantageNonPersoList(avantagesNonPersoToDisplayList);
                
                avantagesNonPersoGroup.AddRange(avantagesNonPersoToDisplayList, NotifyCollectionChangedAction.Add);
                avantageGroupList.Add(avantagesNonPersoGroup);


                newAvantageActivableVisibleIdList.AddRange(newAvantagesNonPersoList.Select(avantage => avantage.Id).ToList());
            }

            // Total of all activable offers returned, not only those currently visible.
            AvantagesActivableCount = newAvantageActivableList.Count;
            // Replaces all groups in one operation after both groups are built.
            AvantagesActivableGroups.ReplaceRange(avantageGroupList);
            OnDataUpdated();
            return AvantagesActivableGroups.Any();
        }

        private bool IsItemOnRight(AvantagesGroupViewModel avantagesPersoGroup, AvantageActivableItemViewModel avantageItem)
        {
            // Odd indexes are on the right: index 0 is left, 1 is right, 2 is left, and so on.
            return avantagesPersoGroup.IndexOf(avantageItem) % 2 != 0;
        }

        /// <summary>
        /// A cache load runs the comparison but leaves the flag unset, so the following server load
        /// compares again and also caches the ids. After that, later loads in the same appearance
        /// keep the earlier result.
        /// </summary>
        private async Task CompareNewAvantagesAsync(AvantagesInfoResponse avantagesInfo, bool loadFromServer)
        {
            if (_hasNewIndicatorsBeenProcessed)
            {
                return;
            }
            
            // A missing offer list becomes an empty id list.
            List<string> idAvantagesActivableList = avantagesInfo.AvantagesActivable?.Select(avantage => avantage.Id).ToList() ?? new List<string>();
                
            _avantageDisplayedForTheFirstTimeList = await AvantagesManager.Current.CompareNewAvantagesActivableAsync(
                                                        idAvantagesActivableList);

            //Caching the list of activable avantages
            if (!loadFromServer)
            {
                return;
            }
        
            // The flag is set before caching, so a load that overlaps this await skips the
            // comparison.
            _hasNewIndicatorsBeenProcessed = true;
            await AvantagesManager.Current.CacheAvantagesActivableIdListAsync(idAvantagesActivableList);
        }
        
        /// <summary>
        /// Example: 7 items while collapsed returns the first 4 and queues the other 3. When
        /// expanded, or with 4 or fewer items, the list comes back unchanged and the reserve stays
        /// empty.
        /// </summary>
        protected List<AvantageActivableItemViewModel> FilterAvantageNonPersoList(List<AvantageActivableItemViewModel> avantagesNonPersoList)
        {
            // Cleared first, so a rebuild does not leave items from the previous build in the
            // queue.
            _avantagesNonPersoReserve?.Clear();
            if (!_allMyAvantageIsVisible && avantagesNonPersoList.Count > AvantageNonPersoToDisplayCount)
            {
                _avantagesNonPersoReserve = new Queue<AvantageActivableItemViewModel>();

                avantagesNonPersoList.Skip(AvantageNonPersoToDisplayCount).ForEach(avantageItemViewModel =>
                    _avantagesNonPersoReserve.Enqueue(avantageItemViewModel));

                avantagesNonPersoList = avantagesNonPersoList.Take(AvantageNonPersoToDisplayCount).ToList();
            }

            return avantagesNonPersoList;
        }

        public bool IsAvantageNew(AvantageResponse avantage)
        {
            // Matches by id against the first-time list that CompareNewAvantagesAsync filled
            // before items are built.
            return _avantageDisplayedForTheFirstTimeList.Any(avantageId => avantage.Id == avantageId);
        }
        
        protected void OnDataUpdated()
        {
            // The hidden-offer check runs without being awaited; the button properties are
            // notified right away.
            UpdateHiddenAvantageButtonVisibility().FireAndForget();
            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));
        }

        /// <summary>
        /// Returns an undo action, or null when the item is no longer found in its group. Example:
        /// a non-personal group of 4 with 2 in reserve loses index 1. It drops to 3 and is refilled
        /// to 4 from the reserve. Undo inserts the item back at 1, making 5, and RestoreItemAtIndex
        /// pushes the last item onto the back of the reserve.
        /// </summary>
        protected virtual Action OnAvantageRemoved(AvantagesGroupViewModel avantageGroup, AvantageActivableItemViewModel avantageItem)
        {
            Action restoreAvantageAction = null;

            AvantagesActivableCount--;
            // Groups are told apart only by their title text.
            bool isAvantageNotPersonal = avantageGroup.Label == TextResources.Avantage_Activable_TitreNonPerso || avantageGroup.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection;
            if (isAvantageNotPersonal)
            {
                NotPersonalAvantagesActivableCount--;
            }

            // Removing the last item removes the whole group. Undo reinserts the group at its
            // former position, with the item still inside it.
            if (avantageGroup.Count == 1)
            {
                int avantageGroupIndex = AvantagesActivableGroups.IndexOf(avantageGroup);
                AvantagesActivableGroups.Remove(avantageGroup);
                restoreAvantageAction = () =>
                {
                    AvantagesActivableCount++;
                    if(isAvantageNotPersonal)
                        NotPersonalAvantagesActivableCount++;
                    RestoreItemAtIndex(AvantagesActivableGroups, avantageGroup, avantageGroupIndex);
                };
            }
            else
            {
                // Looks the item up by Id rather than by reference, so an equivalent item in the
                // group is also found.
                var itemIndex = avantageGroup.Select(avantageOfGroup => avantageOfGroup.Id).ToList().IndexOf(avantageItem.Id);
                if (itemIndex >= 0)
                {
                    avantageGroup.RemoveAt(itemIndex);
                    restoreAvantageAction = () =>
                    {
                        AvantagesActivableCount++;
                        if(isAvantageNotPersonal)
                            NotPersonalAvantagesActivableCount++;
                        RestoreItemAtIndex(avantageGroup, avantageItem, itemIndex);
                    };
                }
            }

            if (isAvantageNotPersonal)
            {
                // Only the non-personal group refills, and only while it is below the four-item
                // cap.
                if (_avantagesNonPersoReserve?.Any() == true && avantageGroup.Count < AvantageNonPersoToDisplayCount)
                {
                    avantageGroup.Add(_avantagesNonPersoReserve.Dequeue());
                }
            }

            UpdateHiddenAvantageButtonVisibility().FireAndForget();
            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));

            // Raised after each removal, once the counts and group contents are updated.
            AvantagesDispositionChanged?.Invoke(this, EventArgs.Empty);

            return restoreAvantageAction;
        }

        protected virtual void RestoreItemAtIndex<T>(ObservableCollection<T> hostCollection, T item, int previousItemIndex)
        {
            // Clamps the index to the current size. Example: a former index of 3 in a collection
            // now holding 2 inserts at 2.
            previousItemIndex = Math.Min(previousItemIndex, hostCollection.Count);

            hostCollection.Insert(previousItemIndex, item);

            if (hostCollection is AvantagesGroupViewModel avantageGroup)
            {
                if (avantageGroup.Label == TextResources.Avantage_Activable_TitreNonPerso || avantageGroup.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection)
                {
                    // Keeps the collapsed cap: a restore that makes 5 visible items moves the last
                    // one back into the reserve.
                    if (!_allMyAvantageIsVisible && avantageGroup.Count > AvantageNonPersoToDisplayCount)
                    {
                        var item2 = avantageGroup.Last();
                        avantageGroup.Remove(item2);
                        _avantagesNonPersoReserve.Enqueue((AvantageActivableItemViewModel) item2);
                    }
                }
            }
            
            UpdateHiddenAvantageButtonVisibility().FireAndForget();
        }

        /// <summary>
        /// Shows the onboarding tutorial once, stored under a cache key. It needs an account, no
        /// earlier completion, at least one item, and no pending opt-in prompt.
        /// </summary>
        private void DisplayTutorial()
        {
            if (!HasFid)
            {
                return;
            }
            
            if (CacheService.Current.GetStringValueIfExist("IsAvantagesTutorialDone") != null)
            {
                return;
            }
            
            if (!AvantagesActivableGroups.Any())
            {
                return;
            }

            // Highlights the first item across groups, so a personal item is chosen when that
            // group exists.
            AvantageActivableItemViewModel itemToHighlight = AvantagesActivableGroups
                                                             .SelectMany(avantageGroup => avantageGroup.ToList())
                                                             .OfType<AvantageActivableItemViewModel>()
                                                             .FirstOrDefault();

            if (itemToHighlight == null)
            {
                return;
            }

            // The opt-in prompt takes precedence. The completion key is not written, so the
            // tutorial can still appear on a later load.
            if (ShowIncitationOptin)
            {
                return;
            }

            OnboardingTutorialViewModel = new OnboardingTutorialViewModel(itemToHighlight);
                
            IsOnboardingTutorialDisplayed = true;
            // Records completion so later server loads skip the tutorial.
            CacheService.Current.AddValueString("IsAvantagesTutorialDone", true.ToString());
        }

        private async Task UpdateHiddenAvantageButtonVisibility()
        {
            // HasHiddenAvantage controls whether the hidden-offers entry is shown.
            HasHiddenAvantage = await AvantagesManager.Current.GotAvantageHiddenAsync();
        }

        #region Commands

        private void ShowMore()
        {
            // Moves every reserved item into the non-personal group, then sets the expanded flag
            // so later filtering and restores stop capping the group.
            AvantagesActivableGroups.SingleOrDefault(group => group.Label == TextResources.Avantage_Activable_TitreNonPerso || group.Label == TextResources.Avantage_Activable_TitreNonPersoUniqueSection)?.AddRange(_avantagesNonPersoReserve, NotifyCollectionChangedAction.Add);
            _avantagesNonPersoReserve.Clear();
            _allMyAvantageIsVisible = true;
            OnPropertyChanged(nameof(SeeMoreTextButton));
            OnPropertyChanged(nameof(IsMoreButtonVisible));
        }

        /// <summary>
        /// Only a confirmed answer marks the prompt as asked and sends the opt-in. The prompt is
        /// hidden at once, without waiting for the request to finish.
        /// </summary>
        private void ShowOptinPopin()
        {
            MessageHelper.DisplayConfirmation(TextResources.MesCommunications_Validation_MesBons,
                                              TextResources.MesCommunications_Validation_Description,
                                              response =>
                                              {
                                                  if (response)
                                                  {
                                                      _hasOptinAlreadyBeenAsked = true;
                                                      SendOptinProfilageAsync().FireAndForget();
                                                      OnPropertyChanged(nameof(ShowIncitationOptin));
                                                  }
                                              }, TextResources.Jeux_Reglement_Valider, TextResources.Commun_PopUp_Annuler);
        }
        
        /// <summary>
        /// Keeps the account's current SMS and mail choices and turns on profiling. The local flag
        /// changes only when the server reports success.
        /// </summary>
        private async Task SendOptinProfilageAsync()
        {
            var newOptin = new SetOptinPayload
            {
                OptinSms = AppContext.Context.CurrentAccount.Optins.IsOptinSms,
                OptinProfilage = true,
                OptinMail = AppContext.Context.CurrentAccount.Optins.IsOptinMail
            };

            Business.Services.Http.GenericResponse response = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_PCE_SET_OPTIN, newOptin);

            if (response.IsSuccessful) AppContext.Context.CurrentAccount.Optins.IsOptinProfilage = true;
        }

        /// <summary>
        /// Pushes the activated list with false, while ShowActivatedAvantage pushes it with true.
        /// </summary>
        private void ShowAvantageActivated()
        {
            NavigationService.Push<AvantagesActivatedListViewModel>(false);
        }
        
        private void ShowHiddenAvantages()
        {
            NavigationService.Push<AvantagesHiddenListViewModel>(true);
        }
        
        private void ShowActivatedAvantage()
        {
            NavigationService.Push<AvantagesActivatedListViewModel>(true);
        }

        #endregion
    }
}
