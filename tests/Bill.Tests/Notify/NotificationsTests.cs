using System;
using System.Linq;
using Bill.Business.Models.Preferences;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Tests.Harness;
using Bill.Business.Core;
using Bill.ViewModels.Notifications;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Notify
{
    /// <summary>
    /// Notifications through the app on the stand-in server: the notification opt-in of the first
    /// home (push token and opt-ins to ParametreMobile/MajInfosNotif), and the inbox the push SDK
    /// keeps: a push delivered by the host, opened (its link), deleted.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class NotificationsTests : IDisposable
    {
        private readonly StandInServer _server = StandInServer.Start();
        public void Dispose() => _server.Dispose();

        internal static string PageName(AppSession session) => session.OnMain(() => session.Page?.GetType().Name);

        internal const string Lyon = "Bill Hyper Lyon Confluence";

        /// <summary>From the first start to the home of a store chosen in the onboarding (Lyon, 0101).</summary>
        internal static AppSession StartOnTheHome(StandInServer server)
        {
            var session = AppSession.Start(server);
            session.ChooseStore();
            return session;
        }

        /// <summary>The first home asks for notifications; the answer goes to the server with the push token.</summary>
        internal static AppSession StartAndAnswer(StandInServer server, string answer)
        {
            var session = StartOnTheHome(server);
            Assert.True(session.WaitUntil(() => session.ViewModel<AskNotificationViewModel>() != null));
            session.Tap(answer);
            Assert.True(session.WaitUntil(() => session.ViewModel<AskNotificationViewModel>() == null));
            // Once answered, the home shows its guided tour (job of its own); a tap on its veil skips a step, the
            // last one closes it (its timer then stops: closed otherwise, it would close a later modal).
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.NavigationTutorial.NavigationTutorialViewModel>()?.CurrentStep != null));
            for (var step = 0; step < 5 && PageName(session) == "NavigationTutorialPage"; step++)
                session.Tap("tap: BoxView");
            Assert.True(session.WaitUntil(() => PageName(session) != "NavigationTutorialPage"), session.Screen());
            return session;
        }

        [AppFact]
        public void FirstHome_AsksForNotifications_AndTellsTheServer()
        {
            const bool accepted = true;
            using var session = StartAndAnswer(_server, "Accepter");

            Assert.True(session.WaitUntil(() => CacheService.Current.GetStringValueIfExist("AcceptNotificationBons") == accepted.ToString()));
            Assert.Equal(accepted.ToString(), CacheService.Current.GetStringValueIfExist("AcceptNotificationGrattage"));
            Assert.Equal(accepted, CacheService.Current.GetStringValueIfExist(NotificationService.PushDeviceTokenKey) != null);
            // What the server now holds for this device (read off the main thread).
            session.Loop.WaitIdle(Bill.Host.HostDriver.Settle, Bill.Host.HostDriver.Limit);
            var onServer = DependencyService.Get<HttpService>().Get<PreferencesResponse>(ServiceDescriptor.GET_PREFERENCES).GetAwaiter().GetResult().NotificationPreferences;
            Assert.Equal(accepted, onServer.HasOptinCommunication);
            Assert.Equal(accepted, onServer.HasOptinGames);
        }

        /// <summary>The first home's question put off, the queues ask theirs, under its title.</summary>
        [AppFact]
        public void Queues_AskForTheirNotifications_UnderTheirTitle()
        {
            using var session = StartAndAnswer(_server, "Plus tard");
            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.ShowFileAttenteCommand.Execute(null); return true; });
            // Away from the store (no position): the queues are opened all the same.
            Assert.True(session.WaitUntil(() => session.Alerts.Any()));
            session.Tap("Continuer");

            Assert.True(session.WaitUntil(() => session.ViewModel<AskNotificationViewModel>()?.Origin == NotificationRegisterOrigin.FileAttente), session.Screen());
            Assert.Contains(Bill.Business.Resources.TextResources.File_Notification_Titre, session.Screen());
        }

        /// <summary>Taps the last numbered element drawn before the first line that contains text (a list item's button).</summary>
        private static void TapBefore(AppSession session, string text)
        {
            var lines = session.Screen().Split('\n');
            var number = lines.Take(Array.FindIndex(lines, line => line.Contains(text)))
                .Select(line => System.Text.RegularExpressions.Regex.Match(line, @"^\s*\[(\d+)\]")).Last(match => match.Success);
            session.Do("tap " + number.Groups[1].Value);
        }

        /// <summary>A push with a link to the offers, opened from the inbox the home's bell shows.</summary>
        [AppFact]
        public void Inbox_OpensAPushAboutAnOffer_OnTheOffers()
        {
            using var session = StartAndAnswer(_server, "Accepter");
            session.Do("push Offre du jour | -20 % sur le rayon vrac | tormeliaheyo://avantages");

            session.Tap("nome_navigationbar_centrenotif");
            Assert.True(session.WaitUntil(() => PageName(session) == "NotificationCenterView" && session.Screen().Contains("Offre du jour")), session.Screen());
            TapBefore(session, "Offre du jour");

            Assert.True(session.WaitUntil(() => PageName(session) == "AvantagesHomePage"), session.Screen());
        }

        [AppFact]
        public void Inbox_ShowsADeliveredPush_OpensItsLink_AndDeletesIt()
        {
            using var session = StartAndAnswer(_server, "Accepter");
            session.Do("push Vos tickets | Retrouvez vos tickets de caisse. | tormeliaheyo://compte/tickets");

            session.OnMain(() => { Bill.ViewModels.Home.HomeViewModel.Current.GoToNotificationsCenterCommand.Execute(null); return true; });
            Assert.True(session.WaitUntil(() => PageName(session) == "NotificationCenterView"), session.Screen());
            Assert.True(session.WaitUntil(() => session.Screen().Contains("Vos tickets")));

            // The receipts need a card: without one the link asks for it, then opens the pre-login.
            TapBefore(session, "Vos tickets");
            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.Contains("Ajoutez votre carte"))));
            session.Tap("Ok");
            Assert.True(session.WaitUntil(() => PageName(session) == "PreLoginPage"), session.Screen());
            session.Do("back");
            Assert.True(session.WaitUntil(() => PageName(session) == "NotificationCenterView"), session.Screen());
            Assert.False(session.OnMain(() => session.ViewModel<NotificationCenterViewModel>().Notifications.First(n => n.Title == "Vos tickets").IsUnread));

            session.TapAfter("Vos tickets");
            Assert.True(session.WaitUntil(() => !session.Screen().Contains("Vos tickets")));
            Assert.DoesNotContain(session.OnMain(() => session.ViewModel<NotificationCenterViewModel>().Notifications.ToList()), n => n.Title == "Vos tickets");
        }
    }
}
