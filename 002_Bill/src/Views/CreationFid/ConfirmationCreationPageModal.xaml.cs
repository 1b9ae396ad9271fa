/*
 * Code-behind for a page derived from ContentPageBaseModal whose constructor only loads its
 * XAML-defined layout.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CreationFid
{
    public partial class ConfirmationCreationPageModal : ContentPageBaseModal
    {
        #region Methods

        public ConfirmationCreationPageModal() : base(false, false)
        {
            // Builds the controls declared in the page's XAML, so named elements are unset before
            // this call.
            InitializeComponent();
        }

        #endregion
    }
}
