/*
 * Registers the offers tab's five view model and page pairs. Only the offers home passes a card
 * status and a link; the activable, activated and hidden lists and the detail modal use the
 * defaults.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Offers: home of the offers tab, activable / activated / hidden lists, detail.
        /// </summary>
        static partial void RegisterOffersViews(ViewFactory viewFactory)
        {
            // Passes null for the tab, unlike the Home and MaCarte roots, which name their tab,
            // while still using CardStatus.All and Tabs.Avantages.RootLink as its link.
            viewFactory.Register<Bill.ViewModels.Avantages.AvantagesHomeViewModel, Bill.Views.Avantages.AvantagesHomePage>(null, ViewFactory.CardStatus.All, Tabs.Avantages.RootLink);
            viewFactory.Register<Bill.ViewModels.Avantages.Activation.AvantagesActivableListViewModel, Bill.Views.Avantages.Activation.AvantagesActivableListPage>();
            viewFactory.Register<Bill.ViewModels.Avantages.Activated.AvantagesActivatedListViewModel, Bill.Views.Avantages.Activated.AvantagesActivatedListPage>();
            viewFactory.Register<Bill.ViewModels.Avantages.Hidden.AvantagesHiddenListViewModel, Bill.Views.Avantages.Hidden.AvantagesHiddenListPage>();
            viewFactory.Register<Bill.ViewModels.Avantages.Detail.DetailAvantagesViewModel, Bill.Views.Avantages.Detail.DetailAvantagePageModal>();
        }
    }
}
