/*
 * Modal page whose content comes entirely from its XAML markup.
 */
using Bill.Controls.Navigation;
using Bill.ViewModels.Divers;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Views.Divers
{
    public partial class TutoHtmlLabelPageModal : ContentPageBaseModal
    {
        public TutoHtmlLabelPageModal()
            : base(false, false)
        {
            // Builds the controls declared in the XAML into this page.
            InitializeComponent();
        }
    }
}
