/*
 * Wraps a deserialized partner list for display, exposing its title and items as read-only
 * properties.
 */
using System.Collections.Generic;

namespace Bill.Business.Models.Partenaire
{
    public class ListePartenairesItemViewModel
    {
        public string Libelle { get; }

        public List<PartenaireResponse> Partenaires { get; }

        public ListePartenairesItemViewModel(ListePartenairesResponse listePartenaires)
        {
            this.Libelle = listePartenaires.Libelle;
            // The list reference is shared with the response, not copied, so changes to one show
            // in the other.
            this.Partenaires = listePartenaires.Partenaires;
        }
    }
}
