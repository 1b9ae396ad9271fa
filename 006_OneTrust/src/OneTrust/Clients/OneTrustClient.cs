/*
 * Wraps the consent SDK's shared instance, CMPSDK.sharedInstance, for the rest of the library.
 * InitializeAsync loads the SDK data and sets IsEnabled. The Get...DataValue methods read typed
 * values out of the banner and preference-center JSON. The accept, reject and save methods record
 * a choice in the SDK and then raise OnConsentChanged on OneTrustBuilder.Instance. Apart from
 * IsEnabled and CategoryToShow, all state lives in that one shared SDK object.
 * MesConsentementsViewModel checks IsEnabled before it reads any preference-center data.
 */
using cmpsdk;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace OneTrust.Clients
{
    internal class OneTrustClient
    {
        /// <summary>
        /// Set to true only when the initialization callback reports no exception; it stays false
        /// when the device is offline or initialization fails.
        /// </summary>
        public bool IsEnabled { get; private set; }
        /// <summary>
        /// Holds a category id chosen by a caller; DetailCookiesConsentementViewModel passes it to
        /// GetPreferenceCenterCategory to find the group it shows.
        /// </summary>
        public string CategoryToShow { get; set; }
        /// <summary>
        /// False whenever initialization did not succeed, whatever the SDK's own banner flag says.
        /// </summary>
        public bool ShouldShowBanner => IsEnabled && CMPSDK.sharedInstance.shouldShowBanner;

        /// <summary>
        /// True when the SDK has at least one saved consent value on disk; any exception thrown
        /// while reading counts as having no cache.
        /// </summary>
        public bool HasCache
        {
            get
            {
                try
                {
                    var result = CMPSDK.sharedInstance.getAllSavedConsentValuesFromDisk();
                    return result.Count > 0;
				}
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns at once without internet access, leaving IsEnabled false. Otherwise it turns the
        /// callback-based initOTSDKData into an awaitable Task with a TaskCompletionSource, which
        /// the callback completes.
        /// </summary>
        public async Task InitializeAsync(string oneTrustApiKey, string apiVersion)
        {
            var connectivity = Connectivity.NetworkAccess;
            if (connectivity != NetworkAccess.Internet)
            {
                return;
            }
            var tcs = new TaskCompletionSource<bool>();
            // Settings passed to the SDK: the language is fixed, and the key and apiVersion come
            // from the caller.
            var otSdkDictionary = new Dictionary<string, string>
            {
                {"storageLocation", "cdn.cookielaw.org"},
                {"domainIdentifier", oneTrustApiKey},  //OneTrust Mobile API Key
                {"languageCode", "fr"},
                {"apiVersion", apiVersion}
            };

            CMPSDK.sharedInstance.OneTrustEventsSubscription += (sender, args) =>
            {
            };


            CMPSDK.sharedInstance.initOTSDKData(otSdkDictionary, (callbackPayload) =>
            {
                if (!callbackPayload.hasException)
                {
                    IsEnabled = true;
                }
                // SetResult runs on both branches, so the awaiting caller is released even when
                // initialization fails; the bool result itself is never read.
                tcs.SetResult(true);
            });
            await tcs.Task;
        }

        public void BannerRejectAll()
        {
            CMPSDK.sharedInstance.bannerRejectAll();
            ChangeSdkEnabled();
        }

        public void BannerAcceptAll()
        {
            CMPSDK.sharedInstance.bannerAccept();
            ChangeSdkEnabled();
        }

        /// <summary>
        /// Falls back to defaultValue when the key is missing or its value is null; otherwise it
        /// converts the token with ToObject&lt;T&gt;. For example, GetBannerDataValue("x", "none")
        /// with no "x" entry returns "none".
        /// </summary>
        public T GetBannerDataValue<T>(string key, T defaultValue = default)
        {
            if (CMPSDK.sharedInstance.dataForBanner.ContainsKey(key) && CMPSDK.sharedInstance.dataForBanner[key] != null)
            {
                var data = CMPSDK.sharedInstance.dataForBanner[key];
                return data.ToObject<T>();
            }
            return defaultValue;
        }

        public T GetCloseButtonDataValue<T>(string key, T defaultValue = default)
        {
            // Reads MobileData bannerData.buttons and returns defaultValue when there is no
            // buttons object or it has no closeButton entry.
            JObject jObject = CMPSDK.sharedInstance.MobileData["bannerData"].Value<JObject>("buttons");
            if (jObject != null && jObject.ContainsKey("closeButton"))
            {
                return CMPSDK.sharedInstance.MobileData["bannerData"]["buttons"]["closeButton"].Value<T>(key);
            }

            return defaultValue;
        }

		public void PreferenceCenterRejectAll()
		{
			CMPSDK.sharedInstance.preferenceCenterRejectAll();
			ChangeSdkEnabled();
		}

		public void PreferenceCenterAcceptAll()
		{
			CMPSDK.sharedInstance.preferenceCenterAcceptAll();
			ChangeSdkEnabled();
		}

		public void PreferenceCenterSave()
		{
			CMPSDK.sharedInstance.saveChanges();
			ChangeSdkEnabled();
		}

        public T GetPreferenceCenterDataValue<T>(string key, T defaultValue = default)
        {
            if (CMPSDK.sharedInstance.dataForPreferenceCenter.ContainsKey(key) && CMPSDK.sharedInstance.dataForPreferenceCenter[key] != null)
            {
                var data = CMPSDK.sharedInstance.dataForPreferenceCenter[key];
                return data.ToObject<T>();
            }
            return defaultValue;
        }

        /// <summary>
        /// Maps the SDK's integer status to a value: any negative result gives null, 0 gives false,
        /// and any other value gives true. For example, 1 gives true and -1 gives null. A null
        /// result tells MesConsentementsViewModel to fall back to the JSON Status.
        /// </summary>
        public bool? GetConsentValueForCategory(string categoryId)
        {
            var result = CMPSDK.sharedInstance.getConsentStatusForCategory(categoryId);
            if (result > -1)
            {
                return result != 0;
            }
            return null;
        }

        public void UpdateConsentValueForCategory(string categoryId, bool consentValue)
        {
            CMPSDK.sharedInstance.updateConsentValueForCategory(categoryId, consentValue);
        }

		/// <summary>
		/// Scans the "groups" array in order and returns the first object whose CustomGroupId
		/// equals categoryId by string equality. Entries that are not objects are skipped, and null
		/// is returned when nothing matches.
		/// </summary>
		public JObject GetPreferenceCenterCategory(string categoryId)
		{
			foreach (JToken category in GetPreferenceCenterDataValue<JArray>("groups"))
			{
				if (category is JObject groupCategory)
				{
					var retrievedCategoryId = GetCategoryDataValue(groupCategory, "CustomGroupId", (string)null);
					if (retrievedCategoryId == categoryId)
					{
						return groupCategory;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Same missing-or-null fallback as the other getters, but applied to the given category
		/// object rather than to SDK data.
		/// </summary>
		public T GetCategoryDataValue<T>(JObject category, string key, T defaultValue = default)
		{
			if (category.ContainsKey(key) && category[key] != null)
			{
				return category[key].ToObject<T>();
			}
			return defaultValue;
		}

        public void RemoveCache()
        {
            var tempId = CMPSDK.sharedInstance.dataSubjectID;

			CMPSDK.sharedInstance.removeSavedConsentValuesFromDisk();

            //We need to reset the datasubject id after the removal or removal won't work!
            CMPSDK.sharedInstance.dataSubjectID = tempId;
        }

        /// <summary>
        /// Raises OnConsentChanged only when a handler is set; every accept, reject and save method
        /// in this class calls it after recording the choice.
        /// </summary>
        private void ChangeSdkEnabled()
        {
            OneTrustBuilder.Instance.OnConsentChanged?.Invoke();
        }
    }
}
