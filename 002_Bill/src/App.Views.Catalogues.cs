/*
 * Pairs the catalogue screens and the product sheet screens with their views. Only the catalogue
 * list is registered as a link target.
 */
using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Catalogues (list, reader, errata) and the product sheet they and the scan open.
        /// </summary>
        static partial void RegisterCataloguesViews(ViewFactory viewFactory)
        {
            // The tab argument is null, so the list gets its RootLink and CardStatus.All but no
            // tab, unlike the account hub, which names Tabs.Compte.
            viewFactory.Register<Bill.ViewModels.Prospectus.Catalogue.ProspectusListViewModel, Bill.Views.Prospectus.Catalogue.ProspectusListView>(null, ViewFactory.CardStatus.All, Bill.ViewModels.Prospectus.Catalogue.ProspectusListViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.Prospectus.Catalogue.ProspectusReaderViewModel, Bill.Views.Prospectus.Catalogue.ProspectusReaderView>();
            viewFactory.Register<Bill.ViewModels.Prospectus.Catalogue.ErrataReaderPageViewModel, Bill.Views.Prospectus.Catalogue.ErrataReaderPage>();
            // The product sheet and its video player are registered with the two-type Register,
            // with no tab or link of their own.
            viewFactory.Register<Bill.ViewModels.InfoProduit.InfoProduitViewModel, Bill.Views.InfoProduit.InfoProduitPage>();
            // The video player's view is a popup page type, not a modal or tab page.
            viewFactory.Register<Bill.ViewModels.InfoProduit.InfoProduitVideoPlayerViewModel, Bill.Views.InfoProduit.InfoProduitVideoPlayerPopupPage>();
        }
    }
}
