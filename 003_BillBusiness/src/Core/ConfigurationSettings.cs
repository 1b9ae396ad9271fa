using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Services;
using Newtonsoft.Json;

namespace Bill.Business.Core
{
    /// <summary>
    /// The back-end environments the app can talk to (the names App.xaml.cs holds as resources) and
    /// the current one. The choice is kept in Preferences under CURRENT_CONFIG_KEY, the key the
    /// cache keeps across a version wipe. The last entry of ALL_CONFIGS is the default.
    /// MOCK_LOCAL points at a stand-in server on this machine: its base URL and payload key come
    /// from the environment variables BILL_MOCK_LOCAL_URL and BILL_MOCK_LOCAL_PAYLOAD_KEY, or else
    /// from the JSON file named by BILL_SETTINGS_FILE (default "bill.settings.json" in the working
    /// directory) with the fields MockLocalUrl and MockLocalPayloadKey.
    /// </summary>
    public static class ConfigurationSettings
    {
        public const string DEV_CONFIG = "DEV";
        public const string RCT_CONFIG = "RCT";
        public const string IMG_CONFIG = "IMG";
        public const string PRD_CONFIG = "PRD";
        public const string MOCK_CONFIG = "MOCK";
        public const string MOCK_LOCAL_CONFIG = "MOCK_LOCAL";

        public const string CurrentConfigKey = "CURRENT_CONFIG_KEY";

        public const string MockLocalUrlSetting = "BILL_MOCK_LOCAL_URL";
        public const string MockLocalPayloadKeySetting = "BILL_MOCK_LOCAL_PAYLOAD_KEY";
        public const string SettingsFileSetting = "BILL_SETTINGS_FILE";
        public const string DefaultSettingsFile = "bill.settings.json";

        public static readonly string[] ALL_CONFIGS = { DEV_CONFIG, RCT_CONFIG, IMG_CONFIG, MOCK_CONFIG, MOCK_LOCAL_CONFIG, PRD_CONFIG };

        /// <summary>
        /// What one environment is made of. No address or key of a real environment stands in the
        /// code, so theirs are empty.
        /// </summary>
        public class Configuration
        {
            public string Name { get; set; }
            public string BaseUrl { get; set; }
            public string PayloadEncryptionKey { get; set; }
            public string OneTrustApiKey { get; set; }
            public string BrarerioApiKey { get; set; }

            public string AuthenticationUrl => BaseUrl == null ? null : BaseUrl + "Authentification/Authentifier";
            public string MagasinUrl => BaseUrl == null ? null : BaseUrl + "MonMagasin/RecupererMagasins";
        }

        private class SettingsFile
        {
            public string MockLocalUrl { get; set; }
            public string MockLocalPayloadKey { get; set; }
            public string MockLocalOneTrustApiKey { get; set; }
        }

        public static string CurrentConfig { get; private set; }

        public static Configuration Current => GetConfiguration(CurrentConfig);

        /// <summary>
        /// Reads back the environment chosen on a former run; nothing chosen leaves CurrentConfig
        /// null, so the onboarding asks again.
        /// </summary>
        public static void Init()
        {
            var stored = CacheService.Current.GetStringValueIfExist(CurrentConfigKey);
            CurrentConfig = ALL_CONFIGS.Contains(stored) ? stored : null;
        }

        public static void SelectCurrentConfiguration(string config)
        {
            if (!ALL_CONFIGS.Contains(config))
            {
                throw new ArgumentException("Unknown configuration " + config, nameof(config));
            }
            CurrentConfig = config;
            CacheService.Current.AddValueString(CurrentConfigKey, config);
            Logger.WriteLog("Configuration selected: " + config);
        }

        public static Task SelectCurrentConfigAsync(string config)
        {
            SelectCurrentConfiguration(config);
            return Task.CompletedTask;
        }

        public static Configuration GetConfiguration(string config)
        {
            switch (config)
            {
                case DEV_CONFIG:
                case RCT_CONFIG:
                case IMG_CONFIG:
                case PRD_CONFIG:
                case MOCK_CONFIG:
                    return new Configuration { Name = config };
                case MOCK_LOCAL_CONFIG:
                    var file = ReadSettingsFile();
                    return new Configuration
                    {
                        Name = config,
                        BaseUrl = WithEndSlash(Environment.GetEnvironmentVariable(MockLocalUrlSetting) ?? file?.MockLocalUrl),
                        PayloadEncryptionKey = Environment.GetEnvironmentVariable(MockLocalPayloadKeySetting) ?? file?.MockLocalPayloadKey,
                        OneTrustApiKey = file?.MockLocalOneTrustApiKey,
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Service addresses are the base followed by the operation with no separator, so the base
        /// must end with one.
        /// </summary>
        private static string WithEndSlash(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            return url.EndsWith("/") ? url : url + "/";
        }

        private static SettingsFile ReadSettingsFile()
        {
            var path = Environment.GetEnvironmentVariable(SettingsFileSetting) ?? DefaultSettingsFile;
            if (!File.Exists(path))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<SettingsFile>(File.ReadAllText(path));
        }

        public static string GetAuthenticationUrl() => Current?.AuthenticationUrl;

        public static string AUTH_URL() => GetAuthenticationUrl();

        public static string GetMagasinUrl() => Current?.MagasinUrl;

        public static string MAGASINS_URL() => GetMagasinUrl();

        public static string GetPayloadEncryptionKey() => Current?.PayloadEncryptionKey;

        public static string GetOneTrustApiKeyByConfig() => GetOneTrustApiKeyByStringSelector(CurrentConfig);

        public static string GetOneTrustApiKeyByStringSelector(string config) => GetConfiguration(config)?.OneTrustApiKey;

        public static string GetBrarerioApiKeyByConfig() => Current?.BrarerioApiKey;
    }
}
