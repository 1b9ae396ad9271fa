using System;
using System.Linq;
using System.Text.RegularExpressions;
using Bill.Business.Core;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.Tests.Notify;
using Bill.ViewModels.Avantages;
using Bill.ViewModels.Compte;
using Bill.ViewModels.Compte.Cagnotte;
using Bill.ViewModels.Compte.Login;
using Bill.ViewModels.Home;
using Bill.ViewModels.ListeMemo;
using Bill.ViewModels.Magasin;
using Bill.ViewModels.MaCarte;
using Bill.ViewModels.Notifications;
using Bill.ViewModels.Prospectus.Catalogue;
using Bill.ViewModels.Tickets;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests
{
    /// <summary>
    /// The tab bar: each tab shows its root screen (the tab control's first view, built from the tab's
    /// root link), and a link into a tab's screen (compte/tickets) opens over that tab's root.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class TabBarTests : IDisposable
    {
        const string Card = "2900000000017";

        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        static NavigationService Navigation => DependencyService.Get<NavigationService>();

        static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return 0; });

        /// <summary>Waits for condition; on a timeout fails with what was awaited and the screen.</summary>
        static void Expect(AppSession session, Func<bool> condition, string awaited, int timeoutMilliseconds = 10000)
        {
            if (!session.WaitUntil(condition, timeoutMilliseconds))
                Assert.Fail(awaited + ":\n" + session.Screen());
        }

        static string PageName(AppSession session) => NotificationsTests.PageName(session);

        /// <summary>The store chosen, the first home's questions answered, and the test card linked when asked.</summary>
        static AppSession OnTheTabs(StandInServer server, bool withCard)
        {
            var session = AppSession.Start(server);
            session.ChooseStore();
            Expect(session, () => session.ViewModel<AskNotificationViewModel>() != null, "the notification question");
            session.Tap("Accepter");
            // Once answered, the home shows its guided tour; a tap on its veil skips a step, the last one closes it
            // (its timer then stops: closed otherwise, it would close a later modal).
            Expect(session, () => session.ViewModel<Bill.ViewModels.NavigationTutorial.NavigationTutorialViewModel>()?.CurrentStep != null, "the guided tour");
            for (var step = 0; step < 5 && PageName(session) == "NavigationTutorialPage"; step++)
                session.Tap("tap: BoxView");
            Expect(session, () => PageName(session) == "MainTabControlView", "the tabs");
            if (!withCard)
                return session;

            Run(session, () => Navigation.PushModal<PreLoginViewModel>());
            Expect(session, () => session.ViewModel<PreLoginViewModel>() != null, "the pre-login");
            Run(session, () => session.ViewModel<PreLoginViewModel>().AddFidelityCardCommand.Execute(null));
            Expect(session, () => session.ViewModel<LoginViewModel>() != null, "the log-in");
            var login = session.ViewModel<LoginViewModel>();
            Run(session, () =>
            {
                login.FidelityCardNumber = Card;
                login.FidelityCardPassword = "1234";
                login.RegisterFidelityCardCommand.Execute(null);
            });
            Expect(session, () => App.AppContext.FidelityCardNumber == Card && App.AppContext.CurrentAccount != null, "the linked card", 15000);
            // The notification opt-in the card's link may ask for, answered later.
            if (session.WaitUntil(() => session.ViewModel<AskNotificationViewModel>() != null, 2000))
                session.Tap("Plus tard");
            Expect(session, () => PageName(session) == "MainTabControlView", "the tabs with the card");
            return session;
        }

        /// <summary>The tab control's views, root first, by the screen each shows.</summary>
        static string[] TabStack(AppSession session) =>
            session.OnMain(() => Navigation.GetTabControlStack().Select(view => view.ToString()).ToArray());

        static object TabRootViewModel(AppSession session) =>
            session.OnMain(() => Navigation.GetTabControlStack().FirstOrDefault()?.BindingContext);

        /// <summary>Taps the tab bar's button (the last numbered element with the tab's title).</summary>
        static void TapTab(AppSession session, string title)
        {
            var screen = session.Screen();
            var button = screen.Split('\n').Select(line => Regex.Match(line, @"^\s*\[(\d+)\].*" + Regex.Escape(title)))
                .LastOrDefault(match => match.Success);
            Assert.True(button != null, "no tab " + title + " on the screen:\n" + screen);
            session.Do("tap " + button.Groups[1].Value);
        }

        // Each tab of the bar, tapped from another tab, shows its root screen alone in the tab control.
        [AppTheory]
        [InlineData("Ma carte", typeof(FidelityCardViewModel), "Bill.Views.MaCarte.FidelityCardPage")]
        [InlineData("Avantages", typeof(AvantagesHomeViewModel), "Bill.Views.Avantages.AvantagesHomePage")]
        [InlineData("Ma liste", typeof(ListeMemoViewModel), "Bill.Views.ListeMemo.ListeMemoView")]
        [InlineData("Magasin", typeof(MagasinViewModel), "Bill.Views.Magasin.MagasinPage")]
        [InlineData("Accueil", typeof(HomeViewModel), "Bill.UI.Home.HomeView")]
        public void TabBar_EachTab_ShowsItsRootScreen(string title, Type viewModel, string screen)
        {
            using var session = OnTheTabs(_server, withCard: true);
            // From another tab, so that the home's own tab is a change too.
            if (title == "Accueil")
                Run(session, () => Navigation.SelectTab(Bill.UI.TabControl.Tabs.MaCarte));

            TapTab(session, title);

            Expect(session, () => viewModel.IsInstanceOfType(TabRootViewModel(session)), title);
            Assert.Equal(new[] { screen }, TabStack(session));
            Assert.Equal("MainTabControlView", PageName(session));
            // A tab's root has nothing to go back to: its navbar shows no back arrow.
            Assert.DoesNotContain("image button: BackButtonModal", session.Screen());
            // The store's opening state shows under its title.
            if (TabRootViewModel(session) is MagasinViewModel store)
                Expect(session, () => session.Screen().Contains(session.OnMain(() => store.CurrentMagasinStateText) + "\n"), "the opening state");
        }

        // Closing the modals at once (as a linked card does) closes every one of them, also when three are open.
        [AppFact]
        public void PopModal_ClearingThreeModals_ClosesThemAll()
        {
            using var session = OnTheTabs(_server, withCard: false);
            Run(session, () => Navigation.PushModal<PreLoginViewModel>());
            Expect(session, () => session.ViewModel<PreLoginViewModel>() != null, "the pre-login");
            Run(session, () => session.ViewModel<PreLoginViewModel>().AddFidelityCardCommand.Execute(null));
            Expect(session, () => session.ViewModel<LoginViewModel>() != null, "the log-in");
            Run(session, () => Navigation.PushModal<Bill.ViewModels.Divers.TutoHtmlLabelModalViewModel>());
            Expect(session, () => session.OnMain(() => Application.Current.MainPage.Navigation.ModalStack.Count) == 3, "three modals");

            Run(session, () => Navigation.PopModal(clearPopupStack: true));

            Expect(session, () => session.OnMain(() => Application.Current.MainPage.Navigation.ModalStack.Count) == 0, "no modal");
            Expect(session, () => PageName(session) == "MainTabControlView", "the tabs");
        }

        // The home's blocks open the tabs that are not on the bar: the catalogues, and the account under the savings pot.
        [AppFact]
        public void HomeCardButtonAndBlocks_OpenTheCardCataloguesAndAccountTabs()
        {
            using var session = OnTheTabs(_server, withCard: true);
            // The card button of the home's navigation bar.
            session.Tap("home_navigationbar_carte");
            Expect(session, () => TabRootViewModel(session) is FidelityCardViewModel, "the card tab");
            session.Tap("Accueil");
            var home = (HomeViewModel)TabRootViewModel(session);

            Run(session, () => home.ShowAllProspectusCommand.Execute(null));
            Expect(session, () => TabRootViewModel(session) is ProspectusListViewModel, "the catalogues tab");

            Run(session, () => home.GoToCagnottageCommand.Execute(null));
            Expect(session, () => session.ViewModel<CagnotteViewModel>() != null, "the savings pot");
            Assert.IsType<MonCompteViewModel>(TabRootViewModel(session));
        }

        // A link into the account tab's receipts: with a card, the receipts over the account tab's root; without, the card is asked first.
        [AppTheory]
        [InlineData(true)]
        [InlineData(false)]
        public void ReceiptsLink_WithACard_OpensTheReceipts_OverTheAccountTab(bool withCard)
        {
            using var session = OnTheTabs(_server, withCard);

            session.Do("open tormeliaheyo://compte/tickets");

            if (withCard)
            {
                Expect(session, () => session.ViewModel<TicketsTabsViewModel>() != null, "the receipts");
                Assert.IsType<MonCompteViewModel>(TabRootViewModel(session));
            }
            else
            {
                Expect(session, () => session.Alerts.Any(alert => alert.Contains("Ajoutez votre carte")), "the card asked");
                session.Tap("Ok");
                Expect(session, () => PageName(session) == "PreLoginPage", "the pre-login");
            }
        }
    }
}
