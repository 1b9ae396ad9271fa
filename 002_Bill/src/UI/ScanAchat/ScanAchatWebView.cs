using Xamarin.Forms;

namespace Bill.UI.ScanAchat
{
    /// <summary>
    /// The self-scanning web page's view. It tells the screen (MessagingCenter, sender this view)
    /// when a page starts loading ("ResetLoadingActivity") and when it has loaded ("LoadingEnd").
    /// </summary>
    public class ScanAchatWebView : WebView
    {
        public const string ResetLoadingActivityMessage = "ResetLoadingActivity";
        public const string LoadingEndMessage = "LoadingEnd";

        public ScanAchatWebView()
        {
            Navigating += (sender, e) => MessagingCenter.Send(this, ResetLoadingActivityMessage);
            Navigated += (sender, e) => MessagingCenter.Send(this, LoadingEndMessage);
        }
    }
}
