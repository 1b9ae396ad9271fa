/*
 * Builds the list of cache fingerprints that the app sends to the referentials endpoint, then
 * applies the endpoint's answer to the local CRC cache. Each Referential holds the CRC and data
 * timestamp cached for one service, read from CRCCacheService, plus a flag saying whether the
 * client wants that data kept. GetAndUpdateReferentials posts the ReferentialList. On a successful
 * response it walks each entry of ReferentialsData and pairs it with the request entry under the
 * same JSON key and with the matching ServiceDescriptor. An entry whose returned CRC differs from
 * the one sent is written to the cache or deleted from it, depending on the request's flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using Bill.Models.Magasin;
using Bill.Models.BonAchat;
using Bill.Models.Compte;
using Bill.Models.Document;
using Bill.Models.Home;
using Bill.Models.Prospectus.Catalogue;
using Bill.Services;
using Bill.Business.Services.Http;

namespace Bill.Models.Referentials
{
    /// <summary>
    /// Code outside the class can build instances only through Create or CreateForInitialization,
    /// because the constructor is private.
    /// </summary>
    public class Referential
    {
        /// <summary>
        /// Held as a long, while the response-side CRC is an int; the comparison in
        /// UpdateReferentialIfNeeded widens the int, so the two compare numerically.
        /// </summary>
        [JsonProperty(PropertyName = "CRC")]
        public long CRC { get; set; }

        /// <summary>
        /// When false on a request entry, a changed CRC in the response deletes the cached data
        /// rather than storing the new data.
        /// </summary>
        [JsonProperty(PropertyName = "ENVOYER_DONNEES")]
        public bool Update { get; set; }

        /// <summary>
        /// Nullable; a missing value counts as 0 in the freshness check of
        /// UpdateReferentialIfNeeded, so any server timestamp then wins.
        /// </summary>
        [JsonProperty(PropertyName = "TIMESTAMP_DONNEE")]
        public long? DataTimeStamp { get; set; }

        private Referential()
        {
        }

        /// <summary>
        /// Reads the CRC and timestamp currently cached for the given service, so the request
        /// reports the client's copy; update is passed through unchanged.
        /// </summary>
        public static async Task<Referential> Create(Services.ServiceDescriptor serviceDescriptor, bool update)
        {
            var crcCacheService = DependencyService.Get<CRCCacheService>();
            CRCCacheService.CRCInfo crcInfo = await crcCacheService.GetCRCInfoAsync(serviceDescriptor);

            return new Referential() {CRC = crcInfo.Crc, DataTimeStamp = crcInfo.DataTimeStamp, Update = update};
        }

        /// <summary>
        /// Leaves CRC at 0 and DataTimeStamp null, so unless the server's CRC is also 0 the entry
        /// counts as changed and the returned data is stored.
        /// </summary>
        public static Referential CreateForInitialization()
        {
            return new Referential() {Update = true};
        }
    }

    /// <summary>
    /// Request body for ServiceDescriptor.REFERENTIELS, adding the referential list to the common
    /// payload fields.
    /// </summary>
    public class ReferentialsPayload : GenericPayload
    {
        [JsonProperty(PropertyName = "LISTE_REFERENTIEL")]
        public ReferentialList Referentials { get; set; }
    }

    /// <summary>
    /// Each property's JSON key matches the one in ReferentialsData, and UpdateReferentials pairs
    /// request and response entries the same way; a null property is skipped there.
    /// </summary>
    public class ReferentialList
    {
        [JsonProperty(PropertyName = "MAGASINS")]
        public Referential Magasins { get; set; }

        [JsonProperty(PropertyName = "SERVICES")]
        public Referential Services { get; set; }

        [JsonProperty(PropertyName = "MON_MAGASIN")]
        public Referential MonMagasin { get; set; }

        [JsonProperty(PropertyName = "PROSPECTUS")]
        public Referential Prospectus { get; set; }

        [JsonProperty(PropertyName = "CARTE_FIDELITE_V2")]
        public Referential Fidelity { get; set; }

        [JsonProperty(PropertyName = "BANNIERE")]
        public Referential Banners { get; set; }

        [JsonProperty(PropertyName = "BANNIERE_JEU")]
        public Referential BannersGame { get; set; }

        [JsonProperty(PropertyName = "DOCUMENT")]
        public Referential Documents { get; set; }
        
        [JsonProperty(PropertyName = "VERSION")]
        public Referential VersionServeur { get; set; }

        [JsonProperty(PropertyName = "BON_D_ACHAT")]
        public Referential BonsAchat { get; set; }

        /// <summary>
        /// Only Services, Fidelity and Documents are set, each with CRC 0 and Update true; the
        /// other entries stay null, so UpdateReferentials leaves their cache untouched.
        /// </summary>
        public static ReferentialList RefreshReferentialsForLogout()
        {
            // On signale que ces referentiels sont fausses pour forcer le recalcule
            // Ces données seront différentes d'un utilisateur à l'autre (selon les variations et 
            // les documents disponibles
            return new ReferentialList()
            {
                Services = Referential.CreateForInitialization(),
                Fidelity = Referential.CreateForInitialization(),
                Documents = Referential.CreateForInitialization()
            };
        }
    }

    /// <summary>
    /// Response-side entry holding the server's CRC, the payload and its timestamp; OptIn means
    /// only these three marked properties are serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ReferentialData<T>
    {
        [JsonProperty(PropertyName = "CRC")] public int CRC { get; set; }

        [JsonProperty(PropertyName = "DONNEES")]
        public T Data { get; set; }

        [JsonProperty(PropertyName = "TIMESTAMP_DONNEE")]
        public long? DataTimeStamp { get; set; }
    }

    /// <summary>
    /// Keys mirror ReferentialList; a key absent from the response deserializes to null, and that
    /// referential is then skipped.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ReferentialsData
    {
        [JsonProperty(PropertyName = "MAGASINS")]
        public ReferentialData<List<MagasinSearchResult>> Magasins { get; set; }

        [JsonProperty(PropertyName = "SERVICES")]
        public ReferentialData<List<Services.ListeServicesItem>> Services { get; set; }

        [JsonProperty(PropertyName = "MON_MAGASIN")]
        public ReferentialData<Magasin.Magasin> Magasin { get; set; }

        [JsonProperty(PropertyName = "PROSPECTUS")]
        public ReferentialData<List<ListeProspectusItemResponse>> Prospectus { get; set; }

        [JsonProperty(PropertyName = "CARTE_FIDELITE_V2")]
        public ReferentialData<AccountPersonalData> Compte { get; set; }

        [JsonProperty(PropertyName = "BANNIERE")]
        public ReferentialData<List<Banner>> Bannieres { get; set; }

        [JsonProperty(PropertyName = "BANNIERE_JEU")]
        public ReferentialData<List<Banner>> BannieresJeu { get; set; }

        [JsonProperty(PropertyName = "DOCUMENT")]
        public ReferentialData<List<Document.Document>> Documents { get; set; }

        [JsonProperty(PropertyName = "VERSION")]
        public ReferentialData<string> VersionServeur { get; set; }

        [JsonProperty(PropertyName = "BON_D_ACHAT")]
        public ReferentialData<VoucherInfo> BonsAchat { get; set; }
    }

    public static class ReferentialsUtils
    {
        /// <summary>
        /// Returns null when there is no response or the response is not successful, and in that
        /// case the cache is left as it was.
        /// </summary>
        public static async Task<ReferentialsData> GetAndUpdateReferentials(ReferentialList referentials)
        {
            ReferentialsData referentialData = null;

            GenericResponse<ReferentialsData> response = await DependencyService.Get<HttpService>()
                .Post<GenericResponse<ReferentialsData>>(Services.ServiceDescriptor.REFERENTIELS,
                    new ReferentialsPayload()
                    {
                        Referentials = referentials
                    }
                );

            if (response != null && response.IsSuccessfull())
            {
                // Runs before the data is returned; the request list is passed again because each
                // cache decision depends on the CRC and flag that were sent.
                await UpdateReferentials(referentials, response.Data);
                referentialData = response.Data;
            }

            return referentialData;
        }

        /// <summary>
        /// Applies the ten referentials one after another, each with the cache key of its
        /// ServiceDescriptor. The response's MON_MAGASIN and CARTE_FIDELITE_V2 entries come from
        /// the Magasin and Compte properties. referentialsResponse must be non-null because its
        /// properties are read directly.
        /// </summary>
        public static async Task UpdateReferentials(ReferentialList referentials, ReferentialsData referentialsResponse)
        {
            var crcService = DependencyService.Get<CRCCacheService>();

            await UpdateReferentialIfNeeded<List<Services.ListeServicesItem>>(crcService,
                Services.ServiceDescriptor.LISTE_SERVICES,
                referentials.Services, referentialsResponse.Services);

            await UpdateReferentialIfNeeded<List<MagasinSearchResult>>(crcService,
                Services.ServiceDescriptor.LISTE_MAGASINS,
                referentials.Magasins, referentialsResponse.Magasins);

            await UpdateReferentialIfNeeded<Magasin.Magasin>(crcService,
                Services.ServiceDescriptor.MON_MAGASIN,
                referentials.MonMagasin, referentialsResponse.Magasin);

            await UpdateReferentialIfNeeded<List<ListeProspectusItemResponse>>(crcService,
                Services.ServiceDescriptor.LISTE_PROSPECTUS,
                referentials.Prospectus, referentialsResponse.Prospectus);

            await UpdateReferentialIfNeeded<AccountPersonalData>(crcService,
                Services.ServiceDescriptor.MON_COMPTE_INFORMATIONS,
                referentials.Fidelity, referentialsResponse.Compte);

            await UpdateReferentialIfNeeded<List<Banner>>(crcService,
                Services.ServiceDescriptor.LISTE_BANNERS,
                referentials.Banners, referentialsResponse.Bannieres);

            await UpdateReferentialIfNeeded<List<Banner>>(crcService,
                Services.ServiceDescriptor.LISTE_BANNERS_GAME,
                referentials.BannersGame, referentialsResponse.BannieresJeu);

            await UpdateReferentialIfNeeded<List<Document.Document>>(crcService,
                Services.ServiceDescriptor.LISTE_DOCUMENTS,
                referentials.Documents, referentialsResponse.Documents);

            await UpdateReferentialIfNeeded<string>(crcService,
                Services.ServiceDescriptor.GET_VERSION_SERVEUR,
                referentials.VersionServeur, referentialsResponse.VersionServeur);

            await UpdateReferentialIfNeeded<VoucherInfo>(crcService,
                Services.ServiceDescriptor.LISTE_VOUCHER,
                referentials.BonsAchat, referentialsResponse.BonsAchat);
        }

        /// <summary>
        /// Does nothing when either side is null or the CRCs match. Otherwise, with Update set, it
        /// stores the server data unless the client's timestamp is newer. For example, client 200
        /// and server 150 keep the cache, while client null (read as 0) and server 150 store. With
        /// Update cleared, the cached entry is deleted instead.
        /// </summary>
        private static async Task UpdateReferentialIfNeeded<T>(CRCCacheService crcService,
            Services.ServiceDescriptor descriptor, Referential referential, ReferentialData<T> data)
        {
            if (data != null && referential != null && referential.CRC != data.CRC)
            {
                if (referential.Update)
                {
                    // A server entry without a timestamp always passes this check, and equal
                    // timestamps also lead to storing.
                    if (data.DataTimeStamp.HasValue && referential.DataTimeStamp.GetValueOrDefault() > data.DataTimeStamp.Value)
                        return;

                    // Stores the server's CRC together with its data, replacing the entry the
                    // request described.
                    await crcService.InsertAsync<T>(descriptor, data.CRC, data.Data, null);
                }
                else
                {
                    await crcService.DeleteAsync(descriptor);
                }
            }
        }
    }
}
