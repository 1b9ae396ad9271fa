/*
 * Banner that invites the user to accept commercial communications, shown only while a current
 * account exists and its OptinCom is false. The Case bindable property picks the description text
 * and, on save, the popup title. Saving opens an OptinValidationViewModel popup whose payload
 * forces OptinCom to true and copies the SMS and mail consents from the current account. When the
 * popup raises Validated, the banner collapses and ValidatedCommand runs with the view as
 * parameter.
 */
using Bill.Data;
using Bill.Models.PCE;
using Bill.Services;
using Bill.Services.Abstract;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.PCE
{
    public partial class OptinIncitationView : StackLayout
    {
        public enum OptinCase
        {
            MaSelection,
            Bons
        }

        /// <summary>
        /// Changes run OptinChanged, which rewrites Description for the new case; MaSelection is
        /// the default.
        /// </summary>
        public static readonly BindableProperty CaseProperty =
            BindableProperty.Create(propertyName: "Case",
                                    returnType: typeof(OptinCase),
                                    declaringType: typeof(OptinIncitationView),
                                    defaultValue: OptinCase.MaSelection,
                                    defaultBindingMode: BindingMode.TwoWay,
                                    propertyChanged: OptinChanged);

        public OptinCase Case
        {
            get { return (OptinCase)GetValue(CaseProperty); }
            set { SetValue(CaseProperty, value); }
        }

        /// <summary>
        /// Run by PopinValidated after the popup confirms; null is allowed and simply skipped.
        /// </summary>
        public static readonly BindableProperty ValidatedCommandProperty =
            BindableProperty.Create(propertyName: "ValidatedCommand",
                                    returnType: typeof(Command),
                                    declaringType: typeof(OptinIncitationView),
                                    defaultValue: null,
                                    defaultBindingMode: BindingMode.TwoWay);

        public Command ValidatedCommand
        {
            get { return (Command)GetValue(ValidatedCommandProperty); }
            set { SetValue(ValidatedCommandProperty, value); }
        }

        public OptinIncitationView()
        {
            InitializeComponent();
            // The property-changed callback does not fire for the default value, so the default
            // case's text is applied here.
            SetViewCase(Case);
            CheckOptin();
        }

        /// <summary>
        /// Check optin value from local storage
        /// </summary>
        public void CheckOptin()
        {
            // No current account hides the banner; otherwise it shows only while commercial
            // consent is off.
            if (App.AppContext.CurrentAccount != null)
            {
                if (!App.AppContext.CurrentAccount.OptinCom)
                {
                    IsVisible = true;
                }
                else
                {
                    IsVisible = false;
                }
            }
            else
            {
                IsVisible = false;
            }

            
        }

        private static void OptinChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (OptinIncitationView)bindable;

            view.SetViewCase((OptinCase)newValue);
        }

        /// <summary>
        /// A value outside the two cases leaves Description as it was.
        /// </summary>
        private void SetViewCase(OptinCase actualOptin)
        {
            //Set View from Case
            switch (actualOptin)
            {
                case OptinCase.MaSelection:
                    Description.Text = TextResources.MesCommunications_Incitation_Selection;
                    break;

                case OptinCase.Bons:
                    Description.Text = TextResources.MesCommunications_Incitation_MesBons;
                    break;
            }
        }

        public void OptinSave_Clicked(object sender, EventArgs e)
        {
            // Stays empty if Case matches neither value.
            string title = string.Empty;

            switch (Case)
            {
                case OptinCase.MaSelection:
                    title = TextResources.MesCommunications_Validation_Selection;
                    break;

                case OptinCase.Bons:
                    title = TextResources.MesCommunications_Validation_MesBons;
                    break;
            }

            // Only the commercial consent changes; the SMS and mail values are sent as already
            // stored on the current account.
            var payload = new SetOptinPayload()
            {
                OptinSms = App.AppContext.CurrentAccount.OptinSms,
                OptinCom = true,
                OptinMail = App.AppContext.CurrentAccount.OptinMail,
            };

            var optinValidationViewModel = new OptinValidationViewModel()
            {
                Title = title,
                Payload = payload
            };

            // Remove event if it already exist
            optinValidationViewModel.Validated -= PopinValidated;
            // Subscribe to popup close event
            optinValidationViewModel.Validated += PopinValidated;

            DependencyService.Get<NavigationService>().PushPopupAsync(optinValidationViewModel);
        }

        private void PopinValidated(object sender, EventArgs e)
        {
            // Both hides the view and sets its height request to zero.
            IsVisible = false;
            HeightRequest = 0;
            // The view itself is the command parameter.
            ValidatedCommand?.Execute(this);
        }

    }

}
