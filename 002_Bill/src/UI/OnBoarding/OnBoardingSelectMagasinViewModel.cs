/*
 * Loads the store list for onboarding, filters it by the search text, and signs the user into the
 * chosen store. LoadAsync fetches the list from the server on first load or refresh, using the
 * cached CRC, and falls back to local data. It then filters by zip code, department, or name and
 * city. With an empty search it also asks for location and places the five nearest stores in a
 * group ahead of the department groups. ChangeCurrentMagasin authenticates the selection,
 * initializes the app context and makes the main tabs the navigation root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Magasin;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.Magasin;
using Bill.UI.ModeNormal;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;
using AuthenticationService = Bill.Services.AuthenticationService;
using System.Text.RegularExpressions;
using Location = Xamarin.Essentials.Location;

namespace Bill.UI.OnBoarding
{
    public class OnBoardingSelectMagasinViewModel : MagasinListSelectorViewModelBase
    {
        /// <summary>
        /// Kept across loads: a position found earlier is reused by later empty searches, because
        /// only a granted permission request overwrites it.
        /// </summary>
        private Location _userPosition;
        /// <summary>
        /// Cached full list; a new fetch happens only while it is null or on a refresh.
        /// </summary>
        private List<MagasinSearchResult> _magasinsList;

        public OnBoardingSelectMagasinViewModel()
            : base(Services.Statistics.StatisticsInfo.Modules.FirebaseSelectMagasin)
        {
        }
        
        public override Task OnAppearingAsync()
        {
            // IsLoaded is set only in the non-refresh branch of LoadAsync's finally block, so
            // returning to the page does not fetch or rebuild the list again.
            if (!IsLoaded)
                return LoadAsync();

            return Task.CompletedTask;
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
                }

                // IsRefreshing was set just above when refreshing, so this fetches on first load
                // and on every refresh.
                if (_magasinsList == null || IsRefreshing)
                {
                    var crcs = DependencyService.Get<LocalDataService>().GetCRCs().CRC_MAGASINS;
                    var response = await DependencyService.Get<HttpService>().Post<GenericResponse<List<MagasinSearchResult>>>(ConfigurationSettings.MAGASINS_URL(), new GenericPayload { CRC = crcs });
                    if (response?.Data != null)
                        _magasinsList = response.Data;
                    // On a refresh whose response has no data, the previous list is kept; the
                    // local copy is used only when nothing has been loaded yet.
                    if(_magasinsList ==  null)
                        _magasinsList = DependencyService.Get<LocalDataService>().GetMagasins();
                }

                List<MagasinSearchResult> filterList;
                if (!string.IsNullOrEmpty(SearchText))
                {
                    // Numeric text of two or more characters searches by location codes; a single
                    // character or non-numeric text goes to the name and city search below.
                    if (SearchText.Length > 1 && Int32.TryParse(SearchText, out _))
                    {
                        // Example: "691" first matches zip codes containing 691; if none do,
                        // departments containing its first two characters, "69", are used. Exactly
                        // two digits, such as "69", go straight to the department search.
                        if (SearchText.Length > 2)
                        {
                            var tmp = _magasinsList
                                .Where(m => m.ZipCode.Contains(SearchText))
                                .ToList();
                            if (tmp.Count == 0)
                            {
                                filterList = _magasinsList
                                    .Where(m => m.Departement.Contains(SearchText.Substring(0, 2)))
                                    .ToList();
                            }
                            else
                            {
                                filterList = tmp;
                            }
                        }
                        else
                        {
                            filterList = _magasinsList
                                .Where(m => m.Departement.Contains(SearchText))
                                .ToList();
                        }
                    }
                    else
                    {
                        filterList = _magasinsList
                            .Where(magasin => magasin.Name.ComplexContains(SearchText) || magasin.City.ComplexContains(SearchText)).ToList();
                    }

                    UpdateMagasinList(filterList);
                }
                else
                {
                    filterList = _magasinsList;
                    // The location work is queued on the UI thread and not awaited, so the finally
                    // block can clear IsLoading before it ends; the lambda sets IsLoading again
                    // while reading the position and clears it at its end.
                    ThreadHelper.InvokeOnUIThread(async () =>
                    {
                        try
                        {
                            var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();

                            if (status == PermissionStatus.Granted)
                            {
                                IsLoading = true;
                                // The last known position is tried first; only when there is none
                                // does a fresh low-accuracy lookup run, waiting up to 30 seconds.
                                _userPosition = await Geolocation.GetLastKnownLocationAsync();
                                if (_userPosition == null)
                                {
                                    _userPosition = await Geolocation.GetLocationAsync(
                                        new GeolocationRequest(GeolocationAccuracy.Low, TimeSpan.FromSeconds(30)));
                                }

                                Logger.WriteLog("Position Found !");
                            }
                        }
                        catch (Exception e)
                        {
                            // Failures are only logged; the list is then shown without the nearby
                            // group unless _userPosition still holds a position.
                            Logger.WriteLog("Position not found !!!!");
                        }

                        if (_userPosition != null)
                        {
                            var localizationMagasins = new Group<string, MagasinSearchResult>
                            {
                                Key = TextResources.Tuto_SelectionMagasin_Autours
                            };
                            // The five closest stores are copied into new results with
                            // DisplayDistance and the computed distance, leaving the cached list
                            // unchanged.
                            foreach (var magasin in _magasinsList.OrderBy(l =>
                                l.DistanceFromPosition(_userPosition.Latitude, _userPosition.Longitude)).Take(5)
                                .ToList())
                            {
                                localizationMagasins.Add(new MagasinSearchResult()
                                {
                                    Name = magasin.Name,
                                    Adress = magasin.Adress,
                                    City = magasin.City,
                                    ZipCode = magasin.ZipCode,
                                    Id = magasin.Id,
                                    Longitude = magasin.Longitude,
                                    Latitude = magasin.Latitude,
                                    DisplayDistance = true,
                                    Distance = magasin.DistanceFromPosition(_userPosition.Latitude, _userPosition.Longitude)
                                });
                            }

                            var group = new List<IGrouping<string, MagasinSearchResult>>
                            {
                                localizationMagasins
                            };

                            // The nearby group is passed in as the starting list, so it comes
                            // before all department groups.
                            UpdateMagasinList(filterList, group);
                        }
                        else
                        {
                            UpdateMagasinList(filterList);
                        }

                        IsLoading = false;
                    });
                }
            }
            finally
            {
                // Runs in both modes; only a first load marks the view loaded and shows the
                // tutorial message.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (refreshing)
                    {
                        IsRefreshing = false;
                    }
                    else
                    {
                        IsLoading = false;
                        IsLoaded = true;
                        TutorialMessageVisible = true;
                    }
                });
            }
        }

        private void UpdateMagasinList(List<MagasinSearchResult> filterList, List<IGrouping<string, MagasinSearchResult>> initialiseGroupedList = null)
        {
            if (initialiseGroupedList == null)
            {
                initialiseGroupedList = new List<IGrouping<string, MagasinSearchResult>>();
            }
            // Sorting by name before grouping keeps each department's stores in name order, since
            // GroupBy preserves source order; the groups are then sorted by department.
            var grouped = filterList.OrderBy(m => m.Name)
                .GroupBy(m => m.Departement)
                .OrderBy(g => g.Key);
            initialiseGroupedList.AddRange(grouped);
            GroupedMagasins = initialiseGroupedList;
        }

        protected override async Task ChangeCurrentMagasin(MagasinSearchResult magasin)
        {
            // A null store or a load in progress makes the call do nothing, which also blocks a
            // second tap while authentication runs.
            if (magasin != null && !IsLoading)
            {
                if (IsNetworkConnected)
                {
                    try
                    {
                        IsLoading = true;
                        await AuthenticationService.Authenticate(magasin.Id, true);
                        // A missing result counts as success; only an explicit false becomes an
                        // exception, so the catch shows the selection error.
                        if (AuthenticationService.IsLastAuthenticationSuccess.HasValue)
                        {
                            if (!AuthenticationService.IsLastAuthenticationSuccess.Value)
                                throw new Exception("Erreur d'authentification");
                        }

                        // The context is initialized before the main tabs become the root; a
                        // failure in either step also shows the error.
                        await App.AppContext.InitializeAsync();
                        NavigationService.PushRoot<MainTabControlViewModel>();
                    }
                    catch (Exception e)
                    {
                        Messenger.Default.Send(new DisplayMsg
                        {
                            Message = TextResources.Tuto_SelectionMagasin_Erreur
                        });
                    }
                    finally
                    {
                        ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
                    }
                }
                else
                {
                    Messenger.Default.Send(new DisplayMsg
                    {
                        Message = TextResources.Tuto_Presentation_PasInternet
                    });
                }
            }

        }
    }
}
