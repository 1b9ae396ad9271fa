/*
 * Loads tickets matching the Garantie filter into one observable collection that is updated in
 * place. Each load takes one of three paths. On an empty response it clears the list and sets
 * HasNoData. When the tickets equal the previous response it leaves the list untouched. Otherwise
 * it replaces the whole range. All three paths end with IsLoaded set and IsLoading cleared. The
 * loader shows when the page appears but not on pull-to-refresh.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Services;
using Bill.Business.Utils.Extensions;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Xamarin.Forms;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Tickets
{
    public class TicketsGarantieListViewModel : PageViewModelBase
    {
        #region Fields
        /// <summary>
        /// Previous ticket list. It is reset to null on an empty response, so the next non-empty
        /// response is always applied.
        /// </summary>
        List<TicketItemResponse> _oldTicketList;
        bool _hasNoData;
        #endregion

        #region Properties

        /// <summary>
        /// Kept as a single instance and filled with ReplaceRange or Clear, so the view sees item
        /// changes without the property itself being reassigned.
        /// </summary>
        public ObservableRangeCollection<TicketCellItemViewModel> TicketGarantieList { get; set; } = new ObservableRangeCollection<TicketCellItemViewModel>();

        public bool HasNoData
        {
            get => _hasNoData;
            set => SetDataBoundProperty(ref _hasNoData, value);
        }

        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);

        #endregion

        #region Constructors

        public TicketsGarantieListViewModel() : base(StatisticsInfo.Modules.Tickets)
        {
        }

        #endregion

        #region Methods

        public override Task OnAppearingAsync()
        {
            return LoadDataAsync();
        }

        /// <summary>
        /// Returns true only when the collection was rebuilt with new tickets.
        /// </summary>
        async Task<bool> LoadDataAsync(bool showLoader = true)
        {
            if (showLoader)
                IsLoading = true;

            var ticketSearch = new TicketSearchPayload
            {
                Filter = TicketSearchPayload.FilterType.Garantie
            };
            var response = await DependencyService.Get<CRCCacheService>().FetchAsync<ListTicketResponse>(ServiceDescriptor.GET_TICKETS, ViewModelCancellationToken, ticketSearch, true);

            // A null ListTicket is treated the same as an empty one and takes the empty branch.
            if (response.ListTicket?.Any() != true)
            {
                TicketGarantieList.Clear();
                _oldTicketList = null;
                HasNoData = true;
                IsLoaded = true;
                IsLoading = false;
                return false;
            }

            // Unchanged tickets: the collection is not touched, so the view keeps its current
            // items.
            if (_oldTicketList != null && _oldTicketList.Any() && _oldTicketList.IsEqualWith(response.ListTicket))
            {
                IsLoaded = true;
                IsLoading = false;
                return false;
            }

            _oldTicketList = response.ListTicket;

            var ticketGarantieList = _oldTicketList.Select(item => new TicketCellItemViewModel(item)).ToList();
            TicketGarantieList.ReplaceRange(ticketGarantieList);
            HasNoData = false;
            IsLoaded = true;
            IsLoading = false;
            return true;
        }

        async Task RefreshAsync()
        {
            IsRefreshing = true;
            // Passing false keeps IsLoading off, because the refresh indicator is driven by
            // IsRefreshing instead.
            await LoadDataAsync(false);
            IsRefreshing = false;
        }
        #endregion
    }
}
