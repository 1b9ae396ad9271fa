using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Shopping list: the list (memo tab, and the home shortcut's link), add, reorder.
        /// </summary>
        static partial void RegisterShoppingListViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.ListeMemo.ListeMemoViewModel, Bill.Views.ListeMemo.ListeMemoView>(null, ViewFactory.CardStatus.All, Tabs.Memo.RootLink, Tabs.Accueil.RootLink + "/memo");
            viewFactory.Register<Bill.ViewModels.ListeMemo.ListeMemoAddViewModel, Bill.Views.ListeMemo.ListeMemoAddView>();
            viewFactory.Register<Bill.ViewModels.ListeMemo.ListeMemoReorderViewModel, Bill.Views.ListeMemo.ListeMemoReorderView>();
        }
    }
}
