/*
 * Code-behind for a modal Xamarin.Forms page whose layout comes from compiled XAML; the
 * constructor passes two false flags to the modal base page.
 */
using Bill.Controls;
using Bill.Controls.Form;
using Bill.Controls.Navigation;
using Bill.Core.Commands;
using Bill.ViewModels.Compte.PersonalData;
using Bill.ViewModels.CreationFid;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace Bill.Views.CreationFid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInformationStepPageModal : ContentPageBaseModal
    {
        public UserInformationStepPageModal() : base(false, false)
        {
            // Builds the elements declared in the XAML; without this call the page would show none
            // of them.
            InitializeComponent();
        }
    }
}
