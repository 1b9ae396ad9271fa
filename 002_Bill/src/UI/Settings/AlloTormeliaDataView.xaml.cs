/*
 * Loads its compiled XAML layout and, after each web navigation, passes the navigation sender to
 * the bound view model's page-loaded command when that command accepts it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.ViewModels.AlloTormelia;

namespace Bill.UI.Settings
{
    /// <summary>
    /// 	<see cref="Controls.Navigation.TabContentView"/> bound to an <see cref="AlloTormeliaDataViewModel"/>.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlloTormeliaDataView : Controls.Navigation.TabContentView
    {
        public AlloTormeliaDataView()
        {
            InitializeComponent();
        }

        void HandleNavigated(object sender, WebNavigatedEventArgs e)
        {
            // BindingContext must already be an AlloTormeliaDataViewModel, because the direct cast
            // throws for any other type.
            var viewModel = (AlloTormeliaDataViewModel)BindingContext;
            // The same sender is checked and then executed, so the command runs only when it
            // accepts that argument.
            if (viewModel.PageLoadedCommand.CanExecute(sender))
                viewModel.PageLoadedCommand.Execute(sender);
        }
    }
}
