/*
 * Backs an opt-in popup where the user must tick a check before validating. Toggling the check
 * flips IsCheck and re-evaluates ValidateCommand, which can only run while IsCheck is true.
 * Running it posts Payload to the opt-in service. On success it closes the popup and raises
 * Validated; on any exception it shows an error message instead. IsLoading is set and cleared on
 * the UI thread around the request.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.PCE;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.UI.Popup;
using Bill.Utils.Helpers;
using Bill.ViewModels;
using Xamarin.Forms;

namespace Bill.UI.PCE
{
	/// <summary>Validation ViewModel</summary>
    public class OptinValidationViewModel : PageViewModelBase
    {
        #region Fields

        private string _title;

        #endregion

        #region Events

        /// <summary>Validated event handler</summary>
        public event EventHandler Validated;

        #endregion
        #region Properties

        /// <summary>Validates the opt-in command</summary>
        public Command ValidateCommand { get; }

        /// <summary>Check command</summary>
        public Command CheckCommand => new Command(Check);

        /// <summary>Gets or sets the opt-in payload sent on validation</summary>
        public SetOptinPayload Payload { get; set; }

        /// <summary>Gets or sets a value indicating whether this validation view model is check</summary>
        public bool IsCheck { get; set; }

        /// <summary>Title of the validation popup</summary>
        public string Title
        {
            get => _title;
            set => SetDataBoundProperty(ref _title, value);
        }

        #endregion

        /// <summary>Constructor</summary>
        public OptinValidationViewModel() : base(StatisticsInfo.Modules.Account, BatchProxyService.TrackView.None)
        {
            IsCheck = false;
            // CanValidate is the can-execute predicate, so the command stays disabled until Check
            // has toggled IsCheck to true.
            ValidateCommand = new CommandAsync(ValidateAsync, CanValidate);
        }

        #region Private Methods

        /// <summary>Validates this instance</summary>
        private async Task ValidateAsync()
        {
            try
            {
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = true; });

                await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.PCE_SET_OPTIN, Payload);

                // Reached only when the post completes without throwing; a failed post skips the
                // close and Validated and goes to the catch.
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
				ClosePopupCommand.Execute(this);
                Validated?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception)
            {
                // The popup is not closed on this path, and IsLoading is reset after the message
                // is shown.
                MessageHelper.DisplayError(TextResources.Jeux_Reglement_ErreurTitre, TextResources.Jeux_Reglement_ErreurDescription);
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
            }
        }

        /// <summary>Determines whether [this instance can valid]</summary>
        private bool CanValidate() => IsCheck;

        /// <summary>Checks this instance</summary>
        private void Check()
        {
            IsCheck = !IsCheck;
            // IsCheck is an auto-property without change notification, so it is raised by hand
            // here; ChangeCanExecute then makes ValidateCommand re-query CanValidate.
            OnPropertyChanged(nameof(IsCheck));
            ValidateCommand.ChangeCanExecute();
        }

        #endregion
    }
}
