/*
 * Code-behind for a page that passes each completed web navigation to its bound view model's
 * PageLoadedCommand, with the web view as the argument.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.Culturel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Culturel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BilletterieView : ContentPageBase
    {
        public BilletterieView()
        {
            InitializeComponent();
        }

        void Handle_Navigated(object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            // BindingContext must already hold a BilletterieViewModel when navigation completes.
            BilletterieViewModel viewModel = (BilletterieViewModel)BindingContext;
            // The command runs only if CanExecute allows it.
            if (viewModel.PageLoadedCommand.CanExecute(sender))
            {
                viewModel.PageLoadedCommand.Execute(sender);
            }
        }
    }
}
