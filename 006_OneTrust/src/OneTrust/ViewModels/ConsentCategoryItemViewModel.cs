/*
 * Backs one consent category row: toggling IsEnabled sends the new value to the shared OneTrust
 * client and refreshes the two accessibility strings built from that value. The detail command
 * stores the category id on the client, then pushes the cookies detail page.
 * ConfirmConsentForCategory sends the current value again without changing it.
 */
using OneTrust.Clients;
using OneTrust.Resources;
using OneTrust.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace OneTrust.ViewModels
{
    class ConsentCategoryItemViewModel : ViewModelBase
    {
        readonly OneTrustClient _oneTrustClient;
        readonly string _categoryId;
        bool _isEnabled;

        public string Title { get; set; }
        public string Content { get; set; }
        public bool IsAlwaysEnabled { get; set; }
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                // The change handler runs only when SetDataBoundProperty reports a change, so
                // assigning the same value does not call the client again.
                if (SetDataBoundProperty(ref _isEnabled, value))
                {
                    IsEnabledChanged();
                }
            }
        }
        public string AccessibilityTitle
        {
            get
            {
                // An always-enabled category uses a format with only the title; other categories
                // also insert the enabled or disabled word.
                if (IsAlwaysEnabled)
                {
                    return string.Format(TextResources.MesConsentements_TitreCategoryAlwaysEnabled_VoiceOver, Title);
                }
                else
                {
                    var etat = IsEnabled ? TextResources.MesConsentements_CategoryEnabled_VoiceOver : TextResources.MesConsentements_CategoryDisabled_VoiceOver;
                    return string.Format(TextResources.MesConsentements_TitreCategory_VoiceOver, Title, etat);
                }
            }
        }

        public string AccessibilitySwitch
        {
            get
            {
                // The state is inverted: when IsEnabled is true, the disabled text is used, so
                // "Title" X reads as the disabled text followed by "X".
                var etat = !IsEnabled ? TextResources.MesConsentements_CategoryEnabled_VoiceOver : TextResources.MesConsentements_CategoryDisabled_VoiceOver;
                return $"{etat} {Title}";
            }
        }

        public Command DetailCookiesCommand => new Command(DetailCookies);

        public ConsentCategoryItemViewModel(string categoryId)
        {
            _oneTrustClient = OneTrustBuilder.Instance.OneTrustClient;
            _categoryId = categoryId;
        }

        void IsEnabledChanged()
        {
            _oneTrustClient.UpdateConsentValueForCategory(_categoryId, IsEnabled);
            // Both accessibility strings are derived from IsEnabled and raise no change
            // notification of their own, so they are raised here.
            OnPropertyChanged(nameof(AccessibilitySwitch));
            OnPropertyChanged(nameof(AccessibilityTitle));
        }

        public void ConfirmConsentForCategory()
        {
            _oneTrustClient.UpdateConsentValueForCategory(_categoryId, IsEnabled);
        }

        private async void DetailCookies()
        {
            // The category id is set on the shared client before navigation.
            _oneTrustClient.CategoryToShow = _categoryId;
            await Application.Current.MainPage.Navigation.PushAsync(new DetailCookiesConsentementPage());
        }
    }
}
