/*
 * Backs a queue detail page that shows either a ticket the user holds or, with no ticket, a
 * department queue. Data comes from the loader shared through FilesAttenteViewModel, first from
 * cache and then from the server. LoadDataAsync picks the ticket by the ticket id parameter and
 * the department by the rayonid parameter, falling back to the ticket's IdFile. UpdateUiValues
 * then derives the bound counts, texts and colours from whichever of the two is present. Reserve,
 * validate and cancel commands post to the HTTP service, and a non-null validate or cancel
 * response pops the page and sends a toast.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.FileAttente;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.FileAttente
{
    public class FilesAttenteDetailViewModel : PageViewModelCacheAware
    {
        #region Variables

        // Variables UI
        private TicketFileAttente _ticketFileAttente;
        private RayonFileAttente _rayonFileAttente;
        /// <summary>
        /// Last snapshot accepted from the loader; each new load is compared with it through
        /// IsEqualWith so an unchanged result leaves the bound values alone.
        /// </summary>
        private FileAttenteLoader.FileAttenteData _inMemoryData;
        /// <summary>
        /// Filled from the isinmagasinarea parameter and sent with the reservation payload; it
        /// stays false when the parameter is absent or not a boolean string.
        /// </summary>
        private bool _isInMagasinArea;

        // variables Databounding
        private bool _hasTicket;
        private bool _isTurnIsDone;
        private string _timingStatusText;
        /// <summary>
        /// Recomputed on every accepted load and read by UpdateUiValues to build the deletion
        /// notice.
        /// </summary>
        private int _ticketDeletedMinutes;
        /// <summary>
        /// Comes from the ticketid parameter, is replaced by the id of a newly reserved ticket, and
        /// is the id sent by validate and cancel.
        /// </summary>
        private string _ticketId;
        private int _numberOfPeople;
        private string _TicketWillBeDeleted;
        private Color _timingNumberPeopleColor;
        private Color _timingStatusColor;

        /// <summary>
        /// Awaited after a successful reservation and before the UI is refreshed; the private
        /// getter lets only this class invoke it.
        /// </summary>
        internal Func<Task> OnTicketTakenAsync { private get; set; }

        // Parameters
        internal const string RayonIdParameterKey = "rayonid";

        /// <summary>
        /// Parameter keys looked up in Parameters by exact string match in AddParameter and
        /// LoadDataAsync.
        /// </summary>
        internal const string TicketIdParameterKey = "ticketid";
        internal const string IsInMagasinAreaKey = "isinmagasinarea";
        #endregion

        #region Database properties

        // properties UI : file d'attente en cours
        public TicketFileAttente TicketFileAttente
        {
            get => _ticketFileAttente;
            set => SetDataBoundProperty(ref _ticketFileAttente, value);
        }

        // propertie UI : rayon de la file d'attente
        public RayonFileAttente RayonFileAttente
        {
            get => _rayonFileAttente;
            set => SetDataBoundProperty(ref _rayonFileAttente, value);
        }

        // propertie UI DataBound : se situe dans un rayon ou un ticket
        public bool HasTicket
        {
            get => _hasTicket;
            set => SetDataBoundProperty(ref _hasTicket, value);
        }

        // propertie UI DataBound : détermine la couleur du number dans la view
        public bool IsTurnIsDone
        {
            get => _isTurnIsDone;
            set => SetDataBoundProperty(ref _isTurnIsDone, value);
        }

        // propertie UI DataBound : affiche un text sur le timingStatus
        public string TimingStatusText
        {
            get => _timingStatusText;
            set => SetDataBoundProperty(ref _timingStatusText, value);
        }

        // propertie UI DataBound : affiche le nombre de personnes en attente
        public int NumberOfPeople
        {
            get => _numberOfPeople;
            set => SetDataBoundProperty(ref _numberOfPeople, value);
        }

        // propertie UI DataBound : affiche la suppression du text sur le ticketStatus
        public string TicketWillBeDeleted
        {
            get => _TicketWillBeDeleted;
            set => SetDataBoundProperty(ref _TicketWillBeDeleted, value);
        }

        public Color TimingNumberPeopleColor
        {
            get => _timingNumberPeopleColor;
            set => SetDataBoundProperty(ref _timingNumberPeopleColor, value);
        }

        public Color TimingStatusColor
        {
            get => _timingStatusColor;
            set => SetDataBoundProperty(ref _timingStatusColor, value);
        }

        #endregion

        #region Commands properties

        /// <summary>
        /// Each read of these properties builds a new command that wraps the matching method.
        /// </summary>
        public CommandAsync ReserveTicketCommand => new CommandAsync(ReserveTicketAsync);

        public CommandAsync ValidateTicketCommand => new CommandAsync(ValidateTicketAsync);

        public Command CancelTicketCommand => new Command(CancelTicket);

        #endregion

        #region Cstr

        /// <summary>
        /// Passes the cache-then-server loading mode and the statistics module to the base page.
        /// </summary>
        public FilesAttenteDetailViewModel()
            : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.FileAttente)
        {
        }

        #endregion

        #region Privates methodes

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Stops the shared loader from calling LoadDataFromServer on a page that is gone;
            // LoadDataAsync registers the listener again only while its token is not cancelled.
            FilesAttenteViewModel.Loader.UnRegisterListener(this);
        }

        /// <summary>
        ///     Loads the data from the cache.
        /// </summary>
        /// <returns>The data.</returns>
        public override Task<bool> LoadDataFromCache()
            => LoadDataAsync(false);

        /// <summary>
        ///     Loads the data from the server.
        /// </summary>
        /// <returns>The data.</returns>
        public override Task<bool> LoadDataFromServer()
            => LoadDataAsync(true);

        /// <summary>
        /// Re-reads both values from the whole Parameters collection after every addition, so the
        /// order in which parameters arrive does not matter. A later call with no ticketid entry
        /// sets _ticketId back to null. A value such as "True" parses to true, while an unparsable
        /// one like "yes" keeps the previous flag.
        /// </summary>
        internal override void AddParameter(string key, string value)
        {
            base.AddParameter(key, value);

            _ticketId = Parameters.FirstOrDefault(parameter => parameter.Key == TicketIdParameterKey)?.Value;

            var isInMagasinArea = Parameters.FirstOrDefault(parameter => parameter.Key == IsInMagasinAreaKey)?.Value;

            if (isInMagasinArea != null && bool.TryParse(isInMagasinArea, out var isInMagasinAreaboolean))
            {
                _isInMagasinArea = isInMagasinAreaboolean;
            }
        }

        /// <summary>
        /// Returns true only when the loader gives non-empty data that differs from the last
        /// snapshot and a ticket or a department is found. It returns false in every other case,
        /// including any exception.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool getServerData)
        {
            try
            {
                var rayonId = Parameters.FirstOrDefault(parameter => parameter.Key == RayonIdParameterKey)?.Value;

                var newData = await FilesAttenteViewModel.Loader.LoadDataAsync(getServerData, ViewModelCancellationToken);

                // An empty or identical result is ignored, so the page keeps showing the previous
                // values.
                if (newData.IsEmpty || _inMemoryData.IsEqualWith(newData))
                {
                    return false;
                }

                _inMemoryData = newData;
                var validityTicketMinutes = _inMemoryData.ValidityTicketMinutes;

                var ticketFileAttente =
                    _inMemoryData.TicketsFilesAttente.FirstOrDefault(ticket => ticket.Id == _ticketId);

                // With no rayonid parameter, the department comes from the ticket itself. For
                // example, a ticket with IdFile "R1" makes the lookup below search for department
                // "R1".
                if (string.IsNullOrEmpty(rayonId) && ticketFileAttente != null)
                {
                    rayonId = ticketFileAttente.IdFile;
                }

                var rayonFileAttente =
                    _inMemoryData.FilesAttente.FirstOrDefault(rayon => rayon.Id == rayonId);

                // S'il n'y a plus de ticket et qu'il n'y a plus non plus de rayon dans le magasin on retourne à la home
                if (ticketFileAttente == null && rayonFileAttente == null)
                {
                    // Neither the ticket nor its department is left in the data, so the page
                    // closes and a toast tells the user on the UI thread.
                    NavigationService.Pop();
                    ThreadHelper.InvokeOnUIThread(() =>
                        Messenger.Default.Send(new DisplayStatusMessage(
                            TextResources.File_Toast_SuppressionTicket,
                            DisplayStatusMessage.Severity.Info)));

                    return false;
                }

                TicketFileAttente = ticketFileAttente;
                RayonFileAttente = rayonFileAttente;

                // Must come after the TicketFileAttente assignment, because the calculation reads
                // that property's DoneDate.
                _ticketDeletedMinutes = CalculMinutesBeforeDeleteTicket(validityTicketMinutes);

                UpdateUiValues();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early returns and a thrown load, so the
                // shared loader keeps calling LoadDataFromServer on later refreshes;
                // OnDisappearing removes this registration, and a load that ends after the page
                // has left (its token cancelled) does not add it back.
                if (!ViewModelCancellationToken.IsCancellationRequested)
                    FilesAttenteViewModel.Loader.RegisterListener(this, LoadDataFromServer);
            }
        }

        /// <summary>
        /// When HasTicket is false, every value comes from RayonFileAttente. LoadDataAsync only
        /// reaches this with a ticket or a department present, and ReserveTicketAsync calls it
        /// after setting the ticket.
        /// </summary>
        private void UpdateUiValues()
        {
            HasTicket = TicketFileAttente != null;

            var timingStatus = !HasTicket ? RayonFileAttente.TimingStatus : TicketFileAttente?.TimingStatus;
            NumberOfPeople = !HasTicket ? RayonFileAttente.PeopleCount : TicketFileAttente.PeopleCount;
            TimingStatusText = !HasTicket ? RayonFileAttente.TimingStatusText : TicketFileAttente.TimingStatusText;
            // True only with a ticket whose status is Passed or Now; without a ticket both
            // comparisons are false.
            IsTurnIsDone = TicketFileAttente?.TimingStatus == TicketFileAttente.TimingStates.Passed || TicketFileAttente?.TimingStatus == TicketFileAttente.TimingStates.Now;

            // The deletion notice shows only for a held ticket in the Passed state with time left.
            // For example, 3 minutes formats with the plural word, 1 with the singular, and 0 or
            // less clears the text.
            if (!HasTicket || _ticketDeletedMinutes <= 0 || timingStatus != TicketFileAttente.TimingStates.Passed)
            {
                TicketWillBeDeleted = string.Empty;
            }
            else
            {
                TicketWillBeDeleted = string.Format(
                    TextResources.File_Ticket_Suppression,
                    _ticketDeletedMinutes,
                    _ticketDeletedMinutes == 1 ? TextResources.File_Commun_Minute : TextResources.File_Commun_Minutes);
            }

            // Without a ticket both colours come from the application's theme resources; with one,
            // both follow the ticket's own status colour.
            TimingNumberPeopleColor = !HasTicket
                ? (Color)Application.Current.Resources["TormeliaPrimaryColor"]
                : TicketFileAttente.TimingStatusColor;

            TimingStatusColor = !HasTicket
                ? (Color)Application.Current.Resources["TormeliaBackgroundColor"]
                : TicketFileAttente.TimingStatusColor;
        }

        /// <summary>
        /// Adds the validity minutes to the ticket's DoneDate and subtracts the current time,
        /// comparing time of day only. For example, DoneDate 10:00 with 30 minutes gives 630, and
        /// at 10:12 (612) the result is 18. A missing ticket or DoneDate gives null, which
        /// Convert.ToInt32 turns into 0. A null validity counts as 0 minutes.
        /// </summary>
        private int CalculMinutesBeforeDeleteTicket(int? validityTicketMinutes)
        {
            var doneDate = TicketFileAttente?.DoneDate?.AddMinutes(Convert.ToDouble(validityTicketMinutes));
            var doneInMinutes = doneDate?.TimeOfDay.TotalMinutes;

            var now = DateTime.Now.TimeOfDay.TotalMinutes;
            var calcul = doneInMinutes - now;

            // Convert.ToInt32 rounds to the nearest whole minute, so 17.6 becomes 18.
            return Convert.ToInt32(calcul);
        }

        /// <summary>
        /// Reserves a place in the current department's queue and switches the page to ticket mode.
        /// Without network it does nothing.
        /// </summary>
        private async Task ReserveTicketAsync()
        {
            // On done aucune injection si on n'a pas de réseau
            if (!IsNetworkConnected)
            {
                return;
            }

            try
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                    IsLoaded = false;
                });

                var payload = new ReserveTicketPayload
                {
                    IdFile = RayonFileAttente.Id,
                    IsInMagasinArea = _isInMagasinArea
                };

                // Posts the department id and the in-store flag; the response itself is the new
                // ticket.
                var resultTicket = await DependencyService.Get<HttpService>().Post<TicketFileAttente>(
                    ServiceDescriptor.RESERVER_FILE_ATTENTE_TICKET,
                    payload,
                    null,
                    false,
                    false,
                    ViewModelCancellationToken);

                // A failed reservation ends the loading state and keeps the page without a ticket.
                if (!resultTicket.IsSuccessful)
                {
                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        IsLoading = false;
                        IsLoaded = true;
                    });
                    return;
                }

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                    IsLoaded = true;
                });

                // Keeps the new ticket id so validate and cancel act on this ticket.
                _ticketId = resultTicket.Id;

                TicketFileAttente = resultTicket;
                // Awaited before UpdateUiValues, so the page shows ticket values only after the
                // caller's callback has finished.
                await OnTicketTakenAsync();

                UpdateUiValues();
            }
            catch (Exception)
            {
                // Any failure, including cancellation of the page token, only ends the loading
                // state; no ticket is set.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                    IsLoaded = true;
                });
            }
        }

        /// <summary>
        /// Asks for confirmation before cancelling the held ticket. Offline, no dialog is shown.
        /// </summary>
        private void CancelTicket()
        {
            if (IsNetworkConnected)
            {
                async void CallBackResponseDialog(bool firstResponse)
                {
                    // A "no" answer leaves the ticket untouched.
                    if (!firstResponse)
                    {
                        return;
                    }

                    try
                    {
                        ThreadHelper.InvokeOnUIThread(() =>
                        {
                            IsLoading = true;
                        });

                        var payload = new CancelFileTicketPayload
                        {
                            IdTicket = _ticketId
                        };

                        var ticket = await DependencyService.Get<HttpService>().Post<GenericResponse>(
                            ServiceDescriptor.ANNULER_FILE_ATTENTE_TICKET,
                            payload,
                            null,
                            false,
                            false,
                            ViewModelCancellationToken);

                        // A null response keeps the page open; the finally block still clears the
                        // busy indicator.
                        if (ticket == null)
                        {
                            return;
                        }

                        // Go to list and display a message
                        NavigationService.Pop();
                        // The toast names the department the user has left.
                        Messenger.Default.Send(
                            new DisplayStatusMessage(
                                string.Format(
                                    TextResources.File_Toast_QuitterFile,
                                    RayonFileAttente.Name),
                                DisplayStatusMessage.Severity.Info));
                    }
                    finally
                    {
                        ThreadHelper.InvokeOnUIThread(() =>
                        {
                            IsLoading = false;
                        });
                    }
                }

                MessageHelper.DisplayConfirmation(
                    TextResources.FileAttente_Cancel_Titre,
                    TextResources.FileAttente_Cancel_Message,
                    CallBackResponseDialog,
                    TextResources.Commun_PopUp_Oui,
                    TextResources.Commun_PopUp_Non);
            }
        }

        /// <summary>
        /// Validates the held ticket with the same request flow as cancellation, but without asking
        /// for confirmation.
        /// </summary>
        private async Task ValidateTicketAsync()
        {
            // On done aucune injection si on n'a pas de réseau
            if (!IsNetworkConnected)
            {
                return;
            }

            try
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = true;
                });

                var payload = new ValidateFileTicketPayload
                {
                    IdTicket = _ticketId
                };

                var validateTicket = await DependencyService.Get<HttpService>().Post<GenericResponse>(
                    ServiceDescriptor.VALIDER_FILE_ATTENTE_TICKET,
                    payload,
                    null,
                    false,
                    false,
                    ViewModelCancellationToken);

                // A null response keeps the page open; the finally block clears IsLoading on every
                // exit.
                if (validateTicket == null)
                {
                    return;
                }

                // Go to list and display a message
                NavigationService.Pop();
                Messenger.Default.Send(
                    new DisplayStatusMessage(
                        string.Format(
                            TextResources.File_Toast_QuitterFile,
                            RayonFileAttente.Name),
                        DisplayStatusMessage.Severity.Info));
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    IsLoading = false;
                });
            }
        }

        #endregion
    }
}
