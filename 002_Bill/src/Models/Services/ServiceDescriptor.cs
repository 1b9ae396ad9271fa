/*
 * Describes each backend service the app calls and resolves its request URL, request payload and
 * cache blob names. A static table, replaced by SetBaseUrls from a service list, maps each service
 * code to a base URL and records which codes are HTML pages or under maintenance; every descriptor
 * reads this shared state. GetRequestUrl asks the app context to reload the table when it is
 * empty. It then returns null for unknown codes, the encoded base URL for HTML services, and
 * otherwise the base URL followed by the operation name. GetRequestPayload uses an attached
 * payload when there is one, or else sends the CRC and timestamp cached for the descriptor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Bill.Core;
using Bill.Services;
using Bill.Business.Services.Http;
using Bill.Utils.Helpers;

namespace Bill.Models.Services
{
    /// <summary>
    /// Instances are either the predefined static descriptors below or copies of them carrying a
    /// custom payload and an optional id; all instance fields are readonly, so a descriptor does
    /// not change after construction.
    /// </summary>
    public class ServiceDescriptor
    {
        /// <summary>
        /// Codes whose URL serves as a complete page address rather than a base for an operation;
        /// null until SetBaseUrls runs, and IsHTMLService treats null as empty.
        /// </summary>
        private static List<string> _htmlServices;

        /* Services in maintenance */
        private static List<string> _inMaintenance;

        /// <summary>
        /// Key into the base URL table; several descriptors share one code and differ only by
        /// operation, for example MonMagasin.
        /// </summary>
        private readonly string _codeService;
        private readonly string _operation;
        /// <summary>
        /// Prefix of the cache blob names built by CrcBlobName and DataBlobName.
        /// </summary>
        private readonly string _blobName;
        /// <summary>
        /// Set only by the copy constructor that takes an id. It is appended to the blob name so
        /// that each id gets separate cache names; when null, string concatenation treats it as
        /// empty.
        /// </summary>
        private readonly string _id;
        /// <summary>
        /// When set, GetRequestPayload returns it as it is instead of building a payload from the
        /// cache.
        /// </summary>
        private readonly GenericPayload _customPayload;

        /// <summary>
        /// Service codes with no descriptor here; ServiceWithoutUrlIsActive can test such a code
        /// against the loaded table.
        /// </summary>
        public static readonly string LuckyCartServiceKey = "LuckyCart";
        public static readonly string ParcoursGagnantV2ServiceKey = "ParcoursGagnantV2";
        public static readonly string VignettageServiceKey = "Vignettage";
        public static readonly string JeuRentreeServiceKey = "JeuRentree";

        /// <summary>
        /// Each predefined descriptor is built from a blob name, a service code and an operation,
        /// in that order.
        /// </summary>
        public static readonly ServiceDescriptor LISTE_DOCUMENTS = new ServiceDescriptor("Documents", "Document",
            "ObtenirDocumentsDuMagasin");

        /// <summary>
        /// Its cached data has the same item type that SetBaseUrls takes.
        /// </summary>
        public static readonly ServiceDescriptor LISTE_SERVICES = new ServiceDescriptor("ListeServices", "Services",
            "Recuperer");

        public static readonly ServiceDescriptor GET_VIGNETTAGE = new ServiceDescriptor("Vignettage", "Services",
            "RecupererInformationVignettage");

        public static readonly ServiceDescriptor LISTE_MAGASINS = new ServiceDescriptor("ListeMagasins", "MonMagasin",
            "RecupererMagasins");

        public static readonly ServiceDescriptor MAJ_DEVICE_PARAMETERS = new ServiceDescriptor("MajInfosNotifV2",
            "ParametreMobile", "MajInfosNotifV2");

        /// <summary>
        /// Endpoint that ReferentialsUtils posts to in order to fetch all referentials in one call.
        /// </summary>
        public static readonly ServiceDescriptor REFERENTIELS = new ServiceDescriptor("Referentiels", "Referentiel",
            "RecupererReferentiels");

        public static readonly ServiceDescriptor HOME = new ServiceDescriptor("Accueil", "Accueil", "Informations");

        public static readonly ServiceDescriptor LISTE_BANNERS = new ServiceDescriptor("ListeBannieres", "Bannieres",
            "Banniere");

        public static readonly ServiceDescriptor LISTE_BANNERS_GAME =
            new ServiceDescriptor("ListeBannieresJeu", "BannieresJeu", "BanniereJeu");

        public static readonly ServiceDescriptor MON_MAGASIN = new ServiceDescriptor("MonMagasin", "MonMagasin",
            "RecupererMonMagasin");

        public static readonly ServiceDescriptor PLAN_MAGASIN = new ServiceDescriptor("PlanMagasin", "PlanNatif",
            "ListerPlans");

        public static readonly ServiceDescriptor PLAN_MAGASIN_CENTRES_INTERETS =
            new ServiceDescriptor("PlanPointsAAfficher", "PlanNatif", "ListerPointsAAfficher");

        public static readonly ServiceDescriptor SCAN_ACHAT =
            new ServiceDescriptor("ScanAchat", "ScanAchat", "");

        public static readonly ServiceDescriptor BILLETTERIE = new ServiceDescriptor("Billetterie", "Billetterie",
            "FournirUrl");

        public static readonly ServiceDescriptor CONCEPT = new ServiceDescriptor("Concept", "MonMagasin",
            "RecupererConcept");

        public static readonly ServiceDescriptor INFO_CARBURANT = new ServiceDescriptor("InfoCarburant", "MonMagasin",
            "RecupererCarburants");

        public static readonly ServiceDescriptor LISTE_PARTENAIRES = new ServiceDescriptor("ListePartenaires",
            "Partenaire", "Recuperer");

        public static readonly ServiceDescriptor LISTE_PROSPECTUS = new ServiceDescriptor("ListeProspectus",
            "Promotions", "RecupererListeProspectus");

        public static readonly ServiceDescriptor DETAIL_PROSPECTUS = new ServiceDescriptor("DetailProspectus",
            "Promotions", "RecupererDetailProspectus");

        public static readonly ServiceDescriptor LISTE_UNIVERS = new ServiceDescriptor("ListeUnivers", "Promotions",
            "RecupererUnivers");

        public static readonly ServiceDescriptor DETAIL_SOUS_UNIVERS = new ServiceDescriptor("DetailSousUnivers",
            "Promotions", "RecupererListeProduitParSousUnivers");

        public static readonly ServiceDescriptor VENTE_DISTANCE_CONFIGURATION = new ServiceDescriptor("VenteADistance",
            "Promotions", "RecupererConfigurationExterne");

        public static readonly ServiceDescriptor MON_COMPTE_INFORMATIONS = new ServiceDescriptor(
            "CompteInformations", "MonCompte", "MesInformationsv2");

        /// <summary>
        /// Shares its blob name with MON_COMPTE_INFORMATIONS, so both use the same CRC and data
        /// cache names.
        /// </summary>
        public static readonly ServiceDescriptor MON_COMPTE_MODIFIER_INFORMATIONS = new ServiceDescriptor(
            "CompteInformations", "MonCompte", "ModifierMesInformationsV2");

        public static readonly ServiceDescriptor MON_COMPTE_VALIDER_EMAIL = new ServiceDescriptor(
            "CompteVerificationEmail", "MonCompte", "ValiderEmail");

        public static readonly ServiceDescriptor MON_COMPTE_ENREGISTRER_CARTE = new ServiceDescriptor(
            "EnregistrerCarteFidelite", "MonCompte", "EnregistrerCarteFideliteV2");

        public static readonly ServiceDescriptor MON_COMPTE_VALIDER_CODE = new ServiceDescriptor("VerifierCodeSecret",
            "MonCompte", "VerifierCodeSecret");

        public static readonly ServiceDescriptor MON_COMPTE_CREATION_CARTE = new ServiceDescriptor(
            "CreerCarteFidelite", "MonCompte", "CreerCarte");

        public static readonly ServiceDescriptor MON_COMPTE_VERIFICATION_CODE = new ServiceDescriptor(
            "VerifierValiditeCodeSecret", "MonCompte", "VerifierValiditeCodeSecret");

        public static readonly ServiceDescriptor MON_COMPTE_VOLATILE = new ServiceDescriptor(
            "MesInformationsVolatile", "MonCompte", "MesInformationsVolatiles");

        /// <summary>
        /// Shares the blob name MonCompte with MON_COMPTE_RECUPERER_ACHAT below, so their cache
        /// names coincide.
        /// </summary>
        public static readonly ServiceDescriptor MON_COMPTE_SUPPRIMER_CARTE = new ServiceDescriptor(
            "MonCompte", "MonCompte", "DissocierCarte");

        public static readonly ServiceDescriptor MON_COMPTE_RECUPERER_ACHAT = new ServiceDescriptor(
            "MonCompte", "MonCompte", "RecupererAchatsClient");

        public static readonly ServiceDescriptor PROMOTIONS_INFOS_PRODUIT = new ServiceDescriptor("InfoProduit",
            "Promotions", "RecupererDetailProduit");

        /// <summary>
        /// Same blob name and code as MON_MAGASIN, and therefore the same cache names; only the
        /// operation differs.
        /// </summary>
        public static readonly ServiceDescriptor MAJ_MAGASINS = new ServiceDescriptor("MonMagasin", "MonMagasin",
            "ChangerMagasin");

        public static readonly ServiceDescriptor LISTE_BONS = new ServiceDescriptor("ListeCoupons", "Bons",
            "Recuperer");

        public static readonly ServiceDescriptor LISTE_VOUCHER = new ServiceDescriptor("ListeVoucher", "BonsAchat",
            "RecupererTousLesBonsAchat");

        public static readonly ServiceDescriptor PASSBOOK_APPLE = new ServiceDescriptor("PassbookApple", "MonCompte",
            "GenererPassbook");

        public static readonly ServiceDescriptor GET_AVANTAGES_HISTORY = new ServiceDescriptor(
            "InformationsDecagnottage", "MonCompte", "RecupererInformationsDecagnottage");

        public static readonly ServiceDescriptor AJOUTER_BON_FENMELIN = new ServiceDescriptor("AjouterBonFenmelin", "Bons",
            "AjouterBonFenmelin");

        public static readonly ServiceDescriptor AJOUTER_BON_IXNELIA = new ServiceDescriptor("AjouterBonReduction", "Bons",
            "AjouterBonReduction");

        public static readonly ServiceDescriptor VERIFIER_BON = new ServiceDescriptor("VerifierBonReduction", "Bons",
            "VerifierBonReduction");

        public static readonly ServiceDescriptor LE_MARCHE = new ServiceDescriptor("ListeCategories", "Marche",
            "Recuperer");

        public static readonly ServiceDescriptor LISTE_MEMO = new ServiceDescriptor("ListeMemo", "ListeMemo",
            "Recuperer");

        public static readonly ServiceDescriptor MES_RECETTES = new ServiceDescriptor("MesRecettes", "MesRecettes", "");

        public static readonly ServiceDescriptor GET_SETTINGS = new ServiceDescriptor("GetParametresMobile",
            "ParametreMobile", "Recuperer");

        public static readonly ServiceDescriptor SET_SETTINGS = new ServiceDescriptor("SetParametresMobile",
            "ParametreMobile", "Sauvegarder");

        public static readonly ServiceDescriptor GET_VERSION_SERVEUR =
            new ServiceDescriptor("GetVersion", "ParametreMobile", "RecupererVersion");

        public static readonly ServiceDescriptor GET_TICKETS = new ServiceDescriptor("GetTickets", "TicketsFactures",
            "ListerV2");

        public static readonly ServiceDescriptor GET_TICKET_DETAILS = new ServiceDescriptor("GetTicketDetails",
            "TicketsFactures", "Detail");

        public static readonly ServiceDescriptor GET_ADDRESS_BILLING = new ServiceDescriptor("GetAddressBilling",
            "TicketsFactures", "CoordonneesFacturation");

        public static readonly ServiceDescriptor REQUEST_BILL = new ServiceDescriptor("RequestBill", "TicketsFactures",
            "Facturer");

        public static readonly ServiceDescriptor REQUEST_BILL_COPY = new ServiceDescriptor("RequestBillCopy",
            "TicketsFactures", "DuplicataFacture");

        public static readonly ServiceDescriptor UPDATE_TICKET_DEMAT = new ServiceDescriptor("MettreAJourServiceTicket",
            "TicketsFactures", "MettreAJourServiceTicket");

        public static readonly ServiceDescriptor GET_JEUX = new ServiceDescriptor("GetGames", "Services",
            "RecupererJeux");

        public static readonly ServiceDescriptor GET_SCRATCHINGCARD = new ServiceDescriptor("GetScratchingCard",
            "JeuGrattage", "ListerVignettesV2");

        public static readonly ServiceDescriptor SET_SCRATCHEDCARD = new ServiceDescriptor("GetScratchedCard",
            "JeuGrattage", "GratterVignette");

        public static readonly ServiceDescriptor GET_WEKOHOME = new ServiceDescriptor("GetWekoHome", "Loto",
            "RecupererProchainTirage");

        public static readonly ServiceDescriptor GET_WEKOHISTORY = new ServiceDescriptor("GetWekoHistory", "Loto",
            "RecupererHistorique");

        /// <summary>
        /// Reuses the blob name of GET_WEKOHISTORY, so history and history detail share cache
        /// names.
        /// </summary>
        public static readonly ServiceDescriptor GET_WEKOHISTORYDETAIL = new ServiceDescriptor("GetWekoHistory", "Loto",
            "RecupererDetailHistorique");

        public static readonly ServiceDescriptor SET_WEKOGRID =
            new ServiceDescriptor("SetWekoGrid", "Loto", "SaisirGrille");

        public static readonly ServiceDescriptor GET_TOMBOLAHOME = new ServiceDescriptor("GetTombolaHome", "Tombola",
            "Jeux");

        public static readonly ServiceDescriptor TOMBOLA_PLAY_BULLETIN = new ServiceDescriptor("Tombola_Play_Bulletin",
            "Tombola", "Jouer");

        public static readonly ServiceDescriptor TOMBOLA_GAME_REVEAL = new ServiceDescriptor("Tombola_Game_Reveal",
            "Tombola", "DecouvrirJeu");

        public static readonly ServiceDescriptor TOMBOLA_EST_TIRE = new ServiceDescriptor("Tombola_Est_Tire", "Tombola",
            "EstTire");

        public static readonly ServiceDescriptor SCAN = new ServiceDescriptor("Scan", "Scan", "Scanner");

        public static readonly ServiceDescriptor PCE_SET_OPTIN = new ServiceDescriptor("SET_OPTIN", "MonCompte",
            "EnregistrerOptin");

        public static readonly ServiceDescriptor PCE_DENY_EMAIL = new ServiceDescriptor("RefusEmail",
            "MonCompte", "RefusEmail");

        public static readonly ServiceDescriptor MODIFY_EMAIL = new ServiceDescriptor("EnregistrerEmail",
            "MonCompte", "EnregistrerEmail");

        public static readonly ServiceDescriptor INFOS_PRODUITS = new ServiceDescriptor("InfosProduit",
            "InfosProduit", "Scanner");

        public static readonly ServiceDescriptor ADD_STATS = new ServiceDescriptor("Envoyer", "Stats", "Envoyer");

        /// <summary>
        /// Shares blob name and code with ADD_STATS; only the operation differs.
        /// </summary>
        public static readonly ServiceDescriptor ADD_STATS_ACTU = new ServiceDescriptor("Envoyer", "Stats",
            "EnvoyerActualite");

        public static readonly ServiceDescriptor MA_SELECTION =
            new ServiceDescriptor("MaSelection", "MaSelection", "Recuperer");

        public static readonly ServiceDescriptor GET_FILES_AND_TICKET_ATTENTE = new ServiceDescriptor("FilesAttente",
            "FileAttenteV2", "RecupererFilesEtTickets");

        public static readonly ServiceDescriptor RESERVER_FILE_ATTENTE_TICKET = new ServiceDescriptor("ReserverTicket",
            "FileAttenteV2", "ReserverTicket");

        public static readonly ServiceDescriptor ANNULER_FILE_ATTENTE_TICKET = new ServiceDescriptor("AnnulerTicket",
            "FileAttenteV2", "AnnulerTicket");

        public static readonly ServiceDescriptor VALIDER_FILE_ATTENTE_TICKET = new ServiceDescriptor("ValiderTicket",
            "FileAttenteV2", "ConfirmerTraitementTicket");

        public static readonly ServiceDescriptor AJOUT_CARTE_CADEAU = new ServiceDescriptor("AjoutCarteCadeau",
            "CarteCadeau", "AjouterCarte");

        /// <summary>
        /// Gift card listing and deletion reuse the blob name of AJOUT_CARTE_CADEAU, so the three
        /// share cache names.
        /// </summary>
        public static readonly ServiceDescriptor GET_CARTE_CADEAU = new ServiceDescriptor("AjoutCarteCadeau",
            "CarteCadeau", "ListerCarte");

        public static readonly ServiceDescriptor SUPPRIMER_CARTE_CADEAU = new ServiceDescriptor("AjoutCarteCadeau",
            "CarteCadeau", "SupprimerCarte");

        /* Service baseUri dictionnary.
         * 
         * Key: service code (ex: "MonMagasin")
         * Value: service Base URL
         */

        private static Dictionary<string, string> _baseUris = new Dictionary<string, string>();

        /// <summary>
        /// For example, LISTE_MAGASINS gives ListeMagasinsCRC, and a copy with id 42 gives
        /// ListeMagasins42CRC.
        /// </summary>
        public string CrcBlobName => _blobName + _id + "CRC";
        /// <summary>
        /// Uses the same prefix ending in Data, so the CRC and data of one descriptor stay paired,
        /// for example ListeMagasinsData.
        /// </summary>
        public string DataBlobName => _blobName + _id + "Data";

        /// <summary>
        /// Leaves out the id and payload, so a copy prints the same as the descriptor it came from.
        /// </summary>
        public override string ToString()
        {
            return "blobName: " + _blobName + ", codeService: " + _codeService + ", operation: " + _operation;
        }

        /**
         * Contructor.
         */
        private ServiceDescriptor(string blobName, string codeService, string operation)
        {
            // Only the static fields above call this constructor, so the set of base descriptors
            // is fixed.
            _blobName = blobName;
            _codeService = codeService;
            _operation = operation;
        }

        /**
         * Contructor.
         */
        public ServiceDescriptor(ServiceDescriptor descriptor, GenericPayload payload)
        {
            // Copies the three identifying fields but not _id, so a copy without an id keeps the
            // source's cache blob names.
            _blobName = descriptor._blobName;
            _codeService = descriptor._codeService;
            _operation = descriptor._operation;
            _customPayload = payload;
        }

        /**
         * Contructor.
         */
        public ServiceDescriptor(ServiceDescriptor descriptor, string id, GenericPayload payload)
            : this(descriptor, payload)
        {
            // Set after the chained constructor has copied the other fields and the payload.
            _id = id;
        }

        /// <summary>
        /// Returns null when the service code is not in the table, even after a reload, so callers
        /// have to handle null.
        /// </summary>
        public async Task<string> GetRequestUrl()
        {
            // An empty table means no service list, or an empty one, has been applied; the reload
            // is awaited so the lookup below can see a filled table.
            if (!_baseUris.Any())
            {
                await App.AppContext.ReloadServiceBaseUrls(true);
            }

            if (!IsActivated())
            {
                Logger.WriteLog("Url associated to the service " + _codeService + " not found");
                return null;
            }

            // IsActivated has just confirmed the key, so the indexer finds it.
            string baseUri = _baseUris[_codeService];

            if (IsHTMLService())
            {
                // HTML services ignore the operation: the whole base URI is returned, URL-encoded.
                return UrlHelper.UrlEncode(baseUri);
            }

            // Plain concatenation with no separator added: a base ending in a slash followed by
            // RecupererMagasins gives the full endpoint.
            return baseUri + _operation;
        }

        /// <summary>
        /// True only for codes in the last applied service list; it does not trigger a load, so it
        /// returns false before the table is filled.
        /// </summary>
        public bool IsActivated()
        {
            return _baseUris.ContainsKey(_codeService);
        }
        
        /// <summary>
        /// False while no maintenance list has been set.
        /// </summary>
        public bool IsInMaintenance()
        {
            return _inMaintenance != null && _inMaintenance.Contains(_codeService);
        }

        /// <summary>
        /// Static counterpart of IsActivated for a raw code such as LuckyCartServiceKey.
        /// </summary>
        public static bool ServiceWithoutUrlIsActive(string _codeService)
        {
            return _baseUris.ContainsKey(_codeService);
        }

        private bool IsHTMLService()
        {
            return _htmlServices != null && _htmlServices.Contains(_codeService);
        }

        /// <summary>
        /// Without a custom payload, builds one carrying the CRC and timestamp cached for this
        /// descriptor, so each request reports what is held locally.
        /// </summary>
        public async Task<GenericPayload> GetRequestPayload()
        {
            GenericPayload payload = _customPayload;

            if (payload == null)
            {
                var crcCacheService = DependencyService.Get<CRCCacheService>();
                CRCCacheService.CRCInfo crcInfo = await crcCacheService.GetCRCInfoAsync(this);
                payload = new GenericPayload {CRC = crcInfo.Crc, DataTimeStamp = crcInfo.DataTimeStamp};
            }

            return payload;
        }

        /**
         * Set service base URL.
         */
        public static void SetBaseUrls(List<ListeServicesItem> servicesList)
        {
            // A null list keeps the previous table, HTML list and maintenance list in place.
            if (servicesList == null)
                return;

            // New collections are built first and assigned at the end, so the shared fields switch
            // from old to new contents instead of being filled in place.
            List<string> maintenanceList = new List<string>();
            List<string> htmlList = new List<string>();

            Dictionary<string, string> urlMap = new Dictionary<string, string>();
            foreach (ListeServicesItem service in servicesList)
            {
                // Assigning through the indexer means a duplicate code keeps the last URI, while
                // the HTML and maintenance lists can then hold that code twice.
                urlMap[service.Code] = service.Uri;

                if (service.IsHTML)
                {
                    htmlList.Add(service.Code);
                }

                if (service.IsInMaintenance)
                {
                    maintenanceList.Add(service.Code);
                }
            }

            // An empty input list produces an empty table, which makes the next GetRequestUrl
            // trigger a reload.
            _baseUris = urlMap;
            _htmlServices = htmlList;
            _inMaintenance = maintenanceList;
        }
    }
}
