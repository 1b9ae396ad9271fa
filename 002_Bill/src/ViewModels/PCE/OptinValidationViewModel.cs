/*
 * Drives an opt-in confirmation popup. CheckCommand flips IsCheck and re-evaluates
 * ValidateCommand, so validation can run only while IsCheck is true. Validating posts Payload to
 * the set-optin endpoint, requests the popup close and then raises Validated. On any exception an
 * error message is shown instead, and Validated is not raised. The caller assigns Payload before
 * validation.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Models.PCE;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Xamarin.Forms;

namespace Bill.ViewModels.PCE
{
    public class OptinValidationViewModel: PageViewModelBase
    {
        public event EventHandler Validated;

        private string _title;

        public Command ValidateCommand { get; }
        public Command CheckCommand => new Command(Check);
        public Command ClosePopupCommand => new Command(() => NavigationService.PopPopupAsync());
        public SetOptinPayload Payload { get; set; }
        public bool IsCheck { get; set; }

        public string Title
        {
            get => _title;
            set => SetDataBoundProperty(ref _title, value);
        }

        public OptinValidationViewModel()
        {
            IsCheck = false;
            // CanValidate is the guard, so the command stays disabled until the first Check call
            // sets IsCheck to true.
            ValidateCommand = new CommandAsync(ValidateAsync, CanValidate);
        }

        private async Task ValidateAsync()
        {
            try
            {
                ThreadHelper.InvokeOnUIThread(() => IsLoading = true);
                await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_PCE_SET_OPTIN, Payload, null, true);
                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
                ClosePopupCommand.Execute(this);
                Validated?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception)
            {
                MessageHelper.DisplayError(TextResources.Jeux_Reglement_ErreurTitre, TextResources.Jeux_Reglement_ErreurDescription);
                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
            }
        }

        private bool CanValidate()
        {
            return IsCheck;
        }

        private void Check()
        {
            IsCheck = !IsCheck;
            OnPropertyChanged(nameof(IsCheck));
            // Without this call the command would keep its old CanExecute result, because IsCheck
            // is a plain auto-property that nothing else observes.
            ValidateCommand.ChangeCanExecute();
        }
    }
}
