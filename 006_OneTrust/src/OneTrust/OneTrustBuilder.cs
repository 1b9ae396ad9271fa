/*
 * Provides one shared object that gates a consent client. Init stores the exit and change
 * callbacks and the link parts, creates the client and starts its initialization. Every later call
 * checks IsInit first, so until the client reports itself enabled, the show methods do nothing and
 * consent queries return null. The banner is pushed as a popup and the consent page onto the main
 * navigation stack. A static helper lists the stored preference keys, each with the type it is
 * read as.
 */
using System;
using System.Threading.Tasks;
using OneTrust.Clients;
using Xamarin.Forms;
using System.Collections.Generic;
using OneTrust.Views;
using System.Linq;
using Xamarin.Essentials;
using Newtonsoft.Json.Linq;
using static OneTrust.OneTrustBuilder;
using Rg.Plugins.Popup.Services;

namespace OneTrust
{
    public class OneTrustBuilder
    {
        public const string StrictlyNecessaryCategory = "1";
        public const string PerformanceAndAudienceMeasurementCategory = "2";
        public const string ContentPersonalizationCategory = "3";
        public const string TargetedAdvertisingCategory = "4";
        public const string SocialMediaCategory = "5";

        private static readonly OneTrustBuilder Builder = new OneTrustBuilder();

        public static OneTrustBuilder Instance { get; } = Builder;

        internal Func<Task> OnExitOneTrust { get; private set; }
        internal OneTrustClient OneTrustClient { get; private set; }
        internal Action OnConsentChanged { get; private set; }
        internal List<UrlLinkOnTextPart> UrlLinkOnTextPartList { get; private set; }


        /// <summary>
        /// Once the client is enabled, later calls are ignored; a null apiKey returns a completed
        /// task without changing any state. If an earlier client never became enabled, a new call
        /// replaces both the callbacks and the client.
        /// </summary>
        public Task Init(Func<Task> onExitOneTrust, Action onConsentChanged, List<UrlLinkOnTextPart> urlLinkOnTextPartList, string apiKey, string apiVersion = "6.20.0")
        {
            if (IsInit() || apiKey == null)
            {
                return Task.CompletedTask;
            }

            OnExitOneTrust = onExitOneTrust;
            OnConsentChanged = onConsentChanged;
            UrlLinkOnTextPartList = urlLinkOnTextPartList;
            OneTrustClient = new OneTrustClient();

            return OneTrustClient.InitializeAsync(apiKey, apiVersion);
        }

        public bool IsInit()
        {
            return OneTrustClient != null && OneTrustClient.IsEnabled;
        }

        public Task ShowBanner()
        {
            // The client also decides whether the banner is needed, so an initialized client can
            // still skip the popup.
            if (IsInit() && OneTrustClient.ShouldShowBanner)
            {
                return PopupNavigation.Instance.PushAsync(new BandeauConsentementPage(), true);
            }

            return Task.CompletedTask;
        }

        public Task ShowMesConsentementsPage()
        {
            if (IsInit())
            {
                // The bar is recoloured only when the main page is a NavigationPage, but the page
                // is pushed in either case.
                if (Application.Current.MainPage is NavigationPage parent)
                {
                    parent.BarBackgroundColor = Color.White;
                }

                return Application.Current.MainPage.Navigation.PushAsync(new MesConsentementsPage());
            }

            return Task.CompletedTask;
        }

        public bool HasCache()
        {
            return IsInit() && OneTrustClient.HasCache;
        }

        /// <summary>
        /// Null means no cached consent or no initialized client, which is not the same as a false
        /// value from the client.
        /// </summary>
        public bool? GetConsentValueForCategory(string categoryId)
        {
            if (!HasCache())
            {
                return null;
            }

            return OneTrustClient.GetConsentValueForCategory(categoryId);
        }

        public void RemoveCache()
        {
            if (IsInit())
            {
                OneTrustClient.RemoveCache();
            }
        }

        public static List<(string, Type)> GetOneTrustPreferencesKeys()
        {
            var keys = new List<string>()
            {
                "OneTrust_savedConsentKeys",
                "OneTrust_DidCollectConsentFromBanner",
                "OneTrustConsentLoggingIdentifier",
                "OneTrust_LastReconsentDate",
                "OneTrust_SendQueue",
                "OneTrust_SavedConsentReceipt",
                "IABUSPrivacy_String",
                "OneTrust_lastConsentDate"
            };

            // An empty default means no saved list; otherwise the value is parsed as a JSON array,
            // and each element is added as a key.
            var savedConsentKeys = Preferences.Get("OneTrust_savedConsentKeys", string.Empty);

            if (savedConsentKeys.Length > 0)
            {
                foreach (var i in JArray.Parse(savedConsentKeys))
                {
                    keys.Add(i.ToString());
                }
            }

            // The pattern needs "OneTrust_" followed by one digit from 1 to 9 at the end. For
            // example, "OneTrust_3" maps to int, while "OneTrust_10" and "OneTrust_0" map to
            // string. Distinct drops saved keys that repeat the fixed ones.
            var regexIntegerKey = new System.Text.RegularExpressions.Regex("OneTrust_[1-9]$");
            return keys.Distinct().Select(oneTrustKey => (oneTrustKey, regexIntegerKey.IsMatch(oneTrustKey) ? typeof(int) : typeof(string))).ToList();
        }

        public class UrlLinkOnTextPart
        {
            public string Text { get; }

            public string UrlTarget { get; }

            /// <summary>
            /// This can only be set from inside the library; callers supply just the text and the
            /// URL.
            /// </summary>
            internal Action CustomAction { get; set; }

            public UrlLinkOnTextPart(string text, string urlTarget)
            {
                Text = text;
                UrlTarget = urlTarget;
            }
        }
    }
}
