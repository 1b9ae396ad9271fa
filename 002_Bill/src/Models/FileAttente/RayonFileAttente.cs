/*
 * Describes one waiting queue and turns its raw state into display values. Server JSON fills Id,
 * Name, PeopleCount, Status and Type, and every other property is computed on read from those.
 * PeopleCount drives the timing state and its text, Status picks the status label and image, and
 * Type picks illustration resource names through one shared switch.
 */
using Bill.Business.Resources;
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Bill.Business.Models.FileAttente;

namespace Bill.Models.FileAttente
{
    public class RayonFileAttente : INotifyPropertyChanged
    {
        /// <summary>
        /// Autre is the first member, so it has value 0 and is what Type holds when TYPE_FILE is
        /// absent; it and any unlisted value fall to the default illustration.
        /// </summary>
        public enum RayonFileAttenteType
        {
            Autre,
            Boulangerie,
            Fromagerie,
            Boucherie,
            Charcuterie,
            Poissonnerie,
            Patisserie,
            Jardinerie,
            FruitsEtLegumes,
            ManegeABijoux
        }

        [JsonProperty("ID")]
        public string Id { get; set; }

        [JsonProperty("LIBELLE")]
        public string Name { get; set; }

        [JsonProperty("NOMBRE_PERSONNES")]
        public int PeopleCount { get; set; }

        [JsonProperty("STATUT")]
        public RayonFileAttenteStatus Status { get; set; }

        /// <summary>
        /// Buckets the queue length: above 3 is Later, 1 to 3 is Almost, exactly 0 is Now, and only
        /// a negative count gives Passed. For example PeopleCount 2 yields Almost.
        /// </summary>
        public TicketFileAttente.TimingStates TimingStatus
        {
            get
            {
                if (PeopleCount > 3)
                {
                    return TicketFileAttente.TimingStates.Later;
                }
                else if (PeopleCount > 0)
                {
                    return TicketFileAttente.TimingStates.Almost;
                }
                else if (PeopleCount == 0)
                {
                    return TicketFileAttente.TimingStates.Now;
                }
                else
                {
                    return TicketFileAttente.TimingStates.Passed;
                }
            }
        }

        public string TimingStatusText
        {
            get
            {
                // Now yields the empty-queue text; otherwise the wait template receives only
                // singular or plural wording chosen by PeopleCount == 1, not the count itself.
                return TimingStatus == TicketFileAttente.TimingStates.Now ? TextResources.File_Details_StatutVide :
                    string.Format(TextResources.File_Details_StatutAttente, PeopleCount == 1 ? TextResources.File_Ticket_Personne : TextResources.File_Ticket_Personnes, PeopleCount == 1 ? TextResources.File_Commun_Est : TextResources.File_Commun_Sont);
            }
        }

        public string StatusText
        {
            get
            {
                // Open yields only a singular or plural noun, with 0 and 1 both taking the
                // singular; Closed and NoTicketFile have their own labels, and any other status
                // gives an empty string.
                switch (Status)
                {
                    case RayonFileAttenteStatus.Open:
                        return PeopleCount <= 1 ? TextResources.File_Ticket_Personne : TextResources.File_Ticket_Personnes;
                    case RayonFileAttenteStatus.Closed:
                        return TextResources.File_Rayon_Ferme;
                    case RayonFileAttenteStatus.NoTicketFile:
                        return TextResources.File_Rayon_SansTicket;
                    default:
                        return string.Empty;
                }
            }
        }

        public string StatusImage
        {
            get
            {
                // Only Closed and NoTicketFile have an image name; Open and any other status
                // return an empty string.
                switch (Status)
                {
                    case RayonFileAttenteStatus.Open:
                        return string.Empty;
                    case RayonFileAttenteStatus.Closed:
                        return "fileattente_rayon_ferme";
                    case RayonFileAttenteStatus.NoTicketFile:
                        return "fileattente_rayon_sansticket";
                    default:
                        return string.Empty;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// No property here raises this on its own; call it after changing a bound value, including
        /// the computed properties that depend on it.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [JsonProperty("TYPE_FILE")]
        public RayonFileAttenteType Type { get; set; }

        public string RayonIllustration
        {
            get
            {
                // Falls back to commun_tabbar_magasin when Type has no dedicated illustration.
                return GetIllustrationByRayonType("fileattente_rayon", "commun_tabbar_magasin");
            }
        }

        public string HeaderIllustration
        {
            get
            {
                // No fallback image: for Autre or unlisted types the header name is an empty
                // string.
                return GetIllustrationByRayonType("fileattente_header", string.Empty);
            }
        }

        private string GetIllustrationByRayonType(string illustrationName, string defaultIllustration)
        {
            // Appends a per-type suffix to the prefix, e.g. Boulangerie with prefix
            // fileattente_rayon gives fileattente_rayon_boulangerie; suffix casing is kept as
            // written, as in fruitsEtLegumes.
            switch (Type)
            {
                case RayonFileAttenteType.Boulangerie:
                    return $"{illustrationName}_boulangerie";
                case RayonFileAttenteType.Fromagerie:
                    return $"{illustrationName}_fromagerie";
                case RayonFileAttenteType.Boucherie:
                    return $"{illustrationName}_boucherie";
                case RayonFileAttenteType.Charcuterie:
                    return $"{illustrationName}_charcuterie";
                case RayonFileAttenteType.Poissonnerie:
                    return $"{illustrationName}_poissonnerie";
                case RayonFileAttenteType.Patisserie:
                    return $"{illustrationName}_patisserie";
                case RayonFileAttenteType.Jardinerie:
                    return $"{illustrationName}_jardinerie";
                case RayonFileAttenteType.FruitsEtLegumes:
                    return $"{illustrationName}_fruitsEtLegumes";
                case RayonFileAttenteType.ManegeABijoux:
                    return $"{illustrationName}_manegeABijoux";
                default:
                    return defaultIllustration;
            }
        }
    }
}
