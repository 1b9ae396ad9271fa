/*
 * Fills the store list from a CRC-keyed cache, falling back to locally stored stores, then filters
 * the result by search text and groups it by departement. The CurrentMagasin of App.AppContext is
 * removed from the results and, when there is no search, used to build a group of the nearest
 * stores. Switching stores registers a handler for a CurrentMagasinUpdatedMsg before the update
 * call, so that the handler can pop the tab to its root. OnDisappearing unregisters that handler.
 * Loading flags are set before the work starts and are always cleared on the UI thread in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Magasin;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.BatchProxyService;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.UI.Magasin
{
    public class MagasinListViewModel : MagasinListSelectorViewModelBase
    {
        public MagasinListViewModel() : base(StatisticsInfo.Modules.Store, TrackView.ChangerMagasin)
        {
            // The map and back buttons are shown for this list.
            GoToMapVisible = true;
            BackButtonVisible = true;
        }

        public override async Task OnAppearingAsync()
        {
            // Because of ConfigureAwait(false), the rest of the method may run off the UI thread,
            // which is why LoadAsync marshals its UI updates through ThreadHelper.
            await LoadAsync(false).ConfigureAwait(false);
        }

        public override void OnDisappearing(bool mustPersist = false)
        {
            base.OnDisappearing(mustPersist);
            // This removes the CurrentMagasinUpdatedMsg handler that ChangeCurrentMagasin
            // registered.
            Messenger.Default.Unregister(this);
        }

        protected override async Task LoadAsync(bool refreshing = false)
        {
            try
            {
                if (refreshing)
                {
                    IsRefreshing = true;
                }
                else
                {
                    IsLoading = true;
                    // Only a normal load records the locally stored store-list CRC in the cache
                    // before fetching, and it stores no data with it; a refresh skips this step.
                    var magasinCrc = DependencyService.Get<LocalDataService>().GetCRCs().CRC_MAGASINS;
                    await DependencyService.Get<CRCCacheService>().InsertCRCWithoutDataAsync(ServiceDescriptor.LISTE_MAGASINS, magasinCrc);
                }
                
                var magasins = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<List<MagasinSearchResult>>(ServiceDescriptor.LISTE_MAGASINS, ViewModelCancellationToken, refreshing).ConfigureAwait(false);
                
                if (magasins is null)
                {
                    // The local fallback is used only on a normal load with a token that cannot be
                    // canceled, and the local list is then also written to the cache under the
                    // current CRC.
                    if (!refreshing && !ViewModelCancellationToken.CanBeCanceled)
                    {
                        magasins = DependencyService.Get<LocalDataService>().GetMagasins();
                        await DependencyService.Get<CRCCacheService>().InsertAsync(ServiceDescriptor.LISTE_MAGASINS, DependencyService.Get<LocalDataService>().GetCRCs().CRC_MAGASINS, magasins);
                    }

                    // Returning here still runs the finally block, so the loading flags are
                    // cleared.
                    if (magasins is null) return;
                }

                if (!string.IsNullOrEmpty(App.AppContext.CurrentMagasin?.Id))
                {
                    magasins = magasins.Where(s => s.Id != App.AppContext.CurrentMagasin.Id).ToList();
                }

                var groupedMagasins = new List<IGrouping<string, MagasinSearchResult>>();

                // Search rules: "75" (numeric, two chars) keeps stores whose Departement contains
                // "75". "75011" keeps stores whose ZipCode contains it, or, if none match, stores
                // whose Departement contains "75". "7" or "Lyon" matches Name or City through
                // ComplexContains.
                if (!string.IsNullOrEmpty(SearchText))
                {
                    var numberRep = 0;
                    if (SearchText.Length > 1 && int.TryParse(SearchText, out numberRep))
                    {
                        if (SearchText.Length > 2)
                        {
                            var zipcodes = magasins.Where(m => m.ZipCode.Contains(SearchText)).ToList();
                            if (zipcodes.Count == 0) magasins = magasins.Where(m => m.Departement.Contains(SearchText.Substring(0, 2))).ToList();
                            else magasins = zipcodes;
                        }
                        else magasins = magasins.Where(m => m.Departement.Contains(SearchText)).ToList();
                    }
                    else
                        magasins = magasins.Where(magasin => magasin.Name.ComplexContains(SearchText) || magasin.City.ComplexContains(SearchText)).ToList();
                }
                else if (App.AppContext.CurrentMagasin != null)
                {
                    // With no search and a current store, a first group lists the five nearest
                    // stores by DistanceFromCurrentMagasin. They are copied into new items with
                    // DisplayDistance set, so only the listed fields carry over, and these stores
                    // also appear again in their departement groups.
                    var autourMagasins = new Group<string, MagasinSearchResult>() { Key = string.Format(TextResources.Magasin_Recherche_Autours, App.AppContext.CurrentMagasin.Name) };
                    
                    foreach (var magasin in magasins.OrderBy(l=> l.DistanceFromCurrentMagasin).Take(5).ToList())
                    {
                        autourMagasins.Add(new MagasinSearchResult() { Name = magasin.Name, Adress = magasin.Adress, 
                                                    City = magasin.City, ZipCode = magasin.ZipCode, Id = magasin.Id, 
                                                    Longitude = magasin.Longitude, Latitude = magasin.Latitude, 
                                                    DisplayDistance = true, Distance = magasin.DistanceFromCurrentMagasin});
                    }
                    groupedMagasins.Add(autourMagasins);
                }

                // Sorting by name before GroupBy keeps the stores name-ordered inside each group,
                // because GroupBy preserves element order, and the groups themselves are then
                // ordered by departement key.
                var magsins = magasins.OrderBy(m => m.Name)
                                      .GroupBy(m => m.Departement)
                                      .OrderBy(g => g.Key);

                groupedMagasins.AddRange(magsins);

                // The list is cleared and replaced on the UI thread, because this code may be
                // running on a background thread after ConfigureAwait(false).
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    GroupedMagasins.Clear();
                    GroupedMagasins = groupedMagasins;
                });
            }
            finally
            {
                // Only the flag for the current mode is reset, and IsLoaded is set only after a
                // normal load, even when that load returned early.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (refreshing)
                        IsRefreshing = false;
                    else
                    {
                        IsLoading = false;
                        IsLoaded = true;
                    }
                });
            }
        }


        protected override async Task ChangeCurrentMagasin(MagasinSearchResult magasin)
        {
            if(magasin != null)
            {
                // When offline, the user sees a message and nothing is loaded or registered.
                if (!IsNetworkConnected)
                {
                    Messenger.Default.Send(new DisplayMsg(true) { Message = TextResources.Magasin_PopUp_PasInternet});
                    return;
                }

                IsLoading = true;
                // On the success path, this handler is what ends the operation: it pops the tab
                // back to its root and clears IsLoading.
                Messenger.Default.Register<CurrentMagasinUpdatedMsg>(this, magasinUpdateMessage =>
                {
                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        NavigationService.PopToRootInTabControl();
                        IsLoading = false;
                    });
                });

                // When UpdateMagasin returns false, IsLoading is cleared here directly, and the
                // registered handler stays in place until OnDisappearing.
                if (!await App.AppContext.UpdateMagasin(magasin.Id))
                {
                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        IsLoading = false;
                    });
                }
            }
        }
    }
}
