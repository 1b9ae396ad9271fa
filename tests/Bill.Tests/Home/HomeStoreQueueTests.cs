using System;
using System.Linq;
using Bill.Business.Core;
using Bill.Tests.Harness;
using Bill.Services;
using Bill.ViewModels.Compte.Login;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Home
{
    /// <summary>
    /// Through the app on the stand-in server: the home of the chosen store, its store
    /// page and plan, the change of store, the queue tickets.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class HomeStoreQueueTests : IDisposable
    {
        internal const string Lyon = "Bill Hyper Lyon Confluence";
        internal const string Villeurbanne = "Bill Super Villeurbanne Gratte-Ciel";
        internal const string Paris = "Bill Market Paris Bastille";

        private readonly StandInServer _server = StandInServer.Start();
        public void Dispose() => _server.Dispose();

        /// <summary>From the first start to the home of a store chosen in the onboarding.</summary>
        internal static AppSession StartOnTheHome(StandInServer server, string postcode = "69002", string store = Lyon, double? latitude = null, double? longitude = null)
        {
            var session = AppSession.Start(server, latitude: latitude, longitude: longitude);
            // The guided tour the first home opens: taken as already seen, as the tour
            // itself records it.
            session.OnMain(() => { Bill.Business.Services.CacheService.Current.AddValueString("HasNavigationTutorialBeenDisplayed", true); return true; });
            session.ChooseStore(store, postcode);
            // The first home asks for notifications: declined.
            if (session.WaitUntil(() => session.Front?.GetType().Name == "AskNotificationView", 5000))
                session.Tap(Bill.Business.Resources.TextResources.Notification_PopUp_Refuser);
            return session;
        }

        private static string PageName(AppSession session) => session.OnMain(() => session.Page?.GetType().Name);

        /// <summary>The home of the chosen store, with its opening state worked out from its hours.</summary>
        [AppFact]
        public void Home_ShowsTheChosenStore_AndItsOpeningState()
        {
            using var session = StartOnTheHome(_server);

            Assert.True(session.WaitUntil(() => session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current?.HomeInformation) != null));
            Assert.Contains(Lyon, session.Screen());
            var state = session.OnMain(() => App.AppContext.CurrentMagasinStateText);
            Assert.Contains(state, new[] { Bill.Business.Resources.TextResources.Home_Horaire_Ouvert, Bill.Business.Resources.TextResources.Home_Horaire_OuvreProchainement, Bill.Business.Resources.TextResources.Home_Horaire_Fermeture });
            // The exceptional-hours banner has its title.
            Assert.True(session.WaitUntil(() => session.Screen().Contains(Bill.Business.Resources.TextResources.Home_HoraireExceptionnel_Fermeture + " | Jeudi 25 décembre")), session.Screen());
        }

        /// <summary>Once the card is linked (the log-in), the home shows its last receipt.</summary>
        [AppFact]
        public void Home_OfALinkedCard_ShowsItsLastReceipt()
        {
            using var session = StartOnTheHome(_server);
            Assert.True(session.WaitUntil(() => Bill.ViewModels.Home.HomeViewModel.Current?.HomeInformation != null));
            Assert.Null(session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current.LastTicketItem));

            LinkTheCard(session);

            Assert.True(session.WaitUntil(() => session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current?.LastTicketItem) != null, 20000));
            Assert.Equal("0101-20261211-0042", session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current.HomeInformation.LastTicket.Id));
            // The quick access follows the card: its self-scanning tile shows.
            Assert.True(session.WaitUntil(() => session.Screen().Contains(Bill.Business.Resources.TextResources.Accueil_ScanAchat_Tuile)), session.Screen());
        }

        /// <summary>The log-in of the first test card, from the pre-login modal.</summary>
        private static void LinkTheCard(AppSession session)
        {
            session.OnMain(() => { DependencyService.Get<NavigationService>().PushModal<PreLoginViewModel>(); return true; });
            Assert.True(session.WaitUntil(() => session.ViewModel<PreLoginViewModel>() != null));
            session.OnMain(() => { session.ViewModel<PreLoginViewModel>().AddFidelityCardCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => session.ViewModel<LoginViewModel>() != null));
            var login = session.ViewModel<LoginViewModel>();
            session.OnMain(() =>
            {
                login.FidelityCardNumber = "2900000000017";
                login.FidelityCardPassword = "1234";
                login.RegisterFidelityCardCommand.Execute(null);
                return true;
            });
        }

        /// <summary>
        /// The last receipt opens from the home (a link, shown as a modal page); closed with
        /// the back key, it leaves the navigation as it was: the store page's screens still close.
        /// </summary>
        [AppFact]
        public void LastReceipt_ClosedWithBack_LeavesTheStorePagesClosable()
        {
            using var session = StartOnTheHome(_server);
            Assert.True(session.WaitUntil(() => Bill.ViewModels.Home.HomeViewModel.Current?.HomeInformation != null));
            LinkTheCard(session);
            Assert.True(session.WaitUntil(() => session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current?.LastTicketItem) != null, 20000));

            session.Tap(Bill.Business.Resources.TextResources.Home_Tuile_Ticket);
            Assert.True(session.WaitUntil(() => PageName(session) == "TicketDetailPage"), session.Screen());
            session.Do("back");
            Assert.True(session.WaitUntil(() => PageName(session) == "MainTabControlView"), session.Screen());

            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.GoToMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage"));
            session.OnMain(() => { ((Bill.ViewModels.Magasin.MagasinViewModel)session.Page.BindingContext).GotoPlanMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "PlanHomeListView"));
            session.Do("back");
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage"), session.Screen());
        }

        /// <summary>The store page from the home's header, then its plan.</summary>
        [AppFact]
        public void StorePage_FromTheHome_ThenItsPlan()
        {
            using var session = StartOnTheHome(_server, "69100", Villeurbanne);
            Assert.True(session.WaitUntil(() => session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current) != null));

            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.GoToMagasinCommand.Execute(null); return true; });

            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage"));
            Assert.True(session.WaitUntil(() => session.Screen().Contains("40 avenue des Tilleuls")));
            // The opening state is under the title.
            var state = session.OnMain(() => ((Bill.ViewModels.Magasin.MagasinViewModel)session.Page.BindingContext).CurrentMagasinStateText);
            Assert.Contains(Villeurbanne + "\n  " + state + "\n", session.Screen());

            session.OnMain(() => { ((Bill.ViewModels.Magasin.MagasinViewModel)session.Page.BindingContext).GotoPlanMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "PlanHomeListView"));
        }

        /// <summary>A department picked in the plan's lists shows its marker on the plan.</summary>
        [AppFact]
        public void StorePlan_ShowsTheDepartmentsMarker()
        {
            using var session = OpenTheBoucheriePlan(_server);
        }

        /// <summary>The home, the store page, its plan, Alimentaire, then Boucherie: its plan shows.</summary>
        private static AppSession OpenTheBoucheriePlan(StandInServer server)
        {
            var session = StartOnTheHome(server);
            Assert.True(session.WaitUntil(() => session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current) != null));
            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.GoToMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage"));
            session.OnMain(() => { ((Bill.ViewModels.Magasin.MagasinViewModel)session.Page.BindingContext).GotoPlanMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => session.Screen().Contains("Alimentaire")));
            session.Tap("Alimentaire");
            Assert.True(session.WaitUntil(() => session.Screen().Contains("Boucherie")));
            session.Tap("Boucherie");

            Assert.True(session.WaitUntil(() => PageName(session) == "PlanView" && session.Screen().Contains("Boucherie")), session.Screen());
            return session;
        }

        /// <summary>The plan shown, a failed server answer (HTTP 503) is not read as a plan.</summary>
        [AppFact]
        public void StorePlan_FailedServerAnswer_KeepsThePlan()
        {
            using var session = OpenTheBoucheriePlan(_server);

            var plan = session.OnMain(() => (Bill.ViewModels.Magasin.Plan.PlanViewModel)session.Page.BindingContext);
            Assert.True(session.WaitUntil(() => plan.IsLoaded && !plan.IsLoading));
            _server.Force(503, "PlanNatif/ListerPlans");
            var load = session.OnMain(() => plan.LoadDataFromServer());
            Assert.True(session.WaitUntil(() => load.IsCompleted));
            Assert.False(load.IsFaulted, load.Exception?.ToString());
            Assert.False(load.Result);
        }

        /// <summary>What the device prints (its dialer, its maps) while action runs.</summary>
        private static string Printed(Action action)
        {
            var previous = Console.Out;
            var printed = new System.IO.StringWriter();
            Console.SetOut(printed);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }
            return printed.ToString();
        }

        /// <summary>Taps the store page's action button drawn over label (its number is on the line before).</summary>
        private static void TapButtonOver(AppSession session, string label)
        {
            var lines = session.Screen().Split('\n');
            var at = Array.FindIndex(lines, line => line.Trim() == label);
            var button = System.Text.RegularExpressions.Regex.Match(at > 0 ? lines[at - 1] : "", @"^\s*\[(\d+)\] button");
            Assert.True(button.Success, "no button over " + label + ":\n" + string.Join("\n", lines));
            session.Do("tap " + button.Groups[1].Value);
        }

        /// <summary>The store page's buttons call the store and open the way there on the device's maps.</summary>
        [AppFact]
        public void StorePage_CallsTheStore_AndOpensTheWayThere()
        {
            using var session = StartOnTheHome(_server, "69100", Villeurbanne);
            Assert.True(session.WaitUntil(() => session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current) != null));
            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.GoToMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage" && session.Screen().Contains("40 avenue des Tilleuls")));

            Assert.Contains("[phone] 0199001120", Printed(() => TapButtonOver(session, Bill.Business.Resources.TextResources.Magasin_MonMagasin_Appeler)));
            Assert.Contains("[map] 45.769,4.88 " + Villeurbanne, Printed(() => TapButtonOver(session, Bill.Business.Resources.TextResources.Magasin_MonMagasin_Itineraire)));
            Assert.Empty(session.Alerts);
        }

        /// <summary>The store page's change of store, from the list.</summary>
        [AppFact]
        public void ChangeOfStore_FromTheList()
        {
            using var session = StartOnTheHome(_server, "69100", Villeurbanne);
            Assert.True(session.WaitUntil(() => session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current) != null));
            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.GoToMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage"));

            session.OnMain(() => { ((Bill.ViewModels.Magasin.MagasinViewModel)session.Page.BindingContext).ChangeMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinListView"));
            Assert.True(session.WaitUntil(() => session.Screen().Contains(Paris)));
            session.TapAfter(Paris);

            Assert.True(session.WaitUntil(() => session.OnMain(() => App.AppContext.CurrentMagasin?.Name) == Paris, 20000));
            Assert.Equal("0304", session.OnMain(() => App.AppContext.IdMagasin));
        }

        /// <summary>Offline, the store page's change of store says a connection is needed (a popup).</summary>
        [AppFact]
        public void ChangeOfStore_Offline_SaysAConnectionIsNeeded()
        {
            using var session = StartOnTheHome(_server);
            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.GoToMagasinCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "MagasinPage"));
            session.Do("network None");
            session.Tap("Changer de magasin");

            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.EndsWith(Bill.Business.Resources.TextResources.Magasin_PopUp_PasInternet))), session.Screen());
        }

        /// <summary>The home's recipes open the store's recipes page in the web modal.</summary>
        [AppFact]
        public void Recipes_FromTheHome_OpenTheStoresRecipesPage()
        {
            using var session = StartOnTheHome(_server);
            Assert.True(session.WaitUntil(() => session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current?.HomeInformation) != null));

            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.GotoRecettesCommand.Execute(null); return true; });

            Assert.True(session.WaitUntil(() => session.Front?.GetType().Name == "WebContentPageModal"));
            var page = session.ViewModel<Bill.ViewModels.WebContent.WebContentModalViewModel>();
            Assert.Contains("/MesRecettes/Page?magasin=" + App.AppContext.IdMagasin, session.OnMain(() => page.Url));
        }
    }
}
