using System;
using System.Linq;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Services;
using Bill.Tests.Harness;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Notify
{
    /// <summary>
    /// Links (handed to the app as Android hands them, and the home-screen shortcuts) and
    /// the server answers through the app (the maintenance popup at an HTTP 503), on the stand-in server.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class LinksAndMaintenanceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own server, which
        /// Dispose stops.
        /// </summary>
        private readonly StandInServer _server = StandInServer.Start();
        public void Dispose() => _server.Dispose();

        /// <summary>
        /// The type name of the session's current page, read on the main thread.
        /// </summary>
        private static string PageName(AppSession session) => NotificationsTests.PageName(session);

        /// <summary>
        /// The custom-scheme link and the https form must both land on MagasinPage.
        /// </summary>
        [AppTheory]
        [InlineData("tormeliaheyo://magasin")]
        [InlineData("https://links.example/LienExterne/magasin/")]
        public void Link_OpensItsScreen_InBothForms(string link)
        {
            // The session is disposed at the end of the test by the using declaration.
            using var session = NotificationsTests.StartAndAnswer(_server, "Accepter");

            session.Do("open " + link);

            // The screen dump is passed as the failure message, so a timeout shows where the app
            // actually stopped.
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage"), session.Screen());
        }

        /// <summary>
        /// "Ok" leads to the pre-login and "Annuler" stays on the tab control, because the session
        /// has no card linked.
        /// </summary>
        [AppTheory]
        [InlineData("Ok", "PreLoginPage")]
        [InlineData("Annuler", "MainTabControlView")]
        public void CardOnlyLink_WithoutACard_AsksForTheCard(string answer, string landsOn)
        {
            using var session = NotificationsTests.StartAndAnswer(_server, "Accepter");

            session.Do("open tormeliaheyo://compte/tickets");

            // The alert is matched by substring, so surrounding title text does not matter.
            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.Contains("Ajoutez votre carte"))), session.Screen());
            session.Tap(answer);
            Assert.True(session.WaitUntil(() => PageName(session) == landsOn), session.Screen());
        }

        [AppFact]
        public void LinkWithAnotherStore_AsksToSwitchTheStore_ThenOpens()
        {
            using var session = NotificationsTests.StartAndAnswer(_server, "Accepter");

            // The store id here differs from the one chosen in the onboarding (0101), so the app
            // first asks to switch.
            session.Do("open tormeliaheyo://magasin?magasinid=0102");

            // The alert's text must begin with the switch-store title resource.
            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.StartsWith(TextResources.Notification_ChangerMagasin_Titre))), session.Screen());
            session.Tap(TextResources.Commun_PopUp_Oui);
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage"), session.Screen());
        }

        /// <summary>The store a magasinid link switches to is the app's store at once, on its page and on the home.</summary>
        [AppFact]
        public void LinkWithAnotherStore_SwitchesTheAppsStore_WithoutARestart()
        {
            const string Villeurbanne = "Bill Super Villeurbanne Gratte-Ciel";
            using var session = NotificationsTests.StartAndAnswer(_server, "Accepter");

            session.Do("open tormeliaheyo://magasin?magasinid=0102");
            // Any alert is enough here, because the switch question is the only one expected.
            Assert.True(session.WaitUntil(() => session.Alerts.Any()), session.Screen());
            session.Tap(TextResources.Commun_PopUp_Oui);

            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage" && session.Screen().Contains(Villeurbanne)), session.Screen());
            // The null-conditional turns a missing store into a null mismatch rather than an
            // exception.
            Assert.Equal("0102", session.OnMain(() => App.AppContext.CurrentMagasin?.Id));
            session.Do("back");
            // Back from the store page must already show the new store on the home, with no
            // restart in between.
            Assert.True(session.WaitUntil(() => PageName(session) == "MainTabControlView" && session.Screen().Contains(Villeurbanne)), session.Screen());
            // The home's title bar (its first line) names the new store too.
            Assert.True(session.WaitUntil(() => session.Screen().Split('\n')[1].Trim() == Villeurbanne), session.Screen());
        }

        /// <summary>
        /// Resolved on each access, so it is the instance the running app registered.
        /// </summary>
        static NavigationService Navigation => DependencyService.Get<NavigationService>();

        /// <summary>The tab control's views, root first; the root's view model; the modals open.</summary>
        static string[] TabStack(AppSession session) => session.OnMain(() => Navigation.GetTabControlStack().Select(view => view.ToString()).ToArray());
        /// <summary>
        /// Null when the tab stack is empty.
        /// </summary>
        static object TabRoot(AppSession session) => session.OnMain(() => Navigation.GetTabControlStack().FirstOrDefault()?.BindingContext);
        /// <summary>
        /// The number of modal pages currently open over the main page.
        /// </summary>
        static int Modals(AppSession session) => session.OnMain(() => Application.Current.MainPage.Navigation.ModalStack.Count);

        /// <summary>A link to a tab's own root screen switches to the tab and shows its root once (no modal over it, one view in
        /// the tab); back then leaves the tab for the home, as from the tab's root.</summary>
        [AppTheory]
        [InlineData("macarte", typeof(Bill.ViewModels.MaCarte.FidelityCardViewModel), "Bill.Views.MaCarte.FidelityCardPage")]
        [InlineData("compte", typeof(Bill.ViewModels.Compte.MonCompteViewModel), "Bill.Views.Compte.MonComptePage")]
        [InlineData("bons", typeof(Bill.UI.Coupons.CouponsViewModel), "Bill.UI.Coupons.CouponsView")]
        [InlineData("acceuil", typeof(Bill.ViewModels.Home.HomeViewModel), "Bill.UI.Home.HomeView")]
        public void LinkToATabsRoot_ShowsTheRootOnce_AndBackGoesHome(string link, Type viewModel, string screen)
        {
            // The page name cannot tell the tabs apart, because it stays MainTabControlView. The
            // tab root's view model is checked instead.
            using var session = NotificationsTests.StartAndAnswer(_server, "Accepter");

            session.Do("open tormeliaheyo://" + link);

            Assert.True(session.WaitUntil(() => viewModel.IsInstanceOfType(TabRoot(session))), session.Screen());
            // A single entry shows the root was not pushed a second time on top of itself.
            Assert.Equal(new[] { screen }, TabStack(session));
            Assert.Equal(0, Modals(session));
            Assert.Equal("MainTabControlView", PageName(session));

            session.Do("back");
            // Back from a tab's root returns to the home tab, whose stack holds only the home
            // view.
            Assert.True(session.WaitUntil(() => TabRoot(session) is Bill.ViewModels.Home.HomeViewModel), session.Screen());
            Assert.Equal(new[] { "Bill.UI.Home.HomeView" }, TabStack(session));
            Assert.Equal(0, Modals(session));
        }

        /// <summary>A page the account opens after the compte link (its legal information) goes back to the account tab.</summary>
        [AppFact]
        public void AccountLink_APageOpenedFromTheAccount_GoesBackToTheAccountTab()
        {
            using var session = NotificationsTests.StartAndAnswer(_server, "Accepter");
            session.Do("open tormeliaheyo://compte");
            Assert.True(session.WaitUntil(() => TabRoot(session) is Bill.ViewModels.Compte.MonCompteViewModel), session.Screen());

            // The legal information is reached by tapping its label in the account screen.
            session.Tap("Informations légales");
            Assert.True(session.WaitUntil(() => PageName(session) == "InformationsLegalesPage"), session.Screen());
            session.Do("back");

            Assert.True(session.WaitUntil(() => PageName(session) == "MainTabControlView"), session.Screen());
            Assert.IsType<Bill.ViewModels.Compte.MonCompteViewModel>(TabRoot(session));
            // Both checks together show that the legal page left no modal behind.
            Assert.False(session.OnMain(() => Navigation.IsCurrentModal));
            Assert.Equal(0, Modals(session));
        }

        [AppFact]
        public void Shortcut_OpensTheShoppingList()
        {
            // Not under a using, because this session is disposed explicitly before the restart,
            // and its data folder is then reused.
            var first = NotificationsTests.StartAndAnswer(_server, "Accepter");
            // The phone keeps the app's shortcuts: they are there after a restart.
            first.Dispose();
            // Starting on the first session's data folder acts as a restart of the same
            // installation.
            using var session = AppSession.Start(_server, first.DataFolder);

            // The "shortcuts" command's output must include the memo tab's label.
            Assert.Contains(TextResources.TabBar_General_Memo, session.Do("shortcuts"));
            session.Do("shortcut 1");

            Assert.True(session.WaitUntil(() => PageName(session) == "ListeMemoView"), session.Screen());
        }

        [AppFact]
        public void Http503_ShowsTheMaintenancePopupOnce_ThenABanner()
        {
            using var session = NotificationsTests.StartAndAnswer(_server, "Accepter");
            // The call goes through the app's own HttpService rather than through a screen.
            var http = DependencyService.Get<HttpService>();

            // The next call to the stats path is answered with HTTP 503.
            _server.Force(503, "Stats/Envoyer");
            // Even with silentErrorMode on, the 503 must still bring up the maintenance page.
            http.Post<GenericResponse>(ServiceDescriptor.ADD_STATS, silentErrorMode: true).GetAwaiter().GetResult();

            Assert.True(session.WaitUntil(() => session.Front?.GetType().Name == "GeneralMaintenancePage"), session.Screen());
            Assert.Contains(TextResources.Maintenance_PopinMaintenanceGenerale_Titre, session.Screen());
            // Tapping OK closes the popup. The next wait confirms that it left the front.
            session.Tap(TextResources.Commun_PopUp_OK);
            Assert.True(session.WaitUntil(() => session.Front?.GetType().Name != "GeneralMaintenancePage"), session.Screen());

            var banners = new System.Collections.Generic.List<string>();
            // The handler is registered before the second 503, so the banner that 503 triggers is
            // captured. The list itself serves as the recipient key.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<Bill.Business.Core.Messages.Msg.DisplayStatusMessage>(banners, message => banners.Add(message.Message));
            _server.Force(503, "Stats/Envoyer");
            http.Post<GenericResponse>(ServiceDescriptor.ADD_STATS, silentErrorMode: true).GetAwaiter().GetResult();

            // A second 503 must produce the maintenance banner text instead of the popup.
            Assert.True(session.WaitUntil(() => banners.Contains(TextResources.Maintenance_ToastMaintenanceGenerale_Description)));
            // Unregistering stops the static Messenger from feeding this list in later tests.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<Bill.Business.Core.Messages.Msg.DisplayStatusMessage>(banners);
            Assert.NotEqual("GeneralMaintenancePage", session.Front?.GetType().Name);
        }
    }
}
