/*
 * Loads the user's tickets from the cache and then the server, builds a concept filter from them,
 * and groups the selected concept's tickets by store for display. LoadAsync serves both load
 * phases: it stores the list, then PopulateFilterConcept rebuilds FiltersByConcept, picks a
 * concept and calls SelectedFilterConceptChanged to fill StoreGroupedTicketList. After that,
 * property setters drive the page: changing the date or concept filter regroups the list,
 * selecting a ticket opens its detail, and the banner setter raises TicketDematVisibilityChanged.
 * Bill copies are requested on demand, decoded from base64, written to a local PDF file and
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.Compte;
using Bill.Models.CreditAndVisa;
using Bill.Models.Services;
using Bill.Models.Tickets;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.PCE;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using PCLStorage;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public class TicketListViewModel : PageViewModelCacheAware
    {
        private Ticket _selectedTicket;
        private bool _noData;
        private bool _isTicketDematBannerVisible;
        private List<GroupingTicketList> _storeGroupedTicketList;
        private List<Ticket> _storeTicketList;
        /// <summary>
        /// Set only by a cache load; a later server load whose list equals this one stops before
        /// rebinding.
        /// </summary>
        private List<Ticket> _oldTicketList;
        private Dictionary<object, string> _filtersByConcept;
        private Dictionary<object, string> _filtersByDateConcept;
        /// <summary>
        /// Set by a cache load, and by a server load only when the account data has changed since
        /// then.
        /// </summary>
        private AccountPersonalData _oldPersonalInformation;
        /// <summary>
        /// Keys come from FiltersByDateConcept: 0 shows the flat list and any other value shows the
        /// grouped concept view.
        /// </summary>
        private int _selectedFilterByDate;
        /// <summary>
        /// Key into FiltersByConcept, where keys run from 0 to the concept count minus one.
        /// </summary>
        private int _selectedFilterByConcept;
        private bool _isGrouping;
        private bool _isConceptFilterVisible;
        private string _selectedImage;
        private int _selectedIndex;


        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public Command GoToMesPreferencesCommand => new Command(GoToMesPreferences);

        public CommandAsync<FactureSimple> RequestBillCopyCommand => new CommandAsync<FactureSimple>(RequestBillCopyAsync);

        public event EventHandler TicketDematVisibilityChanged;


        public bool NoData
        {
            get => _noData;
            set => SetDataBoundProperty(ref _noData, value);
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetDataBoundProperty(ref _selectedIndex, value);
        }

        public bool IsConceptFilterVisible
        {
            get => _isConceptFilterVisible;
            set => SetDataBoundProperty(ref _isConceptFilterVisible, value);
        }    

        public bool IsGrouping
        {
            get => _isGrouping;
            set => SetDataBoundProperty(ref _isGrouping, value);
        }

        public string SelectedImage
        {
            get => _selectedImage;
            set => SetDataBoundProperty(ref _selectedImage, value);
        }

        public List<GroupingTicketList> StoreGroupedTicketList
        {
            get => _storeGroupedTicketList;
            set => SetDataBoundProperty(ref _storeGroupedTicketList, value);
        }

        public List<Ticket> StoreTicketList
        {
            get => _storeTicketList;
            set => SetDataBoundProperty(ref _storeTicketList, value);
        }

        public bool IsTicketDematBannerVisible
        {
            get => _isTicketDematBannerVisible;
            set
            {
                // The event fires only when the value actually changes, not on every assignment.
                if (SetDataBoundProperty(ref _isTicketDematBannerVisible, value))
                    TicketDematVisibilityChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Ticket SelectedTicket
        {
            get => _selectedTicket;
            set
            {
                // GoToTicketDetail sets SelectedTicket back to null, which re-enters this setter;
                // the null check prevents a second navigation and lets the same ticket be tapped
                // again.
                if (SetDataBoundProperty(ref _selectedTicket, value) && SelectedTicket != null)
                    GoToTicketDetail(value);
            }
        }

        public int SelectedFilterByDate
        {
            get => _selectedFilterByDate;
            set
            {
                if (SetDataBoundProperty(ref _selectedFilterByDate,value))
                    SelectedFilterDateChanged();
            }
        }

        public int SelectedFilterByConcept
        {
            get => _selectedFilterByConcept;
            set
            {
                if(SetDataBoundProperty(ref _selectedFilterByConcept, value))
                    SelectedFilterConceptChanged();
            }
        }

        public Dictionary<object, string> FiltersByConcept
        {
            get => _filtersByConcept;
            set => SetDataBoundProperty(ref _filtersByConcept, value);
        }

        public Dictionary<object, string> FiltersByDateConcept
        {
            get => _filtersByDateConcept;
            set => SetDataBoundProperty(ref _filtersByDateConcept, value);
        }


        readonly OpenFileHelper _openFileHelper = new OpenFileHelper();


        public TicketListViewModel()
            : base(
                LoadingMode.LoadFromCacheThenServer,
                StatisticsInfo.Modules.Tickets, BatchProxyService.TrackView.TicketsFactures)
        {
            // Key 0 is the date display and key 1 the concept display, matching the checks against
            // SelectedFilterByDate.
            FiltersByDateConcept = new Dictionary<object, string> {
                { 0, TextResources.Ticket_ListeTicket_AffichageTitreDate },
                { 1, TextResources.Ticket_ListeTicket_AffichageTitreConcept }
            };
        }        

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(true);
        }

        /// <summary>
        /// Returns true only when the bound list ends up non-empty; both early exits leave the
        /// previously bound data in place.
        /// </summary>
        public async Task<bool> LoadAsync(bool forceServerData=false)
        {
            var cache = DependencyService.Get<CRCCacheService>();
            List<Ticket> listTickets;
            AccountPersonalData accountPersonalData;

            if (!forceServerData) // Cherche dans le cache
            {
                listTickets = await cache.Get<List<Ticket>>(ServiceDescriptor.GET_TICKETS, ViewModelCancellationToken, true);
                if (listTickets == null) // si pas de données dans le cache -> on attend
                    return false;

                // The cache path records snapshots, and only the server path compares against
                // them.
                _oldTicketList = listTickets;
                accountPersonalData =
                    await cache.Get<AccountPersonalData>(ServiceDescriptor.MON_COMPTE_INFORMATIONS, ViewModelCancellationToken,
                        false);

                _oldPersonalInformation = accountPersonalData;
            }
            else // Cherche les données sur le serveur
            {
                listTickets = await cache.FetchAsync<List<Ticket>>(ServiceDescriptor.GET_TICKETS, ViewModelCancellationToken,
                    false, false, false);
                if (listTickets == null)
                    return false;

                accountPersonalData =
                    await cache.FetchAsync<AccountPersonalData>(ServiceDescriptor.MON_COMPTE_INFORMATIONS, ViewModelCancellationToken,
                        false, false, false);
            }

            // The banner update runs before the unchanged-list check below, so account changes
            // still show even when the ticket list is not rebound.
            if (forceServerData && _oldPersonalInformation != null &&
                !_oldPersonalInformation.IsEqualWith(accountPersonalData))
            {
                _oldPersonalInformation = accountPersonalData;
                MajTicketDemat(accountPersonalData);
            }

            // An empty snapshot never counts as a match, so after an empty cache list the server
            // result is always rebound.
            if (forceServerData &&
                _oldTicketList != null && _oldTicketList.Any() && _oldTicketList.IsEqualWith(listTickets))
                return false;

            StoreTicketList = listTickets;

            PopulateFilterConcept();

            // An empty list from the cache leaves NoData false; only an empty server result shows
            // the no-data state.
            NoData = (forceServerData && !StoreTicketList.Any());
            MajTicketDemat(accountPersonalData);

            return StoreTicketList.Any();			
        }

        void SelectedFilterDateChanged()
        {
            // For example, a value of 1 turns on grouping and shows the concept picker, unless
            // there are zero concepts or only one.
            IsGrouping = SelectedFilterByDate != 0;

            IsConceptFilterVisible = SelectedFilterByDate != 0;
            if (FiltersByConcept == null || !FiltersByConcept.Any())
            {
                IsConceptFilterVisible = false;
                return;
            }

            // With one concept there is nothing to choose from, so the picker is hidden but the
            // grouping is still rebuilt for that concept.
            if (FiltersByConcept.Count == 1)
            {
                IsConceptFilterVisible = false;
                SelectedFilterConceptChanged();
            }
        }

        void PopulateFilterConcept()
        {
            // An empty list leaves the previous filters and groups unchanged.
            if (StoreTicketList.Any())
            {
                var dic = new Dictionary<object, string>();
                var concepts = StoreTicketList.Select(ticket => ticket.TicketConceptName).Distinct().ToList();

                // Keys follow first-appearance order: tickets with concepts A, B, A give {0: A, 1:
                // B}.
                for (var i=0;i<concepts.Count;i++)
                    dic.Add(i, concepts[i]);

                FiltersByConcept = dic;
                if (!dic.ContainsKey(SelectedFilterByConcept))
                    SelectedFilterByConcept = 0;
                // GetSelectedConcept always finds a ticket here, because every concept name was
                // taken from StoreTicketList.
                SelectedImage = GetSelectedConcept().TicketUrlConcept;
                SelectedFilterConceptChanged();
            }
        }

        /// <summary>
        /// Needs FiltersByConcept to contain SelectedFilterByConcept, because GetSelectedConcept
        /// indexes the dictionary directly.
        /// </summary>
        void SelectedFilterConceptChanged()
        {
            var ticket = GetSelectedConcept();
            SelectedImage = ticket.TicketUrlConcept;

            var tempListToGroup = new List<GroupingTicketList>();

            // Keeps only the tickets of the selected concept and groups them by StoreName, in the
            // order each store first appears.
            var storesGroupedByName =
                from concept in StoreTicketList where concept.TicketConceptName == ticket.TicketConceptName
                group concept by concept.StoreName;

            // Empties the currently bound list in place before a new list replaces it.
            StoreGroupedTicketList?.Clear();

            foreach (var store in storesGroupedByName)
            {
                // Every group gets the concept's image URL, shared from SelectedImage.
                var storeGroupList = new GroupingTicketList { StoreName = store.Key, ConceptImageUrl = SelectedImage };
                foreach (var ticketModel in store)
                {
                    storeGroupList.Add(ticketModel);
                }
                tempListToGroup.Add(storeGroupList);
            }

            StoreGroupedTicketList = tempListToGroup;
        }

        Ticket GetSelectedConcept()
        {
            var conceptName = FiltersByConcept[SelectedFilterByConcept];
            return StoreTicketList.FirstOrDefault(x => x.TicketConceptName == conceptName);
        }

        void MajTicketDemat(AccountPersonalData accountPersonalData)
        {
            // When the data is null or there are no tickets, the banner keeps its current state.
            if (accountPersonalData != null && StoreTicketList.Any())
            {
                // The banner shows only when the feature is available but not yet activated.
                IsTicketDematBannerVisible = !accountPersonalData.IsTicketDematActivated &&
                                             accountPersonalData.IsTicketDematDispo;
            }
        }

        async Task RequestBillCopyAsync(FactureSimple bill)
        {
            // With no network, the user sees a message and no request is made.
            if (IsNetworkConnected)
            {
                ThreadHelper.InvokeOnUIThread(() => IsLoading = true);

                try
                {
                    // Single throws if no ticket or more than one ticket contains this bill, and
                    // the finally block still clears IsLoading.
                    var postValues = new BillCopyPayload
                    {
                        BillId = bill.BillNumber,
                        TicketStoreId = StoreTicketList.Single(ticket => ticket.Factures != null && ticket.Factures.Contains(bill)).StoreId
                    };

                    var cache = DependencyService.Get<CRCCacheService>();
                    var copy = await cache.FetchAsync<BillCopy>(
                        new ServiceDescriptor(ServiceDescriptor.REQUEST_BILL_COPY, postValues),
                        ViewModelCancellationToken,
                        true, false, false);

                    // A missing response or an empty PDF field shows a retry message instead of a
                    // file.
                    if (copy?.CopyPDF != null)
                        await CreatePDFFileAsync(copy.CopyPDF, string.Format(TextResources.Ticket_GenerationFichier_Nom, bill.BillNumber));
                    else
                        MessageHelper.DisplayInformation(
                        TextResources.Ticket_Liste_DuplicataTitre,
                        TextResources.Ticket_Liste_Reessayer);
                }
                finally
                {
                    ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
                }
            }
            else
            {
                MessageHelper.DisplayInformation(
                    TextResources.Ticket_Liste_DuplicataTitre,
                    TextResources.Ticket_Liste_PasInternetDuplicata);
            }
        }

        void GoToTicketDetail(Ticket value)
        {
            // Clearing first lets the list deselect the row, whether or not navigation then
            // happens.
            SelectedTicket = null;

			// The detail page needs a network connection, so offline taps only show an error
			// message.
			if (IsNetworkConnected)
			{
				NavigationService.PushViewFromTabControl(
					new TicketDetailViewModel()
					.AddParameter("id", value.TicketId)
					.AddParameter("idstore", value.StoreId)
					.AddParameter("date", value.TicketDateDisplay)
				);
			}
			else
			{
				MessageHelper.DisplayInformation(
					TextResources.Ticket_Liste_NavigationErreurTitre,
					TextResources.Ticket_Liste_NavigationErreurPasInternet);
			}
		}

        /// <summary>
        /// Convert.FromBase64String throws FormatException on malformed input, and that propagates
        /// to RequestBillCopyAsync.
        /// </summary>
        async Task CreatePDFFileAsync(string base64StringPDF, string fileName)
        {
            var pdfByte = Convert.FromBase64String(base64StringPDF);

            // ReplaceExisting overwrites an earlier copy with the same name, and the name is built
            // from the bill number.
            var file = await SpecialFolder.Current.Local.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
            using (var stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
            {
                await stream.WriteAsync(pdfByte, 0, pdfByte.Length);
            }

            // The file opens only after the using block has disposed the stream, so the whole PDF
            // is written first.
            _openFileHelper.OpenFileFromPath(file.Path, "application/pdf");
        }

        void GoToMesPreferences()
        {
            NavigationService.PushViewFromTabControl<MesPreferencesViewModel>();
        }

        public override bool CanAccessToService()
        {
            // The service is reachable only while the tickets service is not in maintenance.
            return !ServiceDescriptor.GET_TICKETS.IsInMaintenance();
        }
    }
}
