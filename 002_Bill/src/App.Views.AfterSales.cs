/*
 * Pairs the three after-sales screens (case list, case detail, full-screen case view) with their
 * pages, using the two-type Register, so none gets a tab, card status or link template.
 */
using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// After-sales cases: list, detail with its timeline, full-screen case barcode.
        /// </summary>
        static partial void RegisterAfterSalesViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.SAV.ListDossierViewModel, Bill.Views.SAV.ListDossiersPage>();
            viewFactory.Register<Bill.ViewModels.SAV.DetailDossier.DetailDossierViewModel, Bill.Views.SAV.DetailDossier.DetailDossierPage>();
            viewFactory.Register<Bill.ViewModels.SAV.DetailDossier.FullscreenDossierViewModel, Bill.Views.SAV.DetailDossier.FullscreenDossierPage>();
        }
    }
}
