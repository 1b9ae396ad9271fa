/*
 * Defines the Modules identifiers used to tag screens and taps, and the static table that gives
 * each one a ServerKey, a FirebaseKey, or both. FirebaseStatisticService reads only FirebaseKey
 * from this table, using it to fill the screen_type parameter. Four members (None, Ppv,
 * MirabetAuPsv and LUCKY_CART_EMAIL_MODIFICATION) have no entry, so indexer lookups throw for them
 * while SendScreenView's TryGetValue skips them. Several modules share a FirebaseKey, so a
 * Firebase screen type cannot be traced back to a single module.
 */
using System.Collections.Generic;

namespace Bill.Business.Services.Statistics
{
    /// <summary>
    /// Static holder; the table below is built once, by the type initializer, on first use.
    /// </summary>
    public static class StatisticsInfo
	{
		#region Fields

		#region Enum

		/// <summary>
		/// Members carry no explicit values, so their numbers follow declaration order: inserting a
		/// member shifts every later one, which matters to any code that stores or compares the
		/// numeric value rather than the name.
		/// </summary>
		public enum Modules
		{
            /// <summary>
            /// Account, Settings, Tickets, Vouchers, InfosPerso, PaiementTel, Preferences and
            /// FirebaseAccount all map to FirebaseKey "account", so Firebase receives the same
            /// screen type for them and only screen_name tells them apart.
            /// </summary>
            Account,
            AlloTormelia,
            Tutorial,
            CallMagasin,
            AvantageDetail,
            Avantages,
            AvantagesActivated,
            AvantagesActivable,
            AvantagesHidden,
            LastTicket,
            HoraireExceptionnel,
            NewAdvantage,
            /// <summary>
            /// CarteCadeau and FirebaseCarteCadeau both give "carte-cadeau". The same pairing holds
            /// for Vignettage, Tombola, Weko, Grattage ("scratch_card") and ListMemo with
            /// FirebaseMemo ("my-list").
            /// </summary>
            CarteCadeau,
            Carburants,
            Cagnotte,
            CentreNotifications,
			ChatClient,
			/// <summary>
			/// Has only a ServerKey, like Start, InfoProduct, FileAttente and Recette, so any
			/// Firebase event built from it carries a null screen_type.
			/// </summary>
			CreationFid,
	        Culturel,
            Disconnect,
            /// <summary>
            /// Shares FirebaseKey "card" with FirebaseCard; only this one also has a ServerKey.
            /// </summary>
            FidelityCard,
            FileAttente,
            /// <summary>
            /// Members prefixed Firebase have only a FirebaseKey in the table, and ServerKey stays
            /// null for them.
            /// </summary>
            FirebaseAccount,
            FirebaseCard,
			FirebaseCarteCadeau,
	        FirebaseGrattage,
	        /// <summary>
	        /// Gives "luckycart", which differs from the keys of LuckyCarte1 and LuckyCarte2.
	        /// </summary>
	        FirebaseLuckyCart,
            FirebaseMemo,
            FirebaseMore,
            FirebaseOnBoarding,
            FirebaseParcoursGagnants,
            FirebasePopin,
	        FirebaseProspectus,
            FirebaseSelectMagasin,
            FirebaseTombola,
            FirebaseVignettage,
	        FirebaseWeko,
            Grattage,
            Home,
            Itinerary,
            InfoProduct,
            InfosLegales,
            InfosPerso,
            Jeux,
            ListMemo,
            LuckyCarte1,
            LuckyCarte2,
            /// <summary>
            /// Has no table entry: the indexer lookups in FirebaseStatisticService throw
            /// KeyNotFoundException for it, and SendScreenView logs nothing.
            /// </summary>
            LUCKY_CART_EMAIL_MODIFICATION,
            MaSelection,
            /// <summary>
            /// No table entry either, so it behaves as LUCKY_CART_EMAIL_MODIFICATION does.
            /// </summary>
            MirabetAuPsv,
            Market,
            /// <summary>
            /// Magasin, SitesAndApps and Plans share FirebaseKey "store".
            /// </summary>
            Magasin,
            /// <summary>
            /// Has no table entry. SendScreenView returns on it before any lookup, but the
            /// prospectus and tap methods look it up by indexer and so throw.
            /// </summary>
            None,
            PaiementTel,
            Plans,
            /// <summary>
            /// No table entry.
            /// </summary>
            Ppv,
            Preferences,
            PriseRendezVousPrendreRendezVous,
            PriseRendezVousMesRendezVous,
            PriseRendezVousValiderRendezVous,
            /// <summary>
            /// Reports FirebaseKey "prospectus", the same as Prospectus and FirebaseProspectus,
            /// while its ServerKey differs.
            /// </summary>
            Promotions,
            Prospectus,
            /// <summary>
            /// Has no FirebaseKey, so SendTapOnGoToRecetteEvent with this module sends a null
            /// screen_type alongside origin.
            /// </summary>
            Recette,
            SAV,
            /// <summary>
            /// Scan and ScanAchat both give FirebaseKey "scan".
            /// </summary>
            Scan,
            ScanAchat,
            Settings,
            SitesAndApps,
            /// <summary>
            /// Only a ServerKey; because the entry exists, SendScreenView with Start still logs,
            /// with a null screen_type.
            /// </summary>
            Start,
            SupprCompte,
            Tickets,
            Tombola,
            Vignettage,
            Vouchers,
            Weko
		}

		#endregion

		#region Firebase Statistics
		/// <summary>
		/// Built once through a collection initializer, which calls Add, so a repeated key would
		/// throw during type initialization and each module can appear only once. The field is
		/// readonly but the dictionary itself is not, so code in this assembly could still change
		/// entries; FirebaseStatisticService only reads them. Callers differ on missing keys:
		/// TryGetValue skips them, the indexer throws.
		/// </summary>
		internal static readonly Dictionary<Modules, StatisticKeys> ModuleKeysAssociations =
			new Dictionary<Modules, StatisticKeys>
			{
				{Modules.Start, new StatisticKeys
				{
					ServerKey = "LANCEMENT_APP"
				}},
                {Modules.Home, new StatisticKeys
                {
	                ServerKey = "ACCUEIL",
	                FirebaseKey = "home"
                }},
                {Modules.Prospectus, new StatisticKeys
                {
	                ServerKey = "PROSPECTUS",
	                FirebaseKey = "prospectus"
                }},
                {Modules.Promotions, new StatisticKeys
                {
	                ServerKey = "PROSPECTUS_RAYONS",
	                FirebaseKey = "prospectus"
                }},
                {Modules.Avantages, new StatisticKeys
                {
	                ServerKey = "MES_BONS",
	                FirebaseKey = "voucher"
                }},
                {Modules.AvantagesActivated, new StatisticKeys
                {
	                ServerKey = "BONS_CHARGES",
	                FirebaseKey = "bons_charges"
                }},
                {Modules.AvantagesActivable, new StatisticKeys
                {
	                ServerKey = "BONS_A_ACTIVER",
	                FirebaseKey = "bons_a_activer"
                }},
                {Modules.AvantageDetail, new StatisticKeys
                {
	                ServerKey = "DETAIL_BON",
	                FirebaseKey = "detail_bon"
                }},
                {Modules.AvantagesHidden, new StatisticKeys
                {
	                ServerKey = "BONS_SUPPR",
	                FirebaseKey = "bons_suppr"
                }},
                {Modules.Tutorial, new StatisticKeys
                {
	                ServerKey = "AIDE",
	                FirebaseKey = "aide"
                }},
                {Modules.CallMagasin, new StatisticKeys
                {
	                ServerKey = "APPEL_MAG",
	                FirebaseKey = "appel_mag"
                }},
                {Modules.AlloTormelia, new StatisticKeys
                {
	                ServerKey = "ALLO_TORMELIA",
	                FirebaseKey = "allo_tormelia"
                }},
                {Modules.LastTicket, new StatisticKeys
                {
	                ServerKey = "BANDEAU_TICKET",
	                FirebaseKey = "bandeau_ticket"
                }},
                {Modules.HoraireExceptionnel, new StatisticKeys
                {
	                ServerKey = "BANDEAU_HORAIRES",
	                FirebaseKey = "bandeau_horaires"
                }},
                {Modules.NewAdvantage, new StatisticKeys
                {
	                ServerKey = "BANDEAU_AVANTAGE",
	                FirebaseKey = "bandeau_avantage"
                }},
                {Modules.Itinerary, new StatisticKeys
                {
	                ServerKey = "ITINERAIRE",
	                FirebaseKey = "itineraire"
                }},
                {Modules.InfosLegales, new StatisticKeys
                {
	                ServerKey = "INFOS_LEGALES",
	                FirebaseKey = "infos_legales"
                }},
                {Modules.Carburants, new StatisticKeys
                {
	                ServerKey = "CARBURANTS",
	                FirebaseKey = "carburants"
                }},
                {Modules.ChatClient, new StatisticKeys
                {
	                ServerKey = "CHAT_CLIENT",
	                FirebaseKey = "chat_client"
                }},
                {Modules.Account, new StatisticKeys
                {
	                ServerKey = "MON_COMPTE",
	                FirebaseKey = "account"
                }},
                {Modules.Cagnotte, new StatisticKeys
                {
	                ServerKey = "CAGNOTTE",
	                FirebaseKey = "cagnotte"
                }},
                {Modules.Magasin, new StatisticKeys
                {
	                ServerKey = "MAGASIN",
	                FirebaseKey = "store"
                }},
                {Modules.SitesAndApps, new StatisticKeys
                {
	                ServerKey = "SITES_APPS",
	                FirebaseKey = "store"
                }},
                {Modules.SupprCompte, new StatisticKeys
                {
	                ServerKey = "SUPPR_COMPTE",
	                FirebaseKey = "suppr_compte"
                }},
                {Modules.ListMemo, new StatisticKeys
                {
	                ServerKey = "LISTE_COURSES",
	                FirebaseKey = "my-list"
                }},
                {Modules.Settings, new StatisticKeys
                {
	                ServerKey = "REGLAGES",
	                FirebaseKey = "account"
                }},
                {Modules.Market, new StatisticKeys
                {
	                ServerKey = "MARCHE",
	                FirebaseKey = "market"
                }},
                {Modules.InfoProduct, new StatisticKeys
                {
	                ServerKey = "FICHE_PRODUIT"
                }},
                {Modules.Tickets, new StatisticKeys
                {
	                ServerKey = "TICKETS_FACTURES",
	                FirebaseKey = "account"
                }},
                {Modules.Weko, new StatisticKeys
                {
	                ServerKey = "LOTO_WEKO",
	                FirebaseKey = "weko"
                }},
                {Modules.Grattage, new StatisticKeys
                {
	                ServerKey = "GRATTAGE",
	                FirebaseKey = "scratch_card"
                }},
                {Modules.Vouchers, new StatisticKeys
                {
	                ServerKey = "BON_ACHAT",
	                FirebaseKey = "account"
                }},
                {Modules.Culturel, new StatisticKeys
                {
	                ServerKey = "BILLETTERIE",
	                FirebaseKey = "culture"
                }},
                {Modules.Disconnect, new StatisticKeys
                {
	                ServerKey = "DECONNEXION",
	                FirebaseKey = "deconnexion"
                }},
                {Modules.Scan, new StatisticKeys
                {
	                ServerKey = "SCAN_PRODUIT",
	                FirebaseKey = "scan"
                }},
                {Modules.ScanAchat, new StatisticKeys
                {
	                ServerKey = "VRAI_SCANACHAT",
	                FirebaseKey = "scan"
                }},
                {Modules.Plans, new StatisticKeys
                {
	                ServerKey = "PLANS",
	                FirebaseKey = "store"
                }},
                {Modules.MaSelection, new StatisticKeys
                {
	                ServerKey = "SELECTION_MAG",
	                FirebaseKey = "offers_selection"
                }},
                {Modules.FileAttente, new StatisticKeys
                {
	                ServerKey = "FILE_ATTENTE"
                }},
                {Modules.Tombola, new StatisticKeys
                {
	                ServerKey = "TOMBOLA",
	                FirebaseKey = "tombola"
                }},
                {Modules.CreationFid, new StatisticKeys
                {
	                ServerKey = "CREATION_FID"
                }},
                {Modules.Jeux, new StatisticKeys
                {
	                ServerKey = "JEUX",
	                FirebaseKey = "games"
                }},
                {Modules.InfosPerso, new StatisticKeys
                {
	                ServerKey = "INFOS_PERSOS",
	                FirebaseKey = "account"
                }},
                {Modules.PaiementTel, new StatisticKeys
                {
	                ServerKey = "PAIEMENT_TEL",
	                FirebaseKey = "account"
                }},
                {Modules.Preferences, new StatisticKeys
                {
	                ServerKey = "PREFERENCES",
	                FirebaseKey = "account"
                }},
                {Modules.PriseRendezVousPrendreRendezVous, new StatisticKeys
                {
	                ServerKey = "PRISE_RDV_AUTO",
	                FirebaseKey = "prise_rdv_auto"
                }},
                {Modules.PriseRendezVousMesRendezVous, new StatisticKeys
                {
	                ServerKey = "MES_RDV",
	                FirebaseKey = "mes_rdv"
                }},
                {Modules.PriseRendezVousValiderRendezVous, new StatisticKeys
                {
	                ServerKey = "VALID_RDV_AUTO",
	                FirebaseKey = "valid_rdv_auto"
                }},
                {Modules.SAV, new StatisticKeys
                {
	                ServerKey = "SUIVI_SAV",
	                FirebaseKey = "suivi_sav"
                }},
                {Modules.LuckyCarte1, new StatisticKeys
                {
	                ServerKey = "LUCKY_CART1",
	                FirebaseKey = "lucky-cart1"
                }},
                {Modules.LuckyCarte2, new StatisticKeys
                {
	                ServerKey = "LUCKY_CART2",
	                FirebaseKey = "lucky-cart2"
                }},
                {Modules.Vignettage, new StatisticKeys
                {
	                ServerKey = "VIGNETTAGE",
	                FirebaseKey = "vignettage"
                }},
                {Modules.CarteCadeau, new StatisticKeys
                {
	                ServerKey = "CARTE_CADEAU",
	                FirebaseKey = "carte-cadeau"
                }},
                {Modules.CentreNotifications, new StatisticKeys
                {
	                ServerKey = "CENTRE_NOTIFICATIONS",
	                FirebaseKey = "centre-notifications"
                }},
                {Modules.Recette, new StatisticKeys
                {
	                ServerKey = "RECETTE"
                }},
                {Modules.FidelityCard, new StatisticKeys
                {
	                ServerKey = "MA_CARTE",
	                FirebaseKey = "card"
                }},
                {Modules.FirebaseOnBoarding, new StatisticKeys
                {
	                FirebaseKey = "onboarding"
                }},
                {Modules.FirebaseSelectMagasin, new StatisticKeys
                {
	                FirebaseKey = "store_choice"
                }},
                {Modules.FirebaseCard, new StatisticKeys
                {
	                FirebaseKey = "card"
                }},
                {Modules.FirebaseProspectus, new StatisticKeys
                {
	                FirebaseKey = "prospectus"
                }},
                {Modules.FirebaseAccount, new StatisticKeys
                {
	                FirebaseKey = "account"
                }},
                {Modules.FirebaseWeko, new StatisticKeys
                {
	                FirebaseKey = "weko"
                }},
                {Modules.FirebaseGrattage, new StatisticKeys
                {
	                FirebaseKey = "scratch_card"
                }},
                {Modules.FirebaseTombola, new StatisticKeys
                {
	                FirebaseKey = "tombola"
                }},
                {Modules.FirebaseMemo, new StatisticKeys
                {
	                FirebaseKey = "my-list"
                }},
                {Modules.FirebasePopin, new StatisticKeys
                {
	                FirebaseKey = "popin"
                }},
                {Modules.FirebaseMore, new StatisticKeys
                {
	                FirebaseKey = "more"
                }},
                {Modules.FirebaseLuckyCart, new StatisticKeys
                {
	                FirebaseKey = "luckycart"
                }},
                {Modules.FirebaseParcoursGagnants, new StatisticKeys
                {
	                FirebaseKey = "parcours-gagnants"
                }},
                {Modules.FirebaseVignettage, new StatisticKeys
                {
	                FirebaseKey = "vignettage"
                }},
                {Modules.FirebaseCarteCadeau, new StatisticKeys
                {
	                FirebaseKey = "carte-cadeau"
                }}
            };

		/// <summary>
		/// Pair of identifiers for one module; either property stays null when an entry sets only
		/// the other, and both can be changed after construction.
		/// </summary>
		public class StatisticKeys
		{
			/// <summary>
			/// Not read by FirebaseStatisticService.
			/// </summary>
			public string ServerKey { get; set; }
			/// <summary>
			/// Sent as screen_type by FirebaseStatisticService; null when the entry gives only a
			/// ServerKey.
			/// </summary>
			public string FirebaseKey { get; set; }

		}
		#endregion

		#endregion
	}
}
