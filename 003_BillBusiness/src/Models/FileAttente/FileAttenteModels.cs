/*
 * Models in-store queues. FilesAndTicketResponse delivers the store's queues and the client's
 * tickets, with optional timing settings. Each RayonFileAttente turns its waiting count, status
 * and department type into display values. Those computed properties read only PeopleCount, Status
 * and Type, and PropertyChanged is raised only through OnPropertyChanged. TimingStatus reuses
 * TicketFileAttente.TimingStates, so a queue's display uses the same states as a ticket's.
 */
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Bill.Business.Models.FileAttente
{
    /// <summary>
    /// Contient la liste des files présentes en magasin ainsi que la liste des tickets du client courant.
    /// </summary>
    public class FilesAndTicketResponse : GenericResponse
    {
        [JsonProperty("Tickets")]
        public List<TicketFileAttente> TicketsFilleAttente { get; set; }

        [JsonProperty("Files")]
        public List<RayonFileAttente> FileAttente { get; set; }

        /// <summary>
        /// These three settings are nullable, so a missing or null key leaves null, which stays
        /// distinguishable from an explicit 0.
        /// </summary>
        [JsonProperty("RafraichissementSecondes")]
        public int? RefreshTimingSeconds { get; set; }

        [JsonProperty("ValiditeTicketMinutes")]
        public int? ValidityTicketMinutes { get; set; }

        [JsonProperty("TempoTicketAppeleSecondes")]
        public int? TempoTicketAppeleSeconds { get; set; }
    }

    public class RayonFileAttente : INotifyPropertyChanged
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Libelle")]
        public string Name { get; set; }

        [JsonProperty("NombrePersonnes")]
        public int PeopleCount { get; set; }

        [JsonProperty("Statut")]
        public RayonFileAttenteStatus Status { get; set; }

        /// <summary>
        /// The members carry no explicit values, so Autre is 0 and the rest follow in order; an
        /// integer TypeFile maps by position, so inserting or reordering members changes which
        /// department is read.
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

        /// <summary>
        /// More than 3 people gives Later, 1 to 3 gives Almost, exactly 0 gives Now, and only a
        /// negative count reaches Passed; for example, 5 gives Later and 2 gives Almost.
        /// </summary>
        public TicketFileAttente.TimingStates TimingStatus
        {
            get
            {
                if (PeopleCount > 3)
                    return TicketFileAttente.TimingStates.Later;
                else if (PeopleCount > 0)
                    return TicketFileAttente.TimingStates.Almost;
                else if (PeopleCount == 0)
                    return TicketFileAttente.TimingStates.Now;
                return TicketFileAttente.TimingStates.Passed;
            }
        }

        /// <summary>
        /// Only the Now state yields the empty-queue text. Every other count, negative included,
        /// gets the waiting text, whose format receives just the noun and verb, chosen singular
        /// when PeopleCount is exactly 1 and plural otherwise.
        /// </summary>
        public string TimingStatusText
        {
            get
            {
                if (TimingStatus == TicketFileAttente.TimingStates.Now)
                    return TextResources.File_Details_StatutVide;
                else
                {
                    var personsText = PeopleCount == 1 ? TextResources.File_Ticket_Personne : TextResources.File_Ticket_Personnes;
                    var verbText = PeopleCount == 1 ? TextResources.File_Commun_Est : TextResources.File_Commun_Sont;
                    return string.Format(TextResources.File_Details_StatutAttente, personsText, verbText);
                }
            }
        }

        /// <summary>
        /// For an open queue this returns just the noun, singular for 0 or 1 and plural above;
        /// closed and no-ticket queues get their own texts, and any other status an empty string.
        /// </summary>
        public string StatusText
        {
            get
            {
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

        /// <summary>
        /// Only closed and no-ticket queues have an image name; every other status, open included,
        /// returns an empty string.
        /// </summary>
        public string StatusImage
        {
            get
            {
                switch (Status)
                {
                    case RayonFileAttenteStatus.Closed:
                        return "fileattente_rayon_ferme";
                    case RayonFileAttenteStatus.NoTicketFile:
                        return "fileattente_rayon_sansticket";
                    default:
                        return string.Empty;
                }
            }
        }

        [JsonProperty("TypeFile")]
        public RayonFileAttenteType Type { get; set; }

        /// <summary>
        /// Falls back to the generic store tab image for Autre or any unlisted value, whereas
        /// HeaderIllustration falls back to an empty string.
        /// </summary>
        public string RayonIllustration => GetIllustrationByRayonType("fileattente_rayon", "commun_tabbar_magasin");

        public string HeaderIllustration => GetIllustrationByRayonType("fileattente_header", string.Empty);

        /// <summary>
        /// Appends a fixed suffix per department to the given prefix; for example, Boucherie with
        /// prefix "fileattente_rayon" gives "fileattente_rayon_boucherie".
        /// </summary>
        private string GetIllustrationByRayonType(string illustrationName, string defaultIllustration)
        {
            switch (Type)
            {
                case RayonFileAttenteType.Boulangerie:
                    return illustrationName + "_boulangerie";
                case RayonFileAttenteType.Fromagerie:
                    return illustrationName + "_fromagerie";
                case RayonFileAttenteType.Boucherie:
                    return illustrationName + "_boucherie";
                case RayonFileAttenteType.Charcuterie:
                    return illustrationName + "_charcuterie";
                case RayonFileAttenteType.Poissonnerie:
                    return illustrationName + "_poissonnerie";
                case RayonFileAttenteType.Patisserie:
                    return illustrationName + "_patisserie";
                case RayonFileAttenteType.Jardinerie:
                    return illustrationName + "_jardinerie";
                case RayonFileAttenteType.FruitsEtLegumes:
                    return illustrationName + "_fruitsEtLegumes";
                case RayonFileAttenteType.ManegeABijoux:
                    return illustrationName + "_manegeABijoux";
                default:
                    return defaultIllustration;
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// No setter raises this event; listeners hear of changes to the computed properties only
        /// when callers pass their names to OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
