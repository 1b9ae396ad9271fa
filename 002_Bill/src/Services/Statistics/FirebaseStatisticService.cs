/*
 * Turns user actions in the app into named analytics events and user properties, sent through an
 * IFirebaseAnalyticsService resolved from the DependencyService. Each public Send method builds a
 * string-keyed parameter dictionary from its arguments, a store record or the current store in
 * App.AppContext. It then makes one LogEvent call, or two for the final card-creation step.
 * Several methods share two lookups for screen context: the module's FirebaseKey from
 * StatisticsInfo.ModuleKeysAssociations and the view name from ViewFactory. Events that read
 * App.AppContext.CurrentMagasin are dropped silently when no store is selected.
 */
using System.Collections.Generic;
using Bill.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bill.Services.Statistics
{
    /// <summary>
    /// Classe permettant d'envoyer des données à l'analytics Firebase
    /// </summary>
    public class FirebaseStatisticService
    {
        /// <summary>
        /// Each string is the event name handed to LogEvent, so changing one changes the name under
        /// which that action is recorded.
        /// </summary>
        private static readonly string ScreenViewEvent = "screen_view";
        private static readonly string StoreCallViewEvent = "store_call_tapped";
        private static readonly string StoreItineryViewEvent = "store_itinerary_tapped";
        private static readonly string ConceptTapEvent = "specialized_shop_tapped";
        private static readonly string TormeliaAppTappedEvent = "tormelia_app_tapped";
        private static readonly string StoreSelectionEvent = "shop_selected";
        private static readonly string CreationFidStepEvent = "card_creation_funnel";
        private static readonly string CreationFidDoneEvent = "card_created";
        private static readonly string EncartementDoneEvent = "card_identified";
        private static readonly string AddCouponEvent = "discount_voucher_added";
        private static readonly string ProspectusOpenEvent = "prospectus_opened";
        private static readonly string ProspectusPageDisplayEvent = "prospectus_page_displayed";
        private static readonly string AddToMemoEvent = "add_to_wishlist";
        private static readonly string AccessToMesRecettesEvent = "recette_access";
        private static readonly string FicheProduitShowEvent = "view_item";
        private static readonly string AskAccessAccountEvent = "account_access";
        private static readonly string AskShowCardEvent = "card_access";
        private static readonly string AskShowNotificationEvent = "notification_access";

        /// <summary>
        /// User property keys; CardFidKey is written both by SendEncartementDone and
        /// InitUserPropertie, so both target the same property.
        /// </summary>
        public const string OptinOfferKey = "optin_offer";
        public const string OptinGamesKey = "optin_games";
        public const string OptinMouvementKey = "optin_mouvement";
        public const string OptinProfilageKey = "optin_profilage";
        public const string CardFidKey = "user_card_id";

        /// <summary>
        /// Both dependencies are assigned once in the constructor and shared by every Send method.
        /// </summary>
        private readonly Abstract.IFirebaseAnalyticsService _analyticsInstance;
        private readonly ViewFactory _viewFactory;

        public FirebaseStatisticService()
        {
            // Resolved at construction time, so the platform implementations must already be
            // registered with the DependencyService when this class is instantiated.
            _analyticsInstance = DependencyService.Get<Abstract.IFirebaseAnalyticsService>();
            _viewFactory = DependencyService.Get<ViewFactory>();
        }

        /// <summary>
        /// Logs a screen view tagged with the module's analytics key and the view name derived from
        /// the view model.
        /// </summary>
        public void SendScreenView(StatisticsInfo.Modules statisticKey, PageViewModelBase viewModel)
        {
            // Modules.None marks a screen that is not tracked, so nothing is logged.
            if (statisticKey == StatisticsInfo.Modules.None)
            {
                return;
            }

            var screenType = StatisticsInfo.ModuleKeysAssociations[statisticKey].FirebaseKey;
            // A module that has an entry but a blank FirebaseKey is also skipped, so only screens
            // with a real key produce a screen_view.
            if(string.IsNullOrWhiteSpace(screenType))
            {
                return;
            }

            // The view name is derived from the view model by ViewFactory, so the reported
            // screen_name follows the view mapped to that view model.
            var screenName = _viewFactory.GetViewName(viewModel);

            var parameter = new Dictionary<string, object>
            {
                { "screen_type", screenType},
                { "screen_name", screenName}
            };

            _analyticsInstance.LogEvent(ScreenViewEvent, parameter);
        }

        /// <summary>
        /// The three store action events below differ only in event name; all send the store's
        /// analytics label and type, not its plain name.
        /// </summary>
        public void SendCallEvent(Models.Magasin.Magasin magasin)
        {
            SendMagasinEvent(StoreCallViewEvent,
                             magasin.Id,
                             magasin.GoogleAnalyticsShopLabel,
                             magasin.GoogleAnalyticsShopType,
                             magasin.ZipCode);
        }

        public void SendItineraireEvent(Models.Magasin.Magasin magasin)
        {
            SendMagasinEvent(StoreItineryViewEvent,
                             magasin.Id,
                             magasin.GoogleAnalyticsShopLabel,
                             magasin.GoogleAnalyticsShopType,
                             magasin.ZipCode);
        }

        public void SendTapConceptEvent(Models.Magasin.Magasin magasin)
        {
            SendMagasinEvent(ConceptTapEvent,
                 magasin.Id,
                 magasin.GoogleAnalyticsShopLabel,
                 magasin.GoogleAnalyticsShopType,
                 magasin.ZipCode);
        }

        public void SendAppPartenaire(string tormelia_app_name)
        {
            var parameters = new Dictionary<string, object>
            {
                {"tormelia_app_name", tormelia_app_name},
            };

            _analyticsInstance.LogEvent(TormeliaAppTappedEvent, parameters);
        }

        /// <summary>
        /// Search results supply Label and Type directly, while the Magasin-based events above use
        /// the GoogleAnalytics fields, so the two sources must hold comparable values.
        /// </summary>
        public void SendSelectionMagasingEvent(Models.Magasin.MagasinSearchResult shopData)
        {
            SendMagasinEvent(StoreSelectionEvent,
                             shopData.Id,
                             shopData.Label,
                             shopData.Type,
                             shopData.ZipCode);
        }

        /// <summary>
        /// Shared builder giving all store events the same four parameter keys.
        /// </summary>
        private void SendMagasinEvent(string eventFirebase, string shop_id, string shop_name, string shop_type, string shop_postalcode)
        {
            var parameters = new Dictionary<string, object>
            {
                {"shop_id", shop_id},
                {"shop_name", shop_name},
                {"shop_type", shop_type},
                {"shop_postalcode", shop_postalcode},
            };

            _analyticsInstance.LogEvent(eventFirebase, parameters);
        }

        /// <summary>
        /// The numbers order the funnel steps, but the event carries the member name, not the
        /// number.
        /// </summary>
        public enum CreateFidStep
        {
            UserInformationStep = 1,
            ContactStep = 2,
            PceStep = 3,
            PasswordStep = 4,
            ConfirmationCreationStep = 5,
        }

        public void SendCreationFidStep(CreateFidStep card_creation_funnel_step)
        {
            // ToString on the enum yields the member name, for example PceStep rather than 3.
            var parameters = new Dictionary<string, object>
            {
                { "card_creation_funnel_step", card_creation_funnel_step.ToString() },
            };
            _analyticsInstance.LogEvent(CreationFidStepEvent, parameters);

            // The last step logs the funnel step and then a separate completion event with no
            // parameters, so step 5 produces two events.
            if (card_creation_funnel_step == CreateFidStep.ConfirmationCreationStep)
            {
                _analyticsInstance.LogEvent(CreationFidDoneEvent, null);
            }
        }

        public void SendEncartementDone()
        {
            // Logs the card identification, then sets the card user property from
            // App.AppContext.FidelityCardNumber; unlike InitUserPropertie, there is no blank check
            // here.
            _analyticsInstance.LogEvent(EncartementDoneEvent, null);
            _analyticsInstance.SetUserProperties(FirebaseStatisticService.CardFidKey, App.AppContext.FidelityCardNumber);
        }

        /// <summary>
        /// Utilisate d'un coupon
        /// </summary>
        /// <param name="coupon"></param>
        public void SendAddCouponEvent(Models.Coupons.Coupon coupon)
        {
            // Coupon, prospectus and product events all need the current store's data, so with no
            // store selected they return without logging.
            if(App.AppContext.CurrentMagasin == null)
            {
                return;
            }

            var magasin = App.AppContext.CurrentMagasin;

            // Values are passed through unconverted, so the parameter types match whatever the
            // coupon fields hold.
            var voucher_amount = coupon.Discount;
            var voucher_id = coupon.CouponId;
            var voucher_name = coupon.TitleText;
            var shop_id = magasin.Id;
            var shop_name = magasin.Name;
            // Here and in both prospectus events the shop type is the fixed text Hyper, whereas
            // the store action events read the type from the store.
            var shop_type = "Hyper";
            var shop_postalcode = magasin.ZipCode;
            

            var parameters = new Dictionary<string, object>
            {
            { "voucher_amount", voucher_amount },
            { "voucher_id", voucher_id },
            { "voucher_name", voucher_name },
            { "shop_id", shop_id },
            { "shop_name", shop_name },
            { "shop_type", shop_type },
            { "shop_postalcode", shop_postalcode }
            };

            _analyticsInstance.LogEvent(AddCouponEvent, parameters);
        }

        /// <summary>
        /// Ouverture d'un prospectus
        /// </summary>
        /// <param name="prospectus_id"></param>
        public void SendProspectusOpenEvent(string prospectus_id, StatisticsInfo.Modules statisticKey, PageViewModelBase viewModel)
        {
            if (App.AppContext.CurrentMagasin == null)
            {
                return;
            }

            var magasin = App.AppContext.CurrentMagasin;

            var shop_id = magasin.Id;
            var shop_name = magasin.Name;
            var shop_type = "Hyper";
            var shop_postalcode = magasin.ZipCode;

            // The screen lookups here do not check for Modules.None or a blank key the way
            // SendScreenView does, so the caller must pass a module with an entry.
            var screenType = StatisticsInfo.ModuleKeysAssociations[statisticKey].FirebaseKey;
            var screenName = _viewFactory.GetViewName(viewModel);

            var parameters = new Dictionary<string, object>
            {
            { "prospectus_id", prospectus_id },
            { "screen_type", screenType },
            { "screen_name", screenName },
            { "shop_id", shop_id },
            { "shop_name", shop_name },
            { "shop_type", shop_type },
            { "shop_postalcode", shop_postalcode }
            };

            _analyticsInstance.LogEvent(ProspectusOpenEvent, parameters);
        }

        /// <summary>
        /// Défilement d'une page
        /// </summary>
        /// <param name="prospectus_id"></param>
        /// <param name="page_number"></param>
        public void SendProspectusPageDisplayedEvent(string prospectus_id, string page_number, StatisticsInfo.Modules statisticKey, PageViewModelBase viewModel)
        {
            if (App.AppContext.CurrentMagasin == null)
            {
                return;
            }

            var magasin = App.AppContext.CurrentMagasin;

            var shop_id = magasin.Id;
            var shop_name = magasin.Name;
            var shop_type = "Hyper";
            var shop_postalcode = magasin.ZipCode;

            var screenType = StatisticsInfo.ModuleKeysAssociations[statisticKey].FirebaseKey;
            var screenName = _viewFactory.GetViewName(viewModel);

            // Same parameters as the open event plus page_number, which is sent as text.
            var parameters = new Dictionary<string, object>
            {
            { "prospectus_id", prospectus_id },
            { "page_number", page_number },
            { "screen_type", screenType },
            { "screen_name", screenName },
            { "shop_id", shop_id },
            { "shop_name", shop_name },
            { "shop_type", shop_type },
            { "shop_postalcode", shop_postalcode }
            };

            _analyticsInstance.LogEvent(ProspectusPageDisplayEvent, parameters);
        }

        /// <summary>
        /// Ajout à ma liste
        /// </summary>
        /// <param name="item_name"></param>
        /// <param name="item_id"></param>
        /// <param name="item_ean"></param>
        /// <param name="method"></param>
        public void SendAddToMemoEvent(string item_name, string item_id, string item_ean, string method, double price)
        {
            if (App.AppContext.CurrentMagasin == null)
            {
                return;
            }

            var magasin = App.AppContext.CurrentMagasin;

            var shop_id = magasin.Id;
            var shop_name = magasin.Name;
            // Currency is always EUR and quantity always 1 for a list addition, whatever the item.
            var currency = "EUR";
            var quantity = 1;

            // A null or empty method is reported as ListeMemo, so every list addition carries a
            // non-empty method.
            method = string.IsNullOrEmpty(method) ? "ListeMemo" : method;

            var parameters = new Dictionary<string, object>
            {
            { "item_name", item_name },
            { "item_id", item_id },
            { "item_ean", item_ean },
            { "method", method },
            { "price", price },
            { "shop_id", shop_id },
            { "shop_name", shop_name },
            { "currency", currency },
            { "quantity", quantity }
            };

            _analyticsInstance.LogEvent(AddToMemoEvent, parameters);
        }

        /// <summary>
        /// Ouverture fiche produit
        /// </summary>
        /// <param name="item_name"></param>
        /// <param name="item_id"></param>
        /// <param name="item_ean"></param>
        /// <param name="price"></param>
        public void SendFicheProduitOpenEvent(string item_name, string item_id, string item_ean, double price, string prospectus_id = null)
        {
            if (App.AppContext.CurrentMagasin == null)
            {
                return;
            }

            var magasin = App.AppContext.CurrentMagasin;

            var shop_id = magasin.Id;
            var shop_name = magasin.Name;
            var currency = "EUR";

            // prospectus_id is always included; when the product was not opened from a prospectus
            // its value is null.
            var parameters = new Dictionary<string, object>
            {
            { "item_name", item_name },
            { "item_id", item_id },
            { "item_ean", item_ean },
            { "price", price },
            { "shop_id", shop_id },
            { "shop_name", shop_name },
            { "currency", currency },
            { "prospectus_id", prospectus_id },
            };

            _analyticsInstance.LogEvent(FicheProduitShowEvent, parameters);
        }

        /// <summary>
        /// The three tap methods differ only in the event name; all send the same screen_type and
        /// screen_name pair.
        /// </summary>
        public void SendTapOnShowAccountEvent(StatisticsInfo.Modules statisticKey, PageViewModelBase viewModel)
        {
            SendTapEvent(AskAccessAccountEvent, statisticKey, viewModel);
        }

        public void SendTapOnShowCardEvent(StatisticsInfo.Modules statisticKey, PageViewModelBase viewModel)
        {
            SendTapEvent(AskShowCardEvent, statisticKey, viewModel);
        }

        public void SendTapOnNotification(StatisticsInfo.Modules statisticKey, PageViewModelBase viewModel)
        {
            SendTapEvent(AskShowNotificationEvent, statisticKey, viewModel);
        }

        /// <summary>
        /// Adds an origin parameter on top of the standard screen pair for the recipe access event.
        /// </summary>
        public void SendTapOnGoToRecetteEvent(StatisticsInfo.Modules statisticKey, PageViewModelBase viewModel, string origin)
        {
            SendTapEvent(AccessToMesRecettesEvent, statisticKey, viewModel, new Dictionary<string, object>
            {
                { "origin", origin},
            });
        }

        /// <summary>
        /// Builds the screen_type and screen_name pair, merges any extra parameters, then logs the
        /// given event name.
        /// </summary>
        private void SendTapEvent(string eventId, StatisticsInfo.Modules statisticKey, PageViewModelBase viewModel, Dictionary<string, object> additions = null)
        {
            var screenType = StatisticsInfo.ModuleKeysAssociations[statisticKey].FirebaseKey;
            var screenName = _viewFactory.GetViewName(viewModel);

            var parameters = new Dictionary<string, object>
            {
                { "screen_type", screenType},
                { "screen_name", screenName}
            };

            // ForEach comes from Xamarin.Forms.Internals; Dictionary.Add throws if an extra key
            // equals screen_type or screen_name, so extras must use other keys.
            additions?.ForEach(item => parameters.Add(item.Key, item.Value));

            _analyticsInstance.LogEvent(eventId, parameters);

        }

        /// <summary>
        /// Sets the analytics user id and the four opt-in flags, plus the card id when one is
        /// given.
        /// </summary>
        public void InitUserPropertie(
            string userId,
            bool optinOffer,
            bool optinGames,
            bool optinMouvement,
            bool optinProfilage,
            string cardId)
        {
            _analyticsInstance.SetUserId(userId);
            // Flags are stored as the text values 1 or 0; for example, optinOffer true becomes
            // "1".
            _analyticsInstance.SetUserProperties(OptinOfferKey, optinOffer ? "1" : "0");
            _analyticsInstance.SetUserProperties(OptinGamesKey, optinGames ? "1" : "0");
            _analyticsInstance.SetUserProperties(OptinMouvementKey, optinMouvement ? "1" : "0");
            _analyticsInstance.SetUserProperties(OptinProfilageKey, optinProfilage ? "1" : "0");

            // With a null or blank cardId no call is made, so this method leaves any card property
            // set earlier unchanged.
            if (!string.IsNullOrWhiteSpace(cardId))
            {
                _analyticsInstance.SetUserProperties(FirebaseStatisticService.CardFidKey, cardId);
            }
        }
    }
}
