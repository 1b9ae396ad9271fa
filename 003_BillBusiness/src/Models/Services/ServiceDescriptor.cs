/*
 * Names each remote operation the app calls and turns it into a request URL at call time. Each
 * static descriptor pairs a service code with an operation, an HTTP method and a cache blob name.
 * The base URL of each code comes from a static map that SetBaseUrls replaces, together with the
 * HTML and maintenance code lists, from a list of ListeServicesItem entries. GetRequestUrl reads
 * that shared state and calls AppContext.Context.ReloadServiceBaseUrls when the map is empty. The
 * id-taking constructor derives per-item cache names from a base descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Utils.Helpers;

namespace Bill.Business.Models.Services
{
    public class ServiceDescriptor
    {
        /// <summary>
        /// Plain service codes rather than descriptors: they have no operation or blob, so they can
        /// only be tested by code, for example through ServiceWithoutUrlIsActive.
        /// </summary>
        public static readonly string LuckyCartServiceKey = "LuckyCart";
        public static readonly string ParcoursGagnantV2ServiceKey = "ParcoursGagnantV2";
        public static readonly string VignettageServiceKey = "Vignettage";

        /// <summary>
        /// Codes whose base URL is returned encoded as a whole instead of having the operation
        /// appended; null until SetBaseUrls first runs, which IsHTMLService treats as empty.
        /// </summary>
        private static List<string> _htmlServices;
        /// <summary>
        /// Codes flagged for maintenance by the last accepted service list; null before the first
        /// one, read by IsInMaintenance.
        /// </summary>
        private static List<string> _inMaintenance;

        /// <summary>
        /// Key into _baseUris; all descriptors sharing a code share its base URL, activation, HTML
        /// and maintenance state.
        /// </summary>
        private readonly string _codeService;
        /// <summary>
        /// Appended verbatim to the base URL, so it must match the remote operation name exactly.
        /// </summary>
        private readonly string _operation;
        /// <summary>
        /// Per-item suffix for the cache names; null on every static descriptor and set only by the
        /// id-taking constructor.
        /// </summary>
        private readonly string _id;
        /// <summary>
        /// Starts empty rather than null, so lookups need no null check; an empty map is also the
        /// signal GetRequestUrl uses to request a reload.
        /// </summary>
        private static Dictionary<string, string> _baseUris = new Dictionary<string, string>();

        /// <summary>
        /// Per-item cache key: with LISTE_DOCUMENTS and id "42" it is
        /// "Document.ObtenirDocumentsDuMagasin42Data"; a null id adds nothing, giving
        /// "Document.ObtenirDocumentsDuMagasinData".
        /// </summary>
        public string DataBlobName => BlobName + _id + "Data";

        /// <summary>
        /// Cache key of the checksum kept beside the data of the first-generation services, e.g.
        /// "ListeMagasinsCRC".
        /// </summary>
        public string CrcBlobName => BlobName + _id + "CRC";

        /// <summary>
        /// The default blob name is code, dot, operation, here "Services.Recuperer"; the HTTP
        /// method is stored for the caller and plays no part in the URL.
        /// </summary>
        public static readonly ServiceDescriptor LISTE_SERVICES = new ServiceDescriptor("Services", "Recuperer", HttpMethod.Post);
        public static readonly ServiceDescriptor REFERENTIAL_CLIENT = new ServiceDescriptor("MonCompte", "MonCompte", HttpMethod.Post);
        public static readonly ServiceDescriptor LISTE_DOCUMENTS = new ServiceDescriptor("Document", "ObtenirDocumentsDuMagasin", HttpMethod.Get);
        /// <summary>
        /// REFERENTIELS and GET_VERSION_SERVEUR share the "Referentiel" code, so one base URL
        /// serves both and only the appended operation differs.
        /// </summary>
        public static readonly ServiceDescriptor REFERENTIELS = new ServiceDescriptor("Referentiel", "Recuperer", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_VERSION_SERVEUR = new ServiceDescriptor("Referentiel", "Version", HttpMethod.Get);
        public static readonly ServiceDescriptor BANNERS = new ServiceDescriptor("Banniere", "Recuperer", HttpMethod.Get);
        public static readonly ServiceDescriptor HOME = new ServiceDescriptor("Accueil", "Informations", HttpMethod.Get);
        public static readonly ServiceDescriptor HOME_GAME_ACCESS_LIST = new ServiceDescriptor("Accueil", "Jeux", HttpMethod.Get);
        public static readonly ServiceDescriptor MON_MAGASIN = new ServiceDescriptor("MonMagasin", "MonMagasin", HttpMethod.Get);
        public static readonly ServiceDescriptor PLAN_MAGASIN = new ServiceDescriptor("PlanNatif", "ListerPlans", HttpMethod.Get);
        public static readonly ServiceDescriptor PLAN_MAGASIN_CENTRES_INTERETS = new ServiceDescriptor("PlanNatif", "ListerPointsAAfficher", HttpMethod.Get);
        public static readonly ServiceDescriptor CHAT_CLIENT_MAGASIN = new ServiceDescriptor("ChatClient", "Recuperer", HttpMethod.Get);
        public static readonly ServiceDescriptor MAJ_MAGASINS = new ServiceDescriptor("MonMagasin", "ChangerPointDeVente", HttpMethod.Post);
        public static readonly ServiceDescriptor PASSBOOK_APPLE = new ServiceDescriptor("MonCompte", "GenererPassbook", HttpMethod.Post);
        public static readonly ServiceDescriptor SCAN_ACHAT = new ServiceDescriptor("ScanAchat", "ScanAchat", HttpMethod.Post);
        public static readonly ServiceDescriptor FASTPASS = new ServiceDescriptor("FastPass", "FastPass", HttpMethod.Post);
        public static readonly ServiceDescriptor BILLETTERIE = new ServiceDescriptor("Billetterie", "Billetterie", HttpMethod.Post);

        public static readonly ServiceDescriptor LISTE_PROSPECTUS = new ServiceDescriptor("Promotions", "ListerProspectus", HttpMethod.Get);
        public static readonly ServiceDescriptor DETAIL_PROSPECTUS = new ServiceDescriptor("Promotions", "DetailProspectus", HttpMethod.Get);
        public static readonly ServiceDescriptor PROMOTIONS_INFOS_PRODUIT = new ServiceDescriptor("Promotions", "DetailProduit", HttpMethod.Get);

        public static readonly ServiceDescriptor MON_COMPTE_GET_FONCTIONALITES_DISPONIBLES = new ServiceDescriptor("MonCompte", "RecupererFonctionnalitesDisponibles", HttpMethod.Get);
        public static readonly ServiceDescriptor MON_COMPTE_CONNECTER_CARTE_FID = new ServiceDescriptor("MonCompte", "Connecter", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_DECONNECTER_CARTE_FID = new ServiceDescriptor("MonCompte", "Deconnecter", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_INFORMATIONS = new ServiceDescriptor("MonCompte", "MesInformations", HttpMethod.Get);
        /// <summary>
        /// Explicit blob name, so this one is cached as "SoldesCarte" instead of the default
        /// "MonCompte.SoldesCarte".
        /// </summary>
        public static readonly ServiceDescriptor MON_COMPTE_SOLDES_CARTE_FID = new ServiceDescriptor("MonCompte", "SoldesCarte", HttpMethod.Get, "SoldesCarte");
        public static readonly ServiceDescriptor MON_COMPTE_MODIFIER_INFORMATIONS = new ServiceDescriptor("MonCompte", "ModifierMesInformations", HttpMethod.Post);
        /// <summary>
        /// Same code and operation as GET_AVANTAGES_HISTORY below, hence the same URL, but sent
        /// with GET and cached as "MonCompte.RecupererInformationsDecagnottage".
        /// </summary>
        public static readonly ServiceDescriptor MON_COMPTE_DECAGNOTTAGE_INFORMATIONS = new ServiceDescriptor("MonCompte", "RecupererInformationsDecagnottage", HttpMethod.Get);
        public static readonly ServiceDescriptor MON_COMPTE_VALIDER_CODE = new ServiceDescriptor("MonCompte", "VerifierCodeFid", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_CREATION_CARTE_FID_VERIFICATION_EXISTENCE_CLIENT = new ServiceDescriptor("MonCompte", "ClientExiste", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_CREATION_CARTE_FID_VERIFICATION_CODE = new ServiceDescriptor("MonCompte", "VerifierValiditeCodeFid", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_CREATION_CARTE_FID_VALIDER_EMAIL = new ServiceDescriptor("MonCompte", "ValiderEmail", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_CREATION_CARTE_FID = new ServiceDescriptor("MonCompte", "CreerCarteFid", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_SUPPRIMER_CARTE = new ServiceDescriptor("MonCompte", "SupprimerCarteFid", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_ENREGISTRER_EMAIL = new ServiceDescriptor("MonCompte", "EnregistrerEmail", HttpMethod.Post);
        public static readonly ServiceDescriptor MON_COMPTE_PCE_SET_OPTIN = new ServiceDescriptor("MonCompte", "EnregistrerOptins", HttpMethod.Post);

        public static readonly ServiceDescriptor LISTE_AVANTAGES = new ServiceDescriptor("Avantages", "Recuperer", HttpMethod.Get);
        public static readonly ServiceDescriptor ADD_AVANTAGE = new ServiceDescriptor("Avantages", "Activer", HttpMethod.Post);
        public static readonly ServiceDescriptor REMOVE_AVANTAGE = new ServiceDescriptor("Avantages", "Desactiver", HttpMethod.Post);

        public static readonly ServiceDescriptor HOME_AVANTAGES_ACTIFS = new ServiceDescriptor("Avantages", "IdsBonsActifs", HttpMethod.Get);
        public static readonly ServiceDescriptor HOME_AVANTAGES_AACTIVER = new ServiceDescriptor("Avantages", "IdsBonsAActiver", HttpMethod.Get);

        public static readonly ServiceDescriptor LE_MARCHE = new ServiceDescriptor("Marche", "Recuperer", HttpMethod.Get);

        public static readonly ServiceDescriptor LISTE_MEMO = new ServiceDescriptor("ListeMemo", "Recuperer", HttpMethod.Get);

        /// <summary>
        /// Empty operation: a non-HTML URL is the base URL unchanged, and the default blob name is
        /// "MesRecettes." with a trailing dot.
        /// </summary>
        public static readonly ServiceDescriptor MES_RECETTES = new ServiceDescriptor("MesRecettes", "", HttpMethod.Post);

        public static readonly ServiceDescriptor GET_PREFERENCES_KEYVALUE = new ServiceDescriptor("ParametreMobile", "Recuperer", HttpMethod.Get);
        public static readonly ServiceDescriptor SET_PREFERENCES_KEYVALUE = new ServiceDescriptor("ParametreMobile", "Sauvegarder", HttpMethod.Post);

        public static readonly ServiceDescriptor GET_PREFERENCES = new ServiceDescriptor("ParametreMobile", "Reglages", HttpMethod.Get);
        public static readonly ServiceDescriptor SET_PREFERENCES = new ServiceDescriptor("ParametreMobile", "MajInfosNotif", HttpMethod.Post);

        public static readonly ServiceDescriptor GET_SCRATCHINGCARD = new ServiceDescriptor("JeuGrattage", "ListerVignettes", HttpMethod.Get);
        public static readonly ServiceDescriptor SET_SCRATCHEDCARD = new ServiceDescriptor("JeuGrattage", "GratterVignette", HttpMethod.Post);

        public static readonly ServiceDescriptor GET_WEKOHOME = new ServiceDescriptor("Weko", "RecupererProchainTirage", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_WEKOHISTORY = new ServiceDescriptor("Weko", "RecupererHistorique", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_WEKOHISTORYDETAIL = new ServiceDescriptor("Weko", "RecupererDetailHistorique", HttpMethod.Get);
        public static readonly ServiceDescriptor SET_WEKOGRID = new ServiceDescriptor("Weko", "SaisirGrille", HttpMethod.Post);

        public static readonly ServiceDescriptor GET_TOMBOLAHOME = new ServiceDescriptor("Tombola", "ListerJeux", HttpMethod.Get);
        public static readonly ServiceDescriptor TOMBOLA_PLAY_BULLETIN = new ServiceDescriptor("Tombola", "Jouer", HttpMethod.Post);
        public static readonly ServiceDescriptor TOMBOLA_GAME_REVEAL = new ServiceDescriptor("Tombola", "DecouvrirJeu", HttpMethod.Post);
        public static readonly ServiceDescriptor TOMBOLA_EST_TIRE = new ServiceDescriptor("Tombola", "EstTire", HttpMethod.Get);

        /// <summary>
        /// Shares the "Services" code with LISTE_SERVICES, so the two are activated, put in
        /// maintenance or treated as HTML together.
        /// </summary>
        public static readonly ServiceDescriptor GET_VIGNETTAGE = new ServiceDescriptor("Services", "RecupererInformationVignettage", HttpMethod.Get);

        public static readonly ServiceDescriptor GET_INFO_LEGALES_STATS = new ServiceDescriptor("InfosLegales", "RecupererStat", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_INFO_LEGALES_LISTER_DOCUMENTS = new ServiceDescriptor("InfosLegales", "ListerDocuments", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_INFO_LEGALES_RECUPERER_DOCUMENT_BY_TYPE = new ServiceDescriptor("InfosLegales", "RecupererDocumentParType", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_INFO_LEGALES_DOCUMENT = new ServiceDescriptor("InfosLegales", "Document", HttpMethod.Get);

        public static readonly ServiceDescriptor INFOS_PRODUITS = new ServiceDescriptor("InfosProduit", "Scanner", HttpMethod.Post);

        public static readonly ServiceDescriptor ADD_STATS = new ServiceDescriptor("Stats", "Envoyer", HttpMethod.Post);
        public static readonly ServiceDescriptor ADD_STATS_ACTU = new ServiceDescriptor("Stats", "EnvoyerActualite", HttpMethod.Post);

        public static readonly ServiceDescriptor MA_SELECTION = new ServiceDescriptor("MaSelection", "Recuperer", HttpMethod.Get);

        public static readonly ServiceDescriptor GET_FILES_AND_TICKET_ATTENTE = new ServiceDescriptor("FileAttenteV2", "RecupererFilesEtTickets", HttpMethod.Get);
        public static readonly ServiceDescriptor RESERVER_FILE_ATTENTE_TICKET = new ServiceDescriptor("FileAttenteV2", "ReserverTicket", HttpMethod.Post);
        public static readonly ServiceDescriptor ANNULER_FILE_ATTENTE_TICKET = new ServiceDescriptor("FileAttenteV2", "AnnulerTicket", HttpMethod.Post);
        public static readonly ServiceDescriptor VALIDER_FILE_ATTENTE_TICKET = new ServiceDescriptor("FileAttenteV2", "ConfirmerTraitementTicket", HttpMethod.Post);

        public static readonly ServiceDescriptor AJOUT_CARTE_CADEAU = new ServiceDescriptor("CarteCadeau", "Ajouter", HttpMethod.Post);
        public static readonly ServiceDescriptor GET_CARTE_CADEAU = new ServiceDescriptor("CarteCadeau", "Recuperer", HttpMethod.Get);
        public static readonly ServiceDescriptor SUPPRIMER_CARTE_CADEAU = new ServiceDescriptor("CarteCadeau", "Supprimer", HttpMethod.Post);
        public static readonly ServiceDescriptor COUNT_CARTE_CADEAU = new ServiceDescriptor("CarteCadeau", "SoldeTotal", HttpMethod.Post);

        public static readonly ServiceDescriptor GET_TICKETS = new ServiceDescriptor("TicketsFactures", "Lister", HttpMethod.Post);
        public static readonly ServiceDescriptor GET_DATE_TICKETS = new ServiceDescriptor("TicketsFactures", "ListerDates", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_MAGASIN_TICKET = new ServiceDescriptor("TicketsFactures", "ListerMagasins", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_TICKET_DETAILS = new ServiceDescriptor("TicketsFactures", "Detail", HttpMethod.Post);
        public static readonly ServiceDescriptor GET_TICKET_FACTURE_DUPLICATA = new ServiceDescriptor("TicketsFactures", "DuplicataFacture", HttpMethod.Post);
        public static readonly ServiceDescriptor REQUEST_FACTURE = new ServiceDescriptor("TicketsFactures", "Facturer", HttpMethod.Post);

        public static readonly ServiceDescriptor GET_CATEGORIES_PRESTATIONS = new ServiceDescriptor("PriseRdvAuto", "RecupererCategoriesPrestations", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_PRESTATION = new ServiceDescriptor("PriseRdvAuto", "RecupererPrestations", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_DATES_PRESTATION = new ServiceDescriptor("PriseRdvAuto", "RecupererRdvDisponible", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_PRESTATION_DONNEES_CLIENT = new ServiceDescriptor("PriseRdvAuto", "RecupererDonneesClient", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_PRESTATION_PNEUS = new ServiceDescriptor("PriseRdvAuto", "RecupererListePneu", HttpMethod.Get);
        public static readonly ServiceDescriptor CREATE_PRISE_RENDEZVOUS = new ServiceDescriptor("PriseRdvAuto", "CreerRendezVousClient", HttpMethod.Post);
        public static readonly ServiceDescriptor GET_PRISE_RENDEZVOUS = new ServiceDescriptor("PriseRdvAuto", "RecupererRendezVousClient", HttpMethod.Get);
        public static readonly ServiceDescriptor CANCEL_PRISE_RENDEZVOUS = new ServiceDescriptor("PriseRdvAuto", "AnnulerRendezVous", HttpMethod.Post);

        public static readonly ServiceDescriptor GET_SAV = new ServiceDescriptor("SAV", "ListerDossiers", HttpMethod.Get);
        public static readonly ServiceDescriptor GET_SAV_DETAIL = new ServiceDescriptor("SAV", "DetailDossier", HttpMethod.Get);

        /// <summary>
        /// Services of the first generation, still called by the screens that stand only in UI/
        /// and by the navigation: always POST, cached under their former blob names.
        /// </summary>
        public static readonly ServiceDescriptor LISTE_MAGASINS = new ServiceDescriptor("MonMagasin", "RecupererMagasins", HttpMethod.Post, "ListeMagasins");
        public static readonly ServiceDescriptor LISTE_PARTENAIRES = new ServiceDescriptor("Partenaire", "Recuperer", HttpMethod.Post, "ListePartenaires");
        public static readonly ServiceDescriptor LISTE_BONS = new ServiceDescriptor("Bons", "Recuperer", HttpMethod.Post, "ListeCoupons");
        public static readonly ServiceDescriptor AJOUTER_BON_FENMELIN = new ServiceDescriptor("Bons", "AjouterBonFenmelin", HttpMethod.Post, "AjouterBonFenmelin");
        public static readonly ServiceDescriptor AJOUTER_BON_IXNELIA = new ServiceDescriptor("Bons", "AjouterBonReduction", HttpMethod.Post, "AjouterBonReduction");
        public static readonly ServiceDescriptor LISTE_VOUCHER = new ServiceDescriptor("BonsAchat", "RecupererTousLesBonsAchat", HttpMethod.Post, "ListeVoucher");
        /// <summary>
        /// Resolves to the same URL as MON_COMPTE_DECAGNOTTAGE_INFORMATIONS but is sent with POST
        /// and cached under its own blob name, so the two never share a cache entry.
        /// </summary>
        public static readonly ServiceDescriptor GET_AVANTAGES_HISTORY = new ServiceDescriptor("MonCompte", "RecupererInformationsDecagnottage", HttpMethod.Post, "InformationsDecagnottage");

        /// <summary>
        /// Base of every cache name; set only by the constructors, so a descriptor's cache keys
        /// never change after creation.
        /// </summary>
        public string BlobName { get; private set; }

        /// <summary>
        /// Carried for the caller that sends the request; GetRequestUrl does not use it.
        /// </summary>
        public HttpMethod HttpMethod { get; }

        /// <summary>
        /// Log text identifying the descriptor; it leaves out the HTTP method and the per-item id,
        /// so two descriptors differing only by id print alike.
        /// </summary>
        public override string ToString()
        {
            return "blobName: " + BlobName + ", codeService: " + _codeService + ", operation: " + _operation;
        }

        /// <summary>
        /// Private, so new descriptors come only from the static list or by copying one; when
        /// blobName is null the name defaults to code, dot, operation.
        /// </summary>
        private ServiceDescriptor(string codeService, string operation, HttpMethod httpMethod, string blobName = null)
        {
            _codeService = codeService;
            _operation = operation;
            HttpMethod = httpMethod;
            BlobName = blobName ?? codeService + '.' + operation;
        }

        /// <summary>
        /// Copies everything except _id, so a copy of an id-bearing descriptor gets the plain
        /// DataBlobName and CrcBlobName of its base.
        /// </summary>
        public ServiceDescriptor(ServiceDescriptor descriptor)
        {
            BlobName = descriptor.BlobName;
            HttpMethod = descriptor.HttpMethod;
            _codeService = descriptor._codeService;
            _operation = descriptor._operation;
        }

        /// <summary>
        /// Chains to the copy constructor first, then adds the id that DataBlobName and CrcBlobName
        /// append after BlobName.
        /// </summary>
        public ServiceDescriptor(ServiceDescriptor descriptor, string id) : this(descriptor)
        {
            _id = id;
        }

        /// <summary>
        /// Returns null instead of throwing when the code is unknown, so callers must handle a null
        /// URL; otherwise the shape of the result depends on whether the code is flagged HTML.
        /// </summary>
        public async Task<string> GetRequestUrl()
        {
            // An empty map means either that no list has been accepted yet or that the last list
            // was empty; either way a reload is requested before the lookup, and again on the next
            // call if the map is still empty.
            if (!_baseUris.Any())
            {
                await AppContext.Context.ReloadServiceBaseUrls(true);
            }

            // Also reached when the reload leaves the map without this code: the code is logged
            // and no URL is produced.
            if (!IsActivated())
            {
                Logger.WriteLog("Url associated to the service " + _codeService + " not found");
                return null;
            }

            // IsActivated has just confirmed the key, so the indexer finds it.
            var baseUrl = _baseUris[_codeService];
            // HTML services use the base URL itself as the address: the operation is dropped, so
            // every descriptor on an HTML code gets the same encoded URL.
            if (IsHTMLService())
            {
                return UrlHelper.UrlEncode(baseUrl);
            }

            // Plain concatenation with no separator: a base of "X/" and the operation "Activer"
            // give "X/Activer", so the base must end with whatever separator the remote expects.
            return baseUrl + _operation;
        }

        /// <summary>
        /// True when the last accepted list held this code; the check is per code, so no single
        /// operation can be switched off on its own.
        /// </summary>
        public bool IsActivated()
        {
            return _baseUris.ContainsKey(_codeService);
        }

        /// <summary>
        /// False before any list has been accepted, since the list is still null then; otherwise a
        /// membership test on the code.
        /// </summary>
        public bool IsInMaintenance()
        {
            return _inMaintenance != null && _inMaintenance.Contains(_codeService);
        }

        /// <summary>
        /// Same lookup as IsActivated, but on a raw code string, for codes that have no descriptor;
        /// the parameter shadows the field of the same name.
        /// </summary>
        public static bool ServiceWithoutUrlIsActive(string _codeService)
        {
            return _baseUris.ContainsKey(_codeService);
        }

        /// <summary>
        /// Null-guarded like IsInMaintenance, so before the first list no service is treated as
        /// HTML.
        /// </summary>
        private bool IsHTMLService()
        {
            return _htmlServices != null && _htmlServices.Contains(_codeService);
        }

        /// <summary>
        /// Rebuilds all three lookups from one list. A null list is ignored and keeps the previous
        /// state, while an empty list clears everything and makes the next GetRequestUrl request a
        /// reload.
        /// </summary>
        public static void SetBaseUrls(List<ListeServicesItem> servicesList)
        {
            if (servicesList != null)
            {
                List<string> maintenanceList = new List<string>();
                List<string> htmlList = new List<string>();
                // New collections are filled first and assigned only after the loop, so readers
                // see either the old map or the complete new one, never a half-filled map.
                Dictionary<string, string> uriList = new Dictionary<string, string>();
                foreach (var serviceItem in servicesList)
                {
                    // Indexer assignment, so a duplicate code keeps the Uri of its last entry
                    // instead of throwing, as Add would.
                    uriList[serviceItem.Code] = serviceItem.Uri;
                    // The flags accumulate across duplicates: a code stays HTML or in maintenance
                    // if any of its entries says so.
                    if (serviceItem.IsHTML)
                    {
                        htmlList.Add(serviceItem.Code);
                    }
                    if (serviceItem.IsInMaintenance)
                    {
                        maintenanceList.Add(serviceItem.Code);
                    }
                }

                // Replacing the references drops every code absent from this list, so services
                // missing from it become inactive at once.
                _baseUris = uriList;
                _htmlServices = htmlList;
                _inMaintenance = maintenanceList;
            }
        }
    }
}
