/*
 * Runs end-to-end tests of the app's gift-card, receipt and invoice, appointment and after-sales
 * screens against a StandInServer that each test starts for itself. LoggedIn brings up an
 * AppSession, links the card through the log-in view model, then restarts the session on the same
 * data folder so the account is read at start-up. Helpers open screens through NavigationService,
 * run view-model commands on the session's main thread through Run, and wait on view-model state
 * with WaitUntil. Appointment helpers chain from the concept page to the slot list, book a slot,
 * and capture what the host prints to the console.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Bill.Business.Core;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.ViewModels.CarteCadeau;
using Bill.ViewModels.Compte.Login;
using Bill.ViewModels.PriseRendezVous;
using Bill.ViewModels.PriseRendezVous.CategoriesPrestations;
using Bill.ViewModels.PriseRendezVous.MesRendezVous;
using Bill.ViewModels.PriseRendezVous.MesRendezVous.Item;
using Bill.ViewModels.PriseRendezVous.Prestations;
using Bill.ViewModels.PriseRendezVous.Prestations.PrestationDateAndTimeSelection;
using Bill.ViewModels.PriseRendezVous.PriseRendezVousConfirmed;
using Bill.ViewModels.PriseRendezVous.PriseRendezVousContactDetails;
using Bill.ViewModels.SAV;
using Bill.ViewModels.SAV.DetailDossier;
using Bill.ViewModels.Scan;
using Bill.ViewModels.Tickets;
using Bill.ViewModels.Tickets.Facture;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Receipts
{
    /// <summary>
    /// Gift cards, receipts and invoices, appointments, after-sales through the App on the
    /// stand-in server, with the test card 2900000000017/1234 linked; each screen opened as the app opens
    /// it (NavigationService) and driven through its view model and the host's dialogs.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class ReceiptsTests : IDisposable
    {
        const string Lyon = "Bill Hyper Lyon Confluence";
        /// <summary>
        /// The loyalty card number LoggedIn registers; its arrival in
        /// App.AppContext.FidelityCardNumber is the sign that the log-in succeeded.
        /// </summary>
        const string Card = "2900000000017";

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// server, and Dispose stops it when that test ends.
        /// </summary>
        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Looked up on every use rather than stored, so it resolves whatever DependencyService
        /// holds at that moment, including after LoggedIn has restarted the session.
        /// </summary>
        static NavigationService Navigation => DependencyService.Get<NavigationService>();

        /// <summary>
        /// OnMain takes a delegate that returns a value (the tyre test reads an int back from it),
        /// so an Action is wrapped in a lambda that returns a dummy 0 and runs on the session's
        /// main thread.
        /// </summary>
        static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return 0; });

        /// <summary>From the first start to the tabs of the Lyon store, the card linked through the log-in.</summary>
        static AppSession LoggedIn(StandInServer server)
        {
            // A fresh session on the given server, before any store or account is known.
            var session = AppSession.Start(server);
            // The app needs a chosen store before the log-in's view model can link the card.
            session.ChooseStore();

            // The log-in's own view model links the card (its screens register with the account area).
            Run(session, () =>
            {
                // Created inside Run so the view model and its command run on the main thread, as
                // they would in the app.
                var login = new LoginViewModel { FidelityCardNumber = Card, FidelityCardPassword = "1234" };
                login.RegisterFidelityCardCommand.Execute(null);
            });
            // If linking fails, the message lists the alerts shown, which carry the server's
            // refusal.
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == Card, 15000), string.Join(";", session.Alerts));
            // The account (name, address) is read at the app's start: started again on what it kept.
            var dataFolder = session.DataFolder;
            session.Dispose();
            // Starting again on the kept folder makes the app load the linked account during its
            // own initialisation.
            session = AppSession.Start(server, dataFolder);
            // Both flags are needed: IsInitialized alone can be true before CurrentAccount has
            // been read.
            Assert.True(session.WaitUntil(() => App.AppContext.IsInitialized && App.AppContext.CurrentAccount != null, 15000), session.Screen());
            return session;
        }

        /// <summary>Opens the screen of T as the home and account pages do (NavigationService.Push).</summary>
        static T Open<T>(AppSession session) where T : PageViewModelBase, new()
        {
            // Push<T> builds the view model itself, which is why T must have a parameterless
            // constructor.
            Run(session, () => Navigation.Push<T>());
            // The push completes asynchronously, so the test waits until a view model of type T is
            // on screen before returning it.
            Assert.True(session.WaitUntil(() => session.ViewModel<T>() != null), session.Screen());
            return session.ViewModel<T>();
        }

        // ---- Gift cards ----

        static CarteCadeauSecurityPinViewModel AddGiftCard(AppSession session, CarteCadeauListViewModel list, string barcode)
        {
            // The add command opens the modal scanner page, which the next wait checks for.
            Run(session, () => list.AddCarteCadeauCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<PageModalScanViewModel>() != null), session.Screen());
            // The card's barcode shown to the scanner's camera.
            session.Do("scan " + barcode);
            Assert.True(session.WaitUntil(() => session.ViewModel<CarteCadeauSecurityPinViewModel>() != null), session.Screen());
            return session.ViewModel<CarteCadeauSecurityPinViewModel>();
        }

        /// <summary>
        /// Sets the code and validates in one main-thread step, so the command reads the code that
        /// was just typed.
        /// </summary>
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
            // The account starts with two cards, one of them expired.
            Assert.True(session.WaitUntil(() => list.IsLoaded && list.CarteCadeauItems.Count == 2), session.Screen());
            // The expired card's balance does not count.
            Assert.Equal(32.50m, list.SoldeTotal);

            // The barcode is scanned again on the second try, because a refused PIN closes the add
            // flow.
            EnterPin(session, AddGiftCard(session, list, "603571000000000035000300"), "9999");
            // A wrong PIN must give the server's refusal as an alert, not a new card.
            Assert.True(session.WaitUntil(() => session.Alerts.Any(alert => alert.Contains("Code PIN incorrect"))), session.Screen());
            // The alert is answered before the count is checked; a refused PIN leaves the list at
            // its two cards.
            session.Tap("button:");
            Assert.Equal(2, list.CarteCadeauItems.Count);

            // The same barcode with the right PIN, so the third card is the one just scanned.
            EnterPin(session, AddGiftCard(session, list, "603571000000000035000300"), "4321");
            Assert.True(session.WaitUntil(() => list.CarteCadeauItems.Count == 3 && !list.IsLoading), session.Screen());
            // 32.50 before plus the new card's balance gives 62.50, so that card holds 30.00.
            Assert.Equal(62.50m, list.SoldeTotal);
        }

        [AppFact]
        public void GiftCards_RefreshThatFails_KeepsTheCards()
        {
            using var session = LoggedIn(_server);
            var list = Open<CarteCadeauListViewModel>(session);
            // The cards must be loaded once before the refresh, so there is something for it to
            // keep.
            Assert.True(session.WaitUntil(() => list.IsLoaded && list.CarteCadeauItems.Count == 2), session.Screen());

            // The server is in maintenance (HTTP 503) when the list is pulled to refresh.
            _server.Force(503, "CarteCadeau/Recuperer", count: 0);
            Run(session, () =>
            {
                // IsRefreshing is set first, as the pull-to-refresh gesture would, and the test
                // then expects the command to reset it even though the request fails.
                list.IsRefreshing = true;
                list.RefreshCommand.Execute(null);
            });
            // The wait ends only when the failed refresh has finished and turned the indicator
            // off.
            Assert.True(session.WaitUntil(() => !list.IsRefreshing), session.Screen());
            // Cleared before the asserts so a failed assert cannot leave the server forcing
            // errors.
            _server.Clear();
            // A failed refresh must not clear the list or its total, nor switch to the empty view.
            Assert.Equal(2, list.CarteCadeauItems.Count);
            Assert.Equal(32.50m, list.SoldeTotal);
            Assert.False(list.IsEmptyModeVisible);
        }

        [AppFact]
        public void GiftCards_DeleteAndFullScreen()
        {
            using var session = LoggedIn(_server);
            var list = Open<CarteCadeauListViewModel>(session);
            Assert.True(session.WaitUntil(() => list.IsLoaded && list.CarteCadeauItems.Count == 2), session.Screen());
            // Single fails unless exactly one of the two cards is still valid; only that one has a
            // barcode worth showing in full screen and a balance to remove.
            var valid = list.CarteCadeauItems.Single(card => !card.IsCardExpired);

            // The command takes the item itself as its parameter, like the list row's binding.
            Run(session, () => valid.ShowCarteCadeauFullscreenCommand.Execute(valid));
            Assert.True(session.WaitUntil(() => session.ViewModel<CarteCadeauFullscreenViewModel>() != null), session.Screen());
            // The full-screen page must show the same barcode as the row it came from.
            Assert.Equal(valid.Barcode, session.ViewModel<CarteCadeauFullscreenViewModel>().Barcode);
            Run(session, () => session.ViewModel<CarteCadeauFullscreenViewModel>().CloseModalCommand.Execute(null));
            // Closing the modal must return to the same list instance, not a reloaded one.
            Assert.True(session.WaitUntil(() => session.ViewModel<CarteCadeauListViewModel>() == list));

            // Deleting asks for confirmation first; the card goes only after "Oui".
            Run(session, () => valid.DeleteCarteCadeauCommand.Execute(valid));
            Assert.True(session.WaitUntil(() => session.Alerts.Any()), session.Screen());
            session.Tap("button: Oui");
            // The wait includes !IsLoading so the total is read after the list has reloaded.
            Assert.True(session.WaitUntil(() => list.CarteCadeauItems.Count == 1 && !list.IsLoading), session.Screen());
            // Only the expired card remains, and its balance does not count, so the total drops
            // from 32.50 to 0.
            Assert.Equal(0m, list.SoldeTotal);
        }
        // ---- Receipts and invoices ----

        /// <summary>The receipts screen (as the account page opens it) and the receipt of its date tab's row.</summary>
        static TicketDetailViewModel OpenFirstReceipt(AppSession session)
        {
            // Opened as the account page opens it; the date tab's list fills asynchronously.
            var tabs = Open<TicketsTabsViewModel>(session);
            Assert.True(session.WaitUntil(() => tabs.TicketsDateViewModel.TicketList != null), session.Screen());
            var row = tabs.TicketsDateViewModel.TicketList.First();
            Run(session, () => row.ShowDetailTicketCommand.Execute(null));
            // A non-null TicketHtml is the sign that the detail has loaded the receipt.
            Assert.True(session.WaitUntil(() => session.ViewModel<TicketDetailViewModel>()?.TicketHtml != null), session.Screen());
            return session.ViewModel<TicketDetailViewModel>();
        }

        [AppFact]
        public void Receipts_ByDate_ShowTheLatestFour_AndOpenOne()
        {
            using var session = LoggedIn(_server);
            var tabs = Open<TicketsTabsViewModel>(session);
            Assert.True(session.WaitUntil(() => tabs.TicketsDateViewModel.TicketList != null), session.Screen());
            // The date tab shows four receipts while HasMoreTicket says the server holds more than
            // those four.
            Assert.Equal(4, tabs.TicketsDateViewModel.TicketList.Count);
            Assert.True(tabs.TicketsDateViewModel.HasMoreTicket);
            Assert.False(tabs.HasNoData);
            // The store and warranty tabs load with the page.
            Assert.True(session.WaitUntil(() => tabs.TicketsMagasinViewModel.TicketsMagasinList?.Any() == true && tabs.TicketsGarantieViewModel.TicketGarantieList.Any()), session.Screen());

            // The first row is the latest receipt, the one the later asserts compare with its
            // detail.
            var row = tabs.TicketsDateViewModel.TicketList.First();
            Run(session, () => row.ShowDetailTicketCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<TicketDetailViewModel>()?.TicketHtml != null), session.Screen());
            var detail = session.ViewModel<TicketDetailViewModel>();
            // The detail's total and HTML must match the row's amount and store, showing the right
            // receipt opened.
            Assert.Equal(row.Montant, detail.Total);
            Assert.Contains(row.MagasinName, detail.TicketHtml);
            // A receipt that can be invoiced, which the invoice tests rely on.
            Assert.True(detail.IsFacturable);
            // The receipt's web view, once drawn, is sized to its content, so the page ends its loading.
            Assert.True(session.WaitUntil(() => session.Screen() != null && !detail.IsLoading), session.Screen());

            // The zoom page gets the detail's HTML unchanged.
            Run(session, () => detail.GotoTicketFullscreenCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<TicketZoomViewModel>() != null), session.Screen());
            Assert.Equal(detail.TicketHtml, session.ViewModel<TicketZoomViewModel>().TicketHtml);
        }

        // The history's year, then month, lists that month's receipts only (this month and the two before).
        [AppTheory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void Receipts_OfAMonth_FromTheHistory(int monthsAgo)
        {
            // AddMonths crosses year boundaries, so in January monthsAgo = 1 gives December of the
            // year before, which is why the year is taken from month rather than from today.
            var month = DateTime.Today.AddMonths(-monthsAgo);
            // Month names and dates are compared in French, as the app displays them.
            var french = new CultureInfo("fr-FR");
            using var session = LoggedIn(_server);
            var years = Open<TicketsHistoriqueViewModel>(session);
            Assert.True(session.WaitUntil(() => years.DateList != null), session.Screen());

            // The year is passed as invariant digits, the text of the year row.
            Run(session, () => years.DateSelectedCommand.Execute(month.Year.ToString(CultureInfo.InvariantCulture)));
            // Choosing a year opens the same screen type again, now with SelectedYear set, so the
            // new instance is read from the screen rather than reused.
            Assert.True(session.WaitUntil(() => session.ViewModel<TicketsHistoriqueViewModel>()?.SelectedYear != null), session.Screen());
            var months = session.ViewModel<TicketsHistoriqueViewModel>();
            // "MMMM" in fr-FR gives the lower-case month name, such as "mars", as the month rows
            // show it.
            Run(session, () => months.DateSelectedCommand.Execute(month.ToString("MMMM", french)));

            Assert.True(session.WaitUntil(() => session.ViewModel<TicketsListViewModel>()?.TicketList != null), session.Screen());
            var list = session.ViewModel<TicketsListViewModel>();
            // "/MM/yyyy" gives for example "/03/" followed by the four-digit year, so each row's
            // displayed date must fall in the chosen month and year.
            Assert.All(list.TicketList, row => Assert.EndsWith(month.ToString("/MM/yyyy", french), row.DateDisplay));
        }

        // The receipts of one store (its row in the store tab): the store's only.
        [AppFact]
        public void Receipts_OfAStore()
        {
            using var session = LoggedIn(_server);
            // The view model is built here so the store's parameters can be set before the push,
            // which Open<T> cannot do.
            var list = new TicketsListViewModel();
            list.AddParameter(TicketsListViewModel.magasinKey, "0102");
            list.AddParameter(TicketsListViewModel.magasinNameKey, "Bill Super Lyon");
            // Pushed as an instance, so it keeps the parameters added above.
            Run(session, () => Navigation.Push(list));
            Assert.True(session.WaitUntil(() => list.TicketList != null), session.Screen());
            // Three receipts for that store, none from the current store.
            Assert.Equal(3, list.TicketList.Count);
            Assert.All(list.TicketList, row => Assert.NotEqual(App.AppContext.CurrentMagasin.Name, row.MagasinName));
            // Distinct leaves one name, so every row belongs to the same store.
            Assert.Single(list.TicketList.Select(row => row.MagasinName).Distinct());
        }

        // Invoice of two lines: sent to the account's address, listed on the receipt, its PDF written;
        // the invoiced lines cannot be chosen again.
        [AppFact]
        public void Receipt_InvoiceForTwoLines_GivesThePdf()
        {
            using var session = LoggedIn(_server);
            var detail = OpenFirstReceipt(session);
            // No invoice yet, so the one found after the request is the new one.
            Assert.Empty(detail.FactureList);

            Run(session, () => detail.RequestFactureCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<FactureItemsSelectionViewModel>() != null), session.Screen());
            var lines = session.ViewModel<FactureItemsSelectionViewModel>();
            // Requesting is disabled until at least one line is chosen.
            Assert.False(lines.RequestFactureCommand.CanExecute(null));
            // Line labels carry their quantity prefix as given, as "3X " shows.
            Assert.Contains(lines.FactureItemsList, line => line.Label.StartsWith("3X "));
            Run(session, () =>
            {
                // Both selections and the request run in one main-thread step, so the request sees
                // the two chosen lines.
                lines.FactureItemsList[0].SelectItemCommand.Execute(null);
                lines.FactureItemsList[1].SelectItemCommand.Execute(null);
                lines.RequestFactureCommand.Execute(null);
            });
            Assert.True(session.WaitUntil(() => session.ViewModel<FactureAddressSelectionViewModel>() != null), session.Screen());
            var address = session.ViewModel<FactureAddressSelectionViewModel>();
            // The account's own address is offered and enough to send the request.
            Assert.True(address.RequestFactureCommand.CanExecute(null));
            Run(session, () => address.RequestFactureCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.Alerts.Any()), session.Screen());
            // Confirms sending in the alert; the app then returns to the receipt.
            session.Tap("button: Envoyer");

            // The wait checks both that the receipt is back on screen and that it now lists the
            // one invoice.
            Assert.True(session.WaitUntil(() => session.ViewModel<TicketDetailViewModel>() == detail && detail.FactureList?.Count == 1), session.Screen());
            Run(session, () => detail.FactureList[0].ShowFactureCommand.Execute(null));
            // The file name is "Facture_" plus the label's last word, so a label "Facture F12"
            // gives "Facture_F12.pdf" in the data folder.
            var pdf = Path.Combine(session.DataFolder, "Facture_" + detail.FactureList[0].Label.Split(' ').Last() + ".pdf");
            // If the file is not where expected, the message lists every PDF found under the data
            // folder.
            Assert.True(session.WaitUntil(() => File.Exists(pdf)), string.Join(", ", Directory.GetFiles(session.DataFolder, "*.pdf", SearchOption.AllDirectories)));
            // A PDF file starts with "%PDF", so this checks the content is a PDF, not just that a
            // file exists.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));

            Run(session, () => detail.RequestFactureCommand.Execute(null));
            // The new selection page must be a different instance from the first one, so stale
            // lines are not read.
            Assert.True(session.WaitUntil(() => session.ViewModel<FactureItemsSelectionViewModel>() != null && session.ViewModel<FactureItemsSelectionViewModel>() != lines), session.Screen());
            var again = session.ViewModel<FactureItemsSelectionViewModel>().FactureItemsList;
            // The two lines already invoiced are disabled, and every other line stays selectable.
            Assert.False(again[0].IsFacturable);
            Assert.False(again[1].IsFacturable);
            Assert.True(again.Skip(2).All(line => line.IsFacturable));
        }

        // Another invoice address typed in the form goes on the invoice only: the account keeps its own.
        [AppFact]
        public void Receipt_InvoiceToAnotherAddress_KeepsTheAccountsAddress()
        {
            using var session = LoggedIn(_server);
            var detail = OpenFirstReceipt(session);
            // The account's city is kept before the change, to compare with afterwards.
            var city = App.AppContext.CurrentAccount.Infos.City;
            Run(session, () => detail.RequestFactureCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<FactureItemsSelectionViewModel>() != null), session.Screen());
            var lines = session.ViewModel<FactureItemsSelectionViewModel>();
            Run(session, () =>
            {
                // One line is enough for the request to move on to the address step.
                lines.FactureItemsList[0].SelectItemCommand.Execute(null);
                lines.RequestFactureCommand.Execute(null);
            });
            Assert.True(session.WaitUntil(() => session.ViewModel<FactureAddressSelectionViewModel>() != null), session.Screen());
            var address = session.ViewModel<FactureAddressSelectionViewModel>();

            // Opens the form for another invoice address instead of accepting the account's.
            Run(session, () => address.ChangeFactureAddressCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<FactureAddressFormViewModel>() != null), session.Screen());
            var form = session.ViewModel<FactureAddressFormViewModel>();
            Run(session, () =>
            {
                // Only the city is changed; the command sends the form back to the address screen.
                form.City = "Villeurbanne";
                form.UpdateFactureAddressCommand.Execute(null);
            });
            // The address screen shows the typed city for the invoice.
            Assert.True(session.WaitUntil(() => address.FactureAddress.Infos.City == "Villeurbanne"), session.Screen());
            // The account itself must still have its original city.
            Assert.Equal(city, App.AppContext.CurrentAccount.Infos.City);
        }

        // Share: the paper receipt written as a PDF file.
        [AppFact]
        public void Receipt_Share_WritesItsPdf()
        {
            using var session = LoggedIn(_server);
            var detail = OpenFirstReceipt(session);
            // Sharing writes the receipt as a PDF before handing it to the share sheet.
            Run(session, () => detail.ShareTicketCommand.Execute(null));
            // Waits both for loading to end and for the file to exist, since the file is written
            // asynchronously.
            Assert.True(session.WaitUntil(() => !detail.IsLoading && Directory.GetFiles(session.DataFolder, "Ticket_*.pdf", SearchOption.AllDirectories).Any()), session.Screen());
            // Single asserts that exactly one receipt file was written.
            var pdf = Directory.GetFiles(session.DataFolder, "Ticket_*.pdf", SearchOption.AllDirectories).Single();
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
        }
        // ---- Appointments ----

        /// <summary>What the host prints (the device's share sheet, dialer, maps, calendar) while action runs.</summary>
        static string Printed(AppSession session, Action action)
        {
            // Console output is redirected for the duration of the action and put back afterwards.
            var previous = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Run(session, action);
                // A condition that is already true, still inside the capture, so anything the
                // session runs before it returns is printed into the writer.
                session.WaitUntil(() => true);
            }
            finally
            {
                // Restored in finally, so a failing action does not leave later output going into
                // this writer.
                Console.SetOut(previous);
            }
            return printed.ToString();
        }

        /// <summary>The free slots of the upkeep service "Vidange" at the Confluence car centre, as the booking's date step shows them.</summary>
        static PrestationDateAndTimeSelectionViewModel OpenSlots(AppSession session)
        {
            // The car centre's brand page (as the store page opens it), then its "Prendre rendez-vous" button (after "Appeler").
            var store = DependencyService.Get<Bill.Business.Services.CRCCacheService>(DependencyFetchTarget.GlobalInstance)
                .GetOrFetchAsync<Bill.Business.Models.Referentials.ReferentialMagasin>(Bill.Business.Models.Services.ServiceDescriptor.MON_MAGASIN, default).Result;
            // The brand page is built from the store's cached referential, picking the concept by
            // its id as the store page does.
            Run(session, () => Navigation.Push(new Bill.ViewModels.Magasin.ConceptViewModel { Concept = new Bill.ViewModels.Magasin.ConceptItemViewModel(store.Concepts.Single(concept => concept.ConceptId == "C-0101-1")) }, false));
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Magasin.ConceptViewModel>()?.Concept != null), session.Screen());
            // The booking button follows "Appeler" on that page, so it is found by what precedes
            // it.
            session.TapAfter("Appeler");
            // The wait requires all three categories, so the pick below sees the full list.
            Assert.True(session.WaitUntil(() => session.ViewModel<PrestationsCategoriesViewModel>()?.PrestationCategoriesList.Count == 3), session.Screen());
            var category = session.ViewModel<PrestationsCategoriesViewModel>().PrestationCategoriesList.Single(c => c.Id == "CAT-ENTRETIEN");
            Run(session, () => category.SelectCategoryCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<PrestationsViewModel>()?.PrestationList.Any() == true), session.Screen());
            // Single also checks that the service appears exactly once in the category.
            var service = session.ViewModel<PrestationsViewModel>().PrestationList.Single(p => p.Id == "PRE-VIDANGE");
            Run(session, () => service.GotoPrestationHoraireSelectionCommand.Execute(service));
            // Both flags are waited on, because the page can report loaded before its day list is
            // set.
            Assert.True(session.WaitUntil(() => session.ViewModel<PrestationDateAndTimeSelectionViewModel>()?.IsLoaded == true
                && session.ViewModel<PrestationDateAndTimeSelectionViewModel>().PrestationDateChoiceList != null), session.Screen());
            return session.ViewModel<PrestationDateAndTimeSelectionViewModel>();
        }

        /// <summary>
        /// Flattens every day's times into one array; a day with no time list counts as empty
        /// instead of throwing.
        /// </summary>
        static DateTime[] Offered(PrestationDateAndTimeSelectionViewModel slots) =>
            slots.PrestationDateChoiceList.SelectMany(day => day.TimeChoiceList ?? new System.Collections.Generic.List<PrestationTimeItemViewModel>()).Select(time => time.Time).ToArray();

        /// <summary>Books the first slot of the last day with free slots (the stand-in refuses to cancel one less than 2 h ahead) with the account's details and a vehicle: the confirmation.</summary>
        static PriseRendezVousConfirmedViewModel Book(AppSession session, PrestationDateAndTimeSelectionViewModel slots, out DateTime slot)
        {
            // The last day with free slots, so the booked slot is far ahead and the cancel test
            // can cancel it; with no such day the index is -1 and the next lines fail.
            var day = slots.PrestationDateChoiceList.FindLastIndex(d => d.HasTimeAvailable);
            // Selecting the day fills its time list on the main thread.
            Run(session, () => slots.DateSelectorIndex = day);
            var time = slots.PrestationDateChoiceList[day].TimeChoiceList.First();
            slot = time.Time;
            // Validation stays disabled until a time is chosen.
            Assert.False(slots.ValidateCommand.CanExecute(null));
            Run(session, () =>
            {
                // Choosing the time and validating run together, so the command sees the
                // selection.
                slots.SelectTimeCommand.Execute(time);
                slots.ValidateCommand.Execute(null);
            });
            Assert.True(session.WaitUntil(() => session.ViewModel<PriseRendezVousContactDetailsViewModel>()?.IsLoaded == true), session.Screen());
            var contact = session.ViewModel<PriseRendezVousContactDetailsViewModel>();
            // Contact details come from the account; the vehicle is typed.
            Assert.False(string.IsNullOrEmpty(contact.Email));
            Run(session, () =>
            {
                // The mobile number is filled in only if the account has none, so an existing one
                // is kept.
                if (string.IsNullOrEmpty(contact.MobileNumber))
                    contact.MobileNumber = "0612345678";
                contact.Immatriculation = "AB-123-CD";
                contact.MarqueModel = "Renault Clio";
            });
            // The failure message lists the contact fields, showing which one blocks confirmation.
            Assert.True(contact.ComfirmRendezVousCommand.CanExecute(null), contact.Email + " " + contact.MobileNumber + " " + contact.PhoneNumber + " " + contact.PostalCode + " " + contact.City);
            Run(session, () => contact.ComfirmRendezVousCommand.Execute(null));
            // On failure, the screen and any alert from the server are both reported.
            Assert.True(session.WaitUntil(() => session.ViewModel<PriseRendezVousConfirmedViewModel>() != null), session.Screen() + string.Join(";", session.Alerts));
            return session.ViewModel<PriseRendezVousConfirmedViewModel>();
        }

        // A free slot booked; the confirmation adds it to the calendar; the slot is no longer offered.
        [AppFact]
        public void Appointment_BookASlot_ThenItIsTaken()
        {
            using var session = LoggedIn(_server);
            var slots = OpenSlots(session);
            // A day selector given its index before its days (as a binding may) takes them.
            Run(session, () => new Bill.Controls.ScrollableSelector.ScrollableSelectorControl { SelectedIndex = 1, ItemsSource = slots.PrestationDateSelectorList });
            // The slot is returned so the later check can look for it among the offered times.
            var confirmed = Book(session, slots, out var slot);
            Assert.Contains("Vidange", confirmed.PrestationTitle);
            // The confirmation must carry calendar data for the button below.
            Assert.False(string.IsNullOrEmpty(confirmed.IcsString));

            // The host reports adding to the calendar on the console, so the captured text is
            // checked.
            Assert.Contains("calendar app: new event", Printed(session, () => confirmed.AddToCalendarCommand.Execute(null)));

            // Reopening loads the slots afresh from the server, which must no longer offer the
            // booked one.
            var again = OpenSlots(session);
            Assert.DoesNotContain(slot, Offered(again));
        }

        // The tyre brands' picker given its list again (the contact page loaded again) shows one list.
        [AppFact]
        public void Appointment_TyreBrandsGivenAgain_ShowOneList()
        {
            // No log-in is needed: only the picker control is tested.
            using var session = AppSession.Start(_server);
            var lists = session.OnMain(() =>
            {
                var brands = new Bill.Controls.Form.FormSelectionPicker { IsMandatory = true };
                brands.Items = new System.Collections.Generic.Dictionary<object, string> { ["Michelin"] = "Michelin", ["Continental"] = "Continental" };
                // The same brands are set a second time, as when the contact page loads again.
                brands.Items = new System.Collections.Generic.Dictionary<object, string> { ["Michelin"] = "Michelin", ["Continental"] = "Continental" };
                // Labels are not counted; what is left must be one list, not one per assignment.
                return brands.Children.Count(child => !(child is Label));
            });
            Assert.Equal(1, lists);
        }

        // My appointments (upcoming and past); share, call, directions; cancel frees the slot.
        [AppFact]
        public void MyAppointments_UpcomingAndPast_Cancel()
        {
            using var session = LoggedIn(_server);
            // A booking is made first so the list has an upcoming appointment to act on.
            Book(session, OpenSlots(session), out var slot);

            var mine = Open<MesRendezVousViewModel>(session);
            Assert.True(session.WaitUntil(() => !mine.IsLoading && mine.RendezVousList.Any()), session.Screen());
            // Past appointments are listed along with upcoming ones.
            Assert.Contains(mine.RendezVousList, item => item.StatusPriseRendezVous == StatusPriseRendezVous.Passed);
            var upcoming = mine.RendezVousList.Where(item => item.StatusPriseRendezVous == StatusPriseRendezVous.Upcoming).ToList();
            // Assert.Single returns the one matching item, and fails if the booking is missing or
            // listed twice.
            var booked = Assert.Single(upcoming, item => item.IdPrestation == "PRE-VIDANGE");
            // The first upcoming item shows the group's header.
            Assert.True(upcoming.First().IsHeaderVisible);

            Assert.Contains("[share]", Printed(session, () => booked.ShareRendezVousCommand.Execute(booked)));
            // Spaces are removed on both sides, so only the digits of the number must match.
            Assert.Contains(booked.ConceptPhoneNumber.Replace(" ", ""), Printed(session, () => booked.CallConceptCommand.Execute(booked)).Replace(" ", ""));
            // Directions must print something to the host, whatever its form.
            Assert.NotEqual("", Printed(session, () => booked.DirectionConceptCommand.Execute(booked)).Trim());

            // Called through ICommand, so the interface's Execute(object) is the one used.
            Run(session, () => ((System.Windows.Input.ICommand)booked.CancelRendezVousCommand).Execute(booked));
            Assert.True(session.WaitUntil(() => session.Alerts.Any()), session.Screen());
            session.Tap("button: Oui");
            // Done when the booked id is no longer among the upcoming items after the reload.
            Assert.True(session.WaitUntil(() => !mine.IsLoading && !mine.RendezVousList.Any(item => item.IdRendezVous == booked.IdRendezVous && item.StatusPriseRendezVous == StatusPriseRendezVous.Upcoming)), session.Screen());

            // A cancelled booking frees its slot, so it must be offered again.
            Assert.Contains(slot, Offered(OpenSlots(session)));
        }

        // ---- After-sales cases ----

        [AppFact]
        public void AfterSales_ListAndCaseTimeline()
        {
            using var session = LoggedIn(_server);
            var list = Open<ListDossierViewModel>(session);
            // The list must be loaded and non-empty before its cases are inspected.
            Assert.True(session.WaitUntil(() => !list.IsLoading && list.DossierList.Any()), session.Screen());
            // Closed and open cases are both listed, and the first open one shows its group's
            // header.
            Assert.Contains(list.DossierList, dossier => dossier.IsClosed);
            var open = list.DossierList.First(dossier => !dossier.IsClosed);
            Assert.True(open.IsHeaderVisible);

            // The command takes the case as its parameter, like the row's binding.
            Run(session, () => open.GoToDetailDossierCommand.Execute(open));
            // Waits until the timeline has steps, which marks the detail as loaded.
            Assert.True(session.WaitUntil(() => session.ViewModel<DetailDossierViewModel>()?.StepList.Any() == true), session.Screen());
            var detail = session.ViewModel<DetailDossierViewModel>();
            Assert.True(detail.IsDossierEnCours);
            // An open case starts with its first step and ends on a step still in progress.
            Assert.True(detail.StepList.First().IsFirstItem);
            Assert.True(detail.StepList.Last().IsLastItemAndIsInProgress);

            Run(session, () => detail.GoToFullscreenCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<FullscreenDossierViewModel>() != null), session.Screen());
            // The full-screen view must show the same case number as the chosen row.
            Assert.Equal(open.CaseNumber, session.ViewModel<FullscreenDossierViewModel>().Dossier.CaseNumber);
        }
    }
}
