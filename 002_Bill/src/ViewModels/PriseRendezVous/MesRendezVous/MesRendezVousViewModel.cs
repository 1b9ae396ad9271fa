/*
 * Loads the user's appointments through the cache service, turns the upcoming and past responses
 * into item view models, and shows them in one bindable list with upcoming ones first. Each item
 * receives the same set of commands from this view model, so sharing, map directions, calling,
 * adding to the calendar, cancelling and opening the detail page all run here with the tapped item
 * as argument. LoadAsync is the single load path: page appearance, pull-to-refresh and a
 * successful cancellation all end in it, and each time it replaces the whole list.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.PriseRendezVous;
using Bill.Business.Models.PriseRendezVous.MesRendezVous;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Helpers;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Bill.ViewModels.PriseRendezVous.MesRendezVous.DetailRendezVous;
using Bill.ViewModels.PriseRendezVous.MesRendezVous.Item;
using Xamarin.Essentials;
using Xamarin.Forms;
using Map = Xamarin.Essentials.Map;

namespace Bill.ViewModels.PriseRendezVous.MesRendezVous
{
    public class MesRendezVousViewModel : PageViewModelBase
    {
        private readonly CalendarClient _calendarClient;
        /// <summary>
        /// Refilled as a whole by LoadAsync on every load; items are never added or removed one by
        /// one here.
        /// </summary>
        public ObservableRangeCollection<MesRendezVousItemViewModel> RendezVousList { get; set; } = new();
        /// <summary>
        /// Each command property builds a new command object on every read, so items hold the
        /// instances read while LoadAsync was building them.
        /// </summary>
        public CommandAsync RefreshCommand => new(RefreshAsync);
        public Command<MesRendezVousItemViewModel> ShareRendezVousCommand => new(ShareRendezVous);
        public Command<MesRendezVousItemViewModel> DirectionConceptCommand => new(DirectionConcept);
        public Command<MesRendezVousItemViewModel> CallConceptCommand => new(CallConcept);
        public Command<MesRendezVousItemViewModel> AddToCalendarCommand => new(AddToCalendar);
        public CommandAsync<MesRendezVousItemViewModel> CancelRendezVousCommand => new(CancelRendezVousAsync);
        public Command<MesRendezVousItemViewModel> GoToRendezVousDetailCommand => new(GoToRendezVousDetail);
        
        public MesRendezVousViewModel() : base(Business.Services.Statistics.StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
        {
        }

        public override async Task OnAppearingAsync()
        {
            try
            {
                // Reset in finally, so a failed or cancelled load still leaves the page out of its
                // loading state.
                IsLoading = true;
                await LoadAsync();
            }
            finally
            {
                IsLoading = false;
            }
        }
        
        private async Task LoadAsync()
        {
            var cacheService = DependencyService.Get<CRCCacheService>();
            var result = await cacheService.FetchAsync<MesRendezVousReponse>(ServiceDescriptor.GET_PRISE_RENDEZVOUS,
                ViewModelCancellationToken, true);

            // On failure the shared page-load error handler takes over with the navigation
            // service, and the list keeps its previous contents.
            if (!result.IsSuccessful)
            {
                PrestationPageLoadErrorHandler.HandleOnPageLoadServerError(result, NavigationService);
                return;
            }
            
            // Upcoming and past items get identical commands; only the status passed in differs.
            var listRdvUpcoming = result.RendezVousUpcoming.Select(rendezVousItemResponse => new MesRendezVousItemViewModel(
                rendezVousItemResponse,
                StatusPriseRendezVous.Upcoming,
                ShareRendezVousCommand,
                DirectionConceptCommand,
                CallConceptCommand,
                AddToCalendarCommand,
                CancelRendezVousCommand,
                GoToRendezVousDetailCommand)).ToList();
            
            var listRdvPast = result.RendezVousPast.Select(rendezVousItemResponse => new MesRendezVousItemViewModel(
                rendezVousItemResponse,
                StatusPriseRendezVous.Passed,
                ShareRendezVousCommand,
                DirectionConceptCommand,
                CallConceptCommand,
                AddToCalendarCommand,
                CancelRendezVousCommand,
                GoToRendezVousDetailCommand)).ToList();

            // Only the first item of each group shows its section header: 3 upcoming and 2 past
            // give headers on items 0 and 3 of the combined list, and an empty group shows no
            // header.
            if (listRdvUpcoming.Any())
            {
                listRdvUpcoming.First().IsHeaderVisible = true;
            }

            if (listRdvPast.Any())
            {
                listRdvPast.First().IsHeaderVisible = true;
            }

            // Upcoming first, then past; within each group the order is the one the response
            // gives.
            var completeList = listRdvUpcoming.Concat(listRdvPast).ToList();

            RendezVousList.ReplaceRange(completeList);
        }

        private async Task RefreshAsync()
        {
            // Drives the pull-to-refresh indicator instead of IsLoading.
            IsRefreshing = true;
            await LoadAsync();
            IsRefreshing = false;
        }
        
        private void ShareRendezVous(MesRendezVousItemViewModel itemViewModel)
        {
            var messageBody = this.FormatRendezVousItemContent(itemViewModel);
            var shareTextRequest = new ShareTextRequest
            {
                Text = messageBody,
                Subject = $"{TextResources.PriseRendezVous_Mes_RendezVous_Share_Title} : {itemViewModel.ConceptName}",
                Title = $"{TextResources.PriseRendezVous_Mes_RendezVous_Share_Title} : {itemViewModel.ConceptName}"
            };
            // The share request is started without being awaited; the command returns as soon as
            // it is issued.
            Share.RequestAsync(shareTextRequest);
        }

        /// <summary>
        /// Builds three lines: the appointment label with slot and concept name, a blank line, then
        /// the category and service labels, for example "label slot - concept", "", "category -
        /// service".
        /// </summary>
        private string FormatRendezVousItemContent(MesRendezVousItemViewModel itemViewModel)
        {
            var sb = new StringBuilder();

            sb.AppendLine(
                $"{TextResources.PriseRendezVous_Mes_RendezVous_Share_Content_RendezVous} {itemViewModel.CreneauRendezVous} - {itemViewModel.ConceptName}");
            sb.AppendLine();

            sb.AppendLine($"{itemViewModel.LibelleCategoriePrestation} - {itemViewModel.LibellePrestation}");

            return sb.ToString();
        }

        private void DirectionConcept(MesRendezVousItemViewModel itemViewModel)
        {
            try
            {
                // Exceptions raised while starting the map launch are logged instead of leaving
                // the command.
                Map.OpenAsync(new Location(itemViewModel.Latitude, itemViewModel.Longitude),
                    new MapLaunchOptions {Name = itemViewModel.ConceptName, NavigationMode = NavigationMode.Default});
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
            }
        }

        private void CallConcept(MesRendezVousItemViewModel itemViewModel)
        {
            try
            {
                // Spaces and dots are removed before dialling, so "01 23.45" becomes "012345".
                var phoneNumberToCall = itemViewModel.ConceptPhoneNumber.Replace(" ", string.Empty).Replace(".", string.Empty);
                PhoneDialer.Open(phoneNumberToCall);
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
            }
        }

        private void AddToCalendar(MesRendezVousItemViewModel itemViewModel)
        {
            try
            {
                // A new calendar client is created for each call; any exception is logged.
                var calendarClient = new CalendarClient(); 
                calendarClient.AddEventToCalendar(itemViewModel.IcsString, null);
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
            }
        }

        private async Task CancelRendezVousAsync(MesRendezVousItemViewModel itemViewModel)
        {
            try
            {
                // Nothing is sent unless the user answers yes to the prompt.
                var confirm = await Application.Current.MainPage.DisplayAlert(TextResources.PriseRendezVous_Mes_RendezVous_Confirmation_Annuler_Rdv, null, TextResources.Commun_PopUp_Oui, TextResources.Commun_PopUp_Non);
                if (!confirm)
                {
                    return;
                }
                
                var cacheService = DependencyService.Get<CRCCacheService>();
                var cancelRendezVousPayload = new CancelRendezVousPayload
                {
                    IdPrestataire = itemViewModel.IdPrestataire, 
                    IdRendezVous = itemViewModel.IdRendezVous
                };
                // Set only after confirmation; the finally block resets it on every exit,
                // including a refusal or a failed request.
                IsLoading = true;

                var result = await cacheService.FetchAsync<GenericResponse>(ServiceDescriptor.CANCEL_PRISE_RENDEZVOUS, ViewModelCancellationToken,cancelRendezVousPayload, false, false, false);
                if (!result.IsSuccessful)
                {
                    // Only response code 123 shows the server's error message; any other failure
                    // code returns silently with the list unchanged.
                    switch (result.Code)
                    {
                        case 123:
                            MessageHelper.DisplayInformation(string.Empty, result.ErrorMsg);
                            break;
                    }

                    return;
                }
                
                // A successful cancellation reloads the whole list from the server.
                await LoadAsync();

            }
            finally
            {
                IsLoading = false;
            }

        }

        private void GoToRendezVousDetail(MesRendezVousItemViewModel itemViewModel)
        {
            // The detail page receives the same item instance shown in the list.
            var detailRendezVousViewModel = new DetailRendezVousViewModel
            {
                ItemViewModel = itemViewModel
            };
            
            NavigationService.Push(detailRendezVousViewModel);
        }

    }
}
