/*
 * Modal page code-behind whose layout is loaded from its XAML markup.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.CGU
{
    public partial class TermsAndCondtionsModalView : ContentPageBaseModal
    {
        /// <summary>
        /// Passes false for both base constructor flags.
        /// </summary>
        public TermsAndCondtionsModalView() : base(false, false)
        {
            InitializeComponent();
        }
    }
}
