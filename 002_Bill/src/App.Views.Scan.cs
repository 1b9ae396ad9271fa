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
        }
    }
}
