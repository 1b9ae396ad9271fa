using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Gift cards: list with total balance, PIN entry when adding, full-screen barcode.
        /// </summary>
        static partial void RegisterGiftCardsViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.CarteCadeau.CarteCadeauListViewModel, Bill.Views.CarteCadeau.CarteCadeauListPage>();
            viewFactory.Register<Bill.ViewModels.CarteCadeau.CarteCadeauSecurityPinViewModel, Bill.Views.CarteCadeau.CarteCadeauSecurityPinPopupPage>();
            viewFactory.Register<Bill.ViewModels.CarteCadeau.CarteCadeauFullscreenViewModel, Bill.Views.CarteCadeau.CarteCadeauFullscreenPageModal>();
        }
    }
}
