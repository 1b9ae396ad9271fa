/*
 * Final step of an invoice request. It shows the address and email the invoice goes to, starting
 * from the logged-in account's infos. ChangeFactureAddress lets the user replace the address
 * through FactureAddressFormViewModel. After a confirmation showing the email, it posts the
 * request payload built in the earlier step. On success it pops back to TicketDetailViewModel,
 * runs the reload callback and shows a success status; otherwise it suggests retrying. The request
 * command's enabled state is refreshed whenever Email or FactureAddress changes.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.Tickets.Facture
{
    public class FactureAddressSelectionViewModel : PageViewModelBase
    {
        private string _email;
        private Action _reloadDataForFacture;
        private ReferentialClient _factureAddress;
        private RequestFacturePayload _requestFacturePayload;

        public Command RequestFactureCommand { get; private set; }
        public Command ChangeFactureAddressCommand => new Command(ChangeFactureAddress);

        public string PageSubTitle { get; set; }

        private bool _pageHasBackButton = true;
        public bool PageHasBackButton
        {
            get { return _pageHasBackButton; }
            set { SetDataBoundProperty(ref _pageHasBackButton, value, false); }
        }

        public string FormattedName
        {
            // A null FactureAddress yields a single space, but Infos itself is read without a null
            // check.
            get { return FactureAddress?.Infos.FirstName + " " + FactureAddress?.Infos.LastName; }
        }

        public string Email
        {
            get => _email;
            set
            {
                // Follow-up notifications run only when the stored value changed.
                if (SetDataBoundProperty(ref _email, value, false))
                {
                    RequestFactureCommand.ChangeCanExecute();
                    OnPropertyChanged(nameof(FormattedName));
                }
            }
        }

        public ReferentialClient FactureAddress
        {
            get => _factureAddress;
            set
            {
                if (SetDataBoundProperty(ref _factureAddress, value, false))
                {
                    RequestFactureCommand.ChangeCanExecute();
                    OnPropertyChanged(nameof(FormattedName));
                }
            }
        }

        public FactureAddressSelectionViewModel(RequestFacturePayload requestFacturePayload, Action reloadDataForFacture)
            : base(StatisticsInfo.Modules.Tickets)
        {
            _reloadDataForFacture = reloadDataForFacture;
            _requestFacturePayload = requestFacturePayload;
            // The subtitle shows the ticket date, so the payload's Ticket must be set.
            PageSubTitle = string.Format(TextResources.Ticket_SelectionElement_DateTicket, requestFacturePayload.Ticket.DateTicket.ToFormattedShortDate());

            // Must come before the FactureAddress and Email assignments, because their setters
            // call RequestFactureCommand.ChangeCanExecute. Reordering would hit a null command.
            RequestFactureCommand = new Command(RequestFacture, CanRequestFacture);

            // Prefills the address and the email from the current account.
            FactureAddress = AppContext.Context.CurrentAccount;
            Email = FactureAddress.Infos.Email;
        }

        private void ChangeFactureAddress()
        {
            var modal = new FactureAddressFormViewModel
            {
                // The form edits a copy of the infos in place; the result goes into a new address
                // object so the logged-in account's infos stay as they are.
                ClientInfo = FactureAddress.Infos.Clone(),
                AdressUpdated = (ClientInfo clientInfo) =>
                {
                    // The replacement address carries only Infos. The extra notifications refresh
                    // the bindings and the command even if the setter saw no change.
                    FactureAddress = new ReferentialClient { Infos = clientInfo };
                    OnPropertyChanged(nameof(FormattedName));
                    OnPropertyChanged(nameof(FactureAddress));
                    RequestFactureCommand.ChangeCanExecute();
                }
            };
            NavigationService.PushModal(modal);
        }

        private void RequestFacture()
        {
            // Checked before the confirmation, so offline users get an error without being asked.
            if (!IsNetworkConnected)
            {
                MessageHelper.DisplayError(TextResources.Ticket_SelectionAdresse_TitreEnvoisPopUp, TextResources.Ticket_SelectionAdresse_PasInternet);
                return;
            }
            // The popup body is the email address itself, so the user confirms where the invoice
            // will be sent.
            MessageHelper.DisplayConfirmation(TextResources.Ticket_SelectionAdresse_TitreValidationPopUp, Email,
                (agree) =>
                {
                    if (agree)
                    {
                        CreateFactureAsync().FireAndForget();
                    }
                }, TextResources.TicketFacture_Facture_Envoyer, TextResources.Commun_PopUp_Annuler);
        }

        private async Task CreateFactureAsync()
        {
            IsLoading = true;
            // Hides the back button while the request runs. The finally block restores it and the
            // loading state even if the fetch throws.
            PageHasBackButton = false;
            try
            {
                // The edited email is copied into the address infos only now, at submit time,
                // before they go into the payload.
                FactureAddress.Infos.Email = Email;
                _requestFacturePayload.SetClientInfo(FactureAddress.Infos);
                var response = await DependencyService.Get<CRCCacheService>().FetchAsync<FactureResponse>(
                    ServiceDescriptor.REQUEST_FACTURE,
                    ViewModelCancellationToken,
                    _requestFacturePayload);

                if (!response.FactureIsGenerated)
                {
                    MessageHelper.DisplayInformation(TextResources.Ticket_SelectionAdresse_TitreEnvoisPopUp,
                        TextResources.Ticket_SelectionAdresse_ReessayerPopUp);
                }
                else
                {
                    // Navigation back finishes before the reload callback and the success status
                    // run.
                    await NavigationService.PopUntilPageIsReachedAsync<TicketDetailViewModel>();
                    _reloadDataForFacture?.Invoke();
                    Messenger.Default.Send(new DisplayStatusMessage(TextResources.TicketFacture_Facture_Validation, DisplayStatusMessage.Severity.SUCCESS));
                }
            }
            finally
            {
                IsLoading = false;
                PageHasBackButton = true;
            }
        }

        private bool CanRequestFacture()
        {
            // Requires a postal code of exactly five characters, a city, a first name and a
            // well-formed email. For example, "7500" would keep the command disabled.
            return FactureAddress != null
                && !string.IsNullOrWhiteSpace(FactureAddress.Infos.City)
                && FactureAddress.Infos.PostalCode != null
                && 5 == FactureAddress.Infos.PostalCode.Length
                && !string.IsNullOrWhiteSpace(FactureAddress.Infos.FirstName)
                && !string.IsNullOrWhiteSpace(Email)
                && MailHelper.Validate(Email);
        }
    }
}
