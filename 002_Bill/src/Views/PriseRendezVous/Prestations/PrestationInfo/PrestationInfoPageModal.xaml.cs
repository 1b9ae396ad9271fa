/*
 * Modal page that passes two false flags to its base modal class, then loads its XAML layout.
 */
using Bill.ViewModels.PriseRendezVous.Prestations.PrestationInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.PriseRendezVous.Prestations.PrestationInfo
{
    public partial class PrestationInfoPageModal : Controls.Navigation.ContentPageBaseModal
    {
        public PrestationInfoPageModal() : base(false, false)
        {
            // Without this call the controls declared in the XAML are never created.
            this.InitializeComponent();

        }
    }
}
