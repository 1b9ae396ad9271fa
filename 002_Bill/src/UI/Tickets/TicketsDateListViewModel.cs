/*
 * Loads a ticket list through the cached service request with the Top5 filter and exposes up to
 * four entries as cell view models for binding, plus a flag telling whether more exist. The
 * refresh command reruns the load while toggling the refreshing state, and a second command pushes
 * the history page. Failed or empty responses, and server or connection errors before any list was
 * shown, call ShowEmptyMode, which must be assigned before loading because it is invoked directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Models.Services;
using Bill.Models.Tickets;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public class TicketsDateListViewModel : PageViewModelBase
    {
        /// <summary>
        /// The last ticket list applied, kept so an unchanged response can skip rebuilding
        /// TicketList.
        /// </summary>
        private List<TicketItemResponse> _oldTicketList;
        private List<TicketCellItemViewModel> _ticketList;
        private bool _hasMoreTicket;
        public List<TicketCellItemViewModel> TicketList
        {
            get => _ticketList;
            set => SetDataBoundProperty(ref _ticketList, value);
        }
        public bool HasMoreTicket
        {
            get => _hasMoreTicket;
            set => SetDataBoundProperty(ref _hasMoreTicket, value);
        }
        public Action ShowEmptyMode { get; set; }
        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);
        public Command ShowHistoriqueCommand => new Command(ShowHistorique);
        public TicketsDateListViewModel() : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
        {
            
        }
        public async Task<bool> LoadDataAsync()
        {
            try
            {
                var ticketRequest = new TicketSearchPayload ()
                {
                    Filter = TicketSearchPayload.FilterType.Top5
                };
                var response = await DependencyService.Get<CRCCacheService>().FetchAsync<ListTicketResponse>(ServiceDescriptor.GET_TICKETS, ViewModelCancellationToken, ticketRequest);
                // The empty view is shown whenever the response fails or holds no tickets.
                {
                    if (!response.IsSuccessful || response.ListTicket?.Any() != true)
                    {
                        ShowEmptyMode();
                        return false;
                    }
                }
                // When IsEqualWith reports the new list matches the previous one, TicketList is
                // not reassigned, so bound views are not redrawn for the same data.
                if (_oldTicketList != null && _oldTicketList.Any() && _oldTicketList.IsEqualWith(response.ListTicket))
                {
                    return true;
                }
                _oldTicketList = response.ListTicket;
                // For example, five tickets give four cells and HasMoreTicket true, while exactly
                // four tickets give four cells and false.
                TicketList = response.ListTicket.Take(4).Select(item => new TicketCellItemViewModel(item)).ToList();
                HasMoreTicket = response.ListTicket.Count > 4;
                return true;
            }
            catch (Exception ex) when (ex is ServerException || ex is NoConnectionException)
            {
                // A list already on screen stays in place and the call still reports success; only
                // a page with no list yet switches to empty mode.
                if (TicketList == null)
                {
                    ShowEmptyMode();
                    return false;
                }
                return true;
            }
        }
        private async Task RefreshAsync()
        {
            IsRefreshing = true;
            await LoadDataAsync();
            IsRefreshing = false;
        }
        private void ShowHistorique()
        {
            NavigationService.Push<TicketsHistoriqueViewModel>();
        }
    }
}
