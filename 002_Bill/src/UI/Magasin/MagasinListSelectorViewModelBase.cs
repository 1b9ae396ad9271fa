/*
 * Base view model for a store-picking list that holds the grouped results, the search text and
 * some visibility flags, and leaves loading and store switching to subclasses. A changed
 * SearchText starts LoadAsync(false) without awaiting it, while RefreshCommand awaits
 * LoadAsync(true). Selecting an item first sends a statistics event through the service resolved
 * in the constructor, then passes the item to ChangeCurrentMagasin. GroupedMagasins is replaced as
 * a whole list through SetDataBoundProperty instead of being edited item by item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Magasin;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Magasin
{
    public abstract class MagasinListSelectorViewModelBase : PageViewModelBase
    {
        private readonly FirebaseStatisticService _firebaseStatisticService;
        private string _searchText;
        private bool _tutorialMessageVisible;
        private List<IGrouping<string, MagasinSearchResult>> _groupedMagasins = new List<IGrouping<string, MagasinSearchResult>>();

        public List<IGrouping<string, MagasinSearchResult>> GroupedMagasins
        {
            get => _groupedMagasins;
            set => SetDataBoundProperty(ref _groupedMagasins, value);
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // The reload runs only when SetDataBoundProperty reports a change, and its task is
                // not awaited here, so a new search can begin before the previous load has
                // finished.
                if (SetDataBoundProperty(ref _searchText, value))
                {
                    (LoadAsync(false)).FireAndForget();
                }
            }
        }

        public bool TutorialMessageVisible
        {
            get => _tutorialMessageVisible;
            set => SetDataBoundProperty(ref _tutorialMessageVisible, value);
        }

        /// <summary>
        /// These plain auto-properties raise no change notification, so they have to be set in a
        /// derived constructor, before the view reads them.
        /// </summary>
        public bool GoToMapVisible { get; set; } = false;
        public bool BackButtonVisible { get; set; } = false;

        /// <summary>
        /// Each read of these command properties builds a new Command instance.
        /// </summary>
        public ICommand GoToMapCommand => new Command(OnGoToMapCommand);
        public ICommand RefreshCommand => new Command(async () => await LoadAsync(true));
        public ICommand BackCommand => new Command(OnBackCommand);

        public CommandAsync<MagasinSearchResult> SelectMagasinCommand =>
            new CommandAsync<MagasinSearchResult>(OnSelectMagasinAsync);

        protected MagasinListSelectorViewModelBase(StatisticsInfo.Modules statisticModuleKey, TrackView tagview = TrackView.None)
            : base(statisticModuleKey, tagview)
        {
            // The service is resolved once per view model, and only OnSelectMagasinAsync uses it.
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        }

        private void OnGoToMapCommand()
        {
            NavigationService.PushViewFromTabControl<MagasinListMapViewModel>();
        }

        private void OnBackCommand()
        {
            NavigationService.PopViewFromTabControl();
        }

        private Task OnSelectMagasinAsync(MagasinSearchResult magasinSearchResult)
        {
            _firebaseStatisticService.SendSelectionMagasingEvent(magasinSearchResult);
            return ChangeCurrentMagasin(magasinSearchResult);
        }

        /// <summary>
        /// When refreshing is true, the call comes from the refresh command, and implementations
        /// are expected to drive IsRefreshing instead of IsLoading.
        /// </summary>
        protected abstract Task LoadAsync(bool refreshing = false);

        protected abstract Task ChangeCurrentMagasin(MagasinSearchResult magasin);
    }
}
