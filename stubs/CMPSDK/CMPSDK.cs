// Stand-in for the consent vendor's SDK entry point cmpsdk.CMPSDK (the members 006_OneTrust calls).
// The vendor's SDK fetches its banner and preference-centre configuration from the vendor's servers;
// this one reads it from cmpsdk-data.json, shipped beside the assembly. Consent values are kept in
// cmpsdk-consent.json in the app's data folder (BILL_DATA_DIR, else "Bill" under the local app data),
// so they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace cmpsdk
{
    public class CMPSDK
    {
        public const string DataFileName = "cmpsdk-data.json";
        public const string ConsentFileName = "cmpsdk-consent.json";

        const string AlwaysActiveStatus = "always active";

        public static CMPSDK sharedInstance { get; } = new CMPSDK();

        readonly object _lock = new object();
        // Values changed through updateConsentValueForCategory, written by saveChanges.
        readonly Dictionary<string, int> _pendingValues = new Dictionary<string, int>();
        bool _isInitialized;

        /// <summary>Raised after each write of consent values.</summary>
        public event EventHandler OneTrustEventsSubscription;

        public JObject DomainData { get; private set; } = new JObject();

        public JObject MobileData { get; private set; } = new JObject();

        public JObject dataForBanner { get; private set; } = new JObject();

        public JObject dataForPreferenceCenter { get; private set; } = new JObject();

        /// <summary>True once the data is loaded and as long as no consent is saved.</summary>
        public bool shouldShowBanner
        {
            get
            {
                lock (_lock)
                    return _isInitialized && ReadStore().ConsentValues.Count == 0;
            }
        }

        /// <summary>Identifier of the person whose consent is saved; made on first use.</summary>
        public string dataSubjectID
        {
            get
            {
                lock (_lock)
                {
                    var store = ReadStore();
                    if (string.IsNullOrEmpty(store.DataSubjectID))
                    {
                        store.DataSubjectID = Guid.NewGuid().ToString();
                        WriteStore(store);
                    }
                    return store.DataSubjectID;
                }
            }
            set
            {
                lock (_lock)
                {
                    var store = ReadStore();
                    store.DataSubjectID = value;
                    WriteStore(store);
                }
            }
        }

        /// <summary>
        /// Loads the configuration of the domain named by "domainIdentifier", then calls back; the payload
        /// tells of a missing key or an unreadable data file.
        /// </summary>
        public void initOTSDKData(Dictionary<string, string> otSdkParams, Action<CMPSDKCallbackPayload> callback)
        {
            var payload = new CMPSDKCallbackPayload();
            try
            {
                if (otSdkParams == null || !otSdkParams.TryGetValue("domainIdentifier", out var domainIdentifier) || string.IsNullOrEmpty(domainIdentifier))
                    throw new ArgumentException("domainIdentifier is missing");

                var data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, DataFileName)));
                lock (_lock)
                {
                    DomainData = data.Value<JObject>("DomainData") ?? new JObject();
                    MobileData = data.Value<JObject>("MobileData") ?? new JObject();
                    dataForBanner = data.Value<JObject>("dataForBanner") ?? new JObject();
                    dataForPreferenceCenter = data.Value<JObject>("dataForPreferenceCenter") ?? new JObject();
                    _isInitialized = true;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"cmpsdk: {e.Message}");
                payload.hasException = true;
            }
            callback?.Invoke(payload);
        }

        /// <summary>Consent as saved: 1 given, 0 refused, -1 nothing saved for the category.</summary>
        public int getConsentStatusForCategory(string categoryId)
        {
            lock (_lock)
                return categoryId != null && ReadStore().ConsentValues.TryGetValue(categoryId, out var value) ? value : -1;
        }

        /// <summary>Changes a category's value; saveChanges writes it.</summary>
        public void updateConsentValueForCategory(string categoryId, bool consentValue)
        {
            lock (_lock)
                _pendingValues[categoryId] = consentValue ? 1 : 0;
        }

        /// <summary>
        /// Saves a value for every category: the changed one, else the saved one, else the category's
        /// default status.
        /// </summary>
        public void saveChanges()
        {
            SaveAll(group => null);
        }

        public void bannerAccept() => SaveAll(group => 1);

        public void bannerRejectAll() => SaveAll(group => 0);

        public void preferenceCenterAcceptAll() => SaveAll(group => 1);

        public void preferenceCenterRejectAll() => SaveAll(group => 0);

        public Dictionary<string, int> getAllSavedConsentValuesFromDisk()
        {
            lock (_lock)
                return new Dictionary<string, int>(ReadStore().ConsentValues);
        }

        /// <summary>Removes the saved consent values and the data subject identifier.</summary>
        public void removeSavedConsentValuesFromDisk()
        {
            lock (_lock)
            {
                _pendingValues.Clear();
                var path = ConsentFilePath;
                if (File.Exists(path))
                    File.Delete(path);
            }
        }

        /// <summary>
        /// Writes one value per category of the preference centre (subgroups included); an always
        /// active category keeps consent. choice gives the value, or null for changed/saved/default.
        /// </summary>
        void SaveAll(Func<JObject, int?> choice)
        {
            lock (_lock)
            {
                var store = ReadStore();
                foreach (var group in Groups())
                {
                    var id = group.Value<string>("CustomGroupId");
                    if (string.IsNullOrEmpty(id))
                        continue;
                    var status = (group.Value<string>("Status") ?? string.Empty).ToLowerInvariant();
                    int value;
                    if (status == AlwaysActiveStatus)
                        value = 1;
                    else if (choice(group) is int chosen)
                        value = chosen;
                    else if (_pendingValues.TryGetValue(id, out var pending))
                        value = pending;
                    else if (store.ConsentValues.TryGetValue(id, out var saved))
                        value = saved;
                    else
                        value = status == "active" || status == "inactive landingpage" ? 1 : 0;
                    store.ConsentValues[id] = value;
                }
                _pendingValues.Clear();
                if (string.IsNullOrEmpty(store.DataSubjectID))
                    store.DataSubjectID = Guid.NewGuid().ToString();
                WriteStore(store);
            }
            OneTrustEventsSubscription?.Invoke(this, EventArgs.Empty);
        }

        IEnumerable<JObject> Groups()
        {
            var groups = dataForPreferenceCenter.Value<JArray>("groups");
            if (groups == null)
                return Enumerable.Empty<JObject>();
            return groups.OfType<JObject>();
        }

        static string ConsentFilePath
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("BILL_DATA_DIR");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Bill");
                return Path.Combine(folder, ConsentFileName);
            }
        }

        static ConsentStore ReadStore()
        {
            var path = ConsentFilePath;
            if (!File.Exists(path))
                return new ConsentStore();
            var store = JsonConvert.DeserializeObject<ConsentStore>(File.ReadAllText(path)) ?? new ConsentStore();
            store.ConsentValues ??= new Dictionary<string, int>();
            return store;
        }

        static void WriteStore(ConsentStore store)
        {
            var path = ConsentFilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(store, Formatting.Indented));
        }

        class ConsentStore
        {
            public string DataSubjectID { get; set; }
            public Dictionary<string, int> ConsentValues { get; set; } = new Dictionary<string, int>();
        }
    }

    /// <summary>What initOTSDKData hands its callback.</summary>
    public class CMPSDKCallbackPayload
    {
        public bool hasException { get; set; }
    }
}
