using System;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.UI.FastPass;
using Xunit;

namespace Bill.Tests.Vouchers
{
    /// <summary>
    /// Job 47, the part of it the build holds: the fast pass, a web page of the chain whose address comes from the
    /// referential's "FastPass" service (ServiceDescriptor.FASTPASS), opened for the chosen store and the linked card.
    /// Purchase vouchers, budget, partner links, advantages history and the More tab are reached only from second
    /// copies of screens and stay out (see LeftOut.props).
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
    }
}
