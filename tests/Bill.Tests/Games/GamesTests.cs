using System;
using System.Linq;
using System.Windows.Input;
using Bill.Business.Core;
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.ViewModels.Culturel;
using Bill.ViewModels.Jeux;
using Bill.ViewModels.Jeux.Grattage;
using Bill.ViewModels.Jeux.Tombola.Game;
using Bill.ViewModels.Jeux.Tombola.Result;
using Bill.ViewModels.Jeux.Tombola.TombolaList;
using Bill.ViewModels.Jeux.Weko;
using Bill.ViewModels.LuckyCart;
using Bill.ViewModels.WebContent;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Games
{
    /// <summary>
    /// The games through the App on the stand-in server: the store chosen and a card
    /// linked, then the games opened from the home's game tiles (JeuxAccessManager) and driven
    /// through their view models. Card 2900000000017 has accepted no rules; 2900000000024 all.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class GamesTests : IDisposable
    {
        const string Lyon = "Bill Hyper Lyon Confluence";
        const string NoRulesCard = "2900000000017";
        const string RulesAcceptedCard = "2900000000024";

        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        static NavigationService Navigation => DependencyService.Get<NavigationService>();

        static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return 0; });

        static void Execute(AppSession session, ICommand command, object parameter = null) => Run(session, () => command.Execute(parameter));

        /// <summary>From the first start to the Lyon store with the card linked (the log-in's view model, as its page drives it).</summary>
        static AppSession LoggedIn(StandInServer server, string card)
        {
            var session = AppSession.Start(server);
            // The first home's guided tour and notification prompt (jobs of their own) taken as already answered, as they record it.
            session.OnMain(() =>
            {
                Bill.Business.Services.CacheService.Current.AddValueString("HasNavigationTutorialBeenDisplayed", true);
                Bill.Business.Services.CacheService.Current.AddValueString("AcceptNotificationHomePage", false);
                return 0;
            });
            session.ChooseStore();
            var login = session.OnMain(() => new Bill.ViewModels.Compte.Login.LoginViewModel());
            Run(session, () =>
            {
                login.FidelityCardNumber = card;
                login.FidelityCardPassword = card == NoRulesCard ? "1234" : "5678";
                login.RegisterFidelityCardCommand.Execute(null);
            });
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == card, 15000));
            Run(session, () => App.AppContext.ReloadCurrentAccount());
            Assert.True(session.WaitUntil(() => App.AppContext.CurrentAccount != null, 15000));
            return session;
        }

        /// <summary>The home's game tile of that type, tapped.</summary>
        static void OpenGame(AppSession session, JeuResponse.JeuType type)
        {
            Assert.True(session.WaitUntil(() => Bill.ViewModels.Home.HomeViewModel.Current?.JeuAccessList?.Any(tile => tile.Type == type) == true, 15000));
            var tile = session.OnMain(() => Bill.ViewModels.Home.HomeViewModel.Current.JeuAccessList.First(game => game.Type == type));
            Run(session, () => JeuxAccessManager.GoToGame(tile));
        }

        static T WaitFor<T>(AppSession session, Func<T, bool> ready = null, int timeout = 15000) where T : class
        {
            Assert.True(session.WaitUntil(() => session.ViewModel<T>() is T viewModel && (ready == null || ready(viewModel)), timeout), typeof(T).Name + " not shown:\n" + session.Screen());
            return session.ViewModel<T>();
        }

        /// <summary>The rules popup in front, ticked and accepted.</summary>
        static void AcceptRules(AppSession session)
        {
            var rules = WaitFor<JeuxReglementViewModel>(session);
            Assert.False(session.OnMain(() => rules.ValidateCommand.CanExecute(null)));
            Execute(session, rules.CheckCommand);
            Execute(session, rules.ValidateCommand);
        }

        /// <summary>Pulls the tombola list again (as its pull-to-refresh does) until the express tombola is in one of the states.</summary>
        static bool Refreshed(AppSession session, TombolaListViewModel list, params TombolaGame.TombolaState[] states)
        {
            for (var attempt = 0; attempt < 10; attempt++)
            {
                Execute(session, list.RefreshCommand);
                if (session.WaitUntil(() => states.Contains(list.TombolaList.First(game => game.Name == "Tombola express").Status), 2000))
                    return true;
            }
            return false;
        }

        // The tombola from the home's tile; the rules asked once then accepted, a ticket played, and after the server's draw the result revealed.
        [AppFact]
        public void Tombola_RulesAccepted_TicketPlayed_ThenRevealedAfterTheDraw()
        {
            using var session = LoggedIn(_server, NoRulesCard);
            OpenGame(session, JeuResponse.JeuType.Tombola);
            var list = WaitFor<TombolaListViewModel>(session, vm => vm.TombolaList.Any(game => game.Name == "Tombola express"));
            var express = session.OnMain(() => list.TombolaList.First(game => game.Name == "Tombola express"));
            Assert.Equal(TombolaGame.TombolaState.EnCoursAvecBulletin, express.Status);

            Execute(session, list.GotoGameCommand, express);
            AcceptRules(session);

            // The page's play button: the tickets fly to the machine, the server takes them, the page closes.
            var play = WaitFor<TombolaPlayBulletinsModalViewModel>(session, vm => vm.CanPlay);
            Run(session, () => ((Bill.Views.Jeux.Tombola.Game.TombolaPlayBulletinsPageModal)session.Page).PlayAllTapped(null, EventArgs.Empty));
            Assert.True(session.WaitUntil(() => !play.CanPlay && !play.IsLoading && session.ViewModel<TombolaPlayBulletinsModalViewModel>() == null), session.Screen());

            // The server draws the express tombola half a minute after the card's first look.
            Assert.True(session.WaitUntil(() => DateTime.Now > express.DateTirage.AddSeconds(1), 60000));
            Assert.True(Refreshed(session, list, TombolaGame.TombolaState.FiniResultatNonDecouvert));

            Execute(session, list.GotoGameCommand, session.OnMain(() => list.TombolaList.First(game => game.Name == "Tombola express")));
            Assert.Null(session.ViewModel<JeuxReglementViewModel>());
            WaitFor<TombolaShowResultViewModel>(session, vm => vm.CurrentGame != null);
            Assert.Contains("1 bulletin joué", session.Screen());
            Run(session, () => Navigation.Pop());
            Assert.True(Refreshed(session, list, TombolaGame.TombolaState.FiniResultatDecouvert, TombolaGame.TombolaState.FiniGagnantAttenteRecuperationLot));
        }

        // A tombola prize's picture, its control given a prize without one, tapped: nothing opens.
        [AppFact]
        public void Tombola_PrizeWithoutPicture_TappedOpensNothing()
        {
            using var session = AppSession.Start(_server);
            Run(session, () =>
            {
                PrizeItemViewModel Prize(string picture) => new PrizeItemViewModel("Vélo", 1, 199m, 1, false, false, DateTime.Today, picture, null, null, null, 0, new int[0]);
                var prize = new Bill.Views.Jeux.Tombola.Parts.PrizeControl { BindingContext = Prize("velo.png") };
                prize.BindingContext = Prize(null);
                var picture = prize.Children.OfType<Frame>().Single().Content;
                picture.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(picture);
            });
            Assert.DoesNotContain(session.OnMain(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.ToList()), popup => popup.BindingContext is Bill.ViewModels.Divers.ImagePopupViewModel);
        }

        // Each game opens by its type; a card that accepted the rules plays without the rules popup.
        [AppFact]
        public void GameAccess_OpensEachGameByItsType_RulesAlreadyAccepted()
        {
            using var session = LoggedIn(_server, RulesAcceptedCard);

            OpenGame(session, JeuResponse.JeuType.Tombola);
            var list = WaitFor<TombolaListViewModel>(session, vm => vm.TombolaList.Any(game => game.Name == "Grande tombola de Noël"));
            Execute(session, list.GotoGameCommand, session.OnMain(() => list.TombolaList.First(game => game.Name == "Grande tombola de Noël")));
            WaitFor<TombolaPlayBulletinsModalViewModel>(session);
            Assert.Null(session.ViewModel<JeuxReglementViewModel>());
            Run(session, () => Navigation.PopModal());
            Run(session, () => Navigation.Pop());

            OpenGame(session, JeuResponse.JeuType.Grattage);
            WaitFor<GrattageListViewModel>(session);
            Run(session, () => Navigation.Pop());

            OpenGame(session, JeuResponse.JeuType.Weko);
            WaitFor<WekoHomeViewModel>(session, vm => vm.Info != null);
            Assert.Null(session.ViewModel<JeuxReglementViewModel>());
            Run(session, () => Navigation.Pop());

            // Opened by its link, the game is a page as from its tile: its play button shows the grid over it.
            session.Do("open tormeliaheyo://jeux/weko");
            WaitFor<WekoHomeViewModel>(session, vm => vm.Info != null);
            session.Tap("Jouer");
            WaitFor<WekoPlayViewModel>(session);
            Run(session, () => Navigation.Pop());
            Run(session, () => Navigation.Pop());

            // A web game behind the e-mail confirmation: the confirmation first, confirmed, then the game's page pushed.
            OpenGame(session, JeuResponse.JeuType.LuckyCarte2);
            Execute(session, WaitFor<LuckyCartEmailConfirmationPopinViewModel>(session).GoToLuckyCartCommand);
            WaitFor<WebContentViewModel>(session, vm => vm.Url?.EndsWith("/Jeux/Web?jeu=LuckyCart") == true);
        }

        /// <summary>The unplayed cards as the server has them (the list's service, fetched off the main thread).</summary>
        static int UnplayedOnTheServer()
        {
            var cards = DependencyService.Get<CRCCacheService>().FetchAsync<ScratchingResponse>(ServiceDescriptor.GET_SCRATCHINGCARD, System.Threading.CancellationToken.None).GetAwaiter().GetResult();
            return cards.ScratchingGameList.Sum(game => game.CardList.Count(card => !card.Played));
        }

        // A scratch card, its rules accepted, scratched on the card (the host's finger across it), the result stored by the server.
        [AppFact]
        public void ScratchCard_Scratched_ResultStoredByTheServer()
        {
            using var session = LoggedIn(_server, NoRulesCard);
            OpenGame(session, JeuResponse.JeuType.Grattage);
            var list = WaitFor<GrattageListViewModel>(session, vm => vm.IsOnBoardingVisible);
            Execute(session, list.HideTutorialCommand);
            Assert.True(session.WaitUntil(() => list.GroupingGameList?.Any(game => game.CardList.Any(card => !card.Played)) == true));
            var before = session.OnMain(() => list.GroupingGameList.Sum(game => game.CardList.Count(card => !card.Played)));
            var card = session.OnMain(() => list.GroupingGameList.SelectMany(game => game.CardList).OrderBy(c => c.IsLoose).First(c => !c.Played)); // a winning one first: its gain is written on it

            Execute(session, list.CardSelectedCommand, card);
            AcceptRules(session);
            var scratch = WaitFor<GrattageViewModel>(session);
            // Under the scratch layer, the card's gain is not on the screen before it is scratched.
            Assert.DoesNotContain(card.Gain, session.Screen());
            session.Tap("scratch card");
            Execute(session, scratch.ClosePopupCommand);
            // Closed, the list asks once for the notifications of new cards: answered.
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Notifications.AskNotificationViewModel>() != null));
            session.Tap("Refuser");

            // The cards asked again of the server (the list's service): the card stays scratched.
            var end = DateTime.UtcNow.AddSeconds(15);
            while (UnplayedOnTheServer() != before - 1 && DateTime.UtcNow < end)
                System.Threading.Thread.Sleep(200);
            Assert.Equal(before - 1, UnplayedOnTheServer());
            // The list reloads from the server: the card is shown scratched.
            Assert.True(session.WaitUntil(() => list.GroupingGameList?.Sum(game => game.CardList.Count(c => !c.Played)) == before - 1), session.Screen());
        }

        // The scratch-card list, a page opened over it then closed, still reloads when a card is reported scratched.
        [AppFact]
        public void ScratchCards_ListComeBackTo_ReloadsWhenACardIsScratched()
        {
            using var session = LoggedIn(_server, RulesAcceptedCard);
            OpenGame(session, JeuResponse.JeuType.Grattage);
            var list = WaitFor<GrattageListViewModel>(session, vm => vm.IsOnBoardingVisible);
            Execute(session, list.HideTutorialCommand);
            Assert.True(session.WaitUntil(() => list.GroupingGameList?.Any() == true));
            Run(session, () => Navigation.Push(new BilletterieViewModel()));
            WaitFor<BilletterieViewModel>(session);
            Run(session, () => Navigation.Pop());
            WaitFor<GrattageListViewModel>(session, vm => vm == list);

            var raised = new System.Collections.Concurrent.ConcurrentBag<string>();
            list.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            Run(session, () => GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("GrattageListViewChanged"));
            Assert.True(session.WaitUntil(() => raised.Contains(nameof(GrattageListViewModel.GroupingGameList))), session.Screen());
        }

        // The weko grid refused while the count is wrong (too few numbers), sent with the right count, then the history and a draw's detail.
        [AppFact]
        public void Weko_GridWithTooFewNumbersRefused_ThenPlayed_AndTheHistoryRead()
        {
            using var session = LoggedIn(_server, NoRulesCard);
            OpenGame(session, JeuResponse.JeuType.Weko);
            AcceptRules(session);
            var home = WaitFor<WekoHomeViewModel>(session, vm => vm.Info != null);
            Assert.True(session.OnMain(() => home.IsPlayButtonVisible));
            Execute(session, home.GoToPlayCommand);

            var play = WaitFor<WekoPlayViewModel>(session);
            Assert.Equal(5, play.MaxSelection);
            Run(session, () => { foreach (var number in new[] { 3, 7, 12, 18 }) play.SelectedNumbers.Add(number); });
            Assert.False(session.OnMain(() => play.ValidateCommand.CanExecute(null)));
            Run(session, () => play.SelectedNumbers.Add(24));
            Assert.True(session.OnMain(() => play.ValidateCommand.CanExecute(null)));
            Execute(session, play.ValidateCommand);
            Assert.True(session.WaitUntil(() => session.Alerts.Any(), 15000));

            Run(session, () => Navigation.Pop());
            Execute(session, session.OnMain(() => WaitFor<WekoHomeViewModel>(session)).GoToResultCommand);
            var history = WaitFor<WekoResultViewModel>(session, vm => vm.Results?.Any() == true);
            Execute(session, history.ShowResultDetailsCommand, session.OnMain(() => history.Results.First()));
            WaitFor<WekoResultDetailViewModel>(session, vm => vm.Detail != null);
        }

        // The weko home left for its history and come back to still follows a change of account.
        [AppFact]
        public void Weko_HomeComeBackTo_FollowsAnAccountChange()
        {
            using var session = LoggedIn(_server, RulesAcceptedCard);
            OpenGame(session, JeuResponse.JeuType.Weko);
            var home = WaitFor<WekoHomeViewModel>(session, vm => vm.Info != null);
            Execute(session, home.GoToResultCommand);
            WaitFor<WekoResultViewModel>(session);
            Run(session, () => Navigation.Pop());
            WaitFor<WekoHomeViewModel>(session, vm => vm == home && vm.IsLoaded);

            var raised = new System.Collections.Concurrent.ConcurrentBag<string>();
            home.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            Run(session, () => GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new Bill.Business.Core.Messages.Msg.CurrentAccountUpdatedMsg()));
            Assert.True(session.WaitUntil(() => raised.Contains(nameof(WekoHomeViewModel.IsRegistrationDone))), session.Screen());
        }

        // A web game behind the e-mail confirmation: a malformed address refused, a good one saved and the confirmation not asked again.
        [AppFact]
        public void WebGame_EmailChangedThenConfirmed_OpensTheGamePage()
        {
            using var session = LoggedIn(_server, NoRulesCard);
            OpenGame(session, JeuResponse.JeuType.LuckyCarte2);
            var confirmation = WaitFor<LuckyCartEmailConfirmationPopinViewModel>(session);
            Execute(session, confirmation.ChangeMailAddressCommand);

            var change = WaitFor<LuckyCartEmailModificationPopinViewModel>(session);
            Run(session, () => change.Email = "camille.martin@");
            Execute(session, change.ValidateEmailAddressCommand);
            Assert.True(session.WaitUntil(() => !change.IsEmailValid && !change.IsLoading));

            Run(session, () => change.Email = "camille.martin@example.org");
            Execute(session, change.ValidateEmailAddressCommand);
            Assert.True(session.WaitUntil(() => change.IsEmailValid && !change.IsLoading && App.AppContext.CurrentAccount.Infos.Email == "camille.martin@example.org"));
            Assert.Equal("camille.martin@example.org", session.OnMain(() => App.AppContext.CurrentAccount.Infos.Email));
            Assert.False(session.OnMain(() => LuckyCartEmailConfirmationPopinViewModel.IsConfirmationRequired()));
            WaitFor<WebContentViewModel>(session, vm => vm.Url?.EndsWith("/Jeux/Web?jeu=LuckyCart") == true);
        }

        // The ticketing page, its address the service's, for the store and the card.
        [AppFact]
        public void Ticketing_ShowsTheServicePage_ForTheStoreAndTheCard()
        {
            using var session = LoggedIn(_server, NoRulesCard);
            Run(session, () => Navigation.Push(new BilletterieViewModel()));
            var ticketing = WaitFor<BilletterieViewModel>(session, vm => vm.URL != null);
            Assert.Contains("/Billetterie/Page?magasin=0101&carte=" + NoRulesCard, session.OnMain(() => ticketing.URL));
        }
    }
}
