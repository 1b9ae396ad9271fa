using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Coupons ("my vouchers", the tab link "bons" of Tabs.MesBons) and the fast pass (which nothing opens).
        /// </summary>
        static partial void RegisterVouchersViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.UI.Coupons.CouponsViewModel, Bill.UI.Coupons.CouponsView>(Tabs.MesBons, ViewFactory.CardStatus.All, Tabs.MesBons.RootLink);
            viewFactory.Register<Bill.UI.Coupons.CouponDetailsViewModel, Bill.UI.Coupons.CouponDetailsView>();
            viewFactory.Register<Bill.UI.FastPass.FastPassViewModel, Bill.UI.FastPass.FastPassView>();
        }
    }
}
