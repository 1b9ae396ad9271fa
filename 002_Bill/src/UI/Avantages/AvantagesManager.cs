/*
 * Keeps per-device lists of advantage ids in the local cache (ids already shown, ids hidden by the
 * user, ids allowed to skip the new-advantages display) and posts activation and deactivation
 * requests to the server. Every cached list is read through GetListFromCacheAsync, which gives an
 * empty list when nothing is stored, so callers never handle a missing entry. Hidden-list changes
 * read the whole list, edit it and write it back under the same key. SendAddAvantageSuccesSignal
 * relies on the in-memory CountAddAvantage to react differently to the first three successful
 * additions. One shared instance is reached through Current.
 */
using Bill.Models.Avantages;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.StoreReview;
using Bill.Utils.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Bill.Services.BatchProxyService;

namespace Bill.UI.Avantages
{
    public class AvantagesManager
    {
        /// <summary>
        /// Each constant's value is its own name, so renaming a constant changes the cache key and
        /// leaves any lists stored under the old name unreachable.
        /// </summary>
        internal const string AvantagesActivableAlreadyShownIdListKey = nameof(AvantagesActivableAlreadyShownIdListKey);
        internal const string AvantagesActivatedAlreadyShownIdListKey = nameof(AvantagesActivatedAlreadyShownIdListKey);
        internal const string NewAvantagesDisplayBypassListKey = nameof(NewAvantagesDisplayBypassListKey);
        internal const string AvantagesHiddenIdListKey = nameof(AvantagesHiddenIdListKey);
        internal const string BonAchatAlreadyActivated = nameof(BonAchatAlreadyActivated);
        internal const string BonAchatFuturAlreadyActivated = nameof(BonAchatFuturAlreadyActivated);

        private static AvantagesManager _current;
        /// <summary>
        /// The instance is created on first read and reused afterwards; the private constructor
        /// stops other code from creating more.
        /// </summary>
        internal static AvantagesManager Current
        {
            get
            {
                if (_current == null)
                    _current = new AvantagesManager();
                return _current;
            }
        }

        /// <summary>
        /// Counts calls to SendAddAvantageSuccesSignal; it lives only on the shared instance, so it
        /// starts again at zero whenever a new process creates the manager.
        /// </summary>
        public int CountAddAvantage { get; set; }

        private AvantagesManager()
        {

        }

        /// <summary>
        /// A null result from the cache becomes a fresh empty list, which callers may then add to
        /// or remove from before writing it back.
        /// </summary>
        async Task<List<string>> GetListFromCacheAsync(string listKey)
        {
            return await Services.CacheService.Current.GetDataIfExistAsync<List<string>>(listKey) ?? new List<string>();
        }

        Task SetListIntoCacheAsync(string listKey, List<string> avantagesIdList)
        {
            return Services.CacheService.Current.AddDataAsync(listKey, avantagesIdList);
        }

        internal Task CacheAvantagesActivableIdListAsync(List<string> avantageActivableIdList)
        {
            return Services.CacheService.Current.AddDataAsync(AvantagesActivableAlreadyShownIdListKey, avantageActivableIdList);
        }

        internal Task CacheAvantagesActivatedIdListAsync(List<string> avantageActivatedIdList)
        {
            return Services.CacheService.Current.AddDataAsync(AvantagesActivatedAlreadyShownIdListKey, avantageActivatedIdList);
        }

        /// <summary>
        /// Both this method and the next run the same comparison against the union of the two shown
        /// lists, so an id counts as new only if it is in neither list.
        /// </summary>
        internal Task<List<string>> CompareNewAvantagesActivableAsync(List<string> idsAvantagesAActiverList)
        {
            return CompareNewAvantagesIdList(idsAvantagesAActiverList);
        }

        internal Task<List<string>> CompareNewAvantagesActivatedAsync(List<string> idsAvantagesAActiverList)
        {
            return CompareNewAvantagesIdList(idsAvantagesAActiverList);
        }

        async Task<List<string>> CompareNewAvantagesIdList(List<string> idAvantageList)
        {
            // Null or empty input returns an empty list without touching the cache.
            if (idAvantageList == null || !idAvantageList.Any())
                return new List<string>();

            List<string> knowAvantageIdList = await GetAllAvantagesShownIdListFromCacheAsync();

            // Except has set semantics, so duplicate ids in the input come out once; for example
            // input [a, b, b, c] with shown activable [a] and shown activated [c] gives [b].
            return idAvantageList.Except(knowAvantageIdList).ToList();
        }

        /// <summary>
        /// Replaces the whole stored bypass list instead of adding to it.
        /// </summary>
        internal Task ByPassNewAvantagesDisplay(List<string> avantageToBypassIdList)
        {
            return SetListIntoCacheAsync(NewAvantagesDisplayBypassListKey, avantageToBypassIdList);
        }


        /// <summary>
        /// Returns true only when every given id is already in the bypass list; an empty input
        /// therefore returns true.
        /// </summary>
        internal async Task<bool> IsNewAvantagesDisplayBypassedAsync(List<string> allAvantageIdList)
        {
            List<string> avantagesToByPassList = await GetListFromCacheAsync(NewAvantagesDisplayBypassListKey);

            var unknownAvantageIdExist = allAvantageIdList.Except(avantagesToByPassList).Any();
            // When any id is unknown the bypass list is emptied, so later calls keep returning
            // false until ByPassNewAvantagesDisplay stores a list again; for example bypass [a, b]
            // and input [a, c] clears the list and returns false.
            if (unknownAvantageIdExist)
                await SetListIntoCacheAsync(NewAvantagesDisplayBypassListKey, new List<string>());

            return !unknownAvantageIdExist;
        }

        async Task<List<string>> GetAllAvantagesShownIdListFromCacheAsync()
        {
            var avantagesActivableIdList = await GetListFromCacheAsync(AvantagesActivableAlreadyShownIdListKey);
            var avantagesActivatedIdList = await GetListFromCacheAsync(AvantagesActivatedAlreadyShownIdListKey);

            // Union drops ids present in both cached lists, giving each known id once.
            return avantagesActivableIdList.Union(avantagesActivatedIdList).ToList();
        }

        internal async Task<List<AvantageResponse>> GetAvantageActivableListToDisplayAsync(AvantagesInfoResponse avantagesInfo)
        {
            var avantagesToHideIdList = await GetListFromCacheAsync(AvantagesHiddenIdListKey);
            // A null activable list yields an empty list; advantages whose Id is in the hidden
            // list are left out.
            return avantagesInfo.AvantagesActivable?.Where(avantage => !avantagesToHideIdList.Contains(avantage.Id))?.ToList() ?? new List<AvantageResponse>();
        }

        internal async Task<List<AvantageResponse>> GetAvantageActivatedListToDisplayAsync(AvantagesInfoResponse avantagesInfo)
        {
            var avantagesToHideIdList = await GetListFromCacheAsync(AvantagesHiddenIdListKey);
            // Same filtering as the activable version, applied to the activated advantages.
            return avantagesInfo.AvantagesActivated?.Where(avantage => !avantagesToHideIdList.Contains(avantage.Id))?.ToList() ?? new List<AvantageResponse>();
        }

        internal async Task<int> GetCountAvantageActivatedListToDisplayAsync(List<string> avantagesActivatedIds)
        {
            // Null input returns 0 without reading the cache.
            if (avantagesActivatedIds == null)
                return 0;

            var avantagesToHideIdList = await GetListFromCacheAsync(AvantagesHiddenIdListKey);
            // Count works per element, so an id given twice that is not hidden counts twice.
            return avantagesActivatedIds.Count(idAvantage => !avantagesToHideIdList.Contains(idAvantage));
        }


        #region Cache Hidden Avantages List
        internal async Task HideAvantagesAsync(string id)
        {
            var avantagesToHideIdList = await GetListFromCacheAsync(AvantagesHiddenIdListKey);
            // The id is appended without checking for an existing copy, so hiding the same id
            // twice stores it twice.
            avantagesToHideIdList.Add(id);
            await SetListIntoCacheAsync(AvantagesHiddenIdListKey, avantagesToHideIdList);
        }

        internal async Task ShowAvantagesAsync(string id)
        {
            var avantagesToHideIdList = await GetListFromCacheAsync(AvantagesHiddenIdListKey);
            // List.Remove deletes only the first match, so an id stored twice stays hidden after a
            // single call.
            avantagesToHideIdList.Remove(id);
            await SetListIntoCacheAsync(AvantagesHiddenIdListKey, avantagesToHideIdList);
        }

        internal async Task<List<AvantageResponse>> GetAvantagesHiddenAsync(AvantagesInfoResponse avantagesInfo)
        {
            var avantagesToHideIdList = await GetListFromCacheAsync(AvantagesHiddenIdListKey);

            var avantages = new List<AvantageResponse>();

            // Activable matches are added before activated ones; an id present in both server
            // lists appears twice in the result.
            if (avantagesInfo.AvantagesActivable != null)
                avantages.AddRange(avantagesInfo.AvantagesActivable.Where(avantage => avantagesToHideIdList.Contains(avantage.Id)));

            if (avantagesInfo.AvantagesActivated != null)
                avantages.AddRange(avantagesInfo.AvantagesActivated.Where(avantage => avantagesToHideIdList.Contains(avantage.Id)));

            return avantages;
        }

        internal async Task<bool> IsAvantageHiddenAsync(AvantageResponse avantage)
        {

            var avantagesToHideIdList = await GetListFromCacheAsync(AvantagesHiddenIdListKey);
            return avantagesToHideIdList.Contains(avantage.Id);
        }

        internal async Task<bool> GotAvantageHiddenAsync()
        {
            var avantagesToHideIdList = await GetListFromCacheAsync(AvantagesHiddenIdListKey);
            // True whenever the hidden list has any entry, even if none of those ids match the
            // advantages currently returned by the server.
            return avantagesToHideIdList.Any();
        }
        #endregion

        internal Task<GenericResponse> AddAvantagePostAsync(string idAvantage, bool silentErrorMode)
        {
            HttpService HttpService = DependencyService.Get<HttpService>();
            var activateAvantagePayload = new ActivateAvantagePayload
            {
                Id = idAvantage,
            };

            // silentErrorMode is passed on as the request's silent flag, letting the caller choose
            // how HttpService reports errors.
            return
                HttpService.Post<GenericResponse>(ServiceDescriptor.ADD_AVANTAGE,
                                                  activateAvantagePayload,
                                                  silent: silentErrorMode);
        }

        internal Task<GenericResponse> DeactivateAvantagePostAsync(string idAvantage)
        {
            var deactivateAvantagePayload = new DeactivateAvantagePayload
            {
                Id = idAvantage
            };

            HttpService HttpService = DependencyService.Get<HttpService>();
            // Deactivation always passes silent: true, unlike AddAvantagePostAsync where the
            // caller picks.
            return
                HttpService.Post<GenericResponse>(ServiceDescriptor.REMOVE_AVANTAGE,
                                                  deactivateAvantagePayload,
                                                  silent: true);
        }

        internal void SendAddAvantageSuccesSignal()
        {
            // The counter value before incrementing picks the action: 0 tags AjoutBonCarte, 1 tags
            // AjoutDeuxBonCarte, 2 asks for a store review; from 3 on no case matches and nothing
            // is sent.
            switch (CountAddAvantage)
            {
                case 0:
                    {
                        BatchProxyService batchProxyService = DependencyService.Get<BatchProxyService>();
                        batchProxyService.TagEvent(TrackEvent.AjoutBonCarte);
                    }
                    break;
                case 1:
                    {
                        BatchProxyService batchProxyService = DependencyService.Get<BatchProxyService>();
                        batchProxyService.TagEvent(TrackEvent.AjoutDeuxBonCarte);
                    }
                    break;
                case 2:
                    // The task returned by InvokeOnUIThreadAsync is not awaited, so this method
                    // returns before the review request finishes.
                    ThreadHelper.InvokeOnUIThreadAsync(() =>
                    {
                        var storeReviewer = DependencyService.Get<StoreReviewClient>();
                        return storeReviewer.RequestForReviewAsync(false);
                    });

                    break;
            }
            // Incremented after the switch on every call, including calls where no case matched.
            CountAddAvantage++;
        }
    }
}
