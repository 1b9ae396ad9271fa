/*
 * Grid hosting a WebView that forwards each finished navigation to the bound view model's
 * page-loaded command, with the WebView as the parameter.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bill.UI.WebContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebContentView : Grid
    {
        public WebContentView()
        {
            InitializeComponent();
            // WebView exists only after InitializeComponent.
            WebView.Navigated += WebViewPageLoaded;
        }

        void WebViewPageLoaded(object sender, EventArgs e)
        {
            // The cast throws unless BindingContext derives from PageWebContentViewModelBase.
            var viewModel = (PageWebContentViewModelBase)BindingContext;
            if (viewModel.PageLoadedCommand.CanExecute(sender))
                viewModel.PageLoadedCommand.Execute(sender);
        }
    }
}
