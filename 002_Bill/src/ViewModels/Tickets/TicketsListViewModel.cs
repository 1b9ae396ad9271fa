/*
 * Shows a full ticket list filtered either by a date range or by a store, chosen from string
 * parameters added by the page that pushed it. OnAppearing reads those parameters into fields and
 * sets the title. Then base.OnAppearing leads to OnAppearingAsync and LoadDataAsync, which builds
 * the search payload from the fields. A loaded list is kept for the lifetime of the instance.
 * Empty or failed responses leave TicketList null, so the next appearance tries again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Tickets
{
    public class TicketsListViewModel : PageViewModelBase
    {
        #region Consts
        /// <summary>
        /// Parameter keys shared with TicketsHistoriqueViewModel, which sends the date range, and
        /// TicketsMagasinItemViewModel, which sends the store id and name.
        /// </summary>
        internal const string StartDateKey = "datedebut";
        internal const string EndDateKey = "datefin";
        internal const string magasinKey = "id_magasin";
        internal const string magasinNameKey = "nommagasin";
        #endregion

        #region Fields
        DateTime? _startDate;
        DateTime? _endDate;
        string _idMagasin;
        string _magasinName;
        string _title;
        List<TicketCellItemViewModel> _ticketList;
        #endregion

        #region Properties

        public string Title
        {
            get => _title;
            set => SetDataBoundProperty(ref _title, value);
        }

        public List<TicketCellItemViewModel> TicketList
        {
            get => _ticketList;
            set => SetDataBoundProperty(ref _ticketList, value);
        }

        #endregion

        #region Constructors

        public TicketsListViewModel() : base(StatisticsInfo.Modules.Tickets, TrackView.TicketsFactures)
        {
        }

        #endregion

        #region Methods

        public override void OnAppearing()
        {
            // The filter is read before base.OnAppearing, which starts the load (OnAppearingAsync).
            var startDateParameter = Parameters.FirstOrDefault(parameter => parameter.Key == StartDateKey);
            var endDateParameter = Parameters.FirstOrDefault(parameter => parameter.Key == EndDateKey);

            // The date pair wins: when both date keys are present, the store keys are never read.
            // Both values go through Convert.ToDateTime, which throws if either text does not
            // parse.
            if (startDateParameter != null && endDateParameter != null)
            {
                _startDate = Convert.ToDateTime(startDateParameter.Value);
                _endDate =  Convert.ToDateTime(endDateParameter.Value);

                // The title names only the start date's month, from ToMonthName, and its year.
                Title = string.Format(TextResources.TicketFacture_ListeTicket_Titre, $"{_startDate.Value.ToMonthName()} {_startDate.Value.Year}");
                base.OnAppearing();
                return;
            }

            var magasinParameter = Parameters.FirstOrDefault(parameter => parameter.Key == magasinKey);
            var magasinNameParameter = Parameters.FirstOrDefault(parameter => parameter.Key == magasinNameKey);

            // Both store keys are required. With neither pair complete, no filter field is set and
            // Title stays unset.
            if (magasinParameter != null && magasinNameParameter != null)
            {
                _idMagasin = magasinParameter.Value;
                _magasinName = magasinNameParameter.Value;

                Title = string.Format(TextResources.TicketFacture_ListeTicket_Titre, _magasinName);
            }

            base.OnAppearing();
        }

        public override Task OnAppearingAsync()
        {
            return LoadDataAsync();
        }

        async Task LoadDataAsync()
        {
            // Once a list has been shown, later appearances do not reload it.
            if (TicketList != null)
                return;

            IsLoading = true;

            // Stays null when no filter field was set, and the fetch is then made without a search
            // payload.
            TicketSearchPayload ticketSearch = null;
            if(_startDate != null)
            {
                ticketSearch = new TicketSearchPayload
                {
                    DateStart = _startDate,
                    DateEnd = _endDate
                };
            }
            // Built after the date payload, so if both fields held values the store filter would
            // replace the date filter.
            if(_idMagasin != null)
            {
                ticketSearch = new TicketSearchPayload
                {
                    IdMagasin = _idMagasin
                };
            }

            var response = await DependencyService.Get<CRCCacheService>().FetchAsync<ListTicketResponse>(ServiceDescriptor.GET_TICKETS, ViewModelCancellationToken, ticketSearch, true);

            if (!response.IsSuccessful || response.ListTicket == null || !response.ListTicket.Any())
            {
                IsLoading = false;
                return;
            }

            TicketList = response.ListTicket.Select(item => new TicketCellItemViewModel(item)).ToList();
            IsLoading = false;
        }
        #endregion
    }      
}
