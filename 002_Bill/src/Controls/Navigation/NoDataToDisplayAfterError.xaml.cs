/*
 * Content view that refreshes its title and description each time it becomes visible, choosing an
 * unexpected-error message when the device has internet access and a no-connection message
 * otherwise.
 */
using System.Runtime.CompilerServices;
using Bill.Business.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls.Navigation
{
    public partial class NoDataToDisplayAfterError : ContentView
    {
        public NoDataToDisplayAfterError()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(IsVisible) && IsVisible)
            {
                // Only access above ConstrainedInternet in the NetworkAccess enum counts as
                // connected, so constrained, local-only, none and unknown access all show the
                // no-connection text.
                var isConnected = Connectivity.NetworkAccess > NetworkAccess.ConstrainedInternet;

                LabelTitle.Text = isConnected ? TextResources.Commun_ErreurInattendue_Titre : TextResources.Commun_EmptyMode_PasConnexion;
                LabelDescription.Text = isConnected ? TextResources.Commun_ErreurInattendue_Description : TextResources.Commun_PasDeConnexion_Description;
            }
        }
    }
}
