/*
 * Registers ten store view model and view pairs: the store page, itinerary, store list and map,
 * the three plan screens, concept, site list and chat. Only the store page passes arguments; the
 * rest use the defaults.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Store: information, change, plan, partners, chat.
        /// </summary>
        static partial void RegisterStoreViews(ViewFactory viewFactory)
        {
            // No tab, CardStatus.All, and a link read from MagasinViewModel.RootLink rather than
            // from a Tabs entry.
            viewFactory.Register<Bill.ViewModels.Magasin.MagasinViewModel, Bill.Views.Magasin.MagasinPage>(null, ViewFactory.CardStatus.All, Bill.ViewModels.Magasin.MagasinViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.Magasin.ItineraryViewModel, Bill.Views.Magasin.ItineraryView>();
            viewFactory.Register<Bill.ViewModels.Magasin.MagasinListViewModel, Bill.Views.Magasin.MagasinListView>();
            viewFactory.Register<Bill.ViewModels.Magasin.MagasinListMapViewModel, Bill.Views.Magasin.MagasinListMapView>();
            viewFactory.Register<Bill.ViewModels.Magasin.Plan.List.PlanHomeListViewModel, Bill.Views.Magasin.Plan.List.PlanHomeListView>();
            viewFactory.Register<Bill.ViewModels.Magasin.Plan.List.PlanItemsListViewModel, Bill.Views.Magasin.Plan.List.PlanItemsListView>();
            viewFactory.Register<Bill.ViewModels.Magasin.Plan.PlanViewModel, Bill.Views.Magasin.Plan.PlanView>();
            viewFactory.Register<Bill.ViewModels.Magasin.ConceptViewModel, Bill.Views.Magasin.Concept.ConceptPage>();
            viewFactory.Register<Bill.ViewModels.Magasin.SiteEnseigneListViewModel, Bill.Views.Magasin.SiteEnseigneListPage>();
            // The chat view is the one pair in this method whose view comes from the Bill.UI
            // namespace rather than Bill.Views.
            viewFactory.Register<Bill.ViewModels.Magasin.ChatClient.ChatClientViewModel, Bill.UI.Magasin.ChatClient.ChatClientView>();
        }
    }
}
