/*
 * Hosts the three ticket tabs (date, store and warranty) as child view models, and owns the
 * page-level loading and empty states. On appearing, it calls OnAppearing on the store and
 * warranty tabs, then loads the date tab. Only the date tab's result decides HasNoData. The date
 * tab reports emptiness both through its return value and through ShowEmptyMode, which is wired
 * here to set HasNoData.
 */
using System.Threading.Tasks;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Tickets
{
    public class TicketsTabsViewModel : PageViewModelBase
    {
        #region Consts
        internal const string RootLink = "compte/tickets";
        #endregion

        #region Fields
        TicketsDateListViewModel _ticketsDateViewModel;
        bool _hasNoData;
        /// <summary>
        /// Set after the first load that finds tickets. From then on, loads and refreshes no longer
        /// show the loader.
        /// </summary>
        bool _hasSomeDataOnce;
        #endregion

        #region Properties
        
        public TicketsDateListViewModel TicketsDateViewModel
        {
            get => _ticketsDateViewModel;
            set => SetDataBoundProperty(ref _ticketsDateViewModel, value);
        }
        
        public TicketsMagasinListViewModel TicketsMagasinViewModel
        {
            get => _ticketsMagasinViewModel;
            set => SetDataBoundProperty(ref _ticketsMagasinViewModel, value);
        }

        public TicketsGarantieListViewModel TicketsGarantieViewModel
        {
            get => _ticketsGarantieViewModel;
            set => SetDataBoundProperty(ref _ticketsGarantieViewModel, value);
        }

        public bool HasNoData
        {
            get => _hasNoData;
            set => SetDataBoundProperty(ref _hasNoData, value);
        }

        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);

        #endregion

        #region Constructors

        /// <summary>
        /// The store and warranty tabs are created here and loaded when this page appears.
        /// </summary>
        TicketsMagasinListViewModel _ticketsMagasinViewModel = new TicketsMagasinListViewModel();
        TicketsGarantieListViewModel _ticketsGarantieViewModel = new TicketsGarantieListViewModel();

        public TicketsTabsViewModel() : base(StatisticsInfo.Modules.Tickets, TrackView.TicketsFactures)
        {
            // The callback must be in place before the date tab's LoadDataAsync runs, because that
            // method calls it without a null check.
            _ticketsDateViewModel = new TicketsDateListViewModel
            {
                ShowEmptyMode = () => HasNoData = true
            };
        }

        #endregion

        #region Methods

        public override Task OnAppearingAsync()
        {
            // The store and warranty tabs get their appearance call here, before the date tab
            // loads. Their results do not affect HasNoData.
            TicketsMagasinViewModel.OnAppearing();
            TicketsGarantieViewModel.OnAppearing();
            return LoadDataAsync();
        }

        async Task LoadDataAsync()
        {
            if (!_hasSomeDataOnce)
                IsLoading = true;

            var responseHasData = await TicketsDateViewModel.LoadDataAsync();
            // A false result covers both empty data and a failure before any list was loaded, so
            // both end in the empty state.
            if (!responseHasData)
            {
                HasNoData = true;
                IsLoading = false;
                return;
            }

            // On success, the empty state is cleared and the page records that data was seen, all
            // on the UI thread.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                _hasSomeDataOnce = true;
                HasNoData = false;
                IsLoading = false;
            });
        }

        async Task RefreshAsync()
        {
            IsRefreshing = true;
            await LoadDataAsync();
            IsRefreshing = false;
        }

        #endregion
    }
}
