/*
 * Extends the shop item view model with concept data read from a ConceptMagasinResponse: logo URL,
 * customized name, booking availability and concept id. The base constructor handles the rest of
 * the response. DisplayedName prefers the customized name over Name, and the analytics overrides
 * report Name as the shop type and CustomizedName as the label.
 */
using Bill.Business.Models.Referentials;
using Bill.Business.Utils.Extensions;

namespace Bill.ViewModels.Magasin
{
    public class ConceptItemViewModel : MagasinItemViewModel
    {
        #region Properties 

        public override string Name { get; set; }

        public string UrlLogo { get; set; }

        public string CustomizedName { get; set; }

        public bool IsPriseRendezVousAvailable { get; }

        // The concept's own id (IdConcept), which the appointment booking sends.
        public string ConceptId { get; }

        public string DisplayedName
        {
            get
            {
                // A customized name made only of whitespace counts as missing and falls through to
                // Name.
                if (!string.IsNullOrWhiteSpace(CustomizedName))
                {
                    return CustomizedName;
                }
                // A null or blank Name gives string.Empty instead of null.
                if (string.IsNullOrWhiteSpace(Name))
                {
                    return string.Empty;
                }
                return Name;
            }
        }

        public override string GoogleAnalyticsShopType => Name;

        public override string GoogleAnalyticsShopLabel => CustomizedName;

        #endregion


        #region Constructor

        public ConceptItemViewModel(ConceptMagasinResponse conceptMagasinResponse) : base(conceptMagasinResponse)
        {
            UrlLogo = conceptMagasinResponse.UrlPhoto;
            CustomizedName = conceptMagasinResponse.CustomizedName;
            IsPriseRendezVousAvailable = conceptMagasinResponse.IsPriseRendezVousAvailable;
            ConceptId = conceptMagasinResponse.ConceptId;
        }

        #endregion

    }
}
