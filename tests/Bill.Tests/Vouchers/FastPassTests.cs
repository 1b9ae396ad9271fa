using System;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.UI.FastPass;
using Xunit;

namespace Bill.Tests.Vouchers
{
    /// <summary>
    /// The fast pass, a web page of the chain whose address comes from the
    /// referential's "FastPass" service (ServiceDescriptor.FASTPASS), opened for the chosen store and the linked card.
    /// Purchase vouchers and partner links are built but opened by nothing built; budget, advantages history and the
    /// More tab stay out (see LeftOut.props).
    /// </summary>
    [Collection(AppCollection.Name)]
    public class FastPassTests : IDisposable
    {
        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        [AppFact]
        public void FastPass_OpensTheServicePage_ForTheStoreAndTheCard()
        {
            using var session = CouponsTests.StartOnTheTabs(_server);

            var fastPass = new FastPassViewModel();
            session.OnMain(() => { Xamarin.Forms.DependencyService.Get<NavigationService>().PushViewFromTabControl(fastPass); return 0; });

            Assert.True(session.WaitUntil(() => session.OnMain(() => fastPass.URL) != null, 15000));
            var url = session.OnMain(() => fastPass.URL);
            Assert.StartsWith(_server.Url, url);
            Assert.Contains("service=FastPass&magasin=0101&carte=2900000000017", url);
        }

        [AppFact]
        public void PurchaseVouchers_ListTheCardsVoucher_WithItsLabels()
        {
            using var session = CouponsTests.StartOnTheTabs(_server);

            var vouchers = session.OnMain(() => new Bill.UI.BonAchat.AllCouponsVoucherViewModel());
            session.OnMain(() => vouchers.LoadDataFromServer());

            Assert.True(session.WaitUntil(() => session.OnMain(() => vouchers.AllCouponsVoucher) != null, 15000));
            var voucher = Assert.Single(session.OnMain(() => vouchers.AllCouponsVoucher));
            Assert.Equal("BA-2001", voucher.CouponId);
            Assert.True(voucher.VoucherIsAccessible);
            Assert.Equal("Bon d'achat offert par Tombola 5,00 € de réduction", voucher.VoucherDescriptionAndDiscountLabel);
        }
    }
}
