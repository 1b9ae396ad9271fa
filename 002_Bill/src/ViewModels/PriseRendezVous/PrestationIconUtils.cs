/*
 * Maps a service category code to an icon resource name, and to an "_inactive" variant of that
 * name when the icon should look disabled. One static lookup table is shared by every caller, and
 * the single method reads it and then appends the suffix.
 */
using System.Collections.Generic;

namespace Bill.ViewModels.PriseRendezVous
{
    public static class PrestationIconUtils
    {
        /// <summary>
        /// Keys are matched with the dictionary's default ordinal comparer, so the code must match
        /// exactly, including upper case. A code not listed here has no icon name.
        /// </summary>
        private static Dictionary<string, string> associations = new Dictionary<string, string>
        {
            { "PNEUMATIQUES", "prestations_pneus" },
            { "FREINAGE", "prestations_frenage" },
            { "VIDANGE", "prestations_vidange" },
            { "ECLAIRAGE", "prestations_eclairage" },
            { "CLIMATISATION", "prestations_clim" },
            { "TRAIN_ROULANT_MECANIQUE", "prestations_liaison" },
            { "DISTRIBUTION", "prestations_distribution" },
            { "IMMATRICULATION", "prestations_immatriculation" },
            { "ALLUMAGE", "prestations_allumage" },
            { "ECHAPPEMENT", "prestations_echappement" },
            { "ELECTRONIQUE_EMBARQUE", "prestations_electronique" },
            { "ATTELAGE", "prestations_atelage" },
            { "LAVAGE_AUTO", "prestations_lavage" },
            { "DIAGNOSTICS", "prestations_diagnostique" },
            { "MAIN_DOEUVRE", "prestations_main_doeuvre" },
            { "SERVICE", "prestations_services" },
            { "ROUES", "prestations_moto" },
            { "AMORTISSEURS", "prestations_amortissement" },
            { "EMBRAYAGE", "prestations_embrayage" },
            { "ENTRETIEN", "prestations_entretien" },
            { "MOTORISATION", "prestations_motor" },
            { "FORFAITS", "prestations_forfait" },
            { "BATTERIE", "prestations_batterie" },
            { "VISION", "prestations_vision" },
            { "VUL", "prestations_vul" }
        };

        public static string IconTypeToResourceUrl(string IconType, bool isActive)
        {
            // An unknown code gives an empty name here. A null code makes TryGetValue throw
            // ArgumentNullException.
            string iconUrl = (associations.TryGetValue(IconType, out string url)) ? url : string.Empty;

            // For example, ("VIDANGE", false) returns "prestations_vidange_inactive", and
            // ("VIDANGE", true) returns "prestations_vidange". An unknown code with isActive false
            // returns just "_inactive".
            if (!isActive) { iconUrl = iconUrl + "_inactive"; }

            return iconUrl;
        }

    }
}
