/*
 * Registers the fuel area's single screen, a selection popin kept under the home's carburant
 * namespaces, with no tab, card status or link.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Fuel.
        /// </summary>
        static partial void RegisterFuelViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.Home.HomeCarburant.CarburantSelectPopinViewModel, Bill.Views.Home.HomeCarburant.CarburantSelectPopinView>();
        }
    }
}
