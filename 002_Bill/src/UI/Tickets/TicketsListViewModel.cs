/*
 * Loads and shows the ticket list for either one period or one store. OnAppearing reads the
 * navigation parameters: a start and end date pair if both are present, otherwise a store id and
 * name pair, and builds the title from them. LoadDataAsync then turns whichever fields were set
 * into a search payload, fetches the tickets through the cache service and maps them into
 * TicketList.
 */
using Bill.Data;
using Bill.Models.Services;
using Bill.Models.Tickets;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public class TicketsListViewModel : PageViewModelBase
    {
        /// <summary>
        /// Parameter keys shared with pages that push this one; TicketsMagasinItemViewModel sends
        /// the two store keys.
        /// </summary>
        internal const string StartDateKey = "datedebut";
        internal const string EndDateKey = "datefin";
        internal const string magasinKey = "id_magasin";
        internal const string magasinNameKey = "nommagasin";

        DateTime? _startDate;
        DateTime? _endDate;
        private string _idMagasin;
        private string _magasinName;
        string _title;
        public string Title
        {
            get => _title;
            set => SetDataBoundProperty(ref _title, value);
        }

        List<TicketCellItemViewModel> _ticketList;
        public List<TicketCellItemViewModel> TicketList
        {
            get => _ticketList;
            set => SetDataBoundProperty(ref _ticketList, value);
        }

        public TicketsListViewModel() : base(StatisticsInfo.Modules.Tickets, BatchProxyService.TrackView.TicketsFactures)
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            var paramStartDate = Parameters.FirstOrDefault(parameter => parameter.Key == StartDateKey);
            var paramEndtDate = Parameters.FirstOrDefault(parameter => parameter.Key == EndDateKey);

            // The date pair takes precedence: store parameters are read only when either date is
            // missing, so an instance filters by period or by store, never both.
            if (paramStartDate != null && paramEndtDate != null)
            {
                _startDate = Convert.ToDateTime(paramStartDate.Value);
                _endDate = Convert.ToDateTime(paramEndtDate.Value);
                // Only the start date shows in the title, as its month name and year; the end date
                // never appears.
                Title = string.Format(TextResources.TicketFacture_ListeTicket_Titre, $"{_startDate.Value.ToMonthName()} {_startDate.Value.Year}");
            }
            else
            {
                var paramMagasin = Parameters.FirstOrDefault(parameter => parameter.Key == magasinKey);
                var paramMagasinName = Parameters.FirstOrDefault(parameter => parameter.Key == magasinNameKey);


                if (paramMagasin != null && paramMagasinName != null)
                {
                    _idMagasin = paramMagasin.Value;
                    _magasinName = paramMagasinName.Value;
                    Title = string.Format(TextResources.TicketFacture_ListeTicket_Titre, $"{_magasinName}");
                }
            }

        }

        public override Task OnAppearingAsync() => LoadDataAsync();

        private async Task LoadDataAsync()
        {
            // After a non-empty list has loaded, later appearances skip the fetch; a failed or
            // empty response leaves TicketList null, so the next appearance fetches again.
            if (TicketList != null)
                return;

            IsLoading = true;
            var cacheService = DependencyService.Get<CRCCacheService>();

            TicketSearchPayload payload = null;

            if (_startDate.HasValue)
            {
                 payload = new TicketSearchPayload
                {
                    DateStart = _startDate,
                    DateEnd = _endDate
                };
            }

            // Built after the date payload, so a store id would replace it; with neither filter
            // set, the payload passed to the fetch stays null.
            if (_idMagasin != null)
            {
                payload = new TicketSearchPayload
                {
                    IdMagasin = _idMagasin,
                };
            }

            var response = await cacheService.FetchAsync<ListTicketResponse>(ServiceDescriptor.GET_TICKETS, ViewModelCancellationToken, payload, ignoreSSL: false);

            // A failed call, a missing list and an empty list are handled alike: loading stops and
            // no list is assigned.
            if (!response.IsSuccessful || response.ListTicket == null || !response.ListTicket.Any())
            {
                IsLoading = false;
                return;
            }

            TicketList = response?.ListTicket?.Select(item => new TicketCellItemViewModel(item)).ToList();
            IsLoading = false;
        }
    }
}
