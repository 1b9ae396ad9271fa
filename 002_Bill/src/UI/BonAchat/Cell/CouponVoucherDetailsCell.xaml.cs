/*
 * A Grid whose layout comes from its XAML, exposing a bindable command taking a Voucher so the
 * host page can supply selection handling.
 */
using Bill.Models.BonAchat;
using Bill.UI.Coupons.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.BonAchat.Cell {
  public partial class CouponVoucherDetailsCell : Grid {

    /// <summary>
    /// Defaults to null, so nothing runs on selection until a Command&lt;Voucher&gt; is bound or
    /// set.
    /// </summary>
    public static readonly BindableProperty SelectCommandProperty =
      BindableProperty.Create(nameof(SelectCommand), typeof(Command<Voucher>), typeof(CouponVoucherDetailsCell), null);
    public Command<Voucher> SelectCommand {
      get => (Command<Voucher>)GetValue(SelectCommandProperty);
      set => SetValue(SelectCommandProperty, value);
    }

    public CouponVoucherDetailsCell() {
      // Builds the child views declared in the XAML.
      InitializeComponent();
    }
  }
}
