/*
 * Runs a two-level date picker for ticket history. The top-level instance fetches a dictionary of
 * years to month labels and shows its keys. Picking a year pushes a second instance of this class
 * that already has SelectedYear and the month list set. Picking a month there builds a date range
 * for that month and pushes a TicketsListViewModel with the range as parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Data;
using Bill.Models.Services;
using Bill.Models.Tickets;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public class TicketsHistoriqueViewModel : PageViewModelBase
    {
        /// <summary>
        /// Maps each year key to its month labels; it is filled only on the top-level instance.
        /// </summary>
        private Dictionary<string, List<string>> _dateDictionary;

        private List<string> _dateList;

        public List<string> DateList
        {
            get => _dateList;
            set => SetDataBoundProperty(ref _dateList, value);
        }
        
        private string _title;
        public string Title
        {
            get => _title;
            set => SetDataBoundProperty(ref _title, value);
        }

        /// <summary>
        /// Empty on the top-level instance and set on the second level; DateSelected branches on
        /// it.
        /// </summary>
        public string SelectedYear
        {
            get;
            set;
        }

        /// <summary>
        /// Expression-bodied property, so each read creates a new Command.
        /// </summary>
        public Command<string> DateSelectedCommand => new Command<string>(DateSelected);
        
        public TicketsHistoriqueViewModel() : base(StatisticsInfo.Modules.Tickets, BatchProxyService.TrackView.TicketsFactures)
        {

        }

        public override Task OnAppearingAsync()
        {
            return LoadDataAsync();
        }

        private async Task LoadDataAsync()
        {
            // Skips the fetch on a second-level instance, which comes pre-filled, and on a
            // top-level instance that has already loaded.
            if (!string.IsNullOrEmpty(SelectedYear) || DateList != null)
                return;

            IsLoading = true;

            Title = TextResources.TicketFacture_Historique_TitreAnnée;

            var historyTicketResponse = await DependencyService.Get<CRCCacheService>()
                .FetchAsync<ListDateTicketResponse>(
                    ServiceDescriptor.GET_DATE_TICKETS, ViewModelCancellationToken, null, false, false);

            // On failure the dictionary stays null and the method returns with DateList unset.
            if (historyTicketResponse.IsSuccessful)
                _dateDictionary = historyTicketResponse.ListDate;

            if (_dateDictionary == null)
            {
                IsLoading = false;

                return;
            }

            ThreadHelper.InvokeOnUIThread(() =>
            {
                DateList = _dateDictionary.Keys.ToList();
                IsLoading = false;
            });
        }

        private void DateSelected(string stringDateItem)
        {
            if (string.IsNullOrEmpty(SelectedYear))
            {
                var ticketHistoriqueViewModel = new TicketsHistoriqueViewModel()
                {
                    SelectedYear = stringDateItem,
                    DateList = _dateDictionary[stringDateItem],
                    Title = string.Format(TextResources.TicketFacture_Historique_TitreMois, stringDateItem)
                };

                NavigationService.Push(ticketHistoriqueViewModel);
                
                return;
            }

            var dateDebut =
                IxneliaHelperExtensions.ConvertMonthYearToDate(stringDateItem + " " + SelectedYear);
            // Last day of the start month; for a February in a leap year, DaysInMonth gives 29.
            var dateFin = new DateTime(dateDebut.Year, dateDebut.Month, DateTime.DaysInMonth(dateDebut.Year, dateDebut.Month));

            var ticketListViewModel = new TicketsListViewModel();
            // Both dates are passed as DateTime.ToString() text, which depends on the current
            // culture.
            ticketListViewModel.AddParameter("datedebut", dateDebut.ToString());
            ticketListViewModel.AddParameter("datefin", dateFin.ToString());
            
            NavigationService.Push(ticketListViewModel);
        }
    }
}
