/*
 * Loads waiting-line data (queues and tickets) either from the server or from the cache, and runs
 * a background loop that repeatedly calls the refresh callbacks registered by page view models.
 * Each load copies the response into a FileAttenteData, derives each ticket's TempoDate, and may
 * replace the loop's delay with a server-given interval. RegisterListener starts the loop when it
 * is not running. The loop stops on its own once no listener remains or the app leaves the
 * foreground. The BackFromBackground event restarts it and triggers an immediate refresh.
 */
using Bill.Business.Core;
using Bill.Business.Models.FileAttente;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.ViewModels.FileAttente
{
    internal class FileAttenteLoader
    {
        internal class FileAttenteData
        {
            public List<TicketFileAttente> TicketsFilesAttente { get; internal set; }
            public List<RayonFileAttente> FilesAttente { get; internal set; }
            /// <summary>
            /// True only when both lists are null, which is the state of the object returned when
            /// no usable response exists.
            /// </summary>
            public bool IsEmpty => TicketsFilesAttente == null && FilesAttente == null;
            public int? RefreshTimingSeconds { get; internal set; }
            public int? ValidityTicketMinutes { get; internal set; }
            public int? TempoTicketAppeleSeconds { get; internal set; }
        }
        
        /// <summary>
        /// Read before every wait of the loop, so a later load with RefreshTimingSeconds changes
        /// the next tick's delay; stays 10 seconds until a response sets it.
        /// </summary>
        private TimeSpan _refreshTimingTimespan = TimeSpan.FromSeconds(10);
        private bool _isTimerActive;
        /// <summary>
        /// Keyed by view model, so one page holds at most one callback.
        /// </summary>
        private readonly Dictionary<PageViewModelBase, Func<Task>> _listeners = new Dictionary<PageViewModelBase, Func<Task>>();

        internal async Task<FileAttenteData> LoadDataAsync(bool fromServer, CancellationToken cancellationToken)
        {
            var cacheService = DependencyService.Get<CRCCacheService>();
         
            FileAttenteData currentData = new FileAttenteData();
            
            var ticketsInfo = fromServer
                ? await cacheService.FetchAsync<FilesAndTicketResponse>(ServiceDescriptor.GET_FILES_AND_TICKET_ATTENTE, cancellationToken, null, false)
                : await cacheService.Get<FilesAndTicketResponse>(ServiceDescriptor.GET_FILES_AND_TICKET_ATTENTE, cancellationToken, true);

            // Nothing cached yet: CRCCacheService.Get gives an empty response (neither list) rather
            // than null.
            if (ticketsInfo == null || (ticketsInfo.TicketsFilleAttente == null && ticketsInfo.FileAttente == null))
            {
                return new FileAttenteData();
            }
            
            currentData.RefreshTimingSeconds = ticketsInfo.RefreshTimingSeconds;
            currentData.FilesAttente = ticketsInfo.FileAttente;
            currentData.TicketsFilesAttente = ticketsInfo.TicketsFilleAttente;
            currentData.ValidityTicketMinutes = ticketsInfo.ValidityTicketMinutes;
            currentData.TempoTicketAppeleSeconds = ticketsInfo.TempoTicketAppeleSeconds;

            // Example: DoneDate 10:00:00 and TempoTicketAppeleSeconds 30 give TempoDate 10:00:30.
            // A null tempo converts to 0, so TempoDate equals DoneDate. A null DoneDate leaves
            // TempoDate null.
            currentData.TicketsFilesAttente
                ?.ForEach(ticket => ticket.TempoDate = ticket.DoneDate?.AddSeconds(Convert.ToDouble(ticketsInfo.TempoTicketAppeleSeconds)));

            if (currentData.RefreshTimingSeconds != null)
            {
                _refreshTimingTimespan = TimeSpan.FromSeconds(currentData.RefreshTimingSeconds.Value);
            }
                
            return currentData;
        }

        public void RegisterListener(PageViewModelBase viewModelExtended, Func<Task> actionOnRefresh)
        {
            // A second registration of the same view model keeps its first callback, but the timer
            // check below still runs.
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
        /// The timer is not stopped here; the loop sees the empty dictionary after its next delay
        /// and ends then.
        /// </summary>
        public void UnRegisterListener(PageViewModelBase viewModelExtended)
        {
            if (_listeners.ContainsKey(viewModelExtended))
            {
                _listeners.Remove(viewModelExtended);
            }
        }
        
        
        private void StartRefreshingTimer()
        {
            _isTimerActive = true;
            
            // Removing before adding keeps the handler subscribed once even when the timer is
            // restarted several times.
            AppContext.Context.BackFromBackground -= RefreshDataFromBackBackground;
            AppContext.Context.BackFromBackground += RefreshDataFromBackBackground;
            
            #pragma warning disable 4014
            Task.Run(async () =>
            {
                while (true)
                {
                    await Task.Delay(_refreshTimingTimespan);
                    
                    // With no listeners the loop ends and unsubscribes, so returning from
                    // background no longer restarts it until a new registration.
                    if (!_listeners.Any())
                    {
                        _isTimerActive = false;
                       
                        AppContext.Context.BackFromBackground -= RefreshDataFromBackBackground;
                        return;
                    }
                    
                    // In background the loop ends but stays subscribed, so BackFromBackground can
                    // restart it.
                    if (!AppContext.Context.IsInForeground)
                    {
                        _isTimerActive = false;
                        return;
                    }
                    
                    try
                    {
                        // Iterates a snapshot so listeners added or removed while a callback is
                        // awaited do not break the enumeration. Callbacks run one after another.
                        foreach (var listener in _listeners.ToList())
                        {
                            await listener.Value();
                        }

                        continue;
                    }
                    catch (Exception e)
                    {
                        // An exception skips the remaining listeners for this tick only; the loop
                        // continues with the next delay.
                        Logger.WriteLog("Error during timer listener.Invoke()");
                        Logger.WriteLog(e.ToString());
                    }
                }
            });
        }
        
        private void RefreshDataFromBackBackground( object sender, EventArgs e)
        {
            if (!_isTimerActive)
            {
                StartRefreshingTimer();
            }

            // Fires each callback at once without awaiting it, so data refreshes on return instead
            // of after the first delay.
            _listeners.ForEach(listener =>
            {
                #pragma warning disable 4014
                listener.Value();
            });
        }
    }
}
