using Bill.Behaviors;
using Bill.Controls.Buttons;
using Bill.Controls.Navigation;
using Bill.Core;
using Bill.Models;
using Bill.Models.BonAchat;
using Bill.Models.Compte;
using Bill.Services;
using Bill.Translations;
using Bill.UI.BonAchat.Cell;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Compte
{
    [XamlFilePath("UI/Compte/MonCompteView.xaml")]
    public partial class MonCompteView : TabContentView
    {
        public MonCompteView()
        {
            __InitComponentRuntime();
        }

        private DataTemplate CreateCouponVoucherTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new CouponVoucherCell();
                // Source is this view, because each cell's BindingContext is its voucher item;
                // every cell's tap then reaches the view model's shared details command.
                cell.SetBinding(CouponVoucherCell.TappedCommandProperty,
                    new Binding("BindingContext.GoToCouponsVoucherDetailsCommand", source: this));
                return cell;
            });
        }
    }
}
