/*
 * Starts the scan view once the page has a positive height, from whichever of layout or appearing
 * comes first, and disposes it when the page disappears, so each showing gets a fresh start.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.Scan;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace Bill.Views.Scan
{
    public partial class ScanPageModal : ContentPageBaseModal
    {
        /// <summary>
        /// Guards against a second InitializeScanView call, since both OnSizeAllocated and
        /// OnAppearing can fire while shown.
        /// </summary>
        private bool _initialized;

        public ScanPageModal() : base(false, false) => InitializeComponent();

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // A height of zero or less means no layout yet, so initialization waits for a later
            // call.
            if (!(height > 0) || _initialized)
                return;

            ScanView.InitializeScanView();

            _initialized = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ScanView.Dispose();
            // Cleared so the next OnAppearing or layout pass initializes again.
            _initialized = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!(Height > 0) || _initialized)
                return;

            ScanView.InitializeScanView();

            _initialized = true;
        }
    }
}
