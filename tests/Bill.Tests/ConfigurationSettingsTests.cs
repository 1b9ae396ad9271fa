/*
 * Checks how ConfigurationSettings picks the current environment: the name is stored through
 * CacheService under CurrentConfigKey and read back by Init, and an unknown name throws or reads
 * back as no choice. For DEV, RCT, IMG, PRD and MOCK it checks that the authentication URL, stores
 * URL and payload key are all null, while MOCK_LOCAL builds its URLs from an environment variable
 * or a JSON settings file. The constructor resets the stored choice and the variables before each
 * test and Dispose clears them again. The collection keeps these process-wide changes from
 * overlapping with other tests.
 */
using System;
using System.IO;
using Bill.Business.Core;
using Bill.Business.Services;
using Xunit;

namespace Bill.Tests
{
    /// <summary>
    /// Environment choice of the onboarding: the selected environment, kept across runs, and the
    /// addresses and payload key each one gives; MOCK_LOCAL's come from the settings.
    /// </summary>
    [Collection(BillSettingsCollection.Name)]
    public class ConfigurationSettingsTests : IDisposable
    {
        public ConfigurationSettingsTests()
        {
            // The platform is set up before CacheService is touched, since the stored choice lives
            // there.
            OneTrustTests.FormsTestPlatform.Init();
            CacheService.Current.DeleteValueString(ConfigurationSettings.CurrentConfigKey);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, null);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalPayloadKeySetting, null);
            // The settings file points at a fresh unique temp name that this test never writes, so
            // no leftover settings file on the machine can supply MOCK_LOCAL values.
            Environment.SetEnvironmentVariable(ConfigurationSettings.SettingsFileSetting, Path.Combine(Path.GetTempPath(), "bill-no-settings-" + Guid.NewGuid().ToString("N") + ".json"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, null);
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalPayloadKeySetting, null);
            Environment.SetEnvironmentVariable(ConfigurationSettings.SettingsFileSetting, null);
        }

        [Theory]
        [InlineData("DEV")]
        [InlineData("RCT")]
        [InlineData("IMG")]
        [InlineData("PRD")]
        [InlineData("MOCK")]
        public void SelectingARealOrMockEnvironment_GivesNoAddressOrKeyTheCodeDoesNotHold(string config)
        {
            // A mock-local URL is set on purpose, to show that environments other than MOCK_LOCAL
            // ignore it.
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, "http://127.0.0.1:5080");

            ConfigurationSettings.SelectCurrentConfiguration(config);

            Assert.Equal(config, ConfigurationSettings.CurrentConfig);
            Assert.Null(ConfigurationSettings.GetAuthenticationUrl());
            Assert.Null(ConfigurationSettings.MAGASINS_URL());
            Assert.Null(ConfigurationSettings.GetPayloadEncryptionKey());
        }

        /// <summary>
        /// Both cases must give the same addresses, so a trailing slash on the base URL never
        /// produces a double slash before the path.
        /// </summary>
        [Theory]
        [InlineData("http://127.0.0.1:5080")]
        [InlineData("http://127.0.0.1:5080/")]
        public void MockLocal_TakesItsAddressAndPayloadKeyFromTheEnvironment(string baseUrl)
        {
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, baseUrl);
            // The key is returned exactly as set, with no decoding.
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalPayloadKeySetting, "a2V5");

            ConfigurationSettings.SelectCurrentConfiguration(ConfigurationSettings.MOCK_LOCAL_CONFIG);

            Assert.Equal("http://127.0.0.1:5080/Authentification/Authentifier", ConfigurationSettings.AUTH_URL());
            Assert.Equal("http://127.0.0.1:5080/Authentification/Authentifier", ConfigurationSettings.GetAuthenticationUrl());
            Assert.Equal("http://127.0.0.1:5080/MonMagasin/RecupererMagasins", ConfigurationSettings.GetMagasinUrl());
            Assert.Equal("a2V5", ConfigurationSettings.GetPayloadEncryptionKey());
        }

        [Fact]
        public void MockLocal_FallsBackToTheSettingsFile_AndTheEnvironmentWins()
        {
            // The file is written under a unique name so parallel or repeated runs cannot read
            // each other's values.
            var file = Path.Combine(Path.GetTempPath(), "bill-settings-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(file, "{ \"MockLocalUrl\": \"http://localhost:6001\", \"MockLocalPayloadKey\": \"ZmlsZQ==\" }");
            Environment.SetEnvironmentVariable(ConfigurationSettings.SettingsFileSetting, file);
            ConfigurationSettings.SelectCurrentConfiguration(ConfigurationSettings.MOCK_LOCAL_CONFIG);

            Assert.Equal("http://localhost:6001/MonMagasin/RecupererMagasins", ConfigurationSettings.GetMagasinUrl());
            Assert.Equal("ZmlsZQ==", ConfigurationSettings.GetPayloadEncryptionKey());

            // The variable is set after the selection but still wins, so the URL is looked up on
            // each call rather than fixed when the environment is chosen.
            Environment.SetEnvironmentVariable(ConfigurationSettings.MockLocalUrlSetting, "http://localhost:7002");
            Assert.Equal("http://localhost:7002/MonMagasin/RecupererMagasins", ConfigurationSettings.GetMagasinUrl());
            // Only the URL variable is set, so the key still comes from the file: each value falls
            // back on its own.
            Assert.Equal("ZmlsZQ==", ConfigurationSettings.GetPayloadEncryptionKey());
            File.Delete(file);
        }

        [Fact]
        public void MockLocal_WithoutAnySetting_HasNoAddress()
        {
            ConfigurationSettings.SelectCurrentConfiguration(ConfigurationSettings.MOCK_LOCAL_CONFIG);

            // With no variable and no file, MOCK_LOCAL gives null addresses instead of throwing.
            Assert.Null(ConfigurationSettings.GetAuthenticationUrl());
            Assert.Null(ConfigurationSettings.GetMagasinUrl());
        }

        [Fact]
        public void Init_ReadsBackTheChoiceOfAFormerRun_AndNothingOrAnUnknownNameMeansNoChoice()
        {
            // The constructor deleted the stored key, so Init finds nothing and leaves no choice.
            ConfigurationSettings.Init();
            Assert.Null(ConfigurationSettings.CurrentConfig);

            ConfigurationSettings.SelectCurrentConfiguration(ConfigurationSettings.RCT_CONFIG);
            // An unrelated cache key must not affect what Init reads back.
            CacheService.Current.AddValueString("SomethingElse", "x");
            ConfigurationSettings.Init();
            Assert.Equal(ConfigurationSettings.RCT_CONFIG, ConfigurationSettings.CurrentConfig);

            // An unknown stored name makes Init clear the choice rather than throw.
            CacheService.Current.AddValueString(ConfigurationSettings.CurrentConfigKey, "STAGING");
            ConfigurationSettings.Init();
            Assert.Null(ConfigurationSettings.CurrentConfig);
        }

        [Fact]
        public void SelectingAnUnknownEnvironment_Throws_AndKeepsTheFormerChoice()
        {
            ConfigurationSettings.SelectCurrentConfiguration(ConfigurationSettings.IMG_CONFIG);

            // The bad name is rejected before anything is changed or stored.
            Assert.Throws<ArgumentException>(() => ConfigurationSettings.SelectCurrentConfiguration("STAGING"));

            Assert.Equal(ConfigurationSettings.IMG_CONFIG, ConfigurationSettings.CurrentConfig);
            // Running Init again proves the cache still holds IMG, not just the in-memory value.
            ConfigurationSettings.Init();
            Assert.Equal(ConfigurationSettings.IMG_CONFIG, ConfigurationSettings.CurrentConfig);
        }
    }
}
