/*
 * Drives the app's onboarding in an AppSession against a StandInServer; each test gets its own
 * server, which Dispose stops. OpenStoreChoice reaches the store list on MOCK_LOCAL and waits
 * until it has groups. Groups reads those groups from the page's view model by reflection on the
 * main thread, and Listed flattens them to store names in display order. The tests search, force
 * server errors or tap a store, then check the tabs, the app context and the alerts. Two sessions
 * that share one data folder show that the choice survives a restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Core;
using Bill.Models.Magasin;
using Bill.Tests.Harness;
using Xunit;

namespace Bill.Tests
{
    /// <summary>
    /// The onboarding's store choice (staff device on MOCK_LOCAL): search by postcode,
    /// department or town, the list the app ships when the server fails, and the chosen store
    /// that starts the app on its tabs, then and at the next start.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class StoreChoiceTests : IDisposable
    {
        /// <summary>
        /// The four store names the lists are expected to show.
        /// </summary>
        const string Lyon = "Bill Hyper Lyon Confluence";
        const string Villeurbanne = "Bill Super Villeurbanne Gratte-Ciel";
        const string Echirolles = "Bill Hyper Grenoble Échirolles";
        const string Paris = "Bill Market Paris Bastille";

        /// <summary>
        /// This is a field initialiser, and xUnit makes a new instance for each test, so every test
        /// starts a fresh server.
        /// </summary>
        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        /// <summary>The store choice's groups (OnBoardingSelectMagasinViewModel.GroupedMagasins).</summary>
        static List<IGrouping<string, MagasinSearchItemViewModel>> Groups(AppSession session) =>
            session.OnMain(() =>
            {
                // The property is read from whatever the current page binds to. A page without it
                // gives null, which the wait in OpenStoreChoice takes as not ready yet.
                var viewModel = session.Page?.BindingContext;
                return viewModel?.GetType().GetProperty("GroupedMagasins")?.GetValue(viewModel) as List<IGrouping<string, MagasinSearchItemViewModel>>;
            });

        /// <summary>From the first start to the store choice on the stand-in server's environment.</summary>
        static void OpenStoreChoice(AppSession session)
        {
            session.Tap("Passer");
            session.Tap("Choisir mon magasin");
            Assert.True(session.WaitUntil(() => session.Page?.GetType().Name == "OnBoardingSelectMagasinView"));
            session.Type("Environnement", ConfigurationSettings.MOCK_LOCAL_CONFIG);
            Assert.True(session.WaitUntil(() => Groups(session)?.Any() == true));
        }

        /// <summary>
        /// Groups must not be null here, so call this only after OpenStoreChoice.
        /// </summary>
        static string[] Listed(AppSession session) =>
            Groups(session).SelectMany(group => group).Select(magasin => magasin.Name).ToArray();

        static bool ShowsTheTabs(AppSession session) =>
            session.OnMain(() => App.Current.MainPage?.Navigation.NavigationStack.FirstOrDefault()?.GetType().Name) == "MainTabControlView";

        /// <summary>
        /// Worked cases: 69002 and 38130 each find one store, 69 finds the two stores of that
        /// department, villeurbanne finds a store by its town, and 99999 finds none. The empty
        /// search lists all four stores in the order shown.
        /// </summary>
        [AppTheory]
        [InlineData("69002", new[] { Lyon })]
        [InlineData("38130", new[] { Echirolles })]
        [InlineData("69", new[] { Lyon, Villeurbanne })]
        [InlineData("75999", new[] { Paris })]
        [InlineData("villeurbanne", new[] { Villeurbanne })]
        [InlineData("99999", new string[0])]
        [InlineData("", new[] { Echirolles, Lyon, Villeurbanne, Paris })]
        public void Search_ByPostcodeDepartmentOrTown(string search, string[] expected)
        {
            using var session = AppSession.Start(_server);
            OpenStoreChoice(session);

            // Typing "0" before the search makes the field change even when the search is empty.
            session.Type("Ville, Code postal", "0");
            session.Type("Ville, Code postal", search);

            Assert.Equal(expected, Listed(session));
        }

        [AppFact]
        public void EmptySearch_WithThePosition_ListsTheNearestStoresFirst()
        {
            // Next to Lyon Confluence.
            using var session = AppSession.Start(_server, latitude: 45.74, longitude: 4.82);
            OpenStoreChoice(session);

            // With a position, the first group is the "around" group, nearest store first, and
            // every store in it shows its distance.
            var groups = Groups(session);
            Assert.Equal(Bill.Business.Resources.TextResources.Tuto_SelectionMagasin_Autours, groups[0].Key);
            Assert.Equal(new[] { Lyon, Villeurbanne, Echirolles, Paris }, groups[0].Select(magasin => magasin.Name));
            Assert.True(groups[0].All(magasin => magasin.DisplayDistance));
        }

        [AppFact]
        public void ServerFails_TheStoreListTheAppShipsIsShown()
        {
            _server.Force(503, "MonMagasin/RecupererMagasins", count: 0);
            using var session = AppSession.Start(_server);

            OpenStoreChoice(session);

            // These are the same four names, in the same order, as the empty search in the theory
            // above.
            Assert.Equal(new[] { Echirolles, Lyon, Villeurbanne, Paris }, Listed(session));
        }

        [AppFact]
        public void ChoosingAStore_InitialisesTheContext_AndShowsTheTabs_ThenAndAtTheNextStart()
        {
            // Carries the first session's data folder to the second session, which starts from
            // that folder instead of a new one.
            string dataFolder;
            using (var session = AppSession.Start(_server))
            {
                OpenStoreChoice(session);
                session.Type("Ville, Code postal", "69002");

                session.TapAfter(Lyon);

                Assert.True(session.WaitUntil(() => ShowsTheTabs(session)));
                Assert.True(App.AppContext.IsInitialized);
                Assert.Equal("0101", App.AppContext.IdMagasin);
                Assert.Equal(Lyon, App.AppContext.CurrentMagasin.Name);
                dataFolder = session.DataFolder;
            }

            // The restart on the same folder goes straight to the tabs, on MOCK_LOCAL and with the
            // same store, so both were kept in the folder.
            using (var restarted = AppSession.Start(_server, dataFolder))
            {
                Assert.True(restarted.WaitUntil(() => ShowsTheTabs(restarted)));
                Assert.Equal(ConfigurationSettings.MOCK_LOCAL_CONFIG, ConfigurationSettings.CurrentConfig);
                Assert.Equal(Lyon, App.AppContext.CurrentMagasin.Name);
            }
        }

        /// <summary>
        /// The authentication of the chosen store refused (an error code) or the server not
        /// reached (stopped): the choice says the stores could not be loaded and stays.
        /// </summary>
        [AppTheory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChoosingAStore_WhenTheAuthenticationFails_TellsSo_AndStaysOnTheChoice(bool unreachable)
        {
            using var session = AppSession.Start(_server);
            OpenStoreChoice(session);
            session.Type("Ville, Code postal", "69002");
            // Disposing stops the server before the tap; otherwise the server answers the
            // authentication with the forced code.
            if (unreachable)
                _server.Dispose();
            else
                _server.Force(90, "Authentification/Authentifier", count: 0);

            session.TapAfter(Lyon);

            // The alert is awaited first; then the absence of the tabs and an uninitialised
            // context show that the app stayed on the choice.
            Assert.True(session.WaitUntil(() => session.Alerts.Contains(": " + Bill.Business.Resources.TextResources.Tuto_SelectionMagasin_Erreur)));
            Assert.False(ShowsTheTabs(session));
            Assert.False(App.AppContext.IsInitialized);
        }
    }
}
