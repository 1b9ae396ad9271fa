/*
 * Copies one service's fields into read-only properties for a list row. It also keeps the two
 * commands the owning page supplies, one for opening the info page and one for the time selection.
 */
using Bill.Business.Models.PriseRendezVous.Prestations;
using Xamarin.Forms;

namespace Bill.ViewModels.PriseRendezVous.Prestations
{
    public class PrestationItemViewModel
    {
        public PrestationItemViewModel(Prestation prestation,
            Command gotoInfoPageCommand,
            Command gotoPrestationHoraireSelectionCommand)
        {
            Id = prestation.Id;
            Title = prestation.Title;
            Duration = prestation.Duration;
            Description = prestation.Description;
            Price = prestation.Price;

            GotoInfoPageCommand = gotoInfoPageCommand;
            GotoPrestationHoraireSelectionCommand = gotoPrestationHoraireSelectionCommand;
        }

        public string Id  { get; }
        public string Title  { get; }
        public string Duration  { get; }
        public string Description  { get; }
        public string Price  { get; }
        /// <summary>
        /// True when either text is non-empty: an empty description with a price of "20" still
        /// gives true, and both null or empty gives false.
        /// </summary>
        public bool HasInfoPicto => !string.IsNullOrEmpty(Description) || !string.IsNullOrEmpty(Price);
        public Command GotoInfoPageCommand { get; }
        public Command GotoPrestationHoraireSelectionCommand { get; }

    }
}
