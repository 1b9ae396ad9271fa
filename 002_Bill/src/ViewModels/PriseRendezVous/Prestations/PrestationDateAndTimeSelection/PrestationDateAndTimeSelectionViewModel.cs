/*
 * Drives a week-by-week picker of appointment dates and times for the concept and service chosen
 * earlier in the booking flow, read from PriseRendezVousViewModelData. Each load fetches
 * availabilities starting at _currentStartDate, builds one date item per returned date, and
 * through the PrestationDateChoiceList setter rebuilds the selector strings and the selected date.
 * Week navigation and the date picker move _currentStartDate and reload. Any change of week, start
 * date or date index clears the chosen time, which disables ValidateCommand. Validate stores the
 * chosen time in the shared booking data and pushes the contact-details step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Utils.Extensions;
using Bill.Core.Commands;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.ViewModels.PriseRendezVous.Prestations.PrestationDateAndTimeSelection
{
    public class PrestationDateAndTimeSelectionViewModel : PageViewModelBase
    {
        /// <summary>
        /// Converts week offsets into day offsets.
        /// </summary>
        private const int DaysByWeekCount = 7;
        
        /// <summary>
        /// Fixed to today's date when the view model is created.
        /// </summary>
        public DateTime MinimumStartDate { get; } = DateTime.Today;

        private List<PrestationDateItemViewModel> _prestationDateChoiceList;
        public List<PrestationDateItemViewModel> PrestationDateChoiceList 
        {
            get => _prestationDateChoiceList;
            private set
            {
                _prestationDateChoiceList = value;
                // Assigning this list always rebuilds the selector strings, whose setter then
                // refreshes SelectedDateChoice, so both lists stay aligned index for index.
                PrestationDateSelectorList = _prestationDateChoiceList.Select(prestationDateChoice => prestationDateChoice.FormattedDate).ToList();
            }
        }

        private List<string> _prestationDateSelectorList;
        public List<string> PrestationDateSelectorList 
        {
            get => _prestationDateSelectorList;
            private set
            {
                SetDataBoundProperty(ref _prestationDateSelectorList, value);
                // Reads the list at the current index without changing it; an index past the end
                // of the list gives no selected date.
                SelectedDateChoice = PrestationDateChoiceList.ElementAtOrDefault(_dateSelectorIndex);
            }
        }

        private int _dateSelectorIndex;
        public int DateSelectorIndex
        {
            get => _dateSelectorIndex;
            set
            {
                // Only a real change clears times and moves the selected date. When LoadAsync
                // resets an index that is already 0, nothing happens here, and the selector-list
                // setter has already picked index 0 of the new list.
                if (SetDataBoundProperty(ref _dateSelectorIndex, value))
                {
                    UnselectAllTimeChoices();
                    SelectedDateChoice = PrestationDateChoiceList.ElementAtOrDefault(_dateSelectorIndex);
                }
            }
        }

        private PrestationDateItemViewModel _selectedDateChoice;
        public PrestationDateItemViewModel SelectedDateChoice
        {
            get => _selectedDateChoice;
            private set => SetDataBoundProperty(ref _selectedDateChoice, value);
        }

        private PrestationTimeItemViewModel _selectedTimeChoice;
        public PrestationTimeItemViewModel SelectedTimeChoice
        {
            get => _selectedTimeChoice;
            private set
            {
                // Every assignment, including null, re-evaluates whether ValidateCommand can run.
                _selectedTimeChoice = value;
                ValidateCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// The first date requested from the server; it moves with week navigation, the date picker
        /// and the first date of each response.
        /// </summary>
        private DateTime _currentStartDate = DateTime.Today;
        /// <summary>
        /// Counts weeks moved forward since the first display; it only decides whether the
        /// previous-week button shows.
        /// </summary>
        private int _displayedWeekIndex;
        private bool _isDisplayPreviousWeekVisible;
        public bool IsDisplayPreviousWeekVisible
        {
            get => _isDisplayPreviousWeekVisible;
            private set => SetDataBoundProperty(ref _isDisplayPreviousWeekVisible, value);
        }

        public Command<PrestationTimeItemViewModel> SelectTimeCommand => new(SelectTime);

        public CommandAsync DisplayNextWeekCommand => new(DisplayNextWeekAsync);

        public CommandAsync DisplayPreviousWeekCommand => new(DisplayPreviousWeekAsync);

        public CommandAsync<DateTime> ChangeStartDateCommand => new(ChangeStartDateAsync);

        /// <summary>
        /// Created once, unlike the expression-bodied commands, so ChangeCanExecute in
        /// SelectedTimeChoice's setter acts on the same instance handed out to callers.
        /// </summary>
        public Command ValidateCommand { get; }

        public PrestationDateAndTimeSelectionViewModel() : base(
            Business.Services.Statistics.StatisticsInfo.Modules.None,
            Business.Services.BatchProxyService.TrackView.None)
        {
            ValidateCommand = new Command(Validate, CanValidate);
        }

        
        public override async Task OnAppearingAsync()
        {
            try
            {
                // False during this load and passed in the payload, so loads from OnAppearingAsync
                // send false and later navigation loads send true.
                IsLoaded = false;
                await LoadAsync();
            }
            finally
            {
                IsLoaded = true;
            }
        }

        private async Task LoadAsync()
        {
            try
            {
                IsLoading = true;
                
                var cacheService = DependencyService.Get<Business.Services.CRCCacheService>();
                var payload = new Business.Models.PriseRendezVous.PrestationDateAndTime
                    .PrestationDateAndTimeSelectionPayload(
                        PriseRendezVousViewModelData.ConceptData.ConceptId,
                        PriseRendezVousViewModelData.PrestationData.PrestationId,
                        _currentStartDate, IsLoaded);
                
                var result = await cacheService.FetchAsync<Business.Models.PriseRendezVous.PrestationDateAndTime
                        .PrestationDateAndTimeSelectionResponse>(Business.Models.Services.ServiceDescriptor.GET_DATES_PRESTATION,
                    ViewModelCancellationToken, payload);

                if (!result.IsSuccessful)
                {
                    // When cancellation was requested the failure is dropped without showing an
                    // error.
                    if (!ViewModelCancellationToken.IsCancellationRequested)
                    {
                        PrestationPageLoadErrorHandler.HandleOnPageLoadServerError(result, NavigationService);
                    }

                    // The finally block still runs: the previous list stays and the index goes
                    // back to 0.
                    return;
                }

                if (result.TimeAvailabilityByDate.Any())
                {
                    //Avoid displaying dates with no available time if start is in the past
                    _currentStartDate = result.TimeAvailabilityByDate.First().Key;
                }
                
                // One item per returned date. A missing time list becomes an empty one, giving a
                // date with no times, and every time item shares SelectTimeCommand.
                PrestationDateChoiceList = result.TimeAvailabilityByDate
                .Select(timeAvailability => new PrestationDateItemViewModel(
                        timeAvailability.Key,
                        timeAvailability.Value.TimeInfo,
                        (timeAvailability.Value.AvailableDateTime ?? new List<Business.Models.PriseRendezVous.PrestationDateAndTime.PrestationTimeResponse>())
                            .Select(prestationHoraireForDateResponse => prestationHoraireForDateResponse.AvailableDateTime).ToList(),
                        SelectTimeCommand
                    )).ToList();
            }
            finally
            {
                IsLoading = false;
                // Runs after every load attempt, so each load shows the first date.
                DateSelectorIndex = 0;
            }
        }
        
        private void SelectTime(PrestationTimeItemViewModel selectedTimeChoice)
        {
            // Clearing every time first keeps at most one time selected across all dates.
            UnselectAllTimeChoices();
            selectedTimeChoice.IsSelected = true;
            SelectedTimeChoice = selectedTimeChoice;
        }

        private void UnselectAllTimeChoices()
        {
            SelectedTimeChoice = null;
            // Dates without times have a null TimeChoiceList, so an empty list stands in to skip
            // them.
            PrestationDateChoiceList
                .SelectMany(prestationDateChoice => prestationDateChoice.TimeChoiceList ?? new List<PrestationTimeItemViewModel>())
                .ForEach(prestationTimeChoice => prestationTimeChoice.IsSelected = false);
        }

        private Task DisplayNextWeekAsync()
        {
            return ChangeWeekIndexAsync(1);
        }

        private Task DisplayPreviousWeekAsync()
        {
            return ChangeWeekIndexAsync(-1);
        }

        private Task ChangeWeekIndexAsync(int weekOffset)
        {
            SelectedTimeChoice = null;

            // With an offset of -1, a start on day 10 of a month moves to day 3; the next response
            // can move it again to its first returned date.
            _currentStartDate = _currentStartDate.AddDays(weekOffset * DaysByWeekCount);

            _displayedWeekIndex += weekOffset;
            // The previous-week button shows only while forward moves outnumber backward ones.
            IsDisplayPreviousWeekVisible = _displayedWeekIndex > 0;

            return LoadAsync();
        }

        private Task ChangeStartDateAsync(DateTime date)
        {
            SelectedTimeChoice = null;

            // Whole weeks between the picked date and the current start, truncated toward zero: 10
            // days ahead gives 1, 6 days gives 0, 10 days back gives -1.
            int weekOffset = (int)(date - _currentStartDate).TotalDays / DaysByWeekCount;
            _displayedWeekIndex += weekOffset;
            // Clamped at 0, so picking a date before the first displayed week keeps the
            // previous-week button hidden.
            _displayedWeekIndex = Math.Max(_displayedWeekIndex, 0);
            IsDisplayPreviousWeekVisible = _displayedWeekIndex > 0;
            _currentStartDate = date;
           
            return LoadAsync();
        }

        private bool CanValidate()
        {
            return SelectedTimeChoice != null;
        }
        
        private void Validate()
        {
            // Runs only through ValidateCommand, whose CanValidate check requires a chosen time.
            PriseRendezVousViewModelData.PrestationSelectDateTimeData.SelectedDateTime = SelectedTimeChoice.Time;

            NavigationService.Push(new Bill.ViewModels.PriseRendezVous.PriseRendezVousContactDetails.PriseRendezVousContactDetailsViewModel());
        }
    }
}
