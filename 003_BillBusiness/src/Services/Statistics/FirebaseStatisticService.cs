/*
 * Turns user actions in the app into Firebase analytics events. Each public method builds a
 * dictionary of string-keyed parameters and passes it, with a fixed event name, to the one
 * IFirebaseAnalyticsService resolved in the constructor. Screen types come from
 * StatisticsInfo.ModuleKeysAssociations, which maps a Modules value to its FirebaseKey. Coupon,
 * prospectus and product events read the current store from AppContext.Context and log nothing
 * when none is selected. InitUserPropertie and SendEncartementDone also write the user id and user
 * properties.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Models.Referentials;
using Bill.Business.Services.Abstract;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.Business.Services.Statistics
{
	/// <summary>
	/// Service de gestion des statistiques Firebase.
	/// </summary>
	public class FirebaseStatisticService
	{
        #region Events

        /// <summary>
        /// Event names passed as the first argument of LogEvent; every method below picks one of
        /// these, so changing a value changes the event name reported to Firebase.
        /// </summary>
        private const string ScreenViewEvent = "screen_view";
        private const string StoreCallViewEvent = "store_call_tapped";
        private const string StoreItineryViewEvent = "store_itinerary_tapped";
        private const string ConceptTapEvent = "specialized_shop_tapped";
        private const string TormeliaAppTappedEvent = "tormelia_app_tapped";
        private const string StoreSelectionEvent = "shop_selected";
        private const string CreationFidStepEvent = "card_creation_funnel";
        private const string CreationFidDoneEvent = "card_created";
        private const string EncartementDoneEvent = "card_identified";
        private const string AddCouponEvent = "discount_voucher_added";
        private const string ProspectusOpenEvent = "prospectus_opened";
        private const string ProspectusPageDisplayEvent = "prospectus_page_displayed";
        private const string AddToMemoEvent = "add_to_wishlist";
        private const string AccessToMesRecettesEvent = "recette_access";
        private const string FicheProduitShowEvent = "view_item";
        private const string AskAccessAccountEvent = "account_access";
        private const string AskShowCardEvent = "card_access";
        private const string AskShowNotificationEvent= "notification_access";

        #endregion

        #region Infos utilisateur a garder en stats

        /// <summary>
        /// User property names written by InitUserPropertie; CardFidKey is also written by
        /// SendEncartementDone, so both paths update the same property.
        /// </summary>
        public const string OptinOfferKey = "optin_offer";
        public const string OptinGamesKey = "optin_games";
        public const string OptinMouvementKey = "optin_mouvement";
        public const string OptinProfilageKey = "optin_profilage";
        public const string CardFidKey = "user_card_id";

        #endregion

        /// <summary>
        /// The measure instance.
        /// </summary>
        private readonly IFirebaseAnalyticsService _analyticsInstance;

        /// <summary>
        /// Resolves the analytics implementation through the Xamarin.Forms DependencyService, so an
        /// implementation of IFirebaseAnalyticsService must be registered before this service is
        /// built; every method uses this single instance.
        /// </summary>
        public FirebaseStatisticService()
        {
            _analyticsInstance = DependencyService.Get<IFirebaseAnalyticsService>();
        }

        /// <summary>
        /// Maps a module to its Firebase screen type and forwards to the string overload. Because
        /// TryGetValue is used, nothing is logged for a module with no table entry, just as for
        /// Modules.None or a null screen name. A module that has an entry but no FirebaseKey, such
        /// as Modules.Start, still logs, with a null screen_type.
        /// </summary>
        public void SendScreenView(StatisticsInfo.Modules statisticKey, string screenName)
        {
            if (statisticKey == StatisticsInfo.Modules.None || screenName == null) return;

            if(StatisticsInfo.ModuleKeysAssociations.TryGetValue(statisticKey, out var association))
            {
                var screenType = association.FirebaseKey;
                SendScreenView(screenType, screenName);
            }
        }

        /// <summary>
        /// Logs screen_view with no checks, so null values are passed on as they are.
        /// </summary>
        public void SendScreenView(string screenType, string screenName)
        {
            _analyticsInstance.LogEvent(ScreenViewEvent, new Dictionary<string, object>
            {
                { "screen_type", screenType },
                { "screen_name", screenName }
            });
        }

        /// <summary>
        /// Store tap events share SendMagasinEvent so all report the same four shop parameters; the
        /// store's Google Analytics label and type go out as shop_name and shop_type.
        /// </summary>
        public void SendCallEvent(IAnalyticsMagasinEvent magasin)
        {
            //Gestion du store
            SendMagasinEvent(StoreCallViewEvent, magasin.Id, magasin.GoogleAnalyticsShopLabel, magasin.GoogleAnalyticsShopType, magasin.ZipCode);
        }

        public void SendItineraireEvent(IAnalyticsMagasinEvent magasin)
        {
            SendMagasinEvent(StoreItineryViewEvent, magasin.Id, magasin.GoogleAnalyticsShopLabel, magasin.GoogleAnalyticsShopType, magasin.ZipCode);
        }

        public void SendTapConceptEvent(IAnalyticsMagasinEvent  magasin)
		{
            SendMagasinEvent(ConceptTapEvent, magasin.Id, magasin.GoogleAnalyticsShopLabel, magasin.GoogleAnalyticsShopType, magasin.ZipCode);
        }

		public void SendAppPartenaire(string tormelia_app_name)
		{
			_analyticsInstance.LogEvent(TormeliaAppTappedEvent, new Dictionary<string, object>
			{
				{"tormelia_app_name", tormelia_app_name}
			});
		}

        /// <summary>
        /// Unlike the tap events, takes the shop name and type from the selection model's Name and
        /// Type.
        /// </summary>
        public void SendSelectionMagasinEvent(IAnalyticsMagasinSelectionEvent shopData)
        {
            SendMagasinEvent(StoreSelectionEvent, shopData.Id, shopData.Name, shopData.Type, shopData.ZipCode);
        }

        /// <summary>
        /// Common builder for store events: whatever event name is given, the four values are sent
        /// under the fixed keys shop_id, shop_name, shop_type and shop_postalcode.
        /// </summary>
        private void SendMagasinEvent(
            string eventFirebase, 
            string shop_id,
            string shop_name,
            string shop_type,
            string shop_postalcode
            )
        {
            _analyticsInstance.LogEvent(eventFirebase, new Dictionary<string, object>
            {
                { "shop_id", shop_id },
                { "shop_name", shop_name },
                { "shop_type", shop_type },
                { "shop_postalcode", shop_postalcode }
            });
        }


        /// <summary>
        /// Sends the funnel step as its enum name, not its number: ContactStep goes out as
        /// "ContactStep", not 2. Reaching ConfirmationCreationStep logs a second event,
        /// card_created, with no parameters, right after the funnel event.
        /// </summary>
        public void SendCreationFidStep(CreateFidStep card_creation_funnel_step)
		{
			_analyticsInstance.LogEvent(CreationFidStepEvent, new Dictionary<string, object>
			{
				{ "card_creation_funnel_step", card_creation_funnel_step.ToString()}
			});

            if(card_creation_funnel_step == CreateFidStep.ConfirmationCreationStep)
			    _analyticsInstance.LogEvent(CreationFidDoneEvent);
		}

        /// <summary>
        /// After logging card_identified, copies the fidelity card number held in
        /// AppContext.Context into the user_card_id user property.
        /// </summary>
        public void SendEncartementDone()
        {
            _analyticsInstance.LogEvent(EncartementDoneEvent);

            _analyticsInstance.SetUserProperties(CardFidKey, AppContext.Context.FidelityCardNumber);
        }

        /// <summary>
        /// A coupon added to the card (my vouchers). Without a current store nothing is logged.
        /// </summary>
        public void SendAddCouponEvent(Bill.Models.Coupons.Coupon coupon)
        {
            if (AppContext.Context.CurrentMagasin == null) return;

            var store = AppContext.Context.CurrentMagasin;

            // shop_type is always "Hyper" here rather than read from the store; the postal code
            // uses ?. so a store without Coordonnees sends null instead of throwing.
            _analyticsInstance.LogEvent(AddCouponEvent, new Dictionary<string, object>
            {
                { "voucher_amount", coupon.Discount },
                { "voucher_id", coupon.CouponId },
                { "voucher_name", coupon.TitleText },
                { "shop_id", store.Id },
                { "shop_name", store.Name },
                { "shop_type", "Hyper" },
                { "shop_postalcode", store.Coordonnees?.ZipCode }
            });
        }

        /// <summary>
        /// Needs a current store whose Coordonnees is set, since ZipCode is read without ?. here.
        /// It also needs a module with an entry in ModuleKeysAssociations, because the indexer
        /// throws KeyNotFoundException for one without, such as Modules.None. shop_type is fixed to
        /// "Hyper" and prospectus_type to "natif".
        /// </summary>
        public void SendProspectusOpenEvent(string prospectusId, StatisticsInfo.Modules statisticKey, string screenName)
        {
            if (AppContext.Context.CurrentMagasin == null) return;

            var store = AppContext.Context.CurrentMagasin;

            var shop_id = store.Id;
            var shop_name = store.Name;
            var shop_type = "Hyper";
            var shop_postalcode = store.Coordonnees.ZipCode;

            var screenType = StatisticsInfo.ModuleKeysAssociations[statisticKey].FirebaseKey;

            _analyticsInstance.LogEvent(ProspectusOpenEvent, new Dictionary<string, object>
            {
                { "prospectus_id", prospectusId},
                { "screen_type", screenType},
                { "screen_name", screenName},
                { "shop_id", shop_id},
                { "shop_name", shop_name},
                { "shop_type", shop_type},
                { "shop_postalcode", shop_postalcode },
                { "prospectus_type", "natif" }
            });
		}

		/// <summary>
		/// Same preconditions and fixed values as SendProspectusOpenEvent; pageNumber is sent as
		/// the string given, e.g. "3", not as a number.
		/// </summary>
		public void SendProspectusPageDisplayedEvent(string prospectusId, string pageNumber, StatisticsInfo.Modules statisticKey, string screenName)
        {
            if (AppContext.Context.CurrentMagasin == null) return;

            var store = AppContext.Context.CurrentMagasin;

            var shop_id = store.Id;
            var shop_name = store.Name;
            var shop_type = "Hyper";
            var shop_postalcode = store.Coordonnees.ZipCode;

            var screenType = StatisticsInfo.ModuleKeysAssociations[statisticKey].FirebaseKey;

            _analyticsInstance.LogEvent(ProspectusPageDisplayEvent, new Dictionary<string, object>
            {
                { "prospectus_id", prospectusId },
                { "page_number", pageNumber },
                { "screen_type", screenType},
                { "screen_name", screenName},
                { "shop_id", shop_id },
                { "shop_name", shop_name },
                { "shop_type", shop_type },
                { "shop_postalcode", shop_postalcode },
                { "prospectus_type", "natif" }
            });
		}

        /// <summary>
        /// Reports one unit in EUR at the given price; a null or empty method falls back to
        /// "ListeMemo". Only shop id and name are sent, with no type or postal code, so Coordonnees
        /// is never read.
        /// </summary>
        public void SendAddToMemoEvent(string itemName, string itemId, string itemEan, string method, double price)
        {
            if (AppContext.Context.CurrentMagasin == null) return;

            var store = AppContext.Context.CurrentMagasin;

            var shop_id = store.Id;
            var shop_name = store.Name;
            var currency = "EUR";
            var quantity = 1;
            method = String.IsNullOrEmpty(method) ? "ListeMemo" : method;

            _analyticsInstance.LogEvent(AddToMemoEvent, new Dictionary<string, object>
            {
                { "item_name", itemName},
                { "item_id", itemId},
                { "item_ean", itemEan },
                { "method", method},
                { "price", price },
                { "shop_id", shop_id},
                { "shop_name", shop_name},
                { "currency", currency},
                { "quantity", quantity}
            });
		}

        /// <summary>
        /// prospectus_id defaults to null and is then sent as a null value rather than left out of
        /// the parameters.
        /// </summary>
        public void SendFicheProduitOpenEvent(string item_name, string item_id, string item_ean, double price, string prospectus_id = null)
        {
            if (AppContext.Context.CurrentMagasin == null) return;

            var store = AppContext.Context.CurrentMagasin;

            var shop_id = store.Id;
            var shop_name = store.Name;
            var currency = "EUR";


            _analyticsInstance.LogEvent(FicheProduitShowEvent, new Dictionary<string, object>
            {
                { "item_name", item_name},
                { "item_id", item_id },
                { "item_ean", item_ean },
                { "price", price },
                { "shop_id", shop_id},
                { "shop_name", shop_name},
                { "currency", currency},
                { "prospectus_id", prospectus_id }
            });
		}


        /// <summary>
        /// The tap events differ only in their event name; only the recipe tap adds an extra origin
        /// parameter through SendTapEvent's additions.
        /// </summary>
        public void SendTapOnShowAccountEvent(StatisticsInfo.Modules statisticKey, string screenName)
        {
            SendTapEvent(AskAccessAccountEvent, statisticKey, screenName);
        }

        public void SendTapOnShowCardEvent(StatisticsInfo.Modules statisticKey, string screenName)
        {
            SendTapEvent(AskShowCardEvent, statisticKey, screenName);
        }

        public void SendTapOnNotification(StatisticsInfo.Modules statisticKey, string screenName)
        {
            SendTapEvent(AskShowNotificationEvent, statisticKey, screenName);
        }

        public void SendTapOnGoToRecetteEvent(StatisticsInfo.Modules statisticKey, string screenName, string origin)
        {
            SendTapEvent(AccessToMesRecettesEvent, statisticKey, screenName, new Dictionary<string, object>{ { "origin",  origin } });
        }

        /// <summary>
        /// Builds screen_type and screen_name, then copies in any additions. The indexer throws
        /// KeyNotFoundException for a module without an entry, and a module with no FirebaseKey,
        /// such as Modules.Recette, gives a null screen_type. An addition reusing screen_type or
        /// screen_name makes Dictionary.Add throw ArgumentException before anything is logged.
        /// </summary>
        private void SendTapEvent(string eventId, StatisticsInfo.Modules statisticKey, string screenName, Dictionary<string, object> additions = null)
        {
            var screenType = StatisticsInfo.ModuleKeysAssociations[statisticKey].FirebaseKey;

            var parameters = new Dictionary<string, object>
            {
                { "screen_type", screenType },
                { "screen_name", screenName }
            };

            if (additions != null)
            {
                additions.ForEach(item => parameters.Add(item.Key, item.Value));
            }

            _analyticsInstance.LogEvent(eventId, parameters);
        }

        /// <summary>
        /// Sets the user id first, then each opt-in flag as the string "1" or "0". The card id is
        /// written only when it has non-whitespace content; otherwise this call leaves user_card_id
        /// as it was, for instance as set by SendEncartementDone.
        /// </summary>
        public void InitUserPropertie(string userId, bool optinOffer, bool optinGames, bool optinMouvement, bool optinProfilage, string cardId)
        {
            _analyticsInstance.SetUserId(userId);

            _analyticsInstance.SetUserProperties(OptinOfferKey, optinOffer ? "1":"0");
            _analyticsInstance.SetUserProperties(OptinGamesKey, optinGames ? "1" : "0");
            _analyticsInstance.SetUserProperties(OptinMouvementKey, optinMouvement ? "1" : "0");
            _analyticsInstance.SetUserProperties(OptinProfilageKey, optinProfilage ? "1" : "0");
            if (!String.IsNullOrWhiteSpace(cardId))
                _analyticsInstance.SetUserProperties(CardFidKey, cardId);
        }

        #region Enums

        /// <summary>
        /// Funnel steps numbered 1 to 5 in order; SendCreationFidStep reports the member name and
        /// treats step 5 as card creation done.
        /// </summary>
        public enum CreateFidStep
		{
            UserInformationStep = 1,
			ContactStep = 2,
			PceStep = 3,
			PasswordStep = 4,
			ConfirmationCreationStep = 5
		}

		#endregion
	}
}
