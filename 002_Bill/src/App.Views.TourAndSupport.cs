/*
 * Registers the navigation tutorial page and the support data view from UI.Settings, both with
 * Register's default arguments.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Guided tour, support page.
        /// </summary>
        static partial void RegisterTourAndSupportViews(ViewFactory viewFactory)
        {
            viewFactory.Register<ViewModels.NavigationTutorial.NavigationTutorialViewModel, Views.NavigationTutorial.NavigationTutorialPage>();
            viewFactory.Register<ViewModels.AlloTormelia.AlloTormeliaDataViewModel, UI.Settings.AlloTormeliaDataView>();
        }
    }
}
