/*
 * Registers four selection and market view model and view pairs, all with Register's default
 * arguments. None of them is given a tab, a card status or a link here, and the file does not
 * import Bill.UI.TabControl.
 */
using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// My selection, the market (selection by category, product detail, label popin).
        /// </summary>
        static partial void RegisterSelectionAndMarketViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.MaSelection.MaSelectionListViewModel, Bill.Views.MaSelection.MaSelectionListView>();
            viewFactory.Register<Bill.ViewModels.Marche.LaSelection.MarcheSelectionViewModel, Bill.Views.Marche.LaSelection.MarcheSelectionView>();
            viewFactory.Register<Bill.ViewModels.Marche.MarcheDetailViewModel, Bill.Views.Marche.MarcheDetailView>();
            viewFactory.Register<Bill.ViewModels.Marche.MarcheDetailLabelPopInViewModel, Bill.Views.Marche.MarcheDetailLabelPopInView>();
        }
    }
}
