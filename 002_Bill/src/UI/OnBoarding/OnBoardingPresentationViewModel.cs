/*
 * Drives the onboarding presentation pages. It tracks the current page and shows the step that
 * leads to store selection. On a Galmetro device it also lets the user pick a configuration from
 * ConfigurationSettings.ALL_CONFIGS. Each change of the chosen index clears the OneTrust cache and
 * restarts the consent banner with the API key for the resulting configuration. Consent changes
 * refresh the cache, tags and tracking setup. Leaving the presentation applies the chosen
 * configuration and opens store selection when a network is available.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Resources;
using Bill.Business.Services.DeviceInfo;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.ViewModels.OnBoarding;
using GalaSoft.MvvmLight.Messaging;
using OneTrust;
using Xamarin.Forms;

namespace Bill.UI.OnBoarding
{
    public class OnBoardingPresentationViewModel : PageViewModelBase
    {
        private bool _isGalmetroDevice;

        /// <summary>
        /// Page 5 is the last presentation page; GoToLastView jumps there, and the Position setter
        /// raises the change for this property.
        /// </summary>
        public bool CanSelectMagasin => Position == 5;
        public Command GoToMagasinSelectionCommand => new Command(GoToMagasinSelection);

        private int _selectedIndex;
        private System.Collections.Generic.List<string> _availableConfigs;

        public Command GoToLastViewCommand => new Command(GoToLastView);
        
        public bool IsGalmetroDevice
        {
            get => _isGalmetroDevice;
            set => SetDataBoundProperty(ref _isGalmetroDevice, value);
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // Only a real change restarts the banner. The call is not awaited, so the setter
                // returns before OneTrust has loaded, and any failure is swallowed inside
                // InitAndShowBannerAsync.
                if (SetDataBoundProperty(ref _selectedIndex, value))
                {
                    OneTrustBuilder.Instance.RemoveCache();
                    InitAndShowBannerAsync().FireAndForget();

                }
            }
        }

        public System.Collections.Generic.List<string> AvailableConfigs
        {
            get => _availableConfigs;
            set => SetDataBoundProperty(ref _availableConfigs, value);
        }

        private int _position = 0;

        public int Position
        {
            get => _position;
            set
            {
                // CanSelectMagasin is computed from Position, so its change must be raised here
                // for bindings to refresh.
                if (SetDataBoundProperty(ref _position, value))
                {
                    OnPropertyChanged(nameof(CanSelectMagasin));
                }
            }
        }
        
        public string SelectedConfig
        {
            get
            {
                // The getter refreshes IsGalmetroDevice on every read, so other devices always get
                // PRD_CONFIG whatever index is selected.
                IsGalmetroDevice = DependencyService.Get<DeviceInfoService>().IsGalmetroDevice();
                return IsGalmetroDevice ? AvailableConfigs[SelectedIndex] : ConfigurationSettings.PRD_CONFIG;
            }
        }


        public OnBoardingPresentationViewModel()
            : base(Bill.Business.Services.Statistics.StatisticsInfo.Modules.FirebaseOnBoarding)
        {
            AvailableConfigs = ConfigurationSettings.ALL_CONFIGS.ToList();
            // The last entry of ALL_CONFIGS is the default. An empty list gives index -1, and
            // SelectedConfig would then throw on a Galmetro device.
            SelectedIndex = AvailableConfigs.Count - 1;
            IsGalmetroDevice = DependencyService.Get<DeviceInfoService>().IsGalmetroDevice();
        }

        private async Task InitAndShowBannerAsync()
        {
            try
            {
                // SelectedConfig is read when this call starts, so the API key matches the index
                // at that moment; the banner is then shown again explicitly once Init completes.
                await OneTrustBuilder.Instance
                    .Init(() => OneTrustBuilder.Instance.ShowBanner(), OnConsentChanged,
                        new System.Collections.Generic.List<OneTrustBuilder.UrlLinkOnTextPart>(),
                        ConfigurationSettings.GetOneTrustApiKeyByStringSelector(SelectedConfig), "6.20.0");
                await OneTrustBuilder.Instance.ShowBanner();
            }
            catch (Exception e)
            {
                //ignored 
            }
        }
        
        private void OnConsentChanged()
        {
            Bill.Business.Services.CacheService.Current.UpdateCacheForOneTrust();
            // The RGPD tag needs a current store, so it is sent only after one is chosen; the
            // tracking request runs either way.
            if (App.AppContext.CurrentMagasin != null)
                DependencyService.Get<Bill.Business.Services.PrivateDataTagService>().SendRGPDTag();
           DependencyService.Get<Bill.Business.Services.Abstract.IATTManager>().AskAppTrackingIfNeededAndSetSDK();
        }

        private void GoToMagasinSelection()
        {
            // Applying the configuration is started but not awaited, so the navigation below does
            // not wait for it.
            ConfigurationSettings.SelectCurrentConfigAsync(SelectedConfig);
            ThreadHelper.InvokeOnUIThread(() =>
            {
                // Without a network the user stays on this page and sees the no-internet message
                // instead.
                if (IsNetworkConnected)
                {
                    NavigationService.PushRoot<OnBoardingSelectMagasinViewModel>();
                }
                else
                {
                    Messenger.Default.Send(new DisplayMsg
                    {
                        Message = TextResources.Tuto_Presentation_PasInternet
                    });
                }
            });
        }
        
        private void GoToLastView()
        {
           Position = 5;
        }
    }
}
