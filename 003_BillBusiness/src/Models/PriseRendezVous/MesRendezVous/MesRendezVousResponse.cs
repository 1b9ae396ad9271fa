/*
 * Maps two server replies with Newtonsoft.Json: the user's appointments, split into upcoming and
 * past lists, and after-sales cases, split into ongoing and completed lists, with each case
 * carrying its dated steps. JsonProperty binds each French JSON key to a differently named C#
 * property, so a property can be renamed but a key string must match the server exactly.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.PriseRendezVous.MesRendezVous
{
    /// <summary>
    /// A missing key leaves its list null rather than empty, so callers must allow for null as well
    /// as for zero items.
    /// </summary>
    public class MesRendezVousReponse : GenericResponse
    {
        [JsonProperty("RendezVousAVenir")]
        public List<RendezVousItemResponse> RendezVousUpcoming { get; set; }

        [JsonProperty("RendezVousPasses")]
        public List<RendezVousItemResponse> RendezVousPast { get; set; }
    }

    public class RendezVousItemResponse : GenericResponse
    {
        [JsonProperty("IdRendezVous")] public string IdRendezVous { get; set; }

        [JsonProperty("IdPrestation")] public string IdPrestation { get; set; }

        [JsonProperty("IdPrestataire")] public string IdPrestataire { get; set; }

        [JsonProperty("LibellePrestation")] public string LibellePrestation { get; set; }

        [JsonProperty("LibelleCategoriePrestation")] 
        public string LibelleCategoriePrestation { get; set; }

        /// <summary>
        /// The attribute still binds to the property below despite the blank line; the JSON key is
        /// Garantie while the property is IsGarantie.
        /// </summary>
        [JsonProperty("Garantie")] 

        public bool IsGarantie { get; set; }

        [JsonProperty("IconType")]	
        public string IconType { get; set; }	

        [JsonProperty("CreneauRendezVous")]	
        public string CreneauRendezVous { get; set; }	

        [JsonProperty("NomConcept")]	
        public string ConceptName { get; set; }	

        [JsonProperty("AdresseConcept")]	
        public string ConceptAddress { get; set; }	

        [JsonProperty("NumeroTelConcept")]	
        public string ConceptPhoneNumber { get; set; }	

        /// <summary>
        /// Latitude and Longitude are non-nullable doubles, so a missing coordinate reads as 0
        /// rather than as absent.
        /// </summary>
        [JsonProperty("Latitude")]	
        public double Latitude { get; set; }	

        [JsonProperty("Longitude")]	
        public double Longitude { get; set; }	

        [JsonProperty("InfosVehicule")]	
        public string InfosVehicule { get; set; }
        [JsonProperty("ICS")]
        public string IcsString { get; set; }
    }
    
    
    
    
    public class ListDossierResponse : GenericResponse
    {
        [JsonProperty("DossiersEnCours")]
        public List<DossierItemResponse> SAVOngoingList { get; set; }

        [JsonProperty("DossiersTermines")]
        public List<DossierItemResponse> SAVCompletedList { get; set; }
    }

    public class DossierItemResponse : GenericResponse
    {
        [JsonProperty("NoDossier")] 
        public string CaseNumber { get; set; }

        [JsonProperty("Description")] 
        public string Description { get; set; }

        [JsonProperty("Garantie")] 
        public bool IsGarantie { get; set; }

        [JsonProperty("NomMagasin")] 
        public string Magasin { get; set; }

        [JsonProperty("EstSiteInternet")] 
        public bool IsFromSite { get; set; }

        /// <summary>
        /// Steps keep the order they have in the JSON array, and Newtonsoft.Json parses each Step
        /// date into a DateTime.
        /// </summary>
        [JsonProperty("Etapes")] 
        public List<Step> Steps { get; set; }
    }

    public class Step
    {
        [JsonProperty("Titre")] 
        public string Title { get; set; }

        [JsonProperty("Description")] 
        public string Description { get; set; }

        [JsonProperty("Date")] 
        public DateTime Date { get; set; }
    }
}
