/*
 * Shows one waiting-line ticket or one line (a rayon) and lets the user take, cancel or validate a
 * ticket. FileAttenteLoader reads the queue data, either from the cache or from the server. It
 * also runs one background refresh loop that calls every registered page's callback on a
 * server-driven interval. FilesAttenteDetailViewModel loads through the shared loader and picks
 * its ticket and rayon from the result. It then derives the bound display values and registers
 * itself with the loader, so that each timer tick reloads it from the server. Disappearing
 * unregisters it, and the loop stops once no listeners remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.UI.FileAttente {
    internal class FileAttenteLoader {
        private bool _isTimerActive;
        /// <summary>
        /// Builds a FileAttenteData from the queue response. When fromServer is true it uses
        /// FetchAsync; otherwise it reads through the cache service's Get. As a side effect, a
        /// server-supplied refresh interval replaces the delay used by the refresh loop.
        /// </summary>
        internal async System.Threading.Tasks.Task<FileAttenteLoader.FileAttenteData> LoadDataAsync(bool fromServer, System.Threading.CancellationToken cancellationToken) {
            Bill.Services.CRCCacheService service = Xamarin.Forms.DependencyService.Get<Bill.Services.CRCCacheService>();
            FileAttenteLoader.FileAttenteData currentData = new FileAttenteLoader.FileAttenteData();
            var ticketsInfo = fromServer ? await service.FetchAsync<Bill.Models.FileAttente.FilesAndTicketResponse>(Bill.Models.Services.ServiceDescriptor.GET_FILES_AND_TICKET_ATTENTE, cancellationToken) : await service.Get<Bill.Models.FileAttente.FilesAndTicketResponse>(Bill.Models.Services.ServiceDescriptor.GET_FILES_AND_TICKET_ATTENTE, cancellationToken, true);
            // A missing response yields a fresh instance whose two lists are null, so IsEmpty is
            // true and callers treat the load as having produced nothing.
            if (ticketsInfo is null) { return new FileAttenteLoader.FileAttenteData(); }

            currentData.RefreshTimingSeconds = ticketsInfo.RefreshTimingSeconds;
            currentData.FilesAttente = ticketsInfo.FileAttente;
            currentData.TicketsFilesAttente = ticketsInfo.TicketsFilleAttente;
            currentData.ValidityTicketMinutes = ticketsInfo.ValidityTicketMinutes;
            currentData.TempoTicketAppeleSeconds = ticketsInfo.TempoTicketAppeleSeconds;
            // TempoDate is the done date plus the called-ticket delay, for example a done date of
            // 10:00:00 with 90 seconds gives 10:01:30. A null delay converts to 0, so TempoDate
            // equals DoneDate. A null DoneDate leaves TempoDate null.
            currentData.TicketsFilesAttente?.ForEach(ticket => ticket.TempoDate = ticket.DoneDate?.AddSeconds(Convert.ToDouble(ticketsInfo.TempoTicketAppeleSeconds)));

            if (currentData.RefreshTimingSeconds.HasValue) { _refreshTimingTimespan = TimeSpan.FromSeconds(currentData.RefreshTimingSeconds.Value); }
            return currentData;
        }

        /// <summary>
        /// Listeners are keyed by view model, so registering the same page again keeps its first
        /// callback and adds nothing. The loop is started only when it is not already running.
        /// </summary>
        public void RegisterListener(PageViewModelBase viewModelExtended, Func<System.Threading.Tasks.Task> actionOnRefresh)
        {
            if (!_listeners.ContainsKey(viewModelExtended))
            {
                _listeners[viewModelExtended] = actionOnRefresh;
            }

            if (!_isTimerActive)
            {
                StartRefreshingTimer();
            }
        }

        /// <summary>
        /// Removing the last listener does not stop the loop at once; the loop notices the empty
        /// dictionary after its current delay and then exits.
        /// </summary>
        public void UnRegisterListener(PageViewModelBase viewModelExtended)
        {
            if (_listeners.ContainsKey(viewModelExtended))
            {
                _listeners.Remove(viewModelExtended);
            }
        }

        /// <summary>
        /// Unsubscribing before subscribing keeps exactly one BackFromBackground handler, however
        /// many times the loop is restarted.
        /// </summary>
        void StartRefreshingTimer()
        {
            _isTimerActive = true;
            App.AppContext.BackFromBackground -= RefreshDataFromBackBackground;
            App.AppContext.BackFromBackground += RefreshDataFromBackBackground;

            System.Threading.Tasks.Task.Run(async () =>
            {
                while (true)
                {
                    // The delay is read again on every pass, so a new interval set by
                    // LoadDataAsync takes effect from the next tick.
                    await System.Threading.Tasks.Task.Delay(_refreshTimingTimespan);

                    if (!_listeners.Any()) {
                        _isTimerActive = false;
                        App.AppContext.BackFromBackground -= RefreshDataFromBackBackground;
                        return;
                    }

                    // Leaving the foreground ends the loop. The BackFromBackground handler stays
                    // attached, so it is the path that restarts refreshing later.
                    if (!App.AppContext.IsInForeground) { _isTimerActive = false; return; }

                    try
                    {
                        // Iterating a snapshot lets callbacks register or unregister listeners
                        // without breaking the enumeration. Callbacks run one after another, and
                        // an exception stops the remaining ones for that tick only.
                        foreach (var listener in _listeners.ToList())  { await listener.Value.Invoke(); }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLog("Error during timer listener.Invoke()");
                        Logger.WriteLog(ex.ToString());
                    }

                }
            });
        }

        /// <summary>
        /// Coming back to the foreground restarts the loop if it had stopped and immediately
        /// refreshes every listener once. These callbacks are started without being awaited, so
        /// they can overlap the loop's own first tick.
        /// </summary>
        private void RefreshDataFromBackBackground(object sender, EventArgs e)
        {
            if (!_isTimerActive)
            {
                StartRefreshingTimer();
            }

            _listeners.ForEach(listener => listener.Value.Invoke());
        }

        internal class FileAttenteData
        {
            public List<Bill.Models.FileAttente.TicketFileAttente> TicketsFilesAttente { get; internal set; }
            public List<Bill.Models.FileAttente.RayonFileAttente> FilesAttente { get; internal set; }

            /// <summary>
            /// Data counts as empty only when both lists are null; a response carrying just one
            /// list is treated as real data.
            /// </summary>
            public bool IsEmpty { get { return TicketsFilesAttente == null && FilesAttente == null; } }

            public int? RefreshTimingSeconds { get; internal set; }
            public int? ValidityTicketMinutes { get; internal set; }
            public int? TempoTicketAppeleSeconds { get; internal set; }
        }
        /// <summary>
        /// Delay between refresh ticks, used until a loaded response supplies RefreshTimingSeconds.
        /// </summary>
        TimeSpan _refreshTimingTimespan = TimeSpan.FromSeconds(10);
        private readonly Dictionary<PageViewModelBase, Func<Task>> _listeners = new Dictionary<PageViewModelBase, Func<Task>>();
    }
}
namespace Bill.UI.FileAttente {
    public class FilesAttenteDetailViewModel : PageViewModelCacheAware {
        internal const string RayonIdParameterKey = "rayonid";
        internal const string TicketIdParameterKey = "ticketid";
        internal const string IsInMagasinAreaKey = "isinmagasinarea";

        /// <summary>
        /// Callback set by the owner and awaited after a ticket has been reserved, before the
        /// display is recomputed.
        /// </summary>
        internal Func<Task> OnTicketTakenAsync { private get; set; }

        private Bill.Models.FileAttente.TicketFileAttente _ticketFileAttente;
        private Bill.Models.FileAttente.RayonFileAttente _rayonFileAttente;
        private FileAttenteLoader.FileAttenteData _inMemoryData;
        private bool _isInMagasinArea = false;

        public Bill.Models.FileAttente.TicketFileAttente TicketFileAttente { get => _ticketFileAttente; set => SetDataBoundProperty(ref _ticketFileAttente, value); }
        public Bill.Models.FileAttente.RayonFileAttente RayonFileAttente { get => _rayonFileAttente; set => SetDataBoundProperty(ref _rayonFileAttente, value); }

        private bool _hasTicket;
        public bool HasTicket { get => _hasTicket; set => SetDataBoundProperty(ref _hasTicket, value); }

        private bool _isTurnIsDone;
        public bool IsTurnIsDone { get => _isTurnIsDone; set => SetDataBoundProperty(ref _isTurnIsDone, value); }

        private string _timingStatusText;
        public string TimingStatusText { get => _timingStatusText; set => SetDataBoundProperty(ref _timingStatusText, value); }

        private int _ticketDeletedMinutes;

        private string _ticketId;

        private int _numberOfPeople;
        public int NumberOfPeople { get => _numberOfPeople; set => SetDataBoundProperty(ref _numberOfPeople, value); }

        private string _TicketWillBeDeleted;
        public string TicketWillBeDeleted { get => _TicketWillBeDeleted; set => SetDataBoundProperty(ref _TicketWillBeDeleted, value); }

        private Xamarin.Forms.Color _timingNumberPeopleColor;
        public Xamarin.Forms.Color TimingNumberPeopleColor { get => _timingNumberPeopleColor; set => SetDataBoundProperty(ref _timingNumberPeopleColor, value); }

        private Xamarin.Forms.Color _timingStatusColor;
        public Xamarin.Forms.Color TimingStatusColor { get => _timingStatusColor; set => SetDataBoundProperty(ref _timingStatusColor, value); }

        /// <summary>
        /// Each access builds a new command instance wrapping the same method.
        /// </summary>
        public Bill.Core.CommandAsync ReserveTicketCommand { get { return new Bill.Core.CommandAsync(ReserveTicketAsync); } }
        public Bill.Core.CommandAsync ValidateTicketCommand { get { return new Bill.Core.CommandAsync(ValidateTicketAsync); } }

        public Command CancelTicketCommand { get { return new Command(CancelTicket); } }

        /// <summary>
        /// Loads from the cache first and then from the server, with statistics recorded under the
        /// waiting-line module.
        /// </summary>
        public FilesAttenteDetailViewModel() : base(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer, Services.Statistics.StatisticsInfo.Modules.FileAttente) { }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Leaving the page removes this view model from the shared loader, so the timer no
            // longer reloads it.
            FilesAttenteViewModel.Loader.UnRegisterListener(this);
        }

        public async override System.Threading.Tasks.Task<bool> LoadDataFromCache() { return await LoadDataAsync(false); }

        public async override System.Threading.Tasks.Task<bool> LoadDataFromServer() { return await LoadDataAsync(true); }

        /// <summary>
        /// Each call rescans all parameters added so far, so the ticket id and the area flag are
        /// correct whatever order the parameters arrive in. A missing or unparseable area flag
        /// leaves the previous value, which starts as false.
        /// </summary>
        internal override void AddParameter(string key, string value)
        {
            base.AddParameter(key, value);
            _ticketId = Parameters.FirstOrDefault(parameter => parameter.Key == TicketIdParameterKey)?.Value;
            string isInMagasinArea = Parameters.FirstOrDefault(parameter => parameter.Key == IsInMagasinAreaKey)?.Value;
            if (isInMagasinArea != null && bool.TryParse(isInMagasinArea, out bool isInMagasinAreaValue))
            {
                _isInMagasinArea = isInMagasinAreaValue;
            }
        }

        async Task<bool> LoadDataAsync(bool getServerData)
        {
            try
            {
                FileAttenteLoader.FileAttenteData NewData = await FilesAttenteViewModel.Loader.LoadDataAsync(getServerData, ViewModelCancellationToken);
                // Returning false reports that nothing changed; the displayed ticket and rayon are
                // kept as they were.
                if (NewData.IsEmpty || _inMemoryData.IsEqualWith(NewData)) return false;

                _inMemoryData = NewData;

                int? gTicketValidityTime = _inMemoryData.ValidityTicketMinutes;

                Bill.Models.FileAttente.TicketFileAttente ticket = _inMemoryData.TicketsFilesAttente.FirstOrDefault(ticket => ticket.Id == _ticketId);
                // An explicit rayon parameter wins. Without one, the rayon comes from the ticket's
                // IdFile, so a page opened with only a ticket id still finds its line.
                string rayonId = Parameters.FirstOrDefault(parameter => parameter.Key == RayonIdParameterKey)?.Value;
                if (string.IsNullOrEmpty(rayonId) && ticket != null)
                {
                    rayonId = ticket.IdFile;
                }

                Bill.Models.FileAttente.RayonFileAttente rayon = _inMemoryData.FilesAttente.FirstOrDefault(rayon => rayon.Id == rayonId);
                // When neither the ticket nor its line exists any more, the page closes itself and
                // a warning toast says the ticket was removed.
                if (ticket == null && rayon == null)
                {
                    NavigationService.PopViewFromTabControl();
                    ThreadHelper.InvokeOnUIThread(() => Messenger.Default.Send(new Bill.Core.Messages.Msg.DisplayStatusMessage(Bill.Data.TextResources.File_Toast_SuppressionTicket, Bill.Core.Messages.Msg.DisplayStatusMessage.Severity.Warning)));
                    return false;
                }

                TicketFileAttente = ticket;
                RayonFileAttente = rayon;

                // The minutes left are recomputed on each successful load from the ticket's done
                // date and the validity that the server returned.
                _ticketDeletedMinutes = CalculMinutesBeforeDeleteTicket(gTicketValidityTime);

                UpdateUiValues();
                return true;
            }
            catch (Exception) { return false; }
            finally
            {
                // Registering in finally keeps the page refreshed even after a failed or unchanged
                // load; repeated calls are harmless because registration is keyed by this view
                // model. A load that ends after the page has left (its token cancelled) does not
                // register it again.
                if (!ViewModelCancellationToken.IsCancellationRequested) FilesAttenteViewModel.Loader.RegisterListener(this, LoadDataFromServer);
            }

        }

        /// <summary>
        /// When there is no ticket, values come from the rayon. LoadDataAsync guarantees the rayon
        /// is non-null in that case, because it exits when both are missing.
        /// </summary>
        private void UpdateUiValues()
        {
            HasTicket = TicketFileAttente != null;
            var timingState = HasTicket ? TicketFileAttente.TimingStatus : RayonFileAttente.TimingStatus;
            NumberOfPeople = HasTicket ? TicketFileAttente.PeopleCount : RayonFileAttente.PeopleCount;
            TimingStatusText = HasTicket ? TicketFileAttente.TimingStatusText : RayonFileAttente.TimingStatusText;
            // The turn counts as done when the ticket's status is Passed or Now. With no ticket
            // both comparisons are false.
            IsTurnIsDone = TicketFileAttente?.TimingStatus == Bill.Models.FileAttente.TicketFileAttente.TimingStates.Passed || TicketFileAttente?.TimingStatus == Bill.Models.FileAttente.TicketFileAttente.TimingStates.Now;
            // The deletion notice appears only for a Passed ticket with minutes still left, and it
            // uses the singular unit when exactly 1 minute remains.
            TicketWillBeDeleted = (HasTicket && _ticketDeletedMinutes > 0 && timingState == Bill.Models.FileAttente.TicketFileAttente.TimingStates.Passed)
            ? string.Format(Bill.Data.TextResources.File_Ticket_Suppression, _ticketDeletedMinutes, _ticketDeletedMinutes == 1 ? Bill.Data.TextResources.File_Commun_Minute : Bill.Data.TextResources.File_Commun_Minutes)
            : string.Empty;
            // Without a ticket, the count uses the application's primary-color resource and the
            // status text is white. With a ticket, both take the ticket's status color.
            TimingNumberPeopleColor = !HasTicket
            ? ((Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["TormeliaPrimaryColor"]) : TicketFileAttente.TimingStatusColor;
            TimingStatusColor = !HasTicket ? Xamarin.Forms.Color.White : TicketFileAttente.TimingStatusColor;
        }

        /// <summary>
        /// Compares the expiry time of day with the current time of day, in minutes. For example, a
        /// done date of 14:10 with a validity of 15 gives 14:25, which is 865 minutes; at 14:20
        /// (860 minutes) the result is 5. With no ticket or no done date the difference is null and
        /// converts to 0. A null validity adds 0 minutes.
        /// </summary>
        private int CalculMinutesBeforeDeleteTicket(int? validityTicketMinutes)
        {
            DateTime? dateTheTicketIsDone = TicketFileAttente?.DoneDate?.AddMinutes(Convert.ToDouble(validityTicketMinutes));
            double? dateTheTicketIsDoneInMinute = dateTheTicketIsDone?.TimeOfDay.TotalMinutes;
            double actualDateInMinute = DateTime.Now.TimeOfDay.TotalMinutes;
            double? calcul = dateTheTicketIsDoneInMinute - actualDateInMinute;
            return Convert.ToInt32(calcul);
        }

        /// <summary>
        /// Does nothing offline. Loading flags are set on the UI thread before the post and cleared
        /// on every exit path, including the catch.
        /// </summary>
        private async Task ReserveTicketAsync()
        {
            if (!IsNetworkConnected) { return; }

            try
            {
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = true; IsLoaded = false; });

                Bill.Models.FileAttente.ReserveTicketPayload payload = new Bill.Models.FileAttente.ReserveTicketPayload();
                // The reservation targets the currently displayed line, together with the in-store
                // flag taken from the page parameters.
                payload.IdFile = RayonFileAttente.Id;
                payload.IsInMagasinArea = _isInMagasinArea;
                var response = await DependencyService.Get<Bill.Services.HttpService>().Post<Bill.Services.Http.GenericResponse<Bill.Models.FileAttente.TicketFileAttente>>(Bill.Models.Services.ServiceDescriptor.RESERVER_FILE_ATTENTE_TICKET, payload, cancellationToken: ViewModelCancellationToken);
                if (response?.Data == null) { ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; IsLoaded = true; }); return; }

                ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; IsLoaded = true; });
                // Storing the new id makes later refreshes, cancellation and validation address
                // this ticket.
                _ticketId = response.Data.Id;
                TicketFileAttente = response.Data;
                // The owner's callback runs before the display switches to the ticket view. An
                // exception there lands in the catch, so UpdateUiValues is skipped.
                await OnTicketTakenAsync();
                UpdateUiValues();
            }
            catch (Exception) { ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; IsLoaded = true; }); }
        }

        /// <summary>
        /// Asks for confirmation first; the ticket is cancelled only when the user answers yes.
        /// </summary>
        private void CancelTicket()
        {
            if (!IsNetworkConnected) { return; }

            MessageHelper.DisplayConfirmation(
                Bill.Data.TextResources.FileAttente_Cancel_Titre,
                Bill.Data.TextResources.FileAttente_Cancel_Message,
                async (response) =>
                {
                    if (response)
                    {
                        try
                        {
                            ThreadHelper.InvokeOnUIThread(() => IsLoading = true);

                            Bill.Models.FileAttente.CancelFileTicketPayload payload = new Bill.Models.FileAttente.CancelFileTicketPayload();
                            payload.IdTicket = _ticketId;
                            var postResponse = await DependencyService.Get<Bill.Services.HttpService>().Post<Bill.Services.Http.GenericResponse>(Bill.Models.Services.ServiceDescriptor.ANNULER_FILE_ATTENTE_TICKET, payload, cancellationToken: ViewModelCancellationToken);
                            // A null reply leaves the page open, while the finally block still
                            // clears the loading flag.
                            if (postResponse == null) { return; }

                            NavigationService.PopViewFromTabControl();
                            // The toast names the rayon that the user has just left.
                            Messenger.Default.Send(new Bill.Core.Messages.Msg.DisplayStatusMessage(string.Format(Bill.Data.TextResources.File_Toast_QuitterFile, RayonFileAttente.Name), Bill.Core.Messages.Msg.DisplayStatusMessage.Severity.Warning));

                        }
                        finally { ThreadHelper.InvokeOnUIThread(() => IsLoading = false); }
                    }
                },
                Bill.Data.TextResources.Commun_PopUp_Oui,
                Bill.Data.TextResources.Commun_PopUp_Non);
        }

        /// <summary>
        /// Like cancellation but with no confirmation step. A non-null reply closes the page and
        /// shows the same leave-the-line toast, and the loading flag is cleared in every case.
        /// </summary>
        private async Task ValidateTicketAsync()
        {
            if (!IsNetworkConnected) { return; }

            try
            {
                ThreadHelper.InvokeOnUIThread(() => IsLoading = true);

                Bill.Models.FileAttente.ValidateFileTicketPayload payload = new Bill.Models.FileAttente.ValidateFileTicketPayload();
                payload.IdTicket = _ticketId;
                var response = await DependencyService.Get<Bill.Services.HttpService>().Post<Bill.Services.Http.GenericResponse>(Bill.Models.Services.ServiceDescriptor.VALIDER_FILE_ATTENTE_TICKET, payload, cancellationToken: ViewModelCancellationToken);
                if (response == null) { return; }

                NavigationService.PopViewFromTabControl();
                Messenger.Default.Send(new Bill.Core.Messages.Msg.DisplayStatusMessage(string.Format(Bill.Data.TextResources.File_Toast_QuitterFile, RayonFileAttente.Name), Bill.Core.Messages.Msg.DisplayStatusMessage.Severity.Warning));

            }
            finally { ThreadHelper.InvokeOnUIThread(() => IsLoading = false); }
        }
    }
}
