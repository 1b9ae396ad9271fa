/*
 * Code-behind for a modal page around a web view: the hardware back button asks the bound view
 * model to close the modal, and the forward handler steps the web view forward.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.WebContent;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.WebContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebContentPageModal : ContentPageBaseModal
    {
        public WebContentPageModal() : base(true, false)

        {
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as WebContentModalViewModel)?.CloseModalScreen();

            // Returning true consumes the back press, so the page is not popped by the platform.
            return true;
        }
        private void ForwardClicked(object sender, EventArgs e)
        {
            // Guarded so clicks without forward history do nothing.
            if (WebContentView.WebView.CanGoForward)
                WebContentView.WebView.GoForward();
        }
    }
}
