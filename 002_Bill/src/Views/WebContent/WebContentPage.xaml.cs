using Bill.Controls.Navigation;
using System;
using Xamarin.Forms.Xaml;

namespace Bill.Views.WebContent
{
    /// <summary>
    /// The web page pushed on the page stack (WebContentViewModel), as WebContentPageModal is the modal one.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebContentPage : ContentPageBase
    {
        public WebContentPage()
        {
            InitializeComponent();
        }

        private void ForwardClicked(object sender, EventArgs e)
        {
            if (WebContentView.WebView.CanGoForward)
                WebContentView.WebView.GoForward();
        }
    }
}
