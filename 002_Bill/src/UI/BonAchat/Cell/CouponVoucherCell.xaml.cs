/*
 * Code-behind for a voucher cell that fades in once its height can hold its content grid. It gives
 * the first voucher a left margin of 20 and, on tap, runs a bindable command with the bound
 * Voucher.
 */
using Bill.Models.BonAchat;
using Xamarin.Forms;

namespace Bill.UI.BonAchat.Cell
{
    public partial class CouponVoucherCell
    {
        #region Bindable Properties

        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(
            nameof(TappedCommand), typeof(Command), typeof(CouponVoucherCell));

        #endregion

        #region Properties

        public Command TappedCommand
        {
            get => (Command)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        #endregion

        #region Constructors

        public CouponVoucherCell()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        private void HandleSizeChanged(object sender, System.EventArgs e)
        {
            // Waits until the grid has a positive height and the cell is at least that tall; for
            // example, with a grid of 80 and a cell of 60 it returns without fading.
            if (GridContent.Height <= 0 || Height < GridContent.Height) return;
            this.FadeTo(1, 500, Easing.CubicIn);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

                // Any context other than a Voucher leaves the margin unchanged.
                if (!(BindingContext is Voucher element)) return;

                if (element.IsFirstItem)
                {
                    Margin = new Thickness(20, Margin.Top, Margin.Right, Margin.Bottom);
                }
        }

        private void OnTapped(object sender, System.EventArgs e)
        {
            // Passes null when BindingContext is not a Voucher.
            TappedCommand?.Execute(BindingContext as Voucher);
        }
        #endregion
    }
}
