/*
 * Code-behind for a XAML view whose constructor only loads its markup.
 */
namespace Bill.UI.BonAchat
{
    public partial class AllCouponsVoucherView
    {
        public AllCouponsVoucherView()
        {
            // Builds the elements declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
