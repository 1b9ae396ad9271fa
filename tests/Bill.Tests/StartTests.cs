using System.IO;
using System.Linq;
using Bill.Business.Core;
using Bill.Tests.Harness;
using Xunit;

namespace Bill.Tests
{
    /// <summary>
    /// The program's start on an empty data folder shows the onboarding; the staff device
    /// chooses the environment the app talks to.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class StartTests
    {
        [AppTheory]
        [InlineData(true)]
        [InlineData(false)]
        public void FirstStart_ShowsTheOnboarding_WithTheEnvironmentChoiceOnlyOnTheStaffDevice(bool staffDevice)
        {
            using var session = AppSession.Start(null, staffDevice: staffDevice);

            var screen = session.Screen();
            Assert.Equal("OnBoardingPresentationView", session.Page?.GetType().Name);
            Assert.Contains("carousel: page 1/6", screen);
            Assert.Equal(staffDevice, screen.Contains("Choix de l'environnement"));

            session.Tap("Passer");
            Assert.Contains("Choisir mon magasin", session.Screen());
        }

        // Without a connection, "Choisir mon magasin" says one is needed (a banner).
        [AppFact]
        public void Offline_ChoosingTheStore_SaysAConnectionIsNeeded()
        {
            using var session = AppSession.Start(null);
            session.Tap("Passer");
            session.Do("network None");
            session.Tap("Choisir mon magasin");

            Assert.True(session.WaitUntil(() => session.Screen().Contains(Bill.Business.Resources.TextResources.Tuto_Presentation_PasInternet)), session.Screen());
        }

        [AppFact]
        public void StaffDevice_ChoosesMockLocal_AndTheStoresComeFromTheStandInServer()
        {
            using var server = StandInServer.Start();
            using var session = AppSession.Start(server);
            session.Tap("Passer");
            session.Tap("Choisir mon magasin");
            Assert.True(session.WaitUntil(() => session.Page?.GetType().Name == "OnBoardingSelectMagasinView"));
            // The store choice starts on the default environment, the last one (production),
            // which has no address here: no store.
            Assert.Equal(ConfigurationSettings.PRD_CONFIG, ConfigurationSettings.CurrentConfig);
            Assert.DoesNotContain("Bill Hyper Lyon Confluence", session.Screen());

            session.Type("Environnement", ConfigurationSettings.MOCK_LOCAL_CONFIG);

            Assert.True(session.WaitUntil(() => session.Screen().Contains("Bill Hyper Lyon Confluence")));
            Assert.Equal(ConfigurationSettings.MOCK_LOCAL_CONFIG, ConfigurationSettings.CurrentConfig);
        }

        /// <summary>
        /// Choosing the environment initialises the consent with that environment's key and
        /// shows the banner; refusing all is kept by the consent SDK and closes the banner.
        /// </summary>
        [AppFact]
        public void ChoosingTheEnvironment_ShowsTheConsentBanner_WhoseRefusalIsKept()
        {
            using var server = StandInServer.Start();
            using var session = AppSession.Start(server);
            var settings = Path.Combine(session.DataFolder, "consent.settings.json");
            File.WriteAllText(settings, "{\"MockLocalOneTrustApiKey\": \"test\"}");
            System.Environment.SetEnvironmentVariable(ConfigurationSettings.SettingsFileSetting, settings);

            session.Type("Environnement", ConfigurationSettings.MOCK_LOCAL_CONFIG);

            Assert.True(session.WaitUntil(() => session.Screen().Contains("(popup) BandeauConsentementPage")));
            session.Do("tap " + session.Driver.Find("Tout refuser").Number);
            Assert.DoesNotContain("BandeauConsentementPage", session.Screen());
            Assert.False(cmpsdk.CMPSDK.sharedInstance.shouldShowBanner);
            // Every category refused but the strictly necessary one, which is always active.
            Assert.Equal(1, cmpsdk.CMPSDK.sharedInstance.getAllSavedConsentValuesFromDisk().Values.Count(value => value == 1));
        }
    }
}
