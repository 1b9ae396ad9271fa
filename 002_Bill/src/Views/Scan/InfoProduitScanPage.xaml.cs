/*
 * Hosts ScanView, initializing it on first appearance, calling Repose on later ones, and disposing
 * it whenever the page disappears.
 */
using Bill.Business.Resources;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Scan
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InfoProduitScanPage
	{
		private bool _initialized;
		public InfoProduitScanPage()
		{
			InitializeComponent();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			ScanView.Dispose();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Never reset, so after Dispose a return calls Repose, not initialization again.
			if (!_initialized)
			{
				ScanView.InitializeScanView();
				_initialized = true;
			}
			else
				ScanView.Repose();
		}
	}
}
