/*
 * Drives the consent preferences page. When the client is not enabled, the constructor shows an
 * error and pops the page. Otherwise it fills the Consent texts and Categories from the
 * preference-center JSON, seeding each switch from stored consent or from the JSON status. Accept
 * all, reject all and validate hand the choice to the client; Close then confirms, pops the page
 * and awaits OnExitOneTrust. Any edit to a category item sets _didChanges, which makes GoBack
 * offer to save first, and OnPageRemoved detaches those handlers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using OneTrust.Clients;
using OneTrust.Helpers;
using OneTrust.Resources;
using Xamarin.Forms;

namespace OneTrust.ViewModels
{
    internal class MesConsentementsViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as an empty Consent, so bindings still have an object when the constructor exits
        /// early on the disabled path.
        /// </summary>
        Consent _consent = new Consent();
        public Consent Consent
        {
            get => _consent;
            set => SetDataBoundProperty(ref _consent, value);
        }

        public List<ConsentCategoryItemViewModel> Categories { get; set; }
        public string ConfirmMyChoices { get; set; }

		#region Commands
		/// <summary>
		/// These properties build a new command on every read.
		/// </summary>
		public Command AcceptAllCommand => new Command(AcceptAll);
        public Command RejectAllCommand => new Command(RejectAll);
        public Command ValidateChoicesCommand => new Command(ValidateChoices);
        public Command GoBackCommand => new CommandAsync(GoBack);
        #endregion

        private readonly OneTrustClient _oneTrustClient;
        /// <summary>
        /// Set by the first PropertyChanged raised by any category item after construction; nothing
        /// in this class clears it.
        /// </summary>
        private bool _didChanges = false;

        public MesConsentementsViewModel()
        {
            
            _oneTrustClient = OneTrustBuilder.Instance.OneTrustClient;

            // On this path the constructor returns before Categories is assigned, so Categories
            // stays null.
            if(!_oneTrustClient.IsEnabled)
            {
                MessageHelper.DisplayInformation(TextResources.MesConsentements_ErrorPopup_Titre, 
                    TextResources.MesConsentements_ErrorPopup_Message, 
                    TextResources.Commun_Message_Ok, 
                    actionOnContinue: async () =>
                    {
                        await Application.Current.MainPage.Navigation.PopAsync();                         
                    });
                return;
            }

			Consent = new Consent
			{
                Title = _oneTrustClient.GetPreferenceCenterDataValue<string>("mainText"),
                Information = _oneTrustClient.GetPreferenceCenterDataValue<string>("mainInfotext"),
                AcceptAllText = _oneTrustClient.GetPreferenceCenterDataValue<string>("allowAllButtonText"),
                RejectAllText = _oneTrustClient.GetPreferenceCenterDataValue<string>("rejectAllButtonText"),
				HasAcceptAll = true,
                HasRejectAll = _oneTrustClient.GetPreferenceCenterDataValue<bool>("showRejectAllButton")
			};
            ConfirmMyChoices = _oneTrustClient.GetPreferenceCenterDataValue<string>("ConfirnMyChoicesButtonText");

			var consentsCategories = new List<ConsentCategoryItemViewModel>();

            // Only objects from the groups array that pass ShouldShowCategory become items, kept
            // in their JSON order.
            foreach (JToken consentCategoryToken in _oneTrustClient.GetPreferenceCenterDataValue("groups", (JArray)null))
            {
                if (consentCategoryToken is JObject consentCategoryJson && ShouldShowCategory(consentCategoryJson))
                {
                    // Default switch state from the JSON Status, compared in lower case: "active"
                    // and "inactive landingpage" both count as accepted.
                    var hasAcceptedCategory = _oneTrustClient.GetCategoryDataValue(consentCategoryJson, "Status", (string) null).ToLower().Equals("active") ||
                        _oneTrustClient.GetCategoryDataValue(consentCategoryJson, "Status", (string)null).ToLower().Equals("inactive landingpage");
                    var categoryId = _oneTrustClient.GetCategoryDataValue(consentCategoryJson, "CustomGroupId", (string)null);
                    // A stored consent status overrides the JSON default, and null means no status
                    // is stored. For example, Status "inactive" with a stored value of 1 shows the
                    // category as enabled.
                    var retrievedAcceptValue = _oneTrustClient.GetConsentValueForCategory(categoryId);
                    if (retrievedAcceptValue != null)
                    {
                        hasAcceptedCategory = retrievedAcceptValue.Value;
                    }
					
                    var consentCategoryItem = new ConsentCategoryItemViewModel(categoryId)
                    {
                        Title = _oneTrustClient.GetCategoryDataValue(consentCategoryJson, "GroupName", (string)null),
                        Content = WebUtility.HtmlDecode(_oneTrustClient.GetCategoryDataValue(consentCategoryJson, "GroupDescription", (string)null)),
                        IsAlwaysEnabled = _oneTrustClient.GetCategoryDataValue(consentCategoryJson, "Status", (string)null).ToLower().Equals("always active"),
                        IsEnabled = hasAcceptedCategory
                    };
                    // Subscribed after the initializer has set IsEnabled, so the starting values
                    // do not mark the page as changed.
                    consentCategoryItem.PropertyChanged += ConsentPropertyChanged;
                    consentsCategories.Add(consentCategoryItem);
				}
            }

            Categories = consentsCategories;
        }

        private void ConsentPropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            _didChanges = true;
        }

        private void AcceptAll()
        {
            _oneTrustClient.PreferenceCenterAcceptAll();
            Close();
        }

        private void RejectAll()
        {
            _oneTrustClient.PreferenceCenterRejectAll();
            Close();
        }

		/// <summary>
		/// Every item's ConfirmConsentForCategory runs before PreferenceCenterSave, which saves and
		/// raises OnConsentChanged; Close then confirms and leaves.
		/// </summary>
		private void ValidateChoices()
		{
			Categories.ForEach(categoryItem =>
			{
				categoryItem.ConfirmConsentForCategory();
			});
            
			_oneTrustClient.PreferenceCenterSave();
            Close();
		}

		/// <summary>
		/// With no changes, or when the user cancels the prompt, the page pops at once and
		/// OnExitOneTrust is awaited. Accepting the prompt saves through ValidateChoices and
		/// returns; the pop then happens in Close after its alert.
		/// </summary>
		public async Task GoBack()
		{
			if (_didChanges)
			{
                var shouldValidateChoicesBeforeClosing = await MessageHelper.DisplayConfirmationAsync(
                    TextResources.MesConsentements_BackPopup_Titre, TextResources.MesConsentements_BackPopup_Message,
                    TextResources.MesConsentements_BackPopup_Save, TextResources.Commun_Confirmation_Annuler);
				if (shouldValidateChoicesBeforeClosing)
				{
                    ValidateChoices();
					return;
				}
			}
			await Application.Current.MainPage.Navigation.PopAsync();
            if (OneTrustBuilder.Instance.OnExitOneTrust != null)
            {
                await OneTrustBuilder.Instance.OnExitOneTrust();
            }             
		}

		/// <summary>
		/// Hides a subgroup with a non-empty Parent whose ShowSubgroup is false, and hides any
		/// category without first-party cookies. For example, a group with no Parent key and two
		/// cookies is shown.
		/// </summary>
		private bool ShouldShowCategory(JObject category)
		{
            if (category.ContainsKey("Parent") && category["Parent"].ToString().Length > 0 && 
                category.ContainsKey("ShowSubgroup") && !category["ShowSubgroup"].ToObject<bool>())
			{
				return false;
			}

            if ((_oneTrustClient.GetCategoryDataValue(category, "FirstPartyCookies", (JArray)null)?.Count ?? 0) == 0)
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// The pop and OnExitOneTrust run only after the user dismisses the alert. Because the
        /// async lambda is passed as an Action, callers return before the pop.
        /// </summary>
        private void Close()
        {
            MessageHelper.DisplayInformation(TextResources.MesConsentements_Popup_Titre, TextResources.MesConsentements_Popup_Message,
			                                 TextResources.Commun_Message_Ok, 
											async () => 
											{
                                                await Application.Current.MainPage.Navigation.PopAsync();
                                                if (OneTrustBuilder.Instance.OnExitOneTrust != null)
                                                {
                                                    await OneTrustBuilder.Instance.OnExitOneTrust();
                                                } 
			});
		}

        /// <summary>
        /// Removes the handlers added in the constructor, so the category items' events stop
        /// referencing this view model.
        /// </summary>
        public void OnPageRemoved()
        {
            Categories.ForEach(item => item.PropertyChanged -= ConsentPropertyChanged);
        }
	}
}
