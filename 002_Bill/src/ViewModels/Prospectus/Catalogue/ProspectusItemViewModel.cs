/*
 * Wraps one prospectus entry for display. The second constructor copies each field of a
 * ProspectusItemResponse and stores the tap command supplied by the caller, so every item built
 * with that command triggers the same handler, which receives the tapped item.
 */
using Bill.Business.Models.Prospectus.Catalogue;
using Xamarin.Forms;

namespace Bill.ViewModels.Prospectus.Catalogue
{
    public class ProspectusItemViewModel
    {

        public string UrlCouverture { get; set; }
        public string Validite { get; set; }

        public Command ProspectusTappedCommand { get; }

        public bool IsOnlineProspectus { get; set; }
        public string UrlPropectus { get; set; }

        public int Vitesse { get; set; }
        public string Titre { get; set; }
        public int Id { get; set; }
        public string UniversalId { get; set; }

        /// <summary>
        /// Neither constructor sets IsBottomLeft or IsBottomRight; they stay false until the owner
        /// assigns them.
        /// </summary>
        public bool IsBottomLeft { get; set; }

        public bool IsBottomRight { get; set; }

        /// <summary>
        /// Leaves every property at its default, and ProspectusTappedCommand null, because that
        /// property has no setter and is assigned only in the other constructor.
        /// </summary>
        public ProspectusItemViewModel()
        {
        }

        public ProspectusItemViewModel(ProspectusItemResponse prospectusItemResponse, Command<ProspectusItemViewModel> prospectusTappedCommand)
        {
            this.UrlCouverture = prospectusItemResponse.UrlCouverture;
            this.Validite = prospectusItemResponse.Validite;

            // The typed Command<ProspectusItemViewModel> fits the plain Command property because
            // Command<T> derives from Command.
            this.ProspectusTappedCommand = prospectusTappedCommand;

            this.IsOnlineProspectus = prospectusItemResponse.IsOnlineProspectus;
            this.UrlPropectus = prospectusItemResponse.UrlPropectus;
            this.Vitesse = prospectusItemResponse.Vitesse;
            this.Titre = prospectusItemResponse.Titre;
            this.Id = prospectusItemResponse.Id;
            this.UniversalId = prospectusItemResponse.UniversalId;
        }

    }
}
