/*
 * Grid code-behind that passes each Navigated event of its WebView to the bound view model's
 * PageLoadedCommand, with the web view as the command parameter.
 */
using Bill.ViewModels.WebContent;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Bill.Views.WebContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebContentView : Grid

    {
        public WebContentView()
        {
            InitializeComponent();
            WebView.Navigated += WebViewPageLoaded;
        }

        private void WebViewPageLoaded(object sender, EventArgs e)
        {
            // Hard cast: a binding context of another type throws here, and a null one throws on
            // the next line.
            var context = (WebContentViewModelBase)BindingContext;
            if (context.PageLoadedCommand.CanExecute(sender))
                context.PageLoadedCommand.Execute(sender);
        }
    }
}
