/*
 * Loads the warranty tickets through the cache service each time the page appears and turns them
 * into cell view models on the UI thread. HasNoData decides which of the two refresh commands can
 * run: one serves the filled list and the other the empty-state view. If a fetch returns a list
 * equal to the one already shown, the cells are not rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Models.Services;
using Bill.Models.Tickets;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    /// <summary>
    /// VM pour Tickets/Garantie
    /// </summary>
    public class TicketsGarantieListViewModel : PageViewModelBase
    {
        /// <summary>
        /// Last non-empty list that was turned into cells; compared with each new fetch. It is set
        /// to null when a fetch comes back empty, so the next non-empty result always rebuilds the
        /// cells.
        /// </summary>
        private List<TicketItemResponse> _oldTicketList;

        private List<TicketCellItemViewModel> _ticketList;
        /// <summary>
        /// Liste des tickets de garantie
        /// </summary>
        public List<TicketCellItemViewModel> TicketGarantieList
        {
            get => _ticketList;
            set => SetDataBoundProperty(ref _ticketList, value);
        }

        private bool _hasNoData;
        public bool HasNoData
        {
            get => _hasNoData;
            set => SetDataBoundProperty(ref _hasNoData, value);
        }

        public CommandAsync RefreshCommand { get; private set; }
        public CommandAsync RefreshEmptyModeCommand { get; private set; }

        public TicketsGarantieListViewModel() : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
        {
            // Both commands run RefreshAsync, but their CanExecute checks are opposite, so only
            // one is enabled at a time; ChangeCanExecute must follow every change to HasNoData.
            RefreshCommand = new CommandAsync(RefreshAsync, () => !HasNoData);
            RefreshEmptyModeCommand = new CommandAsync(RefreshAsync, () => HasNoData);
        }

        public override Task OnAppearingAsync()
        {
            return LoadDataAsync();
        }

        private async Task LoadDataAsync(bool showLoader = true)
        {
            if (showLoader)
                IsLoading = true;

            ListTicketResponse ticketGarantieListResponse =
                await DependencyService.Get<CRCCacheService>().FetchAsync<ListTicketResponse>(
                    ServiceDescriptor.GET_TICKETS, ViewModelCancellationToken,
                    new TicketSearchPayload()
                    {
                        Filter = TicketSearchPayload.FilterType.Garantie
                    }, true, false);

            // A null and an empty ListTicket both take this branch.
            if (ticketGarantieListResponse.ListTicket?.Any() != true)
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    _oldTicketList = null;
                    HasNoData = true;
                    IsLoaded = true;
                    IsLoading = false;
                    RefreshCommand.ChangeCanExecute();
                    RefreshEmptyModeCommand.ChangeCanExecute();
                });

                return;
            }

            // If the data is unchanged, only the loading flags are reset; HasNoData, the cells and
            // the command states stay as they were.
            if (_oldTicketList != null 
                && _oldTicketList.Any()
                && _oldTicketList.IsEqualWith(ticketGarantieListResponse.ListTicket))
            {
                IsLoading = false;
                IsLoaded = true;

                return;
            }

            // Stored before the UI update so that the next load compares against this result.
            _oldTicketList = ticketGarantieListResponse.ListTicket;

            ThreadHelper.InvokeOnUIThread(() =>
            {
                TicketGarantieList = ticketGarantieListResponse.ListTicket
                    .Select(item => new TicketCellItemViewModel(item))?.ToList();
                IsLoading = false;
                HasNoData = false;
                IsLoaded = true;
                RefreshCommand.ChangeCanExecute();
                RefreshEmptyModeCommand.ChangeCanExecute();
            });
        }

        private async Task RefreshAsync()
        {
            // Calls LoadDataAsync with showLoader false, so a refresh raises only IsRefreshing and
            // leaves IsLoading as it was.
            IsRefreshing = true;
            await LoadDataAsync(false);
            IsRefreshing = false;
        }
    }
}
