/*
 * Code-behind for a Xamarin.Forms page with compiled XAML, where a click handler opens a date
 * picker.
 */
using Bill.ViewModels.PriseRendezVous;
using Bill.ViewModels.PriseRendezVous.Prestations.PrestationDateAndTimeSelection;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.PriseRendezVous.PrestationDateAndTimeSelection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrestationDateAndTimeSelectionPage
    {
        public PrestationDateAndTimeSelectionPage()
        {
            // This must run first, because it builds the XAML elements, including DatePicker.
            InitializeComponent();
        }

        private void ChooseStartingDateClicked(object sender, EventArgs e)
        {
            // Focusing a Xamarin.Forms DatePicker opens its platform date dialog.
            DatePicker.Focus();
        }
    }
}
