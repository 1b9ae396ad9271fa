using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Coupons ("my vouchers", the tab link "bons" of Tabs.MesBons), purchase vouchers, fast pass, budget, links,
        /// advantages history, More.
        /// </summary>
        static partial void RegisterVouchersViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.UI.Coupons.CouponsViewModel, Bill.UI.Coupons.CouponsView>(Tabs.MesBons, ViewFactory.CardStatus.All, Tabs.MesBons.RootLink);
            viewFactory.Register<Bill.UI.Coupons.CouponDetailsViewModel, Bill.UI.Coupons.CouponDetailsView>();
            viewFactory.Register<Bill.UI.FastPass.FastPassViewModel, Bill.UI.FastPass.FastPassView>();
        }
    }
}
