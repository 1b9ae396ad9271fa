/*
 * Ties the scan tab's scanner to the tab's visibility: the ScanView is disposed whenever the tab
 * disappears and has Repose called on every appearance except the first.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using Bill.Controls.Navigation;
using Bill.Data;

namespace Bill.UI.Scan
{
    [XamlFilePath("UI/Scan/InfoProduitScanView.xaml")]
    public partial class InfoProduitScanView : TabContentView
    {
        public InfoProduitScanView() :
            base()
        {
            InitializeComponent();
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // Runs after the base handling, so the scanner is released last.
            ScanView.Dispose();
        }

        bool _initialized = false;
        public override void OnAppearing()
        {
            base.OnAppearing();
            // The flag flips only once, so every later appearance reaches Repose.
            if (!_initialized)
            {
                _initialized = true;
                return; // the ScanView is about to get initialized by creation time
            }
            ScanView.Repose();
        }
    }
}
