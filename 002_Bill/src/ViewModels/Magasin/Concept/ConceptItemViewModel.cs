/*
 * Wraps a concept shop response for display. It copies the id, logo URL, custom name, appointment
 * flag and optional fuel readings on top of the shared shop item data.
 */
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Referentials;

namespace Bill.ViewModels.Magasin.Concept
{
    public class ConceptItemViewModel : MagasinItemViewModel
    {
        public string ConceptId { get; }

        public override string Name { get; set; }

        public string UrlLogo { get; }

        public string CustomizedName { get; }

        public bool IsPriseRendezVousAvailable { get; }

        /// <summary>
        /// Prefers the custom name, then Name, then an empty string, so the result is never null.
        /// </summary>
        public string DisplayedName => CustomizedName ?? Name ?? string.Empty;

        public override string GoogleAnalyticsShopType => Name;

        public override string GoogleAnalyticsShopLabel => CustomizedName;

        public ConceptItemViewModel(ConceptMagasinResponse conceptMagasinResponse) : base(conceptMagasinResponse)
        {
            ConceptId = conceptMagasinResponse.ConceptId;
            UrlLogo = conceptMagasinResponse.UrlPhoto;
            CustomizedName = conceptMagasinResponse.CustomizedName;
            IsPriseRendezVousAvailable = conceptMagasinResponse.IsPriseRendezVousAvailable;
            // Null when the response has no fuel readings.
            InfoCarburants = conceptMagasinResponse.ReleveCarburants != null ? new InfoCarburantsViewModel(conceptMagasinResponse.ReleveCarburants) : null;
        }
    }
}
