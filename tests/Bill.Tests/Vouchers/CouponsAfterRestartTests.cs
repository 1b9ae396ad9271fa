using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using Bill.Models.Coupons;
using Bill.Tests.Harness;
using Bill.UI.Coupons;
using Xunit;

namespace Bill.Tests.Vouchers
{
    /// <summary>
    /// Issue 9: the card linked and the coupons added stay on the account when the backend and the app restart (the
    /// stand-in backend on the same state file, the app on the same data folder), so a voucher can still be added.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class CouponsAfterRestartTests
    {
        /// <summary>Adds a coupon still to add through the coupons screen; true once the screen shows it added.</summary>
        static bool Add(AppSession session, CouponsViewModel coupons, CouponItem item)
        {
            session.OnMain(() => { coupons.AddCouponCommand.Execute(item.Coupon); return 0; });
            return session.WaitUntil(() => session.OnMain(() => item.State) is CouponItem.CouponState.AddSuccesfull or CouponItem.CouponState.Disappearing, 15000);
        }

        [AppFact]
        public void AddVoucher_AfterRestartOfServerAndApp_TheCardIsStillLinked()
        {
            var stateFile = Path.Combine(Path.GetTempPath(), "bill-server-state-" + Guid.NewGuid().ToString("N") + ".json");
            var server = StandInServer.Start(stateFile);
            string dataFolder, before;
            using (server)
            using (var session = CouponsTests.StartOnTheTabs(server))
            {
                dataFolder = session.DataFolder;
                var coupons = CouponsTests.OpenCoupons(session);
                var item = session.OnMain(() => coupons.CouponsItemsToAdd.OfType<CouponItem>().First());
                before = item.Coupon.CouponId;
                Assert.True(Add(session, coupons, item));
            }

            // The backend starts again at its address (the app's data folder keeps the services list pointing there).
            var restarted = Bill.Server.Program.Build(new Bill.Server.Server.Settings
            {
                Url = server.Url, PayloadKey = server.PayloadKey, StateFile = stateFile,
                DataFolder = Path.Combine(System.AppContext.BaseDirectory, "Data")
            });
            restarted.StartAsync().GetAwaiter().GetResult();
            using var stop = (IDisposable)restarted;
            using var app = AppSession.Start(server, dataFolder: dataFolder);
            var restartedCoupons = CouponsTests.OpenCoupons(app);
            Assert.Contains(before, app.OnMain(() => restartedCoupons.CouponsItemsOnCard.OfType<CouponItem>().Select(i => i.Coupon.CouponId).ToList()));

            // A Fenmelin coupon takes the validity end date the server answers.
            var fenmelin = app.OnMain(() => restartedCoupons.CouponsItemsToAdd.OfType<CouponItem>().First(i => i.Coupon.Type != Coupon.CouponType.BR));
            Assert.True(Add(app, restartedCoupons, fenmelin));
            Assert.True(fenmelin.Coupon.ActivationEndDate >= DateTime.Today);
            // Added on a screen loaded twice (cache, then server), it stays on the card when the screen reloads from the cache.
            Assert.True(app.WaitUntil(() => app.OnMain(() => restartedCoupons.CouponsItemsOnCard.OfType<CouponItem>().Any(i => i.Coupon.CouponId == fenmelin.Coupon.CouponId)), 15000));

            // The restarted server holds both on the card of the device's session.
            var token = app.OnMain(() => App.AppContext.Token);
            using var http = new HttpClient();
            var body = new StringContent("{\"JETON\":\"" + token + "\",\"CRC\":0}", Encoding.UTF8, "application/json");
            var answer = JsonNode.Parse(http.PostAsync(server.Url + "/Bons/Recuperer", body).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult());
            var onCard = ((JsonArray)answer["DATA"]["BONS"]).Where(bon => (bool)bon["SUR_CARTE"]).Select(bon => (string)bon["ID_BON"]).ToList();
            Assert.Contains(before, onCard);
            Assert.Contains(fenmelin.Coupon.CouponId, onCard);
            File.Delete(stateFile);
        }
    }
}
