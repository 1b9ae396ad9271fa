/*
 * Lets the user confirm or edit the billing identity and email for a ticket's invoice, then
 * requests the invoice from a remote service. The constructor seeds the address and email from the
 * current account, and the edit action opens a modal form on a copy of the infos. Changing the
 * address or the email re-evaluates whether the request command can run. A request checks
 * connectivity, asks for confirmation and sends the payload; on success it returns to the ticket
 * detail page and runs the caller's reload callback.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Bill.Models.Authentication;
using Bill.Models.Referentials;
using Bill.Models.Services;
using Bill.Models.Tickets;
using Bill.Services;
using Bill.Services.RetrofitApi;
using Bill.UI.Tickets.Facture;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Bill.Data;
using GalaSoft.MvvmLight.Messaging;
using Bill.Services.Statistics;
using Bill.Core;
using Bill.Core.Messages.Msg;

namespace Bill.UI.Tickets.Facture
{
    public class FactureAddressSelectionViewModel : PageViewModelBase
    {
        private string _email;
        /// <summary>
        /// Cleared while a request is in flight so the user cannot leave the page mid-request.
        /// </summary>
        private bool _pageHasBackButton = true;
        /// <summary>
        /// Caller-supplied callback, run only after a generated invoice, once navigation is back on
        /// the ticket detail page.
        /// </summary>
        private Action _reloadDataForFacture;
        private ReferentialClient _factureAddress;
        private RequestFacturePayload _requestFacturePayload;

        public Command RequestFactureCommand { get; private set; }
        public Command ChangeFactureAddressCommand => new Command(ChangeFactureAddress);

        public string PageSubTitle { get; set; }

        public bool PageHasBackButton
        {
            get { return _pageHasBackButton; }
            set { SetDataBoundProperty(ref _pageHasBackButton, value); }
        }

        /// <summary>
        /// With a null address both operands are null and the result is a single space; "Ann" and
        /// "Lee" give "Ann Lee".
        /// </summary>
        public string FormattedName => FactureAddress?.Infos.FirstName + " " + FactureAddress?.Infos.LastName;

        public string Email
        {
            get { return _email; }
            set
            {
                if (SetDataBoundProperty(ref _email, value))
                {
                    RequestFactureCommand.ChangeCanExecute();
                    OnPropertyChanged(nameof(FormattedName));
                }
            }
        }

        public ReferentialClient FactureAddress
        {
            get { return _factureAddress; }
            set
            {
                if (SetDataBoundProperty(ref _factureAddress, value))
                {
                    RequestFactureCommand.ChangeCanExecute();
                    OnPropertyChanged(nameof(FormattedName));
                }
            }
        }

        public FactureAddressSelectionViewModel(RequestFacturePayload requestFacturePayload, Action reloadDataForFacture) : base(StatisticsInfo.Modules.Tickets, BatchProxyService.TrackView.None)
        {
            _reloadDataForFacture = reloadDataForFacture;

            _requestFacturePayload = requestFacturePayload;

            PageSubTitle = string.Format(TextResources.Ticket_SelectionElement_DateTicket, requestFacturePayload.Ticket.DateTicket.ToFormattedShortDate());

            // Must be created before FactureAddress and Email are assigned, because their setters
            // call ChangeCanExecute on this command.
            RequestFactureCommand = new Command(RequestFacture, CanRequestFacture);

            FactureAddress = App.AppContext.CurrentAccount;
            Email = FactureAddress.Infos.Email;
        }

        private void ChangeFactureAddress()
        {
            NavigationService.PushModal(new FactureAddressFormViewModel()
            {
                // The form edits a copy of the infos in place; the result goes into a new address
                // object so the logged-in account's infos stay as they are.
                ClientInfo = FactureAddress.Infos.Clone(),
                AdressUpdated = (ClientInfo clientInfo) =>
                {
                    // The address is replaced with a new object built from the form's result, so
                    // the command's checks run against the edited infos.
                    FactureAddress = new ReferentialClient { Infos = clientInfo };
                    OnPropertyChanged(nameof(FactureAddress));
                    RequestFactureCommand.ChangeCanExecute();
                }
            });
        }

        private void RequestFacture()
        {
			// When offline, the user gets an error and no confirmation is shown.
			if (!IsNetworkConnected)
			{
				MessageHelper.DisplayError(TextResources.Ticket_SelectionAdresse_TitreEnvoisPopUp, TextResources.Ticket_SelectionAdresse_PasInternet);
				return;
			}
			MessageHelper.DisplayConfirmation(TextResources.Ticket_SelectionAdresse_TitreValidationPopUp, Email,
				response =>
				{
					if (response)
					{
						// The confirmation callback does not wait for the request to finish.
						CreateFactureAsync().FireAndForget();
					}
				},
				TextResources.TicketFacture_Facture_Envoyer,
				TextResources.Commun_PopUp_Annuler
			);
        }

        private async Task CreateFactureAsync()
        {
            IsLoading = true;
            // The finally block restores both flags even if the fetch throws or is cancelled.
            PageHasBackButton = false;

            try
            {
                // The edited email is written into the infos before they go into the payload, so
                // the request carries it.
                FactureAddress.Infos.Email = Email;
                _requestFacturePayload.SetClientInfo(FactureAddress.Infos);

                var factureResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<FactureResponse>(ServiceDescriptor.REQUEST_FACTURE, ViewModelCancellationToken, _requestFacturePayload);

                if (factureResponse.FactureIsGenerated)
                {                   
                    await NavigationService.PopUntilPageIsReachedAsync<TicketDetailViewModel>();
                    _reloadDataForFacture?.Invoke();

                    Messenger.Default.Send(new DisplayStatusMessage(TextResources.TicketFacture_Facture_Validation, DisplayStatusMessage.Severity.Success));
                }
                else
                {
                    // When no invoice is generated, the page stays open so the user can try again.
                    MessageHelper.DisplayInformation(TextResources.Ticket_SelectionAdresse_TitreEnvoisPopUp, TextResources.Ticket_SelectionAdresse_ReessayerPopUp);
                }
            }
            finally
            {
                IsLoading = false;
                PageHasBackButton = true;
            }
        }

        /// <summary>
        /// The last name is not required. The postal code must be exactly five characters, so
        /// "75001" passes and "7500" fails. The email must be non-blank and also accepted by
        /// MailHelper.
        /// </summary>
        private bool CanRequestFacture()
        {
            return
                FactureAddress != null &&
                !String.IsNullOrWhiteSpace(FactureAddress.Infos.City) &&
                FactureAddress.Infos.PostalCode != null && FactureAddress.Infos.PostalCode.Length == 5 &&
                !String.IsNullOrWhiteSpace(FactureAddress.Infos.FirstName) &&
                !String.IsNullOrWhiteSpace(Email) && MailHelper.Validate(Email);
        }
    }
}
