/*
 * Code-behind for a modal prize-details page; whenever a prize image receives a new binding
 * context, it picks that image's source from the prize's rank.
 */
using System;
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;
using Bill.ViewModels.Jeux.Tombola.TombolaList;
using Xamarin.Forms;
using Bill.Business.Models.Jeux;

namespace Bill.Views.Jeux.Tombola.TombolaList
{
    public partial class PrizesDetailsModalView : ContentPageBaseModal
    {
        public PrizesDetailsModalView() : base(false, false)
        {
            InitializeComponent();
        }
        
        private void PrizeBindingContextChanged(object sender, EventArgs e)
        {
            var image = (Image) sender;
            var prize = image.BindingContext as Prize;
            // A context that is null or not a Prize leaves the current source unchanged.
            if (prize == default)
                return;

            // Rank 2 yields "tombola_accueil_fagnonLot2"; rank 4 or higher sets null, clearing any
            // image previously shown.
            image.Source = prize.Rang > 3 ? null : $"tombola_accueil_fagnonLot{prize.Rang}";
        }
    }
}
