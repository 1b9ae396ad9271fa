/*
 * Registers the self-scan web page, the product info page and the scan modal. Only the product
 * info page passes arguments: no tab, CardStatus.All, and a link taken from
 * InfoProduitScanViewModel.RootLink.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Self-scanning, product scan, product sheet.
        /// </summary>
        static partial void RegisterScanViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.ScanAchat.ScanAchatViewModel, Bill.Views.ScanAchat.ScanAchatWebPage>();
            viewFactory.Register<Bill.ViewModels.Scan.InfoProduitScanViewModel, Bill.Views.Scan.InfoProduitScanPage>(null, ViewFactory.CardStatus.All, Bill.ViewModels.Scan.InfoProduitScanViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.Scan.PageModalScanViewModel, Bill.Views.Scan.ScanPageModal>();
        }
    }
}
