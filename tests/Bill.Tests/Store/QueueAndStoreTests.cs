using System;
using System.Linq;
using Bill.Business.Models.FileAttente;
using Bill.Business.Resources;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.Tests.Home;
using Bill.ViewModels.FileAttente;
using Bill.ViewModels.Home;
using Bill.ViewModels.Magasin;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Store
{
    /// <summary>
    /// Through the app on the stand-in server: favourite fuels on the home,
    /// the store's partner sites and shops, the customer chat, the queue tickets.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class QueueAndStoreTests : IDisposable
    {
        // In the Lyon store (45.7406, 4.8157) and in Paris, far from it.
        private const double InStoreLatitude = 45.7410, InStoreLongitude = 4.8160;
        /// <summary>
        /// The Paris position is used only by the out-of-store test, to bring up the distance
        /// question.
        /// </summary>
        private const double ParisLatitude = 48.8552, ParisLongitude = 2.3725;

        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// server and Dispose stops it when that test ends; a forced error such as the 503 below
        /// stays within its own test.
        /// </summary>
        private readonly StandInServer _server = StandInServer.Start();
        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Reads the top view of the tab control's stack on the main thread and casts its binding
        /// context to T. It gives null when the stack is empty or the top view model is of another
        /// type, so it can be polled inside WaitUntil.
        /// </summary>
        private static T TabTop<T>(AppSession session) where T : class =>
            session.OnMain(() => DependencyService.Get<NavigationService>().GetTabControlStack().LastOrDefault()?.BindingContext as T);

        /// <summary>
        /// OnMain takes a function with a result, so the action is wrapped in one that returns
        /// true; that value is thrown away.
        /// </summary>
        private static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return true; });

        /// <summary>
        /// The command runs on HomeViewModel.Current, so the home's information must be loaded
        /// first. The list is awaited before returning, so callers can index FilesAttenteList
        /// straight away.
        /// </summary>
        private static FilesAttenteViewModel OpenTheQueues(AppSession session)
        {
            Assert.True(session.WaitUntil(() => HomeViewModel.Current?.HomeInformation != null));
            Run(session, () => HomeViewModel.Current.ShowFileAttenteCommand.Execute(null));
            Assert.True(session.WaitUntil(() => TabTop<FilesAttenteViewModel>(session)?.FilesAttenteList != null));
            return TabTop<FilesAttenteViewModel>(session);
        }

        /// <summary>
        /// The Boucherie row is passed as the command's parameter; First throws if the server lists
        /// no department by that name. A set RayonFileAttente marks the detail's data as loaded.
        /// </summary>
        private static FilesAttenteDetailViewModel OpenTheBoucherie(AppSession session, FilesAttenteViewModel queues)
        {
            Run(session, () => queues.OpenFileAttenteCommand.Execute(queues.FilesAttenteList.First(file => file.Name == "Boucherie")));
            Assert.True(session.WaitUntil(() => session.ViewModel<FilesAttenteDetailViewModel>()?.RayonFileAttente != null));
            return session.ViewModel<FilesAttenteDetailViewModel>();
        }

        /// <summary>Take a ticket in the store, see the queue move up, cancel it.</summary>
        [AppFact]
        public void QueueTicket_Taken_Advances_ThenCanceled()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server, latitude: InStoreLatitude, longitude: InStoreLongitude);
            var queues = OpenTheQueues(session);
            Assert.Equal(new[] { "Boucherie", "Fromagerie" }, queues.FilesAttenteList.Select(file => file.Name));
            // Pushed in the home's tab, the queues' screen covers the home (whose market also lists a Boucherie).
            var screen = session.Screen();
            Assert.True(screen.Contains("Boucherie") && !screen.Contains(TextResources.Home_Tuile_AccessProspectus), screen);
            // The other departments' rows (built in code with the app's font resources) are drawn too.
            Assert.True(session.WaitUntil(() => session.Screen().Contains("Boulangerie")), session.Screen());

            var detail = OpenTheBoucherie(session, queues);
            // On a fresh session no ticket is held yet, so the reservation below starts from
            // nothing.
            Assert.False(detail.HasTicket);

            session.Tap(TextResources.File_Ecran_BoutonReservation);
            Assert.True(session.WaitUntil(() => detail.HasTicket && detail.TicketFileAttente != null));
            // The count must be above zero, or the decrease awaited next could never be seen.
            var ahead = session.OnMain(() => detail.TicketFileAttente.PeopleCount);
            Assert.True(ahead > 0);

            // The counter calls the next customer every 20 s; the screen polls every 10 s.
            Assert.True(session.WaitUntil(() => detail.TicketFileAttente.PeopleCount < ahead, 45000));

            // Cancelling asks for confirmation in an alert. Tapping Oui closes the detail page,
            // and the list then has up to 20 s to refresh until it holds no ticket.
            Run(session, () => detail.CancelTicketCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.Alerts.Any()));
            session.Tap(TextResources.Commun_PopUp_Oui);
            Assert.True(session.WaitUntil(() => session.ViewModel<FilesAttenteDetailViewModel>() == null));
            Assert.True(session.WaitUntil(() => TabTop<FilesAttenteViewModel>(session)?.HasTickets == false, 20000));
        }

        /// <summary>Once nobody is ahead the ticket is called; "Valider" takes it off the list (about 90 s).</summary>
        [AppFact]
        public void QueueTicket_WithNobodyAhead_IsValidated()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server, latitude: InStoreLatitude, longitude: InStoreLongitude);
            var queues = OpenTheQueues(session);
            Run(session, () => queues.OpenFileAttenteCommand.Execute(queues.FilesAttenteList.First(file => file.Name == "Fromagerie")));
            Assert.True(session.WaitUntil(() => session.ViewModel<FilesAttenteDetailViewModel>()?.RayonFileAttente != null));
            session.Tap(TextResources.File_Ecran_BoutonReservation);

            // The 150 s limit leaves time for every customer ahead to be called at the counter's
            // pace before the validation button shows.
            Assert.True(session.WaitUntil(() => session.Screen().Contains(TextResources.File_Ecran_BoutonValidation), 150000), session.Screen());
            session.Tap(TextResources.File_Ecran_BoutonValidation);
            Assert.True(session.WaitUntil(() => TabTop<FilesAttenteViewModel>(session)?.HasTickets == false, 20000));
            // Validating must end without raising any alert.
            Assert.Empty(session.Alerts);
        }

        /// <summary>A reservation the server refuses (one ticket per department) ends the loading.</summary>
        [AppFact]
        public void QueueTicket_RefusedReservation_EndsTheLoading()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server, latitude: InStoreLatitude, longitude: InStoreLongitude);
            var detail = OpenTheBoucherie(session, OpenTheQueues(session));
            session.Tap(TextResources.File_Ecran_BoutonReservation);
            // The first ticket must be held before the second request, so that the refusal comes
            // from the one-ticket rule and not from an empty state.
            Assert.True(session.WaitUntil(() => detail.HasTicket));

            // A second ticket for the same department: the server refuses it.
            Run(session, () => detail.ReserveTicketCommand.Execute(null));
            // Both flags are checked: the loading indicator has stopped and the page still counts
            // as loaded after the refusal.
            Assert.True(session.WaitUntil(() => !detail.IsLoading && detail.IsLoaded));
        }

        /// <summary>A queue page closed while its load is under way is not refreshed any more.</summary>
        [AppFact]
        public void QueueDetail_ClosedDuringItsLoad_LeavesTheRefresh()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server, latitude: InStoreLatitude, longitude: InStoreLongitude);
            var detail = OpenTheBoucherie(session, OpenTheQueues(session));

            System.Threading.Tasks.Task<bool> load = null;
            // The load is started and the page popped in a single main-thread call, so the page is
            // closed while its load is still under way.
            Run(session, () => { load = detail.LoadDataFromServer(); DependencyService.Get<NavigationService>().Pop(); });
            Assert.True(session.WaitUntil(() => load.IsCompleted && TabTop<FilesAttenteViewModel>(session) != null));

            // The loader keeps its listeners in the private field _listeners, read here by
            // reflection; renaming that field breaks this test. IDictionary.Contains looks at
            // keys, so the check is that the closed detail no longer gets refreshes.
            var listeners = (System.Collections.IDictionary)typeof(FileAttenteLoader)
                .GetField("_listeners", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(FilesAttenteViewModel.Loader);
            Assert.False(session.OnMain(() => listeners.Contains(detail)));
        }

        /// <summary>Far from the store the screen asks first; quitting refuses it.</summary>
        [AppFact]
        public void QueueTickets_OutOfTheStore_AreRefusedWhenQuitting()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server, latitude: ParisLatitude, longitude: ParisLongitude);
            Assert.True(session.WaitUntil(() => HomeViewModel.Current?.HomeInformation != null));
            Run(session, () => HomeViewModel.Current.ShowFileAttenteCommand.Execute(null));

            Assert.True(session.WaitUntil(() => session.Alerts.Any()));
            // The awaited text is built from the same resource format and store name, so it
            // follows changes to the wording.
            Assert.Contains(string.Format(TextResources.GeolocationPopin_Dialog_DistanceMessage, HomeStoreQueueTests.Lyon), session.Alerts.Last());
            session.Tap(TextResources.GeolocationPopin_Dialog_Quitter);

            // Quitting the question leaves the home on top of the tab instead of the queues.
            Assert.True(session.WaitUntil(() => TabTop<HomeViewModel>(session) != null));
        }

        /// <summary>The self-scanning web page of the store, and a scan passed to it.</summary>
        [AppFact]
        public void SelfScanning_ShowsTheStoresPage_AndPassesTheScans()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server, latitude: InStoreLatitude, longitude: InStoreLongitude);
            Assert.True(session.WaitUntil(() => HomeViewModel.Current?.HomeInformation != null));
            string script = null;
            // The handler catches the JavaScript the self-scanning view model sends. It is removed
            // in finally, so a failed test does not leave it registered for later tests.
            MessagingCenter.Subscribe<Bill.ViewModels.ScanAchat.ScanAchatViewModel, string>(this, "ExecuteJS", (sender, js) => script = js);
            try
            {
                Run(session, () => HomeViewModel.Current.ShowScanAchatCommand.Execute(null));
                Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.ScanAchat.ScanAchatViewModel>()?.UrlToNav != null));
                var scanAchat = session.ViewModel<Bill.ViewModels.ScanAchat.ScanAchatViewModel>();
                Assert.Contains("service=ScanAchat&magasin=0101", scanAchat.UrlToNav);
                // The web view, hidden until its page has loaded, comes up with the scan bar.
                Assert.True(session.WaitUntil(() => session.Screen().Contains("web: " + scanAchat.UrlToNav)), session.Screen());

                Run(session, () => scanAchat.ClickOnScanButtonCommand.Execute(null));
                Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Scan.PageModalScanViewModel>() != null));
                session.Tap(TextResources.Scan_ScanControle_Saisie);
                // In the screen dump, numbered elements read "[n] entry"; that number tells the
                // "type" command which field gets the barcode.
                var entry = System.Text.RegularExpressions.Regex.Match(session.Screen(), @"\[(\d+)\] entry");
                session.Do("type " + entry.Groups[1].Value + " 3017620422003");
                session.Tap(TextResources.Commun_PopUp_OK);

                Assert.True(session.WaitUntil(() => script != null));
                // The scan must reach the web page as this exact JavaScript call, barcode quoted.
                Assert.Equal("NotifierScan(\"3017620422003\");", script);
                // The self-scanning page is still open after the scan was passed on.
                Assert.NotNull(session.ViewModel<Bill.ViewModels.ScanAchat.ScanAchatViewModel>());
            }
            finally
            {
                MessagingCenter.Unsubscribe<Bill.ViewModels.ScanAchat.ScanAchatViewModel, string>(this, "ExecuteJS");
            }
        }

        /// <summary>The scanner, covered by another modal and shown again, still takes a scan.</summary>
        [AppFact]
        public void ScanModal_ShownAgain_StillTakesTheScans()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server);
            var navigation = DependencyService.Get<NavigationService>();
            var listener = new ScanListener();
            // The scanner modal is pushed directly with a test listener, needing neither internet
            // nor the product-information service, and set to accept scans.
            Run(session, () => navigation.PushModal(new Bill.ViewModels.Scan.PageModalScanViewModel(listener, needInternet: false, needInfosProduitService: false) { CanScan = true }));
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Scan.PageModalScanViewModel>() != null));
            Run(session, () => navigation.PushModal<Bill.ViewModels.Divers.TutoHtmlLabelModalViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Divers.TutoHtmlLabelModalViewModel>() != null));
            // Closing the tutorial modal must bring the scanner's camera back on the screen.
            Run(session, () => navigation.PopModal());
            Assert.True(session.WaitUntil(() => session.Screen().Contains("camera: (scan CODE)")));

            session.Do("scan 3017620422003");

            Assert.True(session.WaitUntil(() => listener.Code == "3017620422003"), session.Screen());
        }

        /// <summary>
        /// Keeps the barcode of the latest scan result; Code stays null until a scan arrives, which
        /// the test polls for.
        /// </summary>
        private sealed class ScanListener : Bill.ViewModels.Scan.IScanListener
        {
            public string Code;
            public void GotScanResult(Bill.ViewModels.Scan.ScanResult result) => Code = result.BarcodeValue;
        }

        /// <summary>Favourite fuels picked on the home, kept, and their prices shown.</summary>
        [AppFact]
        public void FavouriteFuels_PickedOnTheHome_ShowTheirPrices()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server);
            Assert.True(session.WaitUntil(() => HomeViewModel.Current?.StationServiceList?.Any() == true));

            session.Tap(TextResources.Home_CarburantInconnu_Bouton);
            Assert.True(session.WaitUntil(() => session.Front?.GetType().Name == "CarburantSelectPopinView"));
            session.Tap("Gazole");
            session.Tap("SP98");
            session.Tap(TextResources.Home_CarburantPopin_Appliquer);

            Assert.True(session.WaitUntil(() => HomeViewModel.Current.HasFavoriteCarburant));
            var station = session.OnMain(() => HomeViewModel.Current.StationServiceList.First());
            Assert.Equal(new[] { "Gazole", "SP98" }, station.CarburantFavorisItemViewModels.Select(fuel => fuel.Title));
            var screen = session.Screen();
            Assert.Contains("1,659", screen);
            Assert.Contains("1,819", screen);
            // The choice is also kept in the cache under "CarburantFavorisKey", in the same order
            // as tapped.
            Assert.Equal(new[] { "Gazole", "SP98" }, session.OnMain(() => Bill.Business.Services.CacheService.Current.GetDataIfExistAsync<System.Collections.Generic.List<string>>("CarburantFavorisKey")).GetAwaiter().GetResult());
        }

        /// <summary>The store page's change of store, from the map: a pin, its button, the new store's home.</summary>
        [AppFact]
        public void ChangeOfStore_FromTheMap_EndsOnTheNewStoresHome()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server, "69100", HomeStoreQueueTests.Villeurbanne);
            Assert.True(session.WaitUntil(() => HomeViewModel.Current != null));
            Run(session, () => HomeViewModel.Current.GoToMagasinCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<MagasinViewModel>()?.Magasin != null));
            Run(session, () => session.ViewModel<MagasinViewModel>().ChangeMagasinCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<MagasinListViewModel>() != null));
            Run(session, () => session.ViewModel<MagasinListViewModel>().GoToMapCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<MagasinListMapViewModel>()?.Pins?.Any(pin => pin.Label == HomeStoreQueueTests.Paris) == true));

            var map = session.ViewModel<MagasinListMapViewModel>();
            session.Tap("pin: " + HomeStoreQueueTests.Paris);
            Assert.True(session.WaitUntil(() => session.Screen().Contains(HomeStoreQueueTests.Paris)));
            session.Tap(TextResources.Magasin_Changer_ChoisirMap);

            // Up to 20 s is allowed because the change goes through the server and the new store's
            // home is rebuilt.
            Assert.True(session.WaitUntil(() => TabTop<HomeViewModel>(session) != null && session.Page?.GetType().Name == "MainTabControlView", 20000), session.Screen());
            Assert.Equal(HomeStoreQueueTests.Paris, session.OnMain(() => App.AppContext.CurrentMagasin?.Name));
            // Leaving the map must not leave its loading indicator on.
            Assert.False(map.IsLoading);
            Assert.True(session.WaitUntil(() => session.Screen().Contains(HomeStoreQueueTests.Paris)), session.Screen());
        }

        /// <summary>A change of store the server answers with an HTTP error is not reported as done.</summary>
        [AppFact]
        public void ChangeOfStore_AnsweredWithAnHttpError_ReportsAFailure()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server);
            Assert.True(session.WaitUntil(() => HomeViewModel.Current != null));
            // Only this test's server answers the store-change call with a 503.
            _server.Force(503, "MonMagasin/ChangerPointDeVente");

            // UpdateMagasin is started on the main thread and its task is waited on after OnMain
            // returns.
            var changed = session.OnMain(() => App.AppContext.UpdateMagasin("0304")).GetAwaiter().GetResult();

            Assert.False(changed);
            // After the failure the current store is still the starting one.
            Assert.Equal(HomeStoreQueueTests.Lyon, session.OnMain(() => App.AppContext.CurrentMagasin?.Name));
        }

        /// <summary>From the store page, the partner sites, a partner shop and the chat.</summary>
        [AppFact]
        public void StorePage_PartnerSites_Shop_AndChat()
        {
            using var session = HomeStoreQueueTests.StartOnTheHome(_server);
            Assert.True(session.WaitUntil(() => HomeViewModel.Current != null));
            Run(session, () => HomeViewModel.Current.GoToMagasinCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<MagasinViewModel>()?.Magasin != null));
            var store = session.ViewModel<MagasinViewModel>();
            // The store's Facebook link is listed.
            Assert.True(session.WaitUntil(() => session.Screen().Contains(string.Format(TextResources.Magasin_ReseauxSociaux_Visiter, "Facebook"))), session.Screen());

            Run(session, () => store.GoToSiteEnseigneCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.Screen().Contains("Bill Voyages")));
            // Going back returns to the store page, so the next command runs from there.
            session.Do("back");

            // The store's first partner shop is passed as the command's parameter.
            Run(session, () => store.GoToConceptCommand.Execute(store.Magasin.Concepts.First()));
            Assert.True(session.WaitUntil(() => session.ViewModel<ConceptViewModel>() != null && session.Screen().Contains("Centre auto Confluence")));
            session.Do("back");

            Run(session, () => store.GotoChatClientCommand.Execute(null));
            // The chat opens a page whose address carries the service name and the store's code.
            Assert.True(session.WaitUntil(() => session.Screen().Contains("service=ChatClient&magasin=0101")));
        }
    }
}
