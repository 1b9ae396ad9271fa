/*
 * Builds the consent banner's view model: the constructor reads banner and close-button texts and
 * flags from the shared OneTrust client into a Consent object, and the commands record the user's
 * choice through that client before popping the banner popup. Whether the close button shows
 * depends both on the SDK's domain data and on the client's close-button "showText" flag. The
 * static formatting function must be assigned before any instance is created.
 */
using Newtonsoft.Json;
using OneTrust.Clients;
using Rg.Plugins.Popup.Services;
using System;
using CMPSDK = cmpsdk;
using Xamarin.Forms;

namespace OneTrust.ViewModels
{
    /// <summary>
    /// Holds the banner's display values, filled once in the constructor and not refreshed
    /// afterwards.
    /// </summary>
    class Consent
    {
        public string Title { get; set; }
        public FormattedString Information { get; set; }
        public string AcceptAllText { get; set; }
        public string ContinueWithoutConsentement { get; set; }
        public string RejectAllText { get; set; }
        public bool HasAcceptAll { get; set; }
        public bool HasRejectAll { get; set; }
    }

    class BandeauConsentementViewModel : ViewModelBase
    {
        readonly OneTrustClient _oneTrustClient;
        const string ShowCloseBannerKey = "showBannerCloseButton";

        public Command AcceptAllCommand => new Command(AcceptAll);
        public Command RejectAllCommand => new Command(RejectAll);
        public Command GoToConsentementCommand => new Command(GoToConsentement);
        public Consent Consent { get; set; }

        public bool ShowBannerCloseButton
        {
            get
            {
                // Returns false when the key is missing or its value is null, so a domain data
                // without this entry hides the close button.
                if (CMPSDK.CMPSDK.sharedInstance.DomainData.ContainsKey(ShowCloseBannerKey) && CMPSDK.CMPSDK.sharedInstance.DomainData[ShowCloseBannerKey] != null)
                {
                    // When the "continue without consent" label is shown, it takes priority and
                    // the close button stays hidden whatever the domain data says.
                    if (ShowAcceptWithoutConsentementLabel)
                    {
                        return false;
                    }
                    return CMPSDK.CMPSDK.sharedInstance.DomainData[ShowCloseBannerKey].ToObject<bool>();
                }
                return false;
            }
        }

        public bool ShowAcceptWithoutConsentementLabel
        {
            get
            {
                return _oneTrustClient.GetCloseButtonDataValue<bool>("showText", false);
            }
        }

        public string ManageMySettings { get; set; }

        /// <summary>
        /// Called unconditionally in the constructor, so it must be set first; if it is null,
        /// constructing the view model throws a NullReferenceException.
        /// </summary>
        public static Func<string, FormattedString> FormatConsentInfomationFunc { get; internal set; }

        public BandeauConsentementViewModel()
        {
            _oneTrustClient = OneTrustBuilder.Instance.OneTrustClient;
            Consent = new Consent
            {
                Title = string.Empty,
                Information = FormatConsentInfomationFunc(_oneTrustClient.GetBannerDataValue<string>("bannerNoticeText")),
                AcceptAllText = _oneTrustClient.GetBannerDataValue<string>("acceptAllText"),
                ContinueWithoutConsentement = _oneTrustClient.GetCloseButtonDataValue<string>("text"),
                RejectAllText = _oneTrustClient.GetBannerDataValue<string>("rejectAllText"),
                HasAcceptAll = _oneTrustClient.GetBannerDataValue<bool>("showAcceptAllButton", false),
                HasRejectAll = _oneTrustClient.GetBannerDataValue<bool>("showRejectAllButton", false)
            };
            ManageMySettings = _oneTrustClient.GetBannerDataValue<string>("manageMySettingsText");
        }

        void AcceptAll()
        {
            // The choice is recorded before the popup is closed, so the banner is dismissed only
            // after the client call returns.
            _oneTrustClient.BannerAcceptAll();
            Close();
        }

        void RejectAll()
        {
            _oneTrustClient.BannerRejectAll();
            Close();
        }

        void Close()
        {
            // The PopAsync task is not awaited, so this returns before the popup is actually
            // removed.
            PopupNavigation.Instance.PopAsync();
        }

        void GoToConsentement()
        {
            // Opens the consents page first, then removes the banner popup on top of it.
            OneTrustBuilder.Instance.ShowMesConsentementsPage();
            Close();
        }
    }
}
