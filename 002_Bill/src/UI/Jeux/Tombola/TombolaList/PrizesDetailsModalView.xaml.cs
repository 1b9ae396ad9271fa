/*
 * Modal page for tombola prize details; each prize image sets its own picture from the prize's
 * rank whenever its binding context changes.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Data = Bill.Data;
using Bill.Models.Jeux;
using Bill.Controls.Navigation;
using Bill.Helpers;

namespace Bill.UI.Jeux.Tombola.TombolaList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrizesDetailsModalView : PageModal
    {
         public PrizesDetailsModalView() : base(false, false)
        {
            InitializeComponent();
        }

        private void PrizeBindingContextChanged(object sender, EventArgs e)
        {
            var e_image = (Image)sender;
            var prize = e_image.BindingContext as Prize;
            // Contexts that aren't a Prize leave the image unchanged.
            if (prize == null) return;
            // Rank 3 or less names a numbered resource, e.g. rank 2 gives
            // "tombola_accueil_fagnonLot2"; higher ranks clear the image.
            e_image.Source = prize.Rang <= 3 ? $"tombola_accueil_fagnonLot{prize.Rang}" : null;
        }




    }

}
