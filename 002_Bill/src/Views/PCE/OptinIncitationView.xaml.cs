/*
 * Invites the current account to turn on the profiling opt-in as a Xamarin.Forms stack layout. It
 * shows itself only when an account is loaded and profiling is still off, and it takes its
 * description text from the bound case. On save it opens a validation popup whose payload keeps
 * the account's SMS and mail choices and sets profiling to true. Once the popup reports
 * validation, the view hides, collapses and runs the bound command with itself as parameter.
 */
using System;

using Bill.Business.Models.PCE;
using Bill.Business.Resources;
using Bill.Services;
using Bill.ViewModels.PCE;
using Xamarin.Forms;

namespace Bill.Views.PCE
{
    public partial class OptinIncitationView : StackLayout
    {
        /// <summary>
        /// Defaults to MaSelection, and OptinChanged re-applies the description text whenever the
        /// bound value changes.
        /// </summary>
        public static readonly BindableProperty CaseProperty = BindableProperty.Create(nameof(Case), typeof(OptinCase), typeof(OptinIncitationView), OptinCase.MaSelection, BindingMode.OneWay, null, OptinChanged);
        public static readonly BindableProperty ValidatedCommandProperty = BindableProperty.Create(nameof(ValidatedCommand), typeof(Command), typeof(OptinIncitationView));
        public OptinCase Case { get { return (OptinCase)GetValue(CaseProperty); } set { SetValue(CaseProperty, value); } }
        public Command ValidatedCommand { get { return (Command)GetValue(ValidatedCommandProperty); } set { SetValue(ValidatedCommandProperty, value); } }

        public OptinIncitationView()
        {
            InitializeComponent();

            // The property-changed callback does not fire for the default value, so the
            // constructor applies the starting text itself.
            SetViewCase(Case);

            // Visibility is decided here from the account state at construction and is only
            // re-evaluated when CheckOptin is called again.
            CheckOptin();
        }

        public void CheckOptin()
        {
            if (AppContext.Context.CurrentAccount != null)
            {
                // Do not show if already activated
                if (!AppContext.Context.CurrentAccount.Optins.IsOptinProfilage)
                {
                    this.IsVisible = true;
                }
                else
                {
                    this.IsVisible = false;
                }
            }
            else
            {
                this.IsVisible = false;
            }
        }

        private static void OptinChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var target = (OptinIncitationView)bindable;
            target.SetViewCase(((OptinCase)newValue));
        }

        private void SetViewCase(OptinCase actualOptin)
        {
            // Set Texte for the right case
            switch (actualOptin)
            {
                case OptinCase.MaSelection:
                    Description.Text = TextResources.MesCommunications_Incitation_Selection;
                    break;
            }
        }

        public void OptinSave_Clicked(object sender, EventArgs e)
        {
            // A case with no branch in the switch below leaves the popup title empty.
            string title = string.Empty;

            switch (Case)
            {
                case OptinCase.MaSelection:
                    title = TextResources.MesCommunications_Validation_Selection;
                    break;
            }

            // Only profiling is forced on, while SMS and mail are copied unchanged from the
            // account's current opt-ins.
            var payload = new SetOptinPayload
            {
                OptinSms = AppContext.Context.CurrentAccount.Optins.IsOptinSms,
                OptinProfilage = true,
                OptinMail = AppContext.Context.CurrentAccount.Optins.IsOptinMail
            };

            var optinValidationViewModel = new OptinValidationViewModel()
            {
                Title = title,
                Payload = payload
            };
            // Detaching before attaching keeps PopinValidated subscribed exactly once.
            optinValidationViewModel.Validated -= PopinValidated;
            optinValidationViewModel.Validated += PopinValidated;
            DependencyService.Get<NavigationService>().PushPopupAsync(optinValidationViewModel);
        }

        private void PopinValidated(object sender, EventArgs e)
        {
            this.IsVisible = false;
            // Setting the height to zero collapses the layout space along with hiding the view.
            this.HeightRequest = 0;
            // When no command is bound, nothing runs.
            ValidatedCommand?.Execute(this);
        }

        /// <summary>
        /// Both switches cover this single case, so every current value gets text and a title.
        /// </summary>
        public enum OptinCase
        {
            MaSelection
        }
    }
}
