/*
 * Keeps per-device bookkeeping for avantages in CacheService and calls the HTTP service to
 * activate or deactivate them. Four cached id lists are used: hidden ids, activable ids already
 * shown, activated ids already shown, and a bypass list. Every read goes through
 * GetListFromCacheAsync, which turns a missing entry into an empty list. Display helpers filter
 * the server's AvantagesInfoResponse against the hidden list, and the notification helpers compare
 * incoming ids with the union of the two shown lists. One shared instance is reached through
 * Current, and its in-memory CountAddAvantage decides which tracking or store-review signal
 * follows each add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Avantages;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.StoreReview;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.Models.Avantages
{
    public class AvantagesManager
    {
        /// <summary>
        /// Created by Current on first access and kept for the life of the process.
        /// </summary>
        private static AvantagesManager _current;

        /// <summary>
        /// Use for store review display decision, normalement On ignore ce genre d information ici car ils doivent juste servir de relai avec le service et non le gerer
        /// mais vistou que le compteur est bidon et donne 50% des bons on vas pas lui faire gerer ce compteur en memoire pour rien :)
        /// </summary>
        public int CountAddAvantage { get; set; }

        public static AvantagesManager Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new AvantagesManager();
                }
                return _current;
            }
        }

        private AvantagesManager() { }

        #region Utils

        /// <summary>
        /// A missing entry becomes an empty list, so callers can Add, Remove or Contains on the
        /// result without a null check.
        /// </summary>
        private async Task<List<string>> GetListFromCacheAsync(string listKey)
        {
            List<string> idList = await CacheService.Current.GetDataIfExistAsync<List<string>>(listKey, false);

            return idList ?? new List<string>();
        }

        /// <summary>
        /// Overwrites the whole list under the key, so callers read the list, change it and write
        /// it back.
        /// </summary>
        private Task SetListIntoCacheAsync(string listKey, List<string> avantagesIdList)
        {
            return CacheService.Current.AddDataAsync(listKey, avantagesIdList);
        }

        #endregion

        #region Notifications

        /// <summary>
        /// Replaces rather than merges the stored list, and
        /// GetAllAvantagesShownIdListFromCacheAsync reads it as the full record.
        /// </summary>
        public Task CacheAvantagesActivableIdListAsync(List<string> avantageActivableIdList)
        {
            return CacheService.Current.AddDataAsync("AvantagesActivableAlreadyShownIdListKey", avantageActivableIdList);
        }

        public Task CacheAvantagesActivatedIdListAsync(List<string> avantageActivatedIdList)
        {
            return CacheService.Current.AddDataAsync("AvantagesActivatedAlreadyShownIdListKey", avantageActivatedIdList);
        }

        /// <summary>
        /// Both this method and CompareNewAvantagesActivatedAsync use the same comparison, so each
        /// checks against the union of both shown lists, not only the matching one.
        /// </summary>
        public Task<List<string>> CompareNewAvantagesActivableAsync(List<string> idsAvantagesAActiverList)
        {
            return CompareNewAvantagesIdList(idsAvantagesAActiverList);
        }

        public Task<List<string>> CompareNewAvantagesActivatedAsync(List<string> idsAvantagesAActiverList)
        {
            return CompareNewAvantagesIdList(idsAvantagesAActiverList);
        }

        /// <summary>
        /// Null or empty input returns an empty list without reading the cache. Except yields
        /// distinct ids, so input [a, b, b, c] with shown ids [b] gives [a, c].
        /// </summary>
        public async Task<List<string>> CompareNewAvantagesIdList(List<string> idAvantageList)
        {
            if (idAvantageList == null || !idAvantageList.Any())
            {
                return new List<string>();
            }

            List<string> avantagesAlreadyShownIdList = await GetAllAvantagesShownIdListFromCacheAsync();

            return idAvantageList.Except(avantagesAlreadyShownIdList).ToList();
        }

        public Task ByPassNewAvantagesDisplay(List<string> avantageToBypassIdList)
        {
            return SetListIntoCacheAsync("NewAvantagesDisplayBypassListKey", avantageToBypassIdList);
        }

        /// <summary>
        /// Returns true only when every given id is already in the bypass list, and an empty input
        /// gives true. If any id is unknown, the bypass list is cleared and false is returned, so
        /// later calls also return false until ByPassNewAvantagesDisplay stores a new list.
        /// Example: bypass [a, b] and input [a, c]: c is unknown, so the list is emptied and the
        /// result is false.
        /// </summary>
        public async Task<bool> IsNewAvantagesDisplayBypassedAsync(List<string> allAvantageIdList)
        {
            List<string> bypassWhenNewAvantagesActivatedIdList = await GetListFromCacheAsync("NewAvantagesDisplayBypassListKey");

            bool unknownAvantageIdExist = allAvantageIdList.Except(bypassWhenNewAvantagesActivatedIdList).Any();

            if (unknownAvantageIdExist)
            {
                await SetListIntoCacheAsync("NewAvantagesDisplayBypassListKey", new List<string>());
            }

            return !unknownAvantageIdExist;
        }

        /// <summary>
        /// Activable ids come first, and ids that appear in both lists are kept once.
        /// </summary>
        public async Task<List<string>> GetAllAvantagesShownIdListFromCacheAsync()
        {
            IEnumerable<string> avantagesActivableAlreadyShownIdList = await GetListFromCacheAsync("AvantagesActivableAlreadyShownIdListKey");
            List<string> avantagesActivatedAlreadyShownIdList = await GetListFromCacheAsync("AvantagesActivatedAlreadyShownIdListKey");

            return avantagesActivableAlreadyShownIdList.Union(avantagesActivatedAlreadyShownIdList).ToList();
        }
        #endregion

        public async Task<List<AvantageResponse>> GetAvantageActivableListToDisplayAsync(AvantagesInfoResponse avantagesInfo)
        {
            List<string> avantagesToHideIdList = await GetListFromCacheAsync("AvantagesHiddenIdListKey");

            // A null AvantagesActivable yields an empty list rather than null.
            return avantagesInfo.AvantagesActivable?.Where(avantage => !avantagesToHideIdList.Contains(avantage.Id)).ToList() 
                   ?? new List<AvantageResponse>();
        }

        public async Task<List<AvantageResponse>> GetAvantageActivatedListToDisplayAsync(AvantagesInfoResponse avantagesInfo)
        {
            List<string> avantagesToHideIdList = await GetListFromCacheAsync("AvantagesHiddenIdListKey");

            return avantagesInfo.AvantagesActivated?.Where(avantage => !avantagesToHideIdList.Contains(avantage.Id)).ToList() 
                   ?? new List<AvantageResponse>();
        }

        public async Task<int> GetCountAvantageActivatedListToDisplayAsync(List<string> avantagesActivatedIds)
        {
            // A null list returns 0 before the cache is read, and each duplicate id is counted.
            if (avantagesActivatedIds == null) return 0;

            List<string> avantagesToHideIdList = await GetListFromCacheAsync("AvantagesHiddenIdListKey");

            return avantagesActivatedIds.Count(idAvantage => !avantagesToHideIdList.Contains(idAvantage));
        }

        #region Caches synthèses

        public async Task HideAvantagesAsync(string id)
        {
            List<string> avantagesToHideIdList = await GetListFromCacheAsync("AvantagesHiddenIdListKey");

            // There is no duplicate check, so hiding one id twice stores it twice; List.Remove in
            // ShowAvantagesAsync drops one occurrence per call.
            avantagesToHideIdList.Add(id);

            await SetListIntoCacheAsync("AvantagesHiddenIdListKey", avantagesToHideIdList);
        }

        public async Task ShowAvantagesAsync(string id)
        {
            List<string> avantagesToHideIdList = await GetListFromCacheAsync("AvantagesHiddenIdListKey");

            // An id that is not in the list leaves it unchanged, but the list is still written
            // back.
            avantagesToHideIdList.Remove(id);

            await SetListIntoCacheAsync("AvantagesHiddenIdListKey", avantagesToHideIdList);
        }

        public async Task<List<AvantageResponse>> GetAvantagesHiddenAsync(AvantagesInfoResponse avantagesInfo)
        {
            List<string> avantagesToHideIdList = await GetListFromCacheAsync("AvantagesHiddenIdListKey");

            // Hidden activable avantages come first, then hidden activated ones, and null source
            // lists are skipped.
            var avantagesToReturn = new List<AvantageResponse>();

            if(avantagesInfo.AvantagesActivable != null)
                avantagesToReturn.AddRange(avantagesInfo.AvantagesActivable.Where(avantage => avantagesToHideIdList.Contains(avantage.Id)));

            if (avantagesInfo.AvantagesActivated != null)
                avantagesToReturn.AddRange(avantagesInfo.AvantagesActivated.Where(avantage => avantagesToHideIdList.Contains(avantage.Id)));

            return avantagesToReturn;
        }

        public async Task<bool> IsAvantageHiddenAsync(AvantageResponse avantage)
        {
            List<string> avantagesToHideIdList = await GetListFromCacheAsync("AvantagesHiddenIdListKey");

            return avantagesToHideIdList.Contains(avantage.Id);
        }

        public async Task<bool> GotAvantageHiddenAsync()
        {
            List<string> avantagesToHideIdList = await GetListFromCacheAsync("AvantagesHiddenIdListKey");

            // True when any id is hidden, even if that avantage no longer appears in a server
            // response.
            return avantagesToHideIdList.Any();
        } 

        #endregion

        #region Services

        /// <summary>
        /// Passes silentErrorMode through from the caller, while DeactivateAvantagePostAsync always
        /// sends true.
        /// </summary>
        public Task<GenericResponse> AddAvantagePostAsync(string idAvantage, bool silentErrorMode)
        {
            // Fabrique du service
            HttpService httpService = DependencyService.Get<HttpService>();

            // Création du payload
            var activateAvantagePayload = new ActivateAvantagePayload { Id = idAvantage };

            return httpService.Post<GenericResponse>(
                Bill.Business.Models.Services.ServiceDescriptor.ADD_AVANTAGE,
                activateAvantagePayload, silentErrorMode: silentErrorMode);
        }

        public Task<GenericResponse> DeactivateAvantagePostAsync(string idAvantage)
        {
            // Création du payload
            var deactivateAvantagePayload = new DeactivateAvantagePayload { Id = idAvantage };

            return DependencyService.Get<HttpService>().Post<GenericResponse>(
                Bill.Business.Models.Services.ServiceDescriptor.REMOVE_AVANTAGE,
                deactivateAvantagePayload, silentErrorMode: true);
        }
        #endregion

        #region StoreReview

        public void SendAddAvantageSuccesSignal()
        {
            // Keys on the number of earlier calls: the first tags one tracking event, the second
            // tags another, the third asks for a store review on the UI thread without awaiting
            // it, and later calls send nothing. The counter lives only in memory, so it restarts
            // at 0 with the process.
            switch (CountAddAvantage)
            {
                case 0:
                    DependencyService.Get<BatchProxyService>()
                        .TagEvent(BatchProxyService.TrackEvent.AjoutBonCarte);
                    break;
                case 1:
                    DependencyService.Get<BatchProxyService>()
					    .TagEvent(BatchProxyService.TrackEvent.AjoutDeuxBonCarte);
                    break;
                case 2:
                    ThreadHelper.InvokeOnUIThreadAsync(() => DependencyService.Get<StoreReviewClient>().RequestForReviewAsync(false));
                    break;
            }

            CountAddAvantage++;
        }
        #endregion
    }
}
