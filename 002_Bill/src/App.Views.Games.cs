/*
 * Pairs the game screens with their views, grouped by game. Four of them are link targets, all in
 * the Accueil tab: the tombola list, the scratch card list, the weko home and the weko result. The
 * rest are registered with view model and view only.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Games: rules, tombola, scratch cards, weko, the web games' e-mail confirmation, ticketing.
        /// </summary>
        static partial void RegisterGamesViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.Jeux.JeuxReglementViewModel, Bill.Views.Jeux.JeuxReglementView>();

            // The tombola list is a link target that needs CardStatus.WithCard, where the weko
            // home takes CardStatus.All.
            viewFactory.Register<Bill.ViewModels.Jeux.Tombola.TombolaList.TombolaListViewModel, Bill.Views.Jeux.Tombola.TombolaListView>(Tabs.Accueil, ViewFactory.CardStatus.WithCard, Bill.ViewModels.Jeux.Tombola.TombolaList.TombolaListViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.Jeux.Tombola.TombolaList.PrizesDetailsModalViewModel, Bill.Views.Jeux.Tombola.TombolaList.PrizesDetailsModalView>();
            viewFactory.Register<Bill.ViewModels.Jeux.Tombola.Game.TombolaPlayBulletinsModalViewModel, Bill.Views.Jeux.Tombola.Game.TombolaPlayBulletinsPageModal>();
            viewFactory.Register<Bill.ViewModels.Jeux.Tombola.Game.TombolaGameTabsViewModel, Bill.Views.Jeux.Tombola.Game.TombolaGameTabsView>();
            viewFactory.Register<Bill.ViewModels.Jeux.Tombola.Result.TombolaShowResultViewModel, Bill.Views.Jeux.Tombola.Result.TombolaShowResultView>();

            // Uses the same tab and card status as the tombola list; the scratch screen registered
            // after it has no link.
            viewFactory.Register<Bill.ViewModels.Jeux.Grattage.GrattageListViewModel, Bill.Views.Jeux.Grattage.GrattageListPage>(Tabs.Accueil, ViewFactory.CardStatus.WithCard, Bill.ViewModels.Jeux.Grattage.GrattageListViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.Jeux.Grattage.GrattageViewModel, Bill.Views.Jeux.Grattage.GrattageView>();

            // The weko home's RootLink is also the base that the weko result link below is built
            // from.
            viewFactory.Register<Bill.ViewModels.Jeux.Weko.WekoHomeViewModel, Bill.Views.Jeux.Weko.WekoHomeView>(Tabs.Accueil, ViewFactory.CardStatus.All, Bill.ViewModels.Jeux.Weko.WekoHomeViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.Jeux.Weko.WekoPlayViewModel, Bill.Views.Jeux.Weko.WekoPlayView>();
            // The link the weko result notifications open (tormeliaheyo://jeux/weko/resultat).
            viewFactory.Register<Bill.ViewModels.Jeux.Weko.WekoResultViewModel, Bill.Views.Jeux.Weko.WekoResultView>(Tabs.Accueil, ViewFactory.CardStatus.WithCard, Bill.ViewModels.Jeux.Weko.WekoHomeViewModel.RootLink + "/resultat");
            viewFactory.Register<Bill.ViewModels.Jeux.Weko.WekoResultDetailViewModel, Bill.Views.Jeux.Weko.WekoResultDetailView>();

            // The two LuckyCart popins (e-mail confirmation and modification) are registered in
            // this area though their types live under LuckyCart.
            viewFactory.Register<Bill.ViewModels.LuckyCart.LuckyCartEmailConfirmationPopinViewModel, Bill.Views.LuckyCart.LuckyCartEmailConfirmationPopinView>();
            viewFactory.Register<Bill.ViewModels.LuckyCart.LuckyCartEmailModificationPopinViewModel, Bill.Views.LuckyCart.LuckyCartEmailModificationPopinView>();

            // The ticketing screen's types live under Culturel, and it is registered without a
            // tab, card status or link.
            viewFactory.Register<Bill.ViewModels.Culturel.BilletterieViewModel, Bill.Views.Culturel.BilletterieView>();
        }
    }
}
