/*
 * Models one leaflet twice. ProspectusItemResponse reads it from JSON, and ProspectusItemViewModel
 * copies the fields a list item shows and adds a tap command. The view model leaves out Height,
 * Width and DateFin. The caller passes the command in, so items built with the same command share
 * one handler typed to take a ProspectusItemViewModel.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Bill.Models.Prospectus.Catalogue
{
    public class ProspectusItemResponse
    {
        [JsonProperty("IdProspectus")]
        public int Id { get; set; }

        [JsonProperty("CodeProspectus")]
        public string UniversalId { get; set; }

        [JsonProperty("UrlCouverture")]
        public string UrlCouverture { get; set; }

        [JsonProperty("PeriodeValidite")]
        public string Validite { get; set; }

        [JsonProperty("Vitesse")]
        public int Vitesse { get; set; }

        [JsonProperty("Hauteur")]
        public int Height { get; set; }

        [JsonProperty("Largeur")]
        public int Width { get; set; }

        [JsonProperty("Titre")]
        public string Titre { get; set; }

        /// <summary>
        /// DateTime is not nullable, so a missing DateFin stays DateTime.MinValue.
        /// </summary>
        [JsonProperty("DateFin")]
        public DateTime DateFin { get; set; }

        [JsonProperty("EstECatalogue")]
        public bool IsOnlineProspectus { get; set; }

        [JsonProperty("UrlProspectus")]
        public string UrlPropectus { get; set; }
    }

    public class ProspectusItemViewModel
    {
        public string UrlCouverture { get; set; }

        public string Validite { get; set; }

        public bool IsOnlineProspectus { get; set; }

        public string UrlPropectus { get; set; }

        public int Vitesse { get; set; }

        public string Titre { get; set; }

        public int Id { get; set; }

        public string UniversalId { get; set; }

        /// <summary>
        /// Get-only: only the second constructor sets it, so an instance made with the
        /// parameterless constructor has it null.
        /// </summary>
        public Command ProspectusTappedCommand { get; }

        public ProspectusItemViewModel()
        {
        }

        /// <summary>
        /// Command&lt;ProspectusItemViewModel&gt; derives from Command, so it is stored in the
        /// Command-typed property without a cast.
        /// </summary>
        public ProspectusItemViewModel(ProspectusItemResponse prospectusItemResponse, Command<ProspectusItemViewModel> prospectusTappedCommand)
        {
            UrlCouverture = prospectusItemResponse.UrlCouverture;
            Validite = prospectusItemResponse.Validite;
            ProspectusTappedCommand = prospectusTappedCommand;
            IsOnlineProspectus = prospectusItemResponse.IsOnlineProspectus;
            UrlPropectus = prospectusItemResponse.UrlPropectus;
            Vitesse = prospectusItemResponse.Vitesse;
            Titre = prospectusItemResponse.Titre;
            Id = prospectusItemResponse.Id;
            UniversalId = prospectusItemResponse.UniversalId;
        }
    }
}
