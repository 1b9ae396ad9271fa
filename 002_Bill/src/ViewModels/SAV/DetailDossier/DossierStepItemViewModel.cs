/*
 * Describes one step of an after-sales case timeline. The constructor copies the step's fields and
 * turns the position and closed flags supplied by DetailDossierViewModel into read-only booleans.
 */
using Bill.Business.Models.PriseRendezVous.MesRendezVous;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.ViewModels.SAV.DetailDossier
{
    public class DossierStepItemViewModel
    {
        public DossierStepItemViewModel(Step response, bool isFirstItem, bool isLastItem, bool isClosed)
        {
            Title = response.Title;
            Description = response.Description;
            Date = response.Date;
            IsFirstItem = isFirstItem;
            IsLastItem = isLastItem;
            // Both combined flags are false for every step except the last. For the last step
            // exactly one is true: closed when isClosed is true, in progress otherwise.
            IsLastItemAndIsClosed = isLastItem && isClosed;
            IsLastItemAndIsInProgress = isLastItem && !isClosed;
        }

        public string TitleWithDateFormatted {
            // Produces "date : title", with the date in its short formatted form.
            get => string.Format("{0} : {1}", Date.ToFormattedShortDate(), Title);
        }

        public string Title { get; }
        public string Description { get; }
        public System.DateTime Date { get; }
        public bool IsFirstItem { get; }

        public bool IsLastItem { get; }
        public bool IsLastItemAndIsClosed { get; }
        public bool IsLastItemAndIsInProgress { get; }
    }
}
