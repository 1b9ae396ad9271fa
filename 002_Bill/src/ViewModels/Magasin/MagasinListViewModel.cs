/*
 * Concrete magasin picker. It loads the magasin list from the server, falling back to local data
 * on a first load, and removes the current magasin. It then filters the list by the search text
 * and publishes it as department groups. When there is no search text, a group of the magasins
 * nearest the current one comes first. Selecting an item switches the application's current
 * magasin and, on success, opens the main tabs. List and busy-flag updates that end a load go
 * through the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Magasin;
using Bill.Business.Resources;
using Bill.Business.Services;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Models.Magasin;
using GalaSoft.MvvmLight.Messaging;
using Bill.Core.Commands;
using Bill.Business.Core.Messages.Msg;
using Xamarin.Forms;

namespace Bill.ViewModels.Magasin
{
    public class MagasinListViewModel : MagasinListSelectorViewModelBase
    {
        public MagasinListViewModel() : base(StatisticsInfo.Modules.Magasin, TrackView.ChangerMagasin)
        {
            GoToMapVisible = true;
            BackButtonVisible = true;
        }

        public override async Task OnAppearingAsync()
        {
            await LoadAsync().ConfigureAwait(false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Messenger.Default.Unregister(this);
        }

        protected override async Task LoadAsync(bool refreshing = false)
        {
            try
            {
                // A refresh drives the pull-to-refresh indicator and any other load drives the
                // loading indicator. The finally block clears whichever one was set.
                if (refreshing)
                    IsRefreshing = true;
                else
                    IsLoading = true;

                MagasinSearchResultResponse response =
                    await DependencyService.Get<HttpService>().Get<MagasinSearchResultResponse>(ConfigurationSettings.GetMagasinUrl());
                if (!response.IsSuccessful)
                {
                    // Local data is used only on a non-refresh load whose cancellation token
                    // cannot be canceled, so a failed refresh keeps the current list. The early
                    // return still runs the finally block, so the flags are reset.
                    if (!refreshing && !ViewModelCancellationToken.CanBeCanceled)
                        response = DependencyService.Get<LocalDataService>().GetMagasins();

                    if (!response.IsSuccessful)
                        return;
                }

                var magasins = response.MagasinList.Select(magasinItem => new MagasinSearchItemViewModel(magasinItem)).ToList();

                // The current magasin is filtered out by Id, so it appears in no group.
                if (!string.IsNullOrEmpty(AppContext.Context.CurrentMagasin?.Id))
                    magasins = magasins.Where(s => s.Id != AppContext.Context.CurrentMagasin.Id).ToList();

                var groupedMagasins = new List<IGrouping<string, MagasinSearchItemViewModel>>();

                if (!string.IsNullOrEmpty(SearchText))
                {
                    // Text of two or more characters that parses as an int is treated as a postal
                    // code. With three or more characters it matches zip codes first; if none
                    // match, it falls back to departments containing the first two characters. For
                    // example, "750" finds zip codes containing 750, or else departments
                    // containing 75. With exactly two characters it matches departments directly.
                    // One character, a value too large for an int, or any other text searches
                    // names and cities instead.
                    if (SearchText.Length > 1 && int.TryParse(SearchText, out _))
                    {
                        if (SearchText.Length > 2)
                        {
                            var filteredMagasinsByCp = magasins.Where(m => m.ZipCode.Contains(SearchText)).ToList();
                            if (filteredMagasinsByCp.Count == 0)
                            {
                                magasins = magasins.Where(m => m.Departement.Contains(SearchText.Substring(0, 2))).ToList();
                            }
                            else
                            {
                                magasins = filteredMagasinsByCp;
                            }
                        }
                        else
                        {
                            magasins = magasins.Where(m => m.Departement.Contains(SearchText)).ToList();
                        }
                    }
                    else
                    {
                        magasins = magasins.Where(magasin => magasin.Name.ComplexContains(SearchText) || magasin.City.ComplexContains(SearchText)).ToList();
                    }
                }
                else
                {
                    if (AppContext.Context.CurrentMagasin != null)
                    {
                        // This leading group holds up to five magasins ordered by distance from
                        // the current one. Its items are copies with DisplayDistance on, so the
                        // same magasins also appear, without a distance, in their department
                        // groups.
                        Group<string, MagasinSearchItemViewModel> groupMagasinAround = new Group<string, MagasinSearchItemViewModel>
                        {
                            Key = string.Format(TextResources.Magasin_Recherche_Autours, AppContext.Context.CurrentMagasin.Name),
                        };
                        foreach (MagasinSearchItemViewModel item in magasins.OrderBy(l => l.DistanceFromCurrentMagasin).Take(5).ToList())
                        {
                            groupMagasinAround.Add(new MagasinSearchItemViewModel
                            {
                                Name = item.Name,
                                Adress = item.Adress,
                                City = item.City,
                                ZipCode = item.ZipCode,
                                Id = item.Id,
                                Longitude = item.Longitude,
                                Latitude = item.Latitude,
                                DisplayDistance = true,
                                Distance = item.DistanceFromCurrentMagasin
                            });
                        }

                        groupedMagasins.Add(groupMagasinAround);
                    }
                }

                // Sorting by name happens before grouping, so each department group keeps name
                // order. The groups themselves are then ordered by department key.
                List<IGrouping<string, MagasinSearchItemViewModel>> grouping = magasins
                    .OrderBy(m => m.Name)
                    .GroupBy(m => m.Departement)
                    .OrderBy(g => g.Key)
                    .ToList();

                groupedMagasins.AddRange(grouping);
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // The previous list is emptied before the new one is assigned. The assignment
                    // raises the change notification the view binds to.
                    GroupedMagasins.Clear();
                    GroupedMagasins = groupedMagasins;
                });
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (refreshing)
                        IsRefreshing = false;
                    else
                    {
                        IsLoading = false;
                        // IsLoaded is set at the end of every non-refresh load, including one that
                        // returned early after failing.
                        IsLoaded = true;
                    }
                });
            }
        }

        protected override async Task ChangeCurrentMagasin(MagasinSearchItemViewModel magasin)
        {
            if (magasin != null)
            {
                // Without network the switch is refused and a message is shown, leaving the
                // current magasin unchanged.
                if (!IsNetworkConnected)
                {
                    Messenger.Default.Send(new DisplayMsg(true) {Message = TextResources.Magasin_PopUp_PasInternet});
                    return;
                }

                IsLoading = true;
                // On failure the spinner is cleared so the list stays usable. On success IsLoading
                // stays true while the main tabs are shown.
                if (!(await AppContext.Context.UpdateMagasin(magasin.Id)))
                    ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
                else
                    NavigationService.DisplayMainTabs();
            }
        }
        
        protected override void SearchMagasinAround() { }
    }
}
