/*
 * Drives a two-level history picker. An instance without SelectedYear fetches a dictionary that
 * maps top-level keys to lists of sub-items, and shows the keys. Selecting a key pushes a second
 * instance pre-filled with SelectedYear, that key's list and a month title. Selecting an item on
 * the second level combines it with SelectedYear into a date and opens TicketsListViewModel for
 * that whole month. The second instance never fetches, because LoadDataAsync returns early when
 * SelectedYear or DateList is already set.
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
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Tickets
{
    public class TicketsHistoriqueViewModel : PageViewModelBase
    {
        #region Fields
        /// <summary>
        /// Filled only on the first level. The second-level instance is built without it, and
        /// DateSelected then always takes the month branch, which does not read it.
        /// </summary>
        Dictionary<string, List<string>> _dateDictionary;
        string _title;
        List<string> _dateList;
        #endregion

        #region Properties

        public List<string> DateList
        {
            get => _dateList;
            set => SetDataBoundProperty(ref _dateList, value);
        }

        public string Title
        {
            get => _title;
            set => SetDataBoundProperty(ref _title, value);
        }

        public string SelectedYear { get; set; }

        #endregion

        #region Commands

        public Command<string> DateSelectedCommand => new Command<string>(DateSelected);

        #endregion

        #region Constructors

        public TicketsHistoriqueViewModel() : base(StatisticsInfo.Modules.Tickets, TrackView.TicketsFactures)
        {
        }

        #endregion

        #region Methods

        public override Task OnAppearingAsync()
        {
            return LoadDataAsync();
        }

        async Task LoadDataAsync()
        {
            // This check also stops a first-level page from fetching again when it is shown again,
            // since DateList stays set.
            if (!string.IsNullOrEmpty(SelectedYear) || DateList != null)
                return;

            IsLoading = true;
            Title = TextResources.TicketFacture_Historique_TitreAnnée;

            var response = await DependencyService.Get<CRCCacheService>().FetchAsync<ListDateTicketResponse>(ServiceDescriptor.GET_DATE_TICKETS, ViewModelCancellationToken);

            // A failed response leaves the previous dictionary in place. On the first load that is
            // null, and the page simply stops loading.
            if (response.IsSuccessful)
                _dateDictionary = response.ListDate;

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

        void DateSelected(string stringDateItem)
        {

            if (string.IsNullOrEmpty(SelectedYear))
            {
                var viewModel = new TicketsHistoriqueViewModel
                {
                    SelectedYear = stringDateItem,
                    DateList = _dateDictionary[stringDateItem],
                    Title = string.Format(TextResources.TicketFacture_Historique_TitreMois, stringDateItem)
                };

                NavigationService.Push(viewModel);
            }
            else
            {
                // The "month year" text is parsed by ConvertMonthYearToDate. The end date is the
                // last day of that month from DaysInMonth, e.g. the 29th for a February in a leap
                // year.
                var dateItem = $"{stringDateItem} {SelectedYear}".ConvertMonthYearToDate();
                var dateFinale = new DateTime(dateItem.Year, dateItem.Month, DateTime.DaysInMonth(dateItem.Year, dateItem.Month));

                var viewModel = new TicketsListViewModel();
                // Dates travel as strings and are parsed back with Convert.ToDateTime in
                // TicketsListViewModel.OnAppearing.
                viewModel.AddParameter(TicketsListViewModel.StartDateKey, dateItem.ToString());
                viewModel.AddParameter(TicketsListViewModel.EndDateKey, dateFinale.ToString());

                NavigationService.Push(viewModel);
            }
        }

        #endregion
    }
}
