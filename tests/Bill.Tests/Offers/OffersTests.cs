using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Business.Core;
using Bill.Services;
using Bill.Tests.Harness;
using Bill.ViewModels.Avantages.Activated;
using Bill.ViewModels.Avantages.Activation;
using Bill.ViewModels.Avantages.Activation.Item;
using Bill.ViewModels.Compte.Login;
using Bill.ViewModels.ListeMemo;
using Bill.ViewModels.MaSelection;
using Bill.ViewModels.Marche;
using Bill.ViewModels.Marche.LaSelection;
using Bill.ViewModels.InfoProduit;
using Bill.ViewModels.Scan;
using Bill.ViewModels.Prospectus.Catalogue;
using Xamarin.Forms;
using Xunit;

namespace Bill.Tests.Offers
{
    /// <summary>
    /// Through the App on the stand-in server: the Lyon store chosen, a card linked
    /// (2900000000024/5678: no offer activated yet, five activable), then the screens opened as
    /// the app opens them (NavigationService) and driven through their view models.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class OffersTests : IDisposable
    {
        const string Lyon = "Bill Hyper Lyon Confluence";
        const string Card = "2900000000024";
        const string Code = "5678";

        readonly StandInServer _server = StandInServer.Start();

        public void Dispose() => _server.Dispose();

        static NavigationService Navigation => DependencyService.Get<NavigationService>();

        static void Run(AppSession session, Action action) => session.OnMain(() => { action(); return 0; });

        /// <summary>From the first start (or a restart on dataFolder) to the Lyon store with the card linked.</summary>
        internal static AppSession LoggedIn(StandInServer server, string dataFolder = null)
        {
            var session = AppSession.Start(server, dataFolder);
            if (dataFolder != null)
                return session;
            session.ChooseStore();

            // The log-in view model, driven on its own: its screens are the account area's.
            var login = session.OnMain(() => new LoginViewModel());
            Run(session, () =>
            {
                login.FidelityCardNumber = Card;
                login.FidelityCardPassword = Code;
                login.RegisterFidelityCardCommand.Execute(null);
            });
            Assert.True(session.WaitUntil(() => App.AppContext.FidelityCardNumber == Card, 15000));
            // The account's referential, as the app reloads it once a card is linked.
            Run(session, () => App.AppContext.ReloadCurrentAccount());
            Assert.True(session.WaitUntil(() => App.AppContext.CurrentAccount != null, 15000));
            // The notification opt-in popup the home opens is put aside.
            Run(session, () => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false));
            return session;
        }

        /// <summary>The ids the server holds as activated for the card (Avantages/Recuperer through the app's cache service).</summary>
        static List<string> ActivatedOnTheServer(AppSession session)
        {
            var fetch = session.OnMain(() => DependencyService.Get<Bill.Business.Services.CRCCacheService>()
                .FetchAsync<Bill.Models.Avantages.AvantagesInfoResponse>(Bill.Business.Models.Services.ServiceDescriptor.LISTE_AVANTAGES, System.Threading.CancellationToken.None));
            Assert.True(fetch.Wait(10000));
            return fetch.Result.AvantagesActivated?.Select(avantage => avantage.Id).OrderBy(id => id).ToList() ?? new List<string>();
        }

        /// <summary>Two offers activated from the activable list, one deactivated from the activated list.</summary>
        [AppFact]
        public void Offers_ActivateTwo_ThenDeactivateOne()
        {
            using var session = LoggedIn(_server);

            Run(session, () => Navigation.Push<AvantagesActivableListViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<AvantagesActivableListViewModel>()?.AvantagesActivableCount == 5, 15000));
            var activable = session.ViewModel<AvantagesActivableListViewModel>();
            List<AvantageActivableItemViewModel> Activable() => session.OnMain(() => activable.AvantagesActivableGroups.SelectMany(group => group).OfType<AvantageActivableItemViewModel>().ToList());
            Assert.True(session.WaitUntil(() => Activable().Count >= 2), session.Screen());
            // The list's header is bound to the page's view model: its count shows, the no-card tile does not.
            var screen = session.Screen();
            Assert.True(screen.Contains(session.OnMain(() => activable.AvantagesActivableLabel)) && !screen.Contains(Bill.Business.Resources.TextResources.Home_Tuile_SansCarteTitre), screen);
            var items = Activable().Take(2).ToList();
            foreach (var item in items)
            {
                Run(session, () => item.AddToCardCommand.Execute(null));
                Assert.True(session.WaitUntil(() => !Activable().Contains(item)));
            }

            Run(session, () => Navigation.Push<AvantagesActivatedListViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<AvantagesActivatedListViewModel>()?.AvantagesActivatedList.Count == 2, 15000));
            var activated = session.ViewModel<AvantagesActivatedListViewModel>();
            Assert.Equal(items.Select(item => item.Id).OrderBy(id => id), session.OnMain(() => activated.AvantagesActivatedList.Select(item => item.Id).OrderBy(id => id).ToList()));

            // Deactivated from its screen: the first card's hide button, whose slide-away (the cell's
            // TranslateTo) runs to its end before the item leaves the list.
            session.Screen();
            var hide = session.Driver.Find("avantage_commun_masquer");
            var first = session.OnMain(() => activated.AvantagesActivatedList.First());
            Assert.Same(first, session.OnMain(() => ((BindableObject)hide.Target).BindingContext));
            session.Do("tap " + hide.Number);
            Assert.True(session.WaitUntil(() => session.OnMain(() => activated.AvantagesActivatedList.Count) == 1));
            // The deactivation is posted without being awaited: the server's list follows shortly.
            var expected = items.Select(item => item.Id).Where(id => id != first.Id).OrderBy(id => id).ToList();
            var onTheServer = ActivatedOnTheServer(session);
            for (var attempt = 0; attempt < 20 && !onTheServer.SequenceEqual(expected); attempt++)
            {
                System.Threading.Thread.Sleep(250);
                onTheServer = ActivatedOnTheServer(session);
            }
            Assert.Equal(expected, onTheServer);
        }

        /// <summary>An offer hidden from its card leaves the activable list for the hidden one, whose detail shows it as hidden.</summary>
        [AppFact]
        public void Offers_HideOne_ThenItsDetailFromTheHiddenList()
        {
            using var session = LoggedIn(_server);
            Run(session, () => Navigation.Push<AvantagesActivableListViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<AvantagesActivableListViewModel>()?.AvantagesActivableCount == 5, 15000));
            var activable = session.ViewModel<AvantagesActivableListViewModel>();
            List<AvantageActivableItemViewModel> Activable() => session.OnMain(() => activable.AvantagesActivableGroups.SelectMany(group => group).OfType<AvantageActivableItemViewModel>().ToList());
            Assert.True(session.WaitUntil(() => Activable().Any()), session.Screen());

            // The first card's hide button, whose slide-away runs to its end before the item leaves the list.
            session.Screen();
            var hide = session.Driver.Find("avantage_commun_masquer");
            var hidden = session.OnMain(() => (AvantageActivableItemViewModel)((BindableObject)hide.Target).BindingContext);
            session.Do("tap " + hide.Number);
            Assert.True(session.WaitUntil(() => !Activable().Any(item => item.Id == hidden.Id), 15000));

            Run(session, () => activable.ShowHiddenCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Avantages.Hidden.AvantagesHiddenListViewModel>()?.AvantagesHiddenList.Any() == true, 15000));
            var item = Assert.Single(session.ViewModel<Bill.ViewModels.Avantages.Hidden.AvantagesHiddenListViewModel>().AvantagesHiddenList);
            Assert.Equal(hidden.Id, item.Id);

            Run(session, () => item.ShowDetailCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.ViewModel<Bill.ViewModels.Avantages.Detail.DetailAvantagesViewModel>()?.AvantageLabel == item.AvantageLabel, 15000));
            Assert.False(session.ViewModel<Bill.ViewModels.Avantages.Detail.DetailAvantagesViewModel>().HideBonCommand.CanExecute(null));
        }

        /// <summary>
        /// Two typed items added (an empty entry adds nothing), one ticked, the two reordered; the list is
        /// synced to the memo site, so the same card on a new device finds it, with the tick, in that order.
        /// </summary>
        [AppFact]
        public void ShoppingList_TypedItemsAndATick_AreFoundOnANewDevice()
        {
            string[] order;
            using (var session = LoggedIn(_server))
            {
                Run(session, () => Navigation.Push<ListeMemoViewModel>());
                Assert.True(session.WaitUntil(() => session.ViewModel<ListeMemoViewModel>() != null));
                var list = session.ViewModel<ListeMemoViewModel>();

                foreach (var text in new[] { "", "Lait demi-écrémé", "Pain de campagne" })
                {
                    Run(session, () => list.AddItemRequestCommand.Execute(null));
                    Assert.True(session.WaitUntil(() => session.ViewModel<ListeMemoAddViewModel>() != null));
                    var add = session.ViewModel<ListeMemoAddViewModel>();
                    Run(session, () =>
                    {
                        add.SearchString = text;
                        add.AddCurrentSearchCommand.Execute(null);
                    });
                    if (text == "")
                    {
                        // Nothing is added and the add screen stays open.
                        Assert.False(session.WaitUntil(() => session.ViewModel<ListeMemoViewModel>() != null, 1000));
                        Run(session, () => Navigation.Pop());
                    }
                    Assert.True(session.WaitUntil(() => session.ViewModel<ListeMemoViewModel>() != null));
                }

                Assert.True(session.WaitUntil(() => session.OnMain(() => list.MemoList.Count) == 2));
                var milk = session.OnMain(() => list.MemoList.Single(entry => entry.EntryName == "Lait demi-écrémé"));
                Run(session, () =>
                {
                    milk.IsSelected = true;
                    list.IsSelectedChangedCommand.Execute(milk);
                });
                Assert.True(session.WaitUntil(() => session.OnMain(() => list.IsAnyItemSelected)));
                // The list reordered: its last row dragged to the top, then "Valider".
                Run(session, () => list.ReOrderCommand.Execute(null));
                Assert.True(session.WaitUntil(() => session.ViewModel<ListeMemoReorderViewModel>() != null));
                session.Screen();
                session.Do("move 2 1");
                order = session.OnMain(() => session.ViewModel<ListeMemoReorderViewModel>().List.Select(entry => entry.EntryName).ToArray());
                session.Tap(Bill.Business.Resources.TextResources.ListeMemo_Reorganiser_Valider);
                Assert.True(session.WaitUntil(() => session.ViewModel<ListeMemoViewModel>() != null));
                // The tick and the order reach the memo site before the device is left.
                System.Threading.Thread.Sleep(2000);
            }

            using var other = LoggedIn(_server);
            Run(other, () => Navigation.Push<ListeMemoViewModel>());
            Assert.True(other.WaitUntil(() => other.ViewModel<ListeMemoViewModel>() != null));
            var found = other.ViewModel<ListeMemoViewModel>();
            Run(other, () => found.RefreshCommand.Execute(null));
            Assert.True(other.WaitUntil(() => other.OnMain(() => found.MemoList.Count) == 2, 15000));
            Assert.Equal(new[] { ("Lait demi-écrémé", true), ("Pain de campagne", false) },
                other.OnMain(() => found.MemoList.Select(entry => (entry.EntryName, entry.IsSelected)).OrderBy(entry => entry.EntryName).ToArray()));
            Assert.Equal(order, other.OnMain(() => found.MemoList.Select(entry => entry.EntryName).ToArray()));
        }

        /// <summary>
        /// The shopping list through its screens and across a restart: an empty entry adds nothing, two typed items are added and
        /// one ticked. The backend then loses its lists (as ./run.sh starts it afresh) and the app starts again on the
        /// same data folder: the list is sent again, kept by the backend, and shown as it was.
        /// </summary>
        [AppFact]
        public void ShoppingList_ThroughItsScreens_IsSyncedAgainAfterARestart()
        {
            string folder, firstId;
            using (var session = LoggedIn(_server))
            {
                folder = session.DataFolder;
                Run(session, () => Navigation.Push<ListeMemoViewModel>());
                Assert.True(session.WaitUntil(() => session.ViewModel<ListeMemoViewModel>() != null));
                foreach (var text in new[] { "", "Pain de campagne", "Beurre doux" })
                {
                    session.Tap(Bill.Business.Resources.TextResources.ListeMemo_General_AjoutProduit);
                    Assert.True(session.WaitUntil(() => session.ViewModel<ListeMemoAddViewModel>() != null));
                    var entry = System.Text.RegularExpressions.Regex.Match(session.Screen(), @"\[(\d+)\] entry").Groups[1].Value;
                    session.Do("type " + entry + " " + text);
                    session.Do("tap " + entry);
                    if (text == "")
                    {
                        Assert.NotNull(session.ViewModel<ListeMemoAddViewModel>());
                        session.Do("back");
                    }
                    Assert.True(session.WaitUntil(() => session.ViewModel<ListeMemoViewModel>() != null));
                }
                Assert.True(session.WaitUntil(() => session.Screen().Contains("checkbox: [ ] Beurre doux")));
                session.Do("tap " + System.Text.RegularExpressions.Regex.Match(session.Screen(), @"\[(\d+)\] checkbox: \[ \] Pain de campagne").Groups[1].Value);
                var manager = Bill.Business.Models.Liste.ListeMemoManager.Shared;
                Assert.True(session.WaitUntil(() => session.OnMain(() => manager.GetExpressions().Count(expression => expression.ServerId >= 0)) == 2));
                firstId = session.OnMain(() => manager.ListMemo.Id?.IdExt);
                System.Threading.Thread.Sleep(1000);
            }

            using (var admin = new System.Net.Http.HttpClient())
                admin.PostAsync(_server.Url + "/admin/reset", null).Result.EnsureSuccessStatusCode();

            using var again = LoggedIn(_server, folder);
            Run(again, () => Navigation.Push<ListeMemoViewModel>());
            Assert.True(again.WaitUntil(() => again.ViewModel<ListeMemoViewModel>() != null));
            // The answer of the backend's new list replaces the app's copy: what it shows is what the backend kept.
            Assert.True(again.WaitUntil(() => again.OnMain(() => Bill.Business.Models.Liste.ListeMemoManager.Shared.ListMemo.Id?.IdExt) is string id && id != firstId, 15000));
            Assert.True(again.WaitUntil(() => again.Screen().Contains("checkbox: [x] Pain de campagne") && again.Screen().Contains("checkbox: [ ] Beurre doux"), 15000), again.Screen());
        }

        /// <summary>The catalogues of the store, one opened in the reader, its second page shown from the mosaic.</summary>
        [AppFact]
        public void Catalogue_OpenedInTheReader_TurnsToItsSecondPage()
        {
            using var session = LoggedIn(_server);

            Run(session, () => Navigation.Push<ProspectusListViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<ProspectusListViewModel>()?.Prospectus.Any(item => !item.IsOnlineProspectus) == true, 15000));
            var catalogue = session.OnMain(() => session.ViewModel<ProspectusListViewModel>().Prospectus.First(item => !item.IsOnlineProspectus));

            Run(session, () => catalogue.ProspectusTappedCommand.Execute(catalogue));
            Assert.True(session.WaitUntil(() => session.ViewModel<ProspectusReaderViewModel>()?.Prospectus?.Pages?.Length > 1, 15000));
            var reader = session.ViewModel<ProspectusReaderViewModel>();
            Assert.Equal(catalogue.Titre, session.OnMain(() => reader.Titre));

            // The reader opens on the pager; its mosaic shows every page.
            Assert.True(session.OnMain(() => reader.IsPager));
            Run(session, () => reader.SwitchModeCommand.Execute(null));
            Assert.True(session.OnMain(() => reader.IsMosaic));
            var second = session.OnMain(() => reader.Prospectus.Pages[1]);
            Run(session, () => reader.PageTappedCommand.Execute(second));
            Assert.Equal(1, session.OnMain(() => reader.CurrentPageIndex));
            Assert.True(session.OnMain(() => reader.IsPager));

            // A product of the page tapped (its place on the page) opens its sheet.
            session.Screen();
            session.Do("tap " + session.Driver.Find("tap: ProspectusPager").Number + " 0.5,0.6");
            Assert.True(session.WaitUntil(() => session.ViewModel<InfoProduitViewModel>()?.InfoProduit?.Libelle != null, 15000), session.Screen());
            Assert.Equal("Chocolat noir 70 % 100 g", session.OnMain(() => session.ViewModel<InfoProduitViewModel>().InfoProduit.Libelle));
        }

        /// <summary>
        /// A product's EAN scanned opens its sheet (name, price), which adds it to
        /// the shopping list; a code the server does not know is answered with its message.
        /// </summary>
        [AppFact]
        public void Scan_ProductCode_OpensItsSheet_WhichAddsItToTheList()
        {
            using var session = LoggedIn(_server);

            // The code typed in the scanner's manual entry, as the page hands it to its view model.
            Run(session, () => Navigation.Push<InfoProduitScanViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<InfoProduitScanViewModel>() != null));
            session.Tap(Bill.Business.Resources.TextResources.Scan_ScanControle_Saisie);
            var entry = System.Text.RegularExpressions.Regex.Match(session.Screen(), @"\[(\d+)\] entry");
            session.Do("type " + entry.Groups[1].Value + " 3250390000013");
            session.Tap(Bill.Business.Resources.TextResources.Commun_PopUp_OK);
            Assert.True(session.WaitUntil(() => session.ViewModel<InfoProduitViewModel>()?.InfoProduit?.Libelle != null, 15000));
            var sheet = session.ViewModel<InfoProduitViewModel>();
            Assert.Equal("Lait demi-écrémé Bill 1 L", session.OnMain(() => sheet.InfoProduit.Libelle));
            Assert.Contains("Lait demi-écrémé Bill 1 L", session.Screen());

            Run(session, () => sheet.AddProductToMemoCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.OnMain(() => sheet.AddedToMemo)));
            Assert.Contains(session.OnMain(() => Bill.Business.Models.Liste.ListeMemoManager.Shared.GetExpressions().Select(entry => entry.ExpressionOrigine).ToList()),
                text => text.Contains("Lait demi-écrémé Bill 1 L"));
        }

        [AppFact]
        public void Scan_UnknownCode_ShowsTheServersMessage()
        {
            using var session = LoggedIn(_server);
            // The scanner as the home's button opens it, the camera allowed.
            Run(session, () => Bill.ViewModels.Home.HomeViewModel.Current.GoToInfoProduitCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.Screen().Contains("camera:")));

            session.Do("scan 1234567890128");
            Assert.True(session.WaitUntil(() => session.Alerts.Any(), 15000));
            Assert.Null(session.ViewModel<InfoProduitViewModel>());
        }

        /// <summary>Offline, a scanned code is answered once: the scanner reads again only once the answer is closed.</summary>
        [AppFact]
        public void Scan_Offline_ReadsAgainOnlyOnceTheAnswerIsClosed()
        {
            using var session = LoggedIn(_server);
            Run(session, () => Bill.ViewModels.Home.HomeViewModel.Current.GoToInfoProduitCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.Screen().Contains("camera:")));
            var scanner = session.ViewModel<InfoProduitScanViewModel>();
            session.Do("network None");
            try
            {
                session.Do("scan 3250390000013");
                Assert.True(session.WaitUntil(() => session.Alerts.Any(), 15000));
                Assert.False(session.OnMain(() => scanner.IsAnalyzing));
                session.Tap(Bill.Business.Resources.TextResources.Commun_PopUp_OK);
                Assert.True(session.WaitUntil(() => session.OnMain(() => scanner.IsAnalyzing)));
            }
            finally
            {
                session.Do("network Internet");
            }
        }

        /// <summary>My selection lists the store's promoted articles; one is added to the list, another opens its sheet.</summary>
        [AppFact]
        public void MySelection_AddsAnArticleToTheList_AndOpensAnotherSheet()
        {
            using var session = LoggedIn(_server);

            Run(session, () => Navigation.Push(new MaSelectionListViewModel()));
            Assert.True(session.WaitUntil(() => session.ViewModel<MaSelectionListViewModel>()?.HasArticles == true, 15000));
            var selection = session.ViewModel<MaSelectionListViewModel>();
            var articles = session.OnMain(() => selection.GroupArticles.SelectMany(group => group)
                .SelectMany(sub => sub is Bill.Business.Models.MaSelection.SousGroupSingle single ? new[] { single.Item }
                                 : sub is Bill.Business.Models.MaSelection.SousGroupMultiple multiple ? multiple.Items.ToArray()
                                 : new Bill.Business.Models.MaSelection.MaSelectionArticleBase[0]).ToList());
            Assert.True(articles.Count >= 2);

            Run(session, () => selection.AddToMemoCommand.ExecuteAsync(articles[0]));
            Assert.True(session.WaitUntil(() => session.OnMain(() => articles[0].AddedToMemo)));
            Assert.Contains(articles[0].Designation, session.OnMain(() => Bill.Business.Models.Liste.ListeMemoManager.Shared.GetExpressions().Select(entry => entry.ExpressionOrigine).ToList()));

            // The headline product's cell shows its name; its "Voir le produit" opens it.
            var phare = articles.OfType<Bill.Business.Models.MaSelection.ArticlePhare>().First();
            Assert.Contains(phare.Designation, session.Screen());
            session.TapAfter(phare.Designation);
            Assert.True(session.WaitUntil(() => session.ViewModel<InfoProduitViewModel>()?.InfoProduit?.Libelle != null, 15000));
            Assert.Equal(phare.Designation, session.OnMain(() => session.ViewModel<InfoProduitViewModel>().InfoProduit.Libelle));
        }

        /// <summary>The market by category, a product opened in its detail, added to the list.</summary>
        [AppFact]
        public void Market_ProductDetail_AddsItToTheList()
        {
            using var session = LoggedIn(_server);

            Run(session, () => Navigation.Push<MarcheSelectionViewModel>());
            Assert.True(session.WaitUntil(() => session.ViewModel<MarcheSelectionViewModel>()?.MarketDataPresent == true, 15000));
            var market = session.ViewModel<MarcheSelectionViewModel>();
            var rows = session.OnMain(() => market.ProductList.ToList());
            Assert.IsType<Bill.ViewModels.Marche.Item.MarcheCategorieItemViewModel>(rows[0]);
            var product = rows.OfType<Bill.ViewModels.Marche.Item.MarcheProductItemViewModel>().First();

            Run(session, () => market.SelectedItem = product);
            Assert.True(session.WaitUntil(() => session.ViewModel<MarcheDetailViewModel>()?.ProductList?.Any() == true, 15000));
            var detail = session.ViewModel<MarcheDetailViewModel>();
            var shown = session.OnMain(() => detail.ProductList[detail.CarouselPosition]);
            Assert.Equal(product.Id, shown.Id);

            Run(session, () => detail.AddProductToMemoCommand.Execute(null));
            Assert.True(session.WaitUntil(() => session.OnMain(() => detail.AddedToMemo)));
            Assert.Contains(product.Title, session.OnMain(() => Bill.Business.Models.Liste.ListeMemoManager.Shared.GetExpressions().Select(entry => entry.ExpressionOrigine).ToList()));
        }
    }
}
