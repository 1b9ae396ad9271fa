using System;
using System.Linq;
using Bill.Business.Core;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.UI.Coupons;
using Xunit;

namespace Bill.Tests.Vouchers
{
    /// <summary>
    /// "My vouchers" through the app on the stand-in server: the tab link "bons" opens the coupons screen of
    /// the chosen store, with the linked card's coupons split into those to add and those on the card; adding one
    /// puts it on the card (the server keeps it).
    /// </summary>
    [Collection(AppCollection.Name)]
    public class CouponsTests : IDisposable
    {
        const string Lyon = "Bill Hyper Lyon Confluence";
        const string Card = "2900000000017";
        const string Code = "1234";

        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return 0; });

        /// <summary>From the first start to the tabs of the Lyon store, with the card linked when one is given.</summary>
        internal static AppSession StartOnTheTabs(StandInServer server, string card = Card, string code = Code)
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
            if (card == null)
                return session;

            Run(session, () => Xamarin.Forms.DependencyService.Get<NavigationService>().PushModal<Bill.ViewModels.Compte.Login.PreLoginViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Compte.Login.PreLoginViewModel>() != null));
            Run(session, () => session.ViewModel<Bill.ViewModels.Compte.Login.PreLoginViewModel>().AddFidelityCardCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Compte.Login.LoginViewModel>() != null));
            var login = session.ViewModel<Bill.ViewModels.Compte.Login.LoginViewModel>();
            Run(session, () =>
            {
                login.FidelityCardNumber = card;
                login.FidelityCardPassword = code;
                login.RegisterFidelityCardCommand.Execute(null);
            });
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == card && App.AppContext.CurrentAccount != null, 15000));
            return session;
        }

        /// <summary>Opens "my vouchers" by its tab link, past the coupons' onboarding.</summary>
        internal static CouponsViewModel OpenCoupons(AppSession session)
        {
            session.Do("open tormeliaheyo://bons");
            Assert.True(session.WaitUntil(() => CouponsViewModel.Current != null));
            // The notification opt-in the card's link asks for, answered later (closed when asked again, without "Plus tard").
            if (session.WaitUntil(() => session.Screen().Contains("AskNotificationView"), 2000))
                session.Tap(session.Screen().Contains("Plus tard") ? "Plus tard" : "commun_navigationBar_close");
            var coupons = CouponsViewModel.Current;
            if (session.OnMain(() => coupons.IsOnBoardingVisible))
                Run(session, () => coupons.HideTutorialCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.OnMain(() => coupons.CouponsItemsToAddCount + coupons.CouponsItemsOnCardCount) > 0, 15000));
            return coupons;
        }

        static string[] Ids(System.Collections.Generic.IEnumerable<ICouponItem> items) =>
            items.OfType<CouponItem>().Select(item => item.Coupon.CouponId).OrderBy(id => id).ToArray();

        // The link "bons" opens the coupons; adding one to the card moves it to the card's list.
        [AppFact]
        public void MyVouchers_FromTheBonsLink_AddACouponToTheCard()
        {
            using var session = StartOnTheTabs(_server);
            var coupons = OpenCoupons(session);

            var toAdd = session.OnMain(() => Ids(coupons.CouponsItemsToAdd));
            var onCard = session.OnMain(() => Ids(coupons.CouponsItemsOnCard));
            Assert.NotEmpty(toAdd);
            // The card's tab: its rows show their price (0,60 € after reduction), text and validity.
            if (session.WaitUntil(() => session.Screen().Contains("AskNotificationView"), 2000))
                session.Tap("Plus tard");
            session.Tap("Sur ma carte");
            var shown = session.OnMain(() => coupons.CouponsItemsOnCard.OfType<CouponItem>().First().Coupon);
            Assert.True(session.WaitUntil(() => session.Screen().Contains($"{shown.OriginPrice} | 0 | € | ,60 | {shown.TitleText} | {shown.ValidationText}")), session.Screen());
            var coupon = session.OnMain(() => coupons.CouponsItemsToAdd.OfType<CouponItem>().First().Coupon);

            Run(session, () => coupons.AddCouponCommand.Execute(coupon));

            Assert.True(session.WaitUntil(() => session.OnMain(() => Ids(coupons.CouponsItemsOnCard)).Contains(coupon.CouponId), 15000));
            Assert.DoesNotContain(coupon.CouponId, session.OnMain(() => Ids(coupons.CouponsItemsToAdd)));
            Assert.Equal(onCard.Length + 1, session.OnMain(() => coupons.CouponsItemsOnCardCount));
        }
    }
}
