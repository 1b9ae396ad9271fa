/*
 * Data shapes exchanged with the prospectus catalogue service: a list response describing each
 * prospectus, a detail payload and response carrying its pages, and where products sit on each
 * page. Newtonsoft.Json maps the service's wire names onto the C# properties through JsonProperty,
 * and the list and detail responses inherit the shared GenericResponse fields.
 * ProspectusProductResponse also turns its four coordinates into a Xamarin.Forms Rectangle for
 * layout.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Prospectus.Catalogue
{
    public class Erratum
    {
        [JsonProperty("UrlErratum")]
        public string Url { get; set; }
    }

    public class ProspectusListItemResponse : GenericResponse
    {
        [JsonProperty("ListeProspectus")]
        public List<ProspectusItemResponse> ProspectusList { get; set; }
    }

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
        /// DateFin is not nullable, so if the key is absent it keeps DateTime.MinValue.
        /// </summary>
        [JsonProperty("DateFin")]
        public DateTime DateFin { get; set; }
        
        [JsonProperty("EstECatalogue")]
        public bool IsOnlineProspectus { get; set; }

        [JsonProperty("UrlProspectus")]
        public string UrlPropectus { get; set; }
    }

    public class PageProspectus
    {
        [JsonProperty("NoPage")]
        public int NumeroPage { get; set; }
        [JsonProperty("Produits")]
        public List<ProspectusProductResponse> Produits { get; set; }
    }

    /// <summary>
    /// A product placed on a catalogue page: its place in fractions of the page's width and height.
    /// </summary>
    public class ProspectusProductResponse
    {
        [JsonProperty("IdProduit")]
        public long Id { get; set; }

        [JsonProperty("Gauche")]
        public double Left { get; set; }

        [JsonProperty("Haut")]
        public double Top { get; set; }

        [JsonProperty("Largeur")]
        public double Width { get; set; }

        [JsonProperty("Hauteur")]
        public double Height { get; set; }

        /// <summary>
        /// Rect is rebuilt from the current values on every read and is left out of the JSON. For
        /// example, Left 0.1, Top 0.2, Width 0.3 and Height 0.4 give a rectangle at (0.1, 0.2) that
        /// is 0.3 wide and 0.4 high.
        /// </summary>
        [JsonIgnore]
        public Xamarin.Forms.Rectangle Rect => new Xamarin.Forms.Rectangle(Left, Top, Width, Height);
    }

    /// <summary>
    /// There are no JsonProperty attributes here, so the JSON keys are the property names
    /// IdProspectus and Vitesse as written.
    /// </summary>
    public class ProspectusDetailPayload
    {
        public long IdProspectus { get; set; }
        public int Vitesse { get; set; }
    }

    public class ProspectusDetailsResponse : GenericResponse
    {
        [JsonProperty("Titre")]
        public string Titre { get; set; }

        [JsonProperty("UrlPages")]
        public string UrlPages { get; set; }

        [JsonProperty("PeriodeValidite")]
        public string Validite { get; set; }

        [JsonProperty("NbPages")]
        public int PagesNumber { get; set; }

        [JsonProperty("Hauteur")]
        public int Hauteur { get; set; }

        [JsonProperty("Largeur")]
        public int Largeur { get; set; }

        [JsonProperty("Pages")]
        public List<PageProspectus> Pages { get; set; }

        /// <summary>
        /// Errata has no JsonProperty, so it binds to a JSON key matching the property name; each
        /// Erratum reads its link from UrlErratum.
        /// </summary>
        public List<Erratum> Errata { get; set; }
    }
}
