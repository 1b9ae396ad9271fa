using System;
using System.Linq;
using Bill.Business.Core;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.ViewModels.CarteCadeau;
using Bill.ViewModels.Compte.Login;
using Bill.ViewModels.Scan;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Receipts
{
    /// <summary>
    /// Jobs 32-36 (gift cards, receipts and invoices, appointments, after-sales) through the App on the
    /// stand-in server, with the test card 2900000000017/1234 linked; each screen opened as the app opens
    /// it (NavigationService) and driven through its view model and the host's dialogs.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class ReceiptsTests : IDisposable
    {
        const string Lyon = "Bill Hyper Lyon Confluence";
        const string Card = "2900000000017";

        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        static NavigationService Navigation => DependencyService.Get<NavigationService>();

        static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return 0; });

        /// <summary>From the first start to the tabs of the Lyon store, the card linked through the log-in.</summary>
        static AppSession LoggedIn(StandInServer server)
        {
            var session = AppSession.Start(server);
            session.Tap("Passer");
            session.Tap("Choisir mon magasin");
            Assert.True(session.WaitUntil(() => session.Page?.GetType().Name == "OnBoardingSelectMagasinView"));
            session.Type("Environnement", ConfigurationSettings.MOCK_LOCAL_CONFIG);
            Assert.True(session.WaitUntil(() => session.Screen().Contains(Lyon)));
            session.Type("Ville, Code postal", "69002");
            session.TapAfter(Lyon);
            Assert.True(session.WaitUntil(() => App.AppContext.IsInitialized && App.AppContext.CurrentMagasin != null));

            // The log-in's own view model links the card (its screens register with the account area).
            Run(session, () =>
            {
                var login = new LoginViewModel { FidelityCardNumber = Card, FidelityCardPassword = "1234" };
                login.RegisterFidelityCardCommand.Execute(null);
            });
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == Card, 15000), string.Join(";", session.Alerts));
            // The account (name, address) is read at the app's start: started again on what it kept.
            var dataFolder = session.DataFolder;
            session.Dispose();
            session = AppSession.Start(server, dataFolder);
            Assert.True(session.WaitUntil(() => App.AppContext.IsInitialized && App.AppContext.CurrentAccount != null, 15000), session.Screen());
            return session;
        }

        /// <summary>Opens the screen of T as the home and account pages do (NavigationService.Push).</summary>
        static T Open<T>(AppSession session) where T : PageViewModelBase, new()
        {
            Run(session, () => Navigation.Push<T>());
            Assert.True(session.WaitUntil(() => session.ViewModel<T>() != null), session.Screen());
            return session.ViewModel<T>();
        }

        // ---- Job 32: gift cards ----

        static CarteCadeauSecurityPinViewModel AddGiftCard(AppSession session, CarteCadeauListViewModel list, string barcode)
        {
            Run(session, () => list.AddCarteCadeauCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<PageModalScanViewModel>() != null), session.Screen());
            // The number as the scan modal hands it over (scanned or typed).
            Run(session, () => session.ViewModel<PageModalScanViewModel>().GotScanResult(new ScanResult { BarcodeValue = barcode, BarcodeFormat = ScanResult.ManualInputType }));
            Assert.True(session.WaitUntil(() => session.ViewModel<CarteCadeauSecurityPinViewModel>() != null), session.Screen());
            return session.ViewModel<CarteCadeauSecurityPinViewModel>();
        }

        static void EnterPin(AppSession session, CarteCadeauSecurityPinViewModel pin, string code)
        {
            Run(session, () =>
            {
                pin.CarteCadeauPassword = code;
                pin.ValidationCommand.Execute(null);
            });
        }

        [AppFact]
        public void GiftCards_AddWithTheWrongPinThenTheRightOne_TotalGrows()
        {
            using var session = LoggedIn(_server);
            var list = Open<CarteCadeauListViewModel>(session);
            Assert.True(session.WaitUntil(() => list.IsLoaded && list.CarteCadeauItems.Count == 2), session.Screen());
            // The expired card's balance does not count.
            Assert.Equal(32.50m, list.SoldeTotal);

            EnterPin(session, AddGiftCard(session, list, "603571000000000035000300"), "9999");
            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.Contains("Code PIN incorrect"))), session.Screen());
            session.Tap("button:");
            Assert.Equal(2, list.CarteCadeauItems.Count);

            EnterPin(session, AddGiftCard(session, list, "603571000000000035000300"), "4321");
            Assert.True(session.WaitUntil(() => list.CarteCadeauItems.Count == 3 && !list.IsLoading), session.Screen());
            Assert.Equal(62.50m, list.SoldeTotal);
        }

        [AppFact]
        public void GiftCards_DeleteAndFullScreen()
        {
            using var session = LoggedIn(_server);
            var list = Open<CarteCadeauListViewModel>(session);
            Assert.True(session.WaitUntil(() => list.IsLoaded && list.CarteCadeauItems.Count == 2), session.Screen());
            var valid = list.CarteCadeauItems.Single(card => !card.IsCardExpired);

            Run(session, () => valid.ShowCarteCadeauFullscreenCommand.Execute(valid));
            Assert.True(session.WaitUntil(() => session.ViewModel<CarteCadeauFullscreenViewModel>() != null), session.Screen());
            Assert.Equal(valid.Barcode, session.ViewModel<CarteCadeauFullscreenViewModel>().Barcode);
            Run(session, () => session.ViewModel<CarteCadeauFullscreenViewModel>().CloseModalCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<CarteCadeauListViewModel>() == list));

            Run(session, () => valid.DeleteCarteCadeauCommand.Execute(valid));
            Assert.True(session.WaitUntil(() => session.Alerts.Any()), session.Screen());
            session.Tap("button: Oui");
            Assert.True(session.WaitUntil(() => list.CarteCadeauItems.Count == 1 && !list.IsLoading), session.Screen());
            Assert.Equal(0m, list.SoldeTotal);
        }
    }
}
