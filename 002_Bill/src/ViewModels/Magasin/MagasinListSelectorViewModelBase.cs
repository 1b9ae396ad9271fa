/*
 * Base view model for a page that lists magasins under string group headings and lets the user
 * pick one. A change of search text, or the refresh command, reruns the subclass's LoadAsync,
 * which is expected to refill GroupedMagasins. Choosing an item records a selection statistic and
 * then passes the item to the subclass's ChangeCurrentMagasin. Map and back navigation are handled
 * here. Loading, switching and the around search are left abstract.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Bill.Business.Services.Statistics;
using Bill.Models.Magasin;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Utils.Extensions;
using Bill.Core.Commands;
using static Bill.Business.Services.BatchProxyService;

namespace Bill.ViewModels.Magasin
{
    public abstract class MagasinListSelectorViewModelBase : PageViewModelBase
    {
        private List<IGrouping<string, MagasinSearchItemViewModel>> _groupedMagasins = new List<IGrouping<string, MagasinSearchItemViewModel>>();
        private readonly FirebaseStatisticService _firebaseStatisticService;
        private string _searchText;
        private bool _tutorialMessageVisible;

        public List<IGrouping<string, MagasinSearchItemViewModel>> GroupedMagasins
        {
            get => _groupedMagasins;
            set => SetDataBoundProperty(ref _groupedMagasins, value);
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // LoadAsync runs only when SetDataBoundProperty reports a change, so assigning the
                // same text again does not reload. The returned task is not awaited here, so
                // typing can start several overlapping loads.
                if (SetDataBoundProperty(ref _searchText, value))
                {
                    LoadAsync().FireAndForget();
                }
            }
        }

        public bool TutorialMessageVisible
        {
            get => _tutorialMessageVisible;
            set => SetDataBoundProperty(ref _tutorialMessageVisible, value);
        }

        /// <summary>
        /// These two are plain auto-properties that raise no change notification, so they must be
        /// set before the view binds, as the subclass constructor does.
        /// </summary>
        public bool GoToMapVisible { get; set; }
        public bool BackButtonVisible { get; set; }

        protected MagasinListSelectorViewModelBase(StatisticsInfo.Modules statisticModuleKey, TrackView tagview = TrackView.None) : base(statisticModuleKey, tagview)
        {
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();
        }

        /// <summary>
        /// Each read of these properties builds a new command instance rather than reusing one.
        /// </summary>
        public ICommand GoToMapCommand => new Command(OnGoToMapCommand);
        public ICommand RefreshCommand => new Command(async () => await LoadAsync(true));
        public ICommand BackCommand => new Command(OnBackCommand);
        public ICommand SearchMagasinAroundCommand => new Command(SearchMagasinAround);
        public CommandAsync<MagasinSearchItemViewModel> SelectMagasinCommand => new CommandAsync<MagasinSearchItemViewModel>(OnSelectMagasinAsync);

        private void OnGoToMapCommand()
        {
            NavigationService.Push<MagasinListMapViewModel>();
        }

        private void OnBackCommand()
        {
            NavigationService.Pop();
        }

        /// <summary>
        /// The statistic is sent before the switch starts, so it is recorded even when
        /// ChangeCurrentMagasin later returns early or fails.
        /// </summary>
        private Task OnSelectMagasinAsync(MagasinSearchItemViewModel magasinSearchResult)
        {
            _firebaseStatisticService.SendSelectionMagasinEvent(magasinSearchResult);
            return ChangeCurrentMagasin(magasinSearchResult);
        }

        protected abstract Task LoadAsync(bool refreshing = false);
        protected abstract Task ChangeCurrentMagasin(MagasinSearchItemViewModel magasin);
        protected abstract void SearchMagasinAround();
    }
}
