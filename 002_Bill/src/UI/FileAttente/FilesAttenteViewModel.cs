/*
 * Shows the user's queue tickets alongside the store departments' queues. On first appearance it
 * checks the user's location; the callback either records whether the user is inside the store
 * area or leaves the page. Data comes through the shared loader, first from cache and then from
 * the server. Each new snapshot is split into three bound lists: tickets, open departments without
 * a ticket, and the remaining departments. After a server load the page registers with the loader
 * to be refreshed, and it unregisters on disappearing. The two commands open a detail page for a
 * department or a ticket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Bill.Services.Statistics.StatisticsInfo;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Bill.Data;
using Bill.Models.FileAttente;
using Bill.Services;
using Bill.UI.Fidelite;
using Bill.UI.Navigation;
using Bill.UI.Settings;
using Bill.Services.Statistics;
using static Bill.UI.FileAttente.FileAttenteLoader;
using Bill.Utils.Extensions;
using Scm.Utils;
using Bill.UI.Cms;

namespace Bill.UI.FileAttente
{
    public class FilesAttenteViewModel : PageViewModelCacheAware
    {
        internal const String RootLink = "filesAttente";
        List<Models.FileAttente.RayonFileAttente> _filesAttenteList;
        List<Models.FileAttente.TicketFileAttente> _ticketsList;
        List<Models.FileAttente.RayonFileAttente> _otherRayonsList;

        bool _hasFileAttente;
        bool _hasOtherRayons;
        bool _hasTickets;

        bool _isInMagasinArea;

        /// <summary>
        /// Static, so every instance of this view model shares one loader and the listeners
        /// registered on it; the setter replaces it for all instances.
        /// </summary>
        private static FileAttenteLoader _loader;
        /// <summary>
        /// Last snapshot applied to the lists; a later load equal to it leaves the lists and flags
        /// untouched.
        /// </summary>
        private FileAttenteLoader.FileAttenteData _inMemoryData;

        internal static FileAttenteLoader Loader
        {
            get
            {
                if (_loader == null)
                    _loader = new FileAttenteLoader();
                return _loader;
            }
            set { _loader = value; }
        }

        public List<Models.FileAttente.RayonFileAttente> FilesAttenteList
        {
            get
            {
                return _filesAttenteList;
            }

            set
            {
                // The flag is set before the list, and is false for both null and empty input; the
                // other two list setters follow the same rule.
                HasFilesAttente = value != null && value.Any();
                SetDataBoundProperty(ref _filesAttenteList, value);
            }
        }

        public List<Models.FileAttente.RayonFileAttente> OtherRayonsList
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

        public List<Models.FileAttente.TicketFileAttente> TicketsList
        {
            get { return _ticketsList; }
            set
            {
                HasTickets = value != null && value.Any();
                SetDataBoundProperty(ref _ticketsList, value);
            }
        }

        public bool HasFilesAttente
        {
            get { return _hasFileAttente; }
            set { SetDataBoundProperty(ref _hasFileAttente, value); }
        }

        public bool HasOtherRayons
        {
            get { return _hasOtherRayons; }
            set { SetDataBoundProperty(ref _hasOtherRayons, value); }
        }

        public bool HasTickets
        {
            get { return _hasTickets; }
            set { SetDataBoundProperty(ref _hasTickets, value); }
        }

        /// <summary>
        /// A new Command is built on each read; it runs OpenTicket with the ticket passed as the
        /// command parameter.
        /// </summary>
        public Command<TicketFileAttente> OpenTicketCommand
        {
            get
            {
                return new Command<TicketFileAttente>(OpenTicket);
            }
        }

        public Command<RayonFileAttente> OpenFileAttenteCommand
        {
            get
            {
                return new Command<RayonFileAttente>(OpenFileAttente);
            }
        }

        /// <summary>
        /// Asks the base class for cache-then-server loading, so LoadDataFromCache and
        /// LoadDataFromServer both feed the same LoadDataAsync.
        /// </summary>
        public FilesAttenteViewModel() : base(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer, Modules.FileAttente, BatchProxyService.TrackView.FileAttente) { }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Pairs with RegisterListener in LoadDataAsync, so server refreshes stop reaching a
            // page that is no longer shown.
            Loader.UnRegisterListener(this);
        }

        public override async Task OnAppearingAsync()
        {
            // The location check runs only before the first successful load, not on every return
            // to the page.
            if (!IsLoaded)
                await VerifyLocationAsync();
            await base.OnAppearingAsync();
        }

        async Task VerifyLocationAsync()
        {
            // IsLoading is not reset here; it stays set while the popin runs.
            IsLoading = true;

            await DependencyService.Get<Services.GeolocationPopinService>().VerifyLocation(new GeolocationPopinContext(VerifyLocationCallback, TextResources.FileAttente_Dialog_Titre, TextResources.FileAttente_Dialog_GeolocErrorMessage, ViewModelCancellationToken));
        }

        void VerifyLocationCallback(bool canNavigate, bool isInMagasinArea)
        {
            // When navigation is refused the page is popped, and _isInMagasinArea keeps its
            // previous value, false on a new instance.
            if (canNavigate)
            {
                _isInMagasinArea = isInMagasinArea;
            }
            else
            {
                NavigationService.PopViewFromTabControl();
            }
        }

        public override Task<bool> LoadDataFromCache()
        {
            // Registration happens before the cache read, so it runs on each cache load.
            DependencyService.Get<NotificationService>().RegisterNotificationUI(NotificationRegisterOrigin.FileAttente, false);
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
                // The method returns false when nothing was applied and true only when the three
                // lists were rebuilt.
                if (data.IsEmpty || _inMemoryData.IsEqualWith(data))
                    return false;
                _inMemoryData = data;

                // Copied into lists because the steps below add links and remove items.
                List<TicketFileAttente> ticketsFilesAttente = data.TicketsFilesAttente.ToList();
                List<RayonFileAttente> filesAttente = data.FilesAttente.ToList();

                // Associate ticket with its matching rayon.
                ticketsFilesAttente.ForEach(ticketModel => ticketModel.FileAttente = filesAttente.FirstOrDefault(fileAttenteModel => fileAttenteModel.Id == ticketModel.IdFile));

                // Remove all rayon files for rayons each ticket is lining in, to separate the remaining rayon where tickets are.
                ticketsFilesAttente.Where(ticket => ticket.FileAttente == null).ToList().ForEach(ticketToRemove => ticketsFilesAttente.Remove(ticketToRemove));
                // Example: departments 1, 2 and 3 with tickets whose IdFile is 2 and 9. The ticket
                // for 9 has no match and was dropped above, and department 2 is removed here.
                // Departments 1 and 3 are then split by Status.
                ticketsFilesAttente.ForEach(ticket => { if (filesAttente.Contains(ticket.FileAttente)) filesAttente.Remove(ticket.FileAttente); });

                // Only departments with an Open status go here; every other status goes to
                // OtherRayonsList.
                FilesAttenteList = filesAttente.Where(fileAttente => fileAttente.Status == RayonFileAttenteStatus.Open).ToList();
                OtherRayonsList = filesAttente.Where(fileAttente => fileAttente.Status != RayonFileAttenteStatus.Open).ToList();
                TicketsList = ticketsFilesAttente;
                return true;
            }
            finally
            {
                // The listener is registered even when the load throws or finds nothing new, so
                // later server updates still arrive; not once the page has left (its token
                // cancelled).
                if (getServerData && !ViewModelCancellationToken.IsCancellationRequested)
                {
                    Loader.RegisterListener(this, LoadDataFromServer);
                }
            }
        }

        void OpenFileAttente(RayonFileAttente fileAttente)
        {
            // The detail page receives the department id and the area flag as the string "True" or
            // "False".
            FilesAttenteDetailViewModel vm = new FilesAttenteDetailViewModel();
            vm.AddParameter("rayonid", fileAttente.Id);
            vm.AddParameter("isinmagasinarea", _isInMagasinArea.ToString());
            NavigationService.PushViewFromTabControl(vm);
        }

        void OpenTicket(TicketFileAttente ticketFileAttente)
        {
            FilesAttenteDetailViewModel vm = new FilesAttenteDetailViewModel();
            // Same as OpenFileAttente, but keyed by the ticket id under "ticketid" instead of
            // "rayonid".
            vm.AddParameter("ticketid", ticketFileAttente.Id);
            vm.AddParameter("isinmagasinarea", _isInMagasinArea.ToString());
            NavigationService.PushViewFromTabControl(vm);
        }
    }
}
