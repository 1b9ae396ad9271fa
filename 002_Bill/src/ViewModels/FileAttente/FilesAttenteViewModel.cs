/*
 * Shows the store's waiting queues and the user's tickets for them. On first appearance, before
 * loading, a geolocation popin checks the user's location, and its callback either records whether
 * the user is in the store area or pops the page. LoadDataFromCache and LoadDataFromServer,
 * overrides for the cache-aware base, both run LoadDataAsync on a loader shared by all instances.
 * LoadDataAsync skips empty or unchanged data, attaches each ticket to its queue and splits the
 * remaining queues into open and other ones. Tapping a queue or ticket opens the detail page with
 * its id and the in-store flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.FileAttente;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.ViewModels.FileAttente
{
    public class FilesAttenteViewModel : PageViewModelCacheAware
    {
        internal const string RootLink = "filesAttente";

        private List<RayonFileAttente> _filesAttenteList;
        private List<TicketFileAttente> _ticketsList;
        private List<RayonFileAttente> _otherRayonsList;
        private bool _hasFileAttente;
        private bool _hasOtherRayons;
        private bool _hasTickets;
        private bool _isInMagasinArea;

        /// <summary>
        /// Static, so every instance shares one loader; the Loader getter creates it lazily on
        /// first read, and the setter can replace it.
        /// </summary>
        private static FileAttenteLoader _loader;
        /// <summary>
        /// The last data applied to the lists, compared against each new load so unchanged data
        /// does not rebuild them.
        /// </summary>
        private FileAttenteLoader.FileAttenteData _inMemoryData;

        internal static FileAttenteLoader Loader
        {
            get
            {
                if (_loader == null)
                {
                    _loader = new FileAttenteLoader();
                }

                return _loader;
            }
            set
            {
                _loader = value;
            }
        }

        public List<RayonFileAttente> FilesAttenteList
        {
            get
            {
                return _filesAttenteList;
            }
            set
            {
                // The Has flag follows the list: null or empty gives false.
                HasFilesAttente = value != null && value.Any();
                SetDataBoundProperty(ref _filesAttenteList, value);
            }
        }
        public List<RayonFileAttente> OtherRayonsList
        {
            get
            {
                return _otherRayonsList;
            }
            set
            {
                HasOtherRayons = value != null && value.Any();
                SetDataBoundProperty(ref _otherRayonsList, value);
            }
        }
        public List<TicketFileAttente> TicketsList
        {
            get
            {
                return _ticketsList;
            }
            set
            {
                HasTickets = value != null && value.Any(); 
                SetDataBoundProperty(ref _ticketsList, value);
            }
        }
        public bool HasFilesAttente
        {
            get
            {
                return _hasFileAttente;
            }
            set
            {
                SetDataBoundProperty(ref _hasFileAttente, value);
            }
        }

        public bool HasOtherRayons
        {
            get
            {
                return _hasOtherRayons;
            }
            set
            {
                SetDataBoundProperty(ref _hasOtherRayons, value);
            }
        }

        public bool HasTickets
        {
            get
            {
                return _hasTickets;
            }
            set
            {
                SetDataBoundProperty(ref _hasTickets, value);
            }
        }

        public Command<TicketFileAttente> OpenTicketCommand
        {
            get => new Command<TicketFileAttente>(OpenTicket);
        }

        public Command<RayonFileAttente> OpenFileAttenteCommand
        {
            get => new Command<RayonFileAttente>(OpenFileAttente);
        }

        public FilesAttenteViewModel() : base(
            LoadingMode.LoadFromCacheThenServer,
            StatisticsInfo.Modules.FileAttente,
            BatchProxyService.TrackView.FileAttente,
            trackViewOnLoaded: true)
        {
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Ends the update subscription that a server load registers in LoadDataAsync.
            Loader.UnRegisterListener(this);
        }

        public override async Task OnAppearingAsync()
        {
            // The location check only runs while the page is not loaded, so coming back to a
            // loaded page skips the popin.
            if (!IsLoaded)
            {
                await VerifyLocationAsync();
            }
            await base.OnAppearingAsync();
        }

        private async Task VerifyLocationAsync()
        {
            IsLoading = true;

            GeolocationPopinService service = DependencyService.Get<GeolocationPopinService>();
            await service.VerifyLocation(new GeolocationPopinContext(VerifyLocationCallback, TextResources.FileAttente_Dialog_Titre, TextResources.FileAttente_Dialog_GeolocErrorMessage, ViewModelCancellationToken)
            );
        }

        private void VerifyLocationCallback(bool canNavigate, bool isInMagasinArea)
        {
            if (canNavigate)
            {
                // When navigation is refused the page is popped and the in-store flag keeps its
                // previous value, false on a new instance.
                _isInMagasinArea = isInMagasinArea;
            }
            else
            {
                NavigationService.Pop();
            }
        }

        public override Task<bool> LoadDataFromCache()
        {
            // The notification UI registration is tied to the cache load, not to the server load.
            Services.NotificationHelper.RegisterNotificationUI(NotificationRegisterOrigin.FileAttente);
            return LoadDataAsync(false);
        }
        
        public override Task<bool> LoadDataFromServer()
        {
            return LoadDataAsync(true);
        }
        
        private async Task<bool> LoadDataAsync(bool getServerData)
        {
            try
            {
                var data = await Loader.LoadDataAsync(getServerData, ViewModelCancellationToken);

                // Returning false tells the caller nothing was applied; for example, a server load
                // that brings the same data as the cache leaves the lists untouched.
                if (data.IsEmpty || _inMemoryData.IsEqualWith(data))
                    return false;

                _inMemoryData = data;

                List<RayonFileAttente> filesAttente = data.FilesAttente.ToList();
                List<TicketFileAttente> ticketsFilesAttente = data.TicketsFilesAttente.ToList();

                ticketsFilesAttente.ForEach(ticketModel =>
                {
                    // Links each ticket to the queue whose Id equals its IdFile; with duplicate
                    // ids the first queue wins, and no match gives null.
                    ticketModel.FileAttente = filesAttente.FirstOrDefault(fileAttenteModel => fileAttenteModel.Id == ticketModel.IdFile);
                });
                // Drops tickets whose queue is not in the data; the ToList copy lets the loop
                // remove from ticketsFilesAttente without enumerating it at the same time.
                ticketsFilesAttente.Where(ticket => ticket.FileAttente == null).ToList().ForEach(ticketToRemove =>
                {
                    ticketsFilesAttente.Remove(ticketToRemove);
                });
                ticketsFilesAttente.ForEach(ticket =>
                {
                    // Queues that hold a ticket leave the queue lists and show only through the
                    // ticket: with queues A, B, C and a ticket on B, the lists below get A and C.
                    if (filesAttente.Contains(ticket.FileAttente))
                    {
                        filesAttente.Remove(ticket.FileAttente);
                    }
                });

                // Open queues go to FilesAttenteList; every other status goes to OtherRayonsList.
                FilesAttenteList = filesAttente.Where(fileAttente => fileAttente.Status == RayonFileAttenteStatus.Open).ToList();
                OtherRayonsList = filesAttente.Where(fileAttente => fileAttente.Status != RayonFileAttenteStatus.Open).ToList();
                TicketsList = ticketsFilesAttente;

                return true;
            }
            finally
            {
                // Only a server load registers for loader updates, and it does so even when the
                // load throws or finds no change; the registration is removed in OnDisappearing,
                // and a load that ends after the page has left (its token cancelled) does not add
                // it back.
                if (getServerData && !ViewModelCancellationToken.IsCancellationRequested)
                    Loader.RegisterListener(this, LoadDataFromServer);
            }
        }

        void OpenFileAttente(RayonFileAttente fileAttente)
        {
            FilesAttenteDetailViewModel viewModel = new FilesAttenteDetailViewModel();
            // Parameters are strings: the queue id, and the in-store flag as "True" or "False".
            viewModel.AddParameter("rayonid", fileAttente.Id);
            viewModel.AddParameter("isinmagasinarea", _isInMagasinArea.ToString());
            NavigationService.Push(viewModel);
        }

        void OpenTicket(TicketFileAttente ticketFileAttente)
        {
            FilesAttenteDetailViewModel viewModel = new FilesAttenteDetailViewModel();
            // Same as OpenFileAttente, but the detail page gets the ticket id under "ticketid"
            // instead of a queue id.
            viewModel.AddParameter("ticketid", ticketFileAttente.Id);
            viewModel.AddParameter("isinmagasinarea", _isInMagasinArea.ToString());
            NavigationService.Push(viewModel);
        }
    }
}
