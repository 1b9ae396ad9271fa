/*
 * Deserialization model for the home screen response, extending GenericResponse. Banners arrive in
 * top and bottom lists plus single middle and QELMC banners, all of type BannerResponse, and news
 * comes as an array. NewsResponse and LastTicketResponse are nested payload shapes that exist only
 * to be filled from this response. The last ticket gives a date, a ticket number and store
 * identity, each mapped from a French JSON key.
 */
using System;
using System.Collections.Generic;
using Bill.Business.Models.Banners;
using Bill.Business.Services.Http;
using Newtonsoft.Json;

namespace Bill.Business.Models.Home
{
    public class HomeInformation : GenericResponse
    {
        [JsonProperty("BannieresHautes")]
        public List<BannerResponse> BannerTopList { get; set; }

        [JsonProperty("BannieresBasses")]
        public List<BannerResponse> BannerBottomList { get; set; }

        /// <summary>
        /// A single object rather than a list, so an absent key leaves it null instead of empty.
        /// </summary>
        [JsonProperty("BanniereMilieu")]
        public BannerResponse BannerMiddle { get; set; }

        /// <summary>
        /// An array rather than a List, so code that reads it must not try to add items.
        /// </summary>
        [JsonProperty("Actus")]
        public NewsResponse[] News { get; set; }

        [JsonProperty("QELMC")]
        public BannerResponse QELMCBanner { get; set; }

        [JsonProperty("DernierTicket")]
        public LastTicketResponse LastTicket { get; set; }

        [JsonProperty("CategoriesMarche")]
        public List<Marche.CategorieResponse> CategoriesMarche { get; set; }
    }

    public class NewsResponse
    {
        [JsonProperty("Id")]
        public int Id { get; set; }
        [JsonProperty("Titre")]
        public string Title { get; set; }
        [JsonProperty("UrlImage")]
        public string UrlImage { get; set; }
        [JsonProperty("Texte")]
        public string Text { get; set; }
        [JsonProperty("UrlNavigation")]
        public string UrlNavigation { get; set; }
    }

    public class LastTicketResponse
    {
        /// <summary>
        /// Non-nullable, so a response without DateHeure leaves the default DateTime value.
        /// </summary>
        [JsonProperty("DateHeure")]
        public DateTime Date { get; set; }
        /// <summary>
        /// The ticket number stays a string, so it is never parsed as a number.
        /// </summary>
        [JsonProperty("NoTicket")]
        public string Id { get; set; }
        [JsonProperty("NoMagasin")]
        public string MagasinId { get; set; }
        [JsonProperty("NomMagasin")]
        public string MagasinName { get; set; }
    }
}
