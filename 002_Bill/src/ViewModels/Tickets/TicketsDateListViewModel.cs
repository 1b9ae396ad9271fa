/*
 * Loads the latest tickets with the Top5 filter for the date tab and exposes at most four of them
 * as cells, plus a flag saying whether more exist. LoadDataAsync returns whether there is
 * something to display. When there is nothing, it calls ShowEmptyMode, which the owner must assign
 * before loading. The last response list is kept, so a reload skips rebuilding the cells when
 * nothing changed. Server or connection failures keep whatever is already shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Extensions;
using Bill.Core.Commands;
using Xamarin.Forms;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Tickets
{
    public class TicketsDateListViewModel : PageViewModelBase
    {
        #region Fields
        /// <summary>
        /// Last response list, compared on each load to detect unchanged tickets.
        /// </summary>
        List<TicketItemResponse> _oldTicketList;
        List<TicketCellItemViewModel> _ticketList;
        bool _hasMoreTicket;
        #endregion

        #region Properties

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

        /// <summary>
        /// Called without a null check whenever there is nothing to show. TicketsTabsViewModel
        /// assigns it in its constructor.
        /// </summary>
        public Action ShowEmptyMode { get; set; }

        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);

        #endregion

        #region Commands

        public Command ShowHistoriqueCommand => new Command(ShowHistorique);

        #endregion

        #region Constructors
        public TicketsDateListViewModel() : base(StatisticsInfo.Modules.Tickets)
        {
           
        }
        #endregion

        #region Methods
        public async Task<bool> LoadDataAsync()
        {
            try
            {
                var ticketSearch = new TicketSearchPayload
                {
                    Filter = TicketSearchPayload.FilterType.Top5
                };
                var response = await DependencyService.Get<CRCCacheService>().FetchAsync<ListTicketResponse>(ServiceDescriptor.GET_TICKETS, ViewModelCancellationToken, ticketSearch, true, true);

                if (TicketList != null && !TicketList.Any())// if is refresh action but we have no data before
                {
                    if (!response.IsSuccessful || response.ListTicket?.Any() != true)// We still have no data
                    {
                        ShowEmptyMode();
                        return false;
                    }
                }

                // Same tickets as last time: the current cells stay and data is reported present,
                // so the bound list is not replaced.
                if (_oldTicketList != null && _oldTicketList.Any() && _oldTicketList.IsEqualWith(response.ListTicket))
                    return true;

                _oldTicketList = response.ListTicket;

                if (_oldTicketList == null || !_oldTicketList.Any())
                {
                    ShowEmptyMode();
                    return false;
                }

                // Example: seven tickets give four cells and HasMoreTicket true, while exactly
                // four tickets give four cells and false.
                TicketList = response.ListTicket
                .Take(4)
                .Select(item => new TicketCellItemViewModel(item)).ToList();
                HasMoreTicket = response.ListTicket.Count > 4;
                return true;
            }
            catch (Exception exception) when (exception is ServerException || exception is NoConnectionException)
            {
                if (TicketList == null)
                {
                    ShowEmptyMode();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The boolean result is ignored here; the empty state still reaches the owner through
        /// ShowEmptyMode.
        /// </summary>
        async Task RefreshAsync()
        {
            IsRefreshing = true;
            await LoadDataAsync();
            IsRefreshing = false;
        }

        void ShowHistorique()
        {
            NavigationService.Push<TicketsHistoriqueViewModel>();
        }
        #endregion
    }
}
