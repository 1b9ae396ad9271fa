/*
 * Code-behind for the FastPass tab. When the web view finishes navigating, it forwards the sender
 * to the bound view model's PageLoadedCommand, which clears the loading state.
 */
using Bill.Controls.Navigation;
using Bill.Business.Resources;
using Bill.Effects;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.FastPass
{
    public partial class FastPassView : TabContentView
    {
        public FastPassView()
        {
            InitializeComponent();
        }

        private void HandleNavigated(object sender, WebNavigatedEventArgs e)
        {
            // The cast assumes BindingContext is a FastPassViewModel by the time navigation ends;
            // any other type throws.
            FastPassViewModel viewModel = (FastPassViewModel)BindingContext;
            if (viewModel.PageLoadedCommand.CanExecute(sender))
                viewModel.PageLoadedCommand.Execute(sender);
        }
    }
}
