/*
 * Code-behind for the modal terms page; it holds no logic beyond building its XAML.
 */
using Bill.Business.Core;
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.CGU;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CGU
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsAndCondtionsPageModal : ContentPageBaseModal
    {
        /// <summary>
        /// Both base flags are false; their effect is defined by ContentPageBaseModal.
        /// </summary>
        public TermsAndCondtionsPageModal() : base(false, false)
        {
            InitializeComponent();
        }
    }
}
