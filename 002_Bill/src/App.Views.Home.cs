/*
 * Pairs the home screens' view models with their views in the view factory. Only the home view
 * gets extra arguments, the Accueil tab, CardStatus.All and that tab's RootLink; the news and
 * image popups use Register's defaults.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Home.
        /// </summary>
        static partial void RegisterHomeViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.Home.HomeViewModel, Bill.UI.Home.HomeView>(Tabs.Accueil, ViewFactory.CardStatus.All, Tabs.Accueil.RootLink);
            viewFactory.Register<Bill.ViewModels.Home.HomeNews.NewsPopupViewModel, Bill.Views.Home.HomeNews.NewsPopup>();
            viewFactory.Register<Bill.ViewModels.Divers.ImagePopupViewModel, Bill.Views.Divers.ImagePopupPage>();
        }
    }
}
