/*
 * Grid block for the home screen whose height comes from a shared HomeView size constant; its
 * register button handler opens the pre-login screen as a modal page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Business.Resources;
using Bill.Services;
using Bill.ViewModels.Compte.Login;

namespace Bill.UI.Home
{
    public partial class Home_UserNoFid : Grid
    {
        public Home_UserNoFid() : base()
        {
            HeightRequest = HomeView.MonCompteNoFidBlockSize;
            InitializeComponent();
        }

        private void GotToRegisterClicked(object sender, EventArgs e)
        {
            // The navigation service is looked up on every click.
            DependencyService.Get<NavigationService>().PushModal<PreLoginViewModel>();
        }
    }
}
