/*
 * Code-behind for a popup page whose layout comes from its paired XAML markup.
 */
using Bill.ViewModels.LuckyCart;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.LuckyCart
{
    public partial class LuckyCartEmailConfirmationPopinView : Controls.Navigation.PopupPageBase
    {
        public LuckyCartEmailConfirmationPopinView()
        {
            // Builds the XAML-declared controls, which must exist before any of them are used.
            InitializeComponent();
        }
    }
}
