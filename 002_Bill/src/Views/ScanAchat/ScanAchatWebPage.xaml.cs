/*
 * Page code for a WebView driven by its ScanAchatViewModel, which sends JavaScript under
 * "ExecuteJS" to be run in the WebView and is told when navigation ends.
 */
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.Views.ScanAchat
{
	public partial class ScanAchatWebPage
	{
		/// <summary>
		/// Null whenever BindingContext is not a ScanAchatViewModel.
		/// </summary>
		private ViewModels.ScanAchat.ScanAchatViewModel ScanAchatViewModel => BindingContext as ViewModels.ScanAchat.ScanAchatViewModel;

		public ScanAchatWebPage() : base()
		{
			InitializeComponent();
			
			// Only ScanAchatViewModel senders with a string payload reach ExecuteJS.
			MessagingCenter.Subscribe<ViewModels.ScanAchat.ScanAchatViewModel, string>(this, "ExecuteJS", (_, jsToEval) => ExecuteJS(jsToEval));
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Restarts the loading state each time the page shows; Handle_Navigated ends it.
            ScanAchatViewModel?.ResetLoading();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            Messenger.Default.Unregister(this);
        }

        void Handle_Navigated(object sender, WebNavigatedEventArgs e) => ScanAchatViewModel.LoadingWebviewEnd();

        private void ExecuteJS(string jsToEval) => WebView.Eval(jsToEval);
    }
}
