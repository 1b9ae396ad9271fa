using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Coupons
{
    /// <summary>
    /// Detail of one coupon over CouponDetailsViewModel: the page binds the view model, its content the coupon.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponDetailsView : PageModal
    {
        public CouponDetailsView()
        {
            InitializeComponent();
            Content.SetBinding(BindingContextProperty, nameof(CouponDetailsViewModel.Coupon));
        }
    }
}
