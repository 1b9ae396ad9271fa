/*
 * Wraps one after-sales case for the list and is passed on to the detail pages. The text
 * properties are recomputed on each read from fields copied in the constructor. The open or closed
 * state comes from the list the caller took the response from, not from the response itself.
 */
using Bill.Business.Models.PriseRendezVous.MesRendezVous;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.ViewModels.SAV
{
    public class DossierItemViewModel
    {
        public string TextGarantie
        {
            get
            {
                return IsGarantie ?
                    TextResources.Mes_SAV_Sous_Garantie :
                    TextResources.Mes_SAV_Hors_Garantie;
            }
        }

        public string CaseNumberFormatted
        {
            get => string.Format(TextResources.Mes_SAV_Case_Number_Text, CaseNumber);
        }

        public string Description { get; }
        public bool IsGarantie { get; }
        /// <summary>
        /// Settable so the list view model can flag the first item of each group as the one
        /// carrying its section header.
        /// </summary>
        public bool IsHeaderVisible { get; set; }
        public bool IsClosed { get; }
        public string MagasinFormatted
        {
            // Inserts the store name into the localized store template; the detail page builds the
            // same text from the detail response.
            get => string.Format(TextResources.Mes_SAV_Case_Magasin_Text, Magasin);
        }
        public string Magasin { get; }
        public string CaseNumber { get; }
        public Command<DossierItemViewModel> GoToDetailDossierCommand { get; }

        public DossierItemViewModel(DossierItemResponse itemResponse, bool isCompleted, Command<DossierItemViewModel> goToSAVDetailCommand)
        {
            CaseNumber = itemResponse.CaseNumber;
            Description = itemResponse.Description;
            Magasin = itemResponse.Magasin;
            IsGarantie = itemResponse.IsGarantie;
            // isCompleted is decided by the caller, which passes false for ongoing cases and true
            // for completed ones.
            IsClosed = isCompleted;
            GoToDetailDossierCommand = goToSAVDetailCommand;
        }
    }
}
