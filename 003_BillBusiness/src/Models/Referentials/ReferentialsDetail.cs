/*
 * Models for the referentials payload, store details, fuel prices, exceptional hours and partner
 * sites, plus a helper that fetches referentials and caches them. GetAndUpdateReferentials
 * requests the REFERENTIELS descriptor from the HttpService resolved through DependencyService.
 * Only a successful response is passed on to UpdateReferentials. That method stores the services
 * list, store and client parts in the CRCCacheService, each under its own ServiceDescriptor, and
 * awaits each write before starting the next.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Bill.Business.Models.Referentials
{
    public class HoraireExceptionnelResponse
    {
        [JsonProperty("DateTexte")]
        public string Label { get; set; }

        [JsonProperty("Ferme")]
        public bool IsFermetureExceptionnel { get; set; }

        /// <summary>
        /// Nullable, so a missing or null Date stays null instead of DateTime.MinValue; the four
        /// opening and closing times below can also be null.
        /// </summary>
        [JsonProperty("Date")]
        public Nullable<DateTime> DateHoraireExceptionnel { get; set; }

        [JsonProperty("OuvertureMatin")]
        public Nullable<TimeSpan> HoraireDebutMatin { get; set; }

        [JsonProperty("FermetureMatin")]
        public Nullable<TimeSpan> HoraireFinMatin { get; set; }

        [JsonProperty("OuvertureApresMidi")]
        public Nullable<TimeSpan> HoraireDebutAprem { get; set; }

        [JsonProperty("FermetureApresMidi")]
        public Nullable<TimeSpan> HoraireFinAprem { get; set; }

        [JsonProperty("CRC")]
        public string Id { get; set; }
    }

    public class CoordonneesMagasinResponse
    {
        [JsonProperty("Adresse")]
        public string Address { get; set; }
        [JsonProperty("Ville")]
        public string City { get; set; }
        [JsonProperty("CodePostal")]
        public string ZipCode { get; set; }
        [JsonProperty("Telephone")]
        public string Phone { get; set; }
        [JsonProperty("Longitude")]
        public double Longitude { get; set; }
        [JsonProperty("Latitude")]
        public double Latitude { get; set; }
        [JsonProperty("Departement")]
        public string Departement { get; set; }
    }

    public class InfoCarburantsResponse
    {
        [JsonProperty("Libelle")]
        public string Infos { get; set; }

        [JsonProperty("DerniereDateReleve")]
        public DateTime LastDateRevealed { get; set; }

        [JsonProperty("Carburants")]
        public List<CarburantResponse> Carburants { get; set; }
    }

    public class CarburantResponse
    { 
        [JsonProperty("Titre")]
        public string Title { get; set; }

        /// <summary>
        /// The price is kept as the text the service sends and is not parsed as a number.
        /// </summary>
        [JsonProperty("Prix")]
        public string Prix { get; set; }

        [JsonProperty("Couleur")]
        public string ColorStr { get; set; }
    }

    public class SitePartenaireResponse
    {
        [JsonProperty("Libelle")]
        public string Label { get; set; }

        [JsonProperty("UrlLogo")]
        public string UrlLogo { get; set; }

        [JsonProperty("UrlSite")]
        public string UrlSite { get; set; }
    }

    public class ReferentialsResponse : GenericResponse
    {
        [JsonProperty("ListeServices")]
        public List<ListeServicesItem> Services { get; set; }

        [JsonProperty("Magasin")]
        public ReferentialMagasin Magasin { get; set; }

        [JsonProperty("Client")]
        public ReferentialClient Compte { get; set; }
    }

    public static class ReferentialsUtils
    {
        public static async Task<ReferentialsResponse> GetAndUpdateReferentials()
        {
            // This stays null unless the call succeeds, so callers get null both for a null
            // response and for one whose IsSuccessful is false.
            ReferentialsResponse referentialResponse = null;

            HttpService httpService = DependencyService.Get<HttpService>();
            ReferentialsResponse response = await httpService.Get<ReferentialsResponse>(ServiceDescriptor.REFERENTIELS, false);
            if(response != null && response.IsSuccessful)
            {
                // The response is cached before it is returned, so callers see it only after all
                // cache writes have finished, and an exception from any write propagates out of
                // this method.
                await UpdateReferentials(response);
                referentialResponse = response;
            }

            return referentialResponse;
        }

        /// <summary>
        /// Expects a non-null response, because its properties are read directly; the writes run in
        /// order: services, store, client.
        /// </summary>
        public static async Task UpdateReferentials(ReferentialsResponse referentialsResponse)
        {
            CRCCacheService crcService = DependencyService.Get<CRCCacheService>();

            // Services and Magasin are written only when present, so a response without them
            // leaves those descriptors untouched by this method.
            if (referentialsResponse.Services != null)
            {
                await UpdateReferential(crcService, ServiceDescriptor.LISTE_SERVICES, referentialsResponse.Services);
            }

            if (referentialsResponse.Magasin != null)
            {
                await UpdateReferential(crcService, ServiceDescriptor.MON_MAGASIN, referentialsResponse.Magasin);
            }

            // Unlike the two parts above, Compte is passed to InsertAsync even when it is null.
            await UpdateReferential(crcService, ServiceDescriptor.REFERENTIAL_CLIENT, referentialsResponse.Compte);
        }

        /// <summary>
        /// Stores the data against the given descriptor; the parameter is typed object so that all
        /// three parts can go through this one method.
        /// </summary>
        private static async Task UpdateReferential(CRCCacheService crcService, ServiceDescriptor descriptor, object data)
        {
            await crcService.InsertAsync(descriptor, data);
        }
    }
}
