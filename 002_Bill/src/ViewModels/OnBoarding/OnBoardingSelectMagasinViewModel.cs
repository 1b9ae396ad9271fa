/*
 * Lets the user pick a store (magasin) during onboarding and, on some devices, pick the server
 * configuration. LoadAsync fills a cached store list from HTTP, or from local data when the
 * request fails. It then either filters that list by the search text or, with location permission,
 * puts a group of the five nearest stores ahead of the department groups. UpdateMagasinList builds
 * the grouped result. Changing SelectedIndex resets OneTrust consent, switches the configuration,
 * clears the cache and reloads. Choosing a store authenticates against it, initializes the app
 * context and opens the main tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Magasin;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using static Bill.Business.Services.BatchProxyService;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Models.Magasin;
using OneTrust;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.OnBoarding
{
    public class OnBoardingSelectMagasinViewModel : Magasin.MagasinListSelectorViewModelBase
    {
        /// <summary>
        /// Holds the last location found. LoadAsync and SearchMagasinAround share it, and it is
        /// never cleared, so a later load still shows the nearby group even if locating fails that
        /// time.
        /// </summary>
        private Location _userPosition;
        /// <summary>
        /// The store list cache shared by LoadAsync and SearchMagasinAround. Null means the next
        /// LoadAsync fetches it again, and ChangeConfigurationAsync sets it to null for that
        /// reason.
        /// </summary>
        private List<MagasinSearchItemViewModel> _magasinsList;
        private bool _isGalmetroDevice;
        private List<string> _availableConfigs;
        /// <summary>
        /// An index into AvailableConfigs. It only takes effect through SelectedConfig on Galmetro
        /// devices.
        /// </summary>
        private int _selectedIndex;

        public bool IsGalmetroDevice
        {
            get => _isGalmetroDevice;
            set => SetDataBoundProperty(ref _isGalmetroDevice, value);
        }

        public List<string> AvailableConfigs
        {
            get => _availableConfigs;
            set => SetDataBoundProperty(ref _availableConfigs, value);
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // When SetDataBoundProperty reports true, the configuration switch and reload
                // start without being awaited here.
                if (SetDataBoundProperty(ref _selectedIndex, value))
                {
                    ChangeConfigurationAsync().FireAndForget();
                }
            }
        }

        public string SelectedConfig
        {
            get
            {
                // Reading this property also refreshes IsGalmetroDevice; other devices always get
                // "PRD" whatever SelectedIndex holds.
                IsGalmetroDevice = DependencyService.Get<DeviceInfoService>().IsGalmetroDevice();
                return IsGalmetroDevice ? AvailableConfigs[SelectedIndex] : "PRD";
            }
        }

        public OnBoardingSelectMagasinViewModel() 
            : base(StatisticsInfo.Modules.FirebaseOnBoarding, TrackView.ChangerMagasin)
        {
            // Copies every known configuration name. Their order sets which index maps to which
            // configuration.
            AvailableConfigs = ConfigurationSettings.ALL_CONFIGS.ToList();
        }

        public override void OnNavigationCompleted()
        {
            base.OnNavigationCompleted();
            IsGalmetroDevice = DependencyService.Get<DeviceInfoService>().IsGalmetroDevice();
            // Selects the last configuration. With three configurations the index becomes 2, which
            // differs from the default 0 on first navigation, so the setter can start
            // ChangeConfigurationAsync.
            SelectedIndex = AvailableConfigs.Count - 1;
        }
        
        protected override async Task LoadAsync(bool refreshing = false)
        {
            try
            {
                // A pull-to-refresh only shows the refresh indicator. A normal load shows the
                // loading indicator.
                if(refreshing)
                    IsRefreshing = true;
                else
                    IsLoading = true;

                // A refresh always downloads again, even when a cached list exists.
                if (_magasinsList == null || IsRefreshing)
                {
                    var magasinListResult = await DependencyService.Get<HttpService>().Get<MagasinSearchResultResponse>(ConfigurationSettings.GetMagasinUrl());
                    // If the HTTP request fails, the locally stored store list is used instead, so
                    // the list is still filled offline.
                    if (!magasinListResult.IsSuccessful)
                    {
                        magasinListResult = DependencyService.Get<LocalDataService>().GetMagasins();
                    }
                    _magasinsList = magasinListResult.MagasinList.Select(magasinItem => new MagasinSearchItemViewModel(magasinItem)).ToList();
                }
                
                // Any search text bypasses the nearby group and returns early. The outer finally
                // still resets the indicators.
                if(!string.IsNullOrEmpty(SearchText))
                {
                    // Numeric input of two or more characters is treated as a postal code. A
                    // single digit such as "7" falls through to the name and city search.
                    if (SearchText.Length > 1 && Int32.TryParse(SearchText, out int number))
                    {
                        // Three or more digits match postal codes first. For "750", stores whose
                        // zip contains "750" are kept. If none match, stores whose department
                        // contains "75" are kept.
                        if (SearchText.Length > 2)
                        {
                            var zipCodeList = _magasinsList.Where(m => m.ZipCode.Contains(SearchText)).ToList();
                            List<MagasinSearchItemViewModel> filterList;
                            if (zipCodeList.Count == 0)
                                filterList = _magasinsList.Where(m => m.Departement.Contains(SearchText.Substring(0,2))).ToList();
                            else
                                filterList = zipCodeList;
                        
                            UpdateMagasinList(filterList);
                        }
                        else
                        {
                            // Exactly two digits, for example "13", match only the department.
                            var filterList = _magasinsList.Where(m => m.Departement.Contains(SearchText)).ToList();
                            UpdateMagasinList(filterList);
                        }
                    }
                    else
                    {
                        // Text matches either the store name or the city through ComplexContains.
                        var filterList = _magasinsList.Where(magasin =>
                            magasin.Name.ComplexContains(SearchText) ||
                            magasin.City.ComplexContains(SearchText)).ToList();
                        UpdateMagasinList(filterList);
                    }

                    return;
                }
                
                // This is the same list object as the cache, not a copy.
                var filterProduct = _magasinsList;
                // The location lookup and list building run inside this UI-thread callback. Its
                // own finally clears IsLoading after the list is built.
                ThreadHelper.InvokeOnUIThread(async () => {
                    try
                    {
                        // CheckStatusAsync only reads the permission, so this path never prompts
                        // the user. SearchMagasinAround asks for it instead.
                        var locationPermissionStatus =
                            await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                        
                        if (locationPermissionStatus == PermissionStatus.Granted)
                        {
                            IsLoading = true;
                            
                            // The cached position is tried first. A fresh low-accuracy fix,
                            // limited to 30 seconds, is requested only when there is none.
                            _userPosition = await Geolocation.GetLastKnownLocationAsync();

                            if (_userPosition == null)
                                _userPosition = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Low,
                                    TimeSpan.FromSeconds(30)));
                            
                            Bill.Business.Core.Logger.WriteLog("Position Found !");
                        }
                    }
                    catch (Exception)
                    {
                        // Location failures are only logged. The finally block still fills the
                        // list, with or without a position.
                        Bill.Business.Core.Logger.WriteLog("Position not found !!!!");
                    }
                    finally
                    {

                        if (_userPosition != null)
                        {
                            var aroundList = new Group<string, MagasinSearchItemViewModel>
                            {
                                Key = TextResources.Tuto_SelectionMagasin_Autours
                            };
                            // Takes the five stores closest to the user. Each is copied into a new
                            // item with DisplayDistance set, so the originals stay unchanged and
                            // those stores also appear in their department groups.
                            foreach (var magasin in filterProduct.OrderBy(l => l.DistanceFromPosition(_userPosition.Latitude, _userPosition.Longitude)).Take(5).ToList())
                            {
                                aroundList.Add(new MagasinSearchItemViewModel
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
                            
                            // The nearby group goes first. UpdateMagasinList adds the department
                            // groups after it.
                            var initialiseGroupedList = new List<IGrouping<string, MagasinSearchItemViewModel>>
                                { aroundList }; 
                            
                            UpdateMagasinList(filterProduct, initialiseGroupedList);
                        }
                        else
                            UpdateMagasinList(filterProduct);


                        IsLoading = false;
                    }
                }, false);
            }
            finally
            {
                // Runs even after the early return for a search. For a normal load it marks the
                // page as loaded and shows the tutorial message.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    if (refreshing)
                        IsRefreshing = false;
                    else
                    {
                        IsLoading = false;
                        IsLoaded = true;
                        TutorialMessageVisible = true;
                    }
                }, false);
            }
        }
        
        /// <summary>
        /// Sorts stores by name, then groups them by department with groups ordered by department
        /// key. GroupBy keeps the name order inside each group. The groups are appended to the
        /// given list, which is changed in place, and the result is assigned to GroupedMagasins.
        /// </summary>
        private void UpdateMagasinList(List<MagasinSearchItemViewModel> filterList, List<IGrouping<string, MagasinSearchItemViewModel>> initialiseGroupedList = null)
        {
            if(initialiseGroupedList == null)
                initialiseGroupedList = new List<IGrouping<string, MagasinSearchItemViewModel>>();
            
            var groupProductAvailables = filterList
                .OrderBy(m => m.Name)
                .GroupBy(m => m.Departement)
                .OrderBy(g => g.Key);

            initialiseGroupedList.AddRange(groupProductAvailables);
            GroupedMagasins = initialiseGroupedList;
        }
        
        /// <summary>
        /// Order matters here. The OneTrust cache is removed and the new configuration is selected
        /// before the banner is set up with that configuration's key. The store cache is cleared
        /// and IsLoaded reset last, so the reload fetches from the new configuration.
        /// </summary>
        private async Task ChangeConfigurationAsync()
        {
            OneTrustBuilder.Instance.RemoveCache();

            // Reading SelectedConfig also refreshes IsGalmetroDevice. On other devices it yields
            // "PRD" whatever the index is.
            ConfigurationSettings.SelectCurrentConfiguration(SelectedConfig);
            
            await InitAndShowBannerAsync();
            _magasinsList = null;
            IsLoaded = false;
            await LoadAsync(false);
        }
        
        private async Task InitAndShowBannerAsync()
        {
            try
            {
                // The init callback shows the banner, and the banner is then shown again directly.
                // The API key comes from the selected configuration.
                await OneTrustBuilder.Instance.Init(() => OneTrustBuilder.Instance.ShowBanner(),
                    OnConsentChanged,
                    new List<OneTrustBuilder.UrlLinkOnTextPart>(), ConfigurationSettings.GetOneTrustApiKeyByStringSelector(SelectedConfig), "6.20.0");
                await OneTrustBuilder.Instance.ShowBanner();
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Runs when consent changes. It refreshes cached OneTrust data, sends the RGPD tag only
        /// when a current store exists, and then runs the app-tracking step.
        /// </summary>
        private void OnConsentChanged()
        {
            CacheService.Current.UpdateCacheForOneTrust();
            
            if( AppContext.Context.CurrentMagasin != null)
                DependencyService.Get<PrivateDataTagService>().SendRGPDTag();
            
            DependencyService.Get<IATTManager>().AskAppTrackingIfNeededAndSetSDK();
        }

        /// <summary>
        /// Unlike LoadAsync, an empty cache is filled only from local data, with no HTTP request,
        /// and location permission is actively requested.
        /// </summary>
        protected override void SearchMagasinAround()
        {
            if (_magasinsList == null)
            {
                var magasinListResult = DependencyService.Get<LocalDataService>().GetMagasins();
                _magasinsList = magasinListResult.MagasinList.Select(magasinItem => new MagasinSearchItemViewModel(magasinItem)).ToList();
            }
            
            var filterList = _magasinsList;
            ThreadHelper.InvokeOnUIThread(async () =>
            {
                try
                {
                    var locationPermissionStatus =
                        await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                    
                    if (locationPermissionStatus == PermissionStatus.Granted)
                    {
                        IsLoading = true;
                            
                        _userPosition = await Geolocation.GetLastKnownLocationAsync();

                        if (_userPosition == null)
                            _userPosition = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Low,
                                TimeSpan.FromSeconds(30)));
                            
                        Bill.Business.Core.Logger.WriteLog("Position Found !");
                    }
                    
                    // Reached only if no exception occurs. It clears the search so the list shows
                    // all stores instead of search results.
                    SearchText = string.Empty;
                }
                catch (Exception)
                {
                    Bill.Business.Core.Logger.WriteLog("Position not found !!!!");
                }
                finally
                {
                    if (_userPosition != null)
                    {
                        var aroundList = new Group<string, MagasinSearchItemViewModel>
                        {
                            Key = TextResources.Tuto_SelectionMagasin_Autours
                        };
                        // Uses the cache directly. It is the same list object as filterList.
                        foreach (var magasin in _magasinsList.OrderBy(l => l.DistanceFromPosition(_userPosition.Latitude, _userPosition.Longitude)).Take(5).ToList())
                        {
                            aroundList.Add(new MagasinSearchItemViewModel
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
                            
                        var initialiseGroupedList = new List<IGrouping<string, MagasinSearchItemViewModel>>
                            { aroundList }; 
                            
                        UpdateMagasinList(filterList, initialiseGroupedList);
                    }
                    else
                        UpdateMagasinList(filterList);


                    IsLoading = false;
                }
            }, false);
        }

        protected override async Task ChangeCurrentMagasin(MagasinSearchItemViewModel magasin)
        {
            // Ignores taps while a load or an earlier authentication is still running.
            if (magasin == null || IsLoading)
                return;

            if (IsNetworkConnected)
            {
                try
                {
                    IsLoading = true;
                    await AuthenticationService.AuthenticateAsync(magasin.Id);
                    // Only an explicit false counts as failure. A null result is treated as
                    // success.
                    if (AuthenticationService.IsLastAuthenticationSuccess != null &&
                        AuthenticationService.IsLastAuthenticationSuccess == false)
                    {
                        // Sends the failure to the catch block, which shows the generic
                        // store-selection error. The main tabs are not shown in that case.
                        throw new Exception("Erreur d'authentification");
                    }

                    await AppContext.Context.InitializeAsync();
                    NavigationService.DisplayMainTabs();
                }
                catch (Exception)
                {
                    MessageHelper.DisplayError(string.Empty, TextResources.Tuto_SelectionMagasin_Erreur);
                }
                finally
                {
                    // Clears the loading flag on the UI thread on both success and failure, so the
                    // page accepts another choice.
                    ThreadHelper.InvokeOnUIThread(() => IsLoading = false, false);
                }
            }
            else
            {
                // With no network the user only sees the no-internet message, and IsLoading is
                // never set.
                MessageHelper.DisplayError(string.Empty, TextResources.Tuto_Presentation_PasInternet);
            }
        }
    }
}
