/*
 * Asks for three opt-in answers (SMS, mail and com), each starting unanswered, and enables
 * ValidatePCECommand only once all three are given. Every setter raises IsMissingValue and
 * re-checks the command, since both depend on all three values. On validation, if the network is
 * up, the answers are written onto the CreationCardPayload received from the contact step. That
 * same object is then handed to PasswordStepViewModel.
 */
using System.Threading.Tasks;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Compte.FidelityCardCreation;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Core.Commands;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Forms;

namespace Bill.ViewModels.CreationFid
{
    public class PCEStepViewModel : PageViewModelBase
    {
        // service
        private readonly FirebaseStatisticService _firebaseStatisticService;

        // properties
        public bool? IsOptinSmsActive
        {
            get => _isOptinSmsActive;
            set
            {
                if (SetDataBoundProperty(ref _isOptinSmsActive, value))
                {
                    OnPropertyChanged(nameof(IsMissingValue));
                    ValidatePCECommand.ChangeCanExecute();
                }
            }
        }
        /// <summary>
        /// Null means not answered yet. False is a real answer and counts as given.
        /// </summary>
        private bool? _isOptinSmsActive;

        public bool? IsOptinMailActive
        {
            get => _isOptinMailActive;
            set
            {
                if (SetDataBoundProperty(ref _isOptinMailActive, value))
                {
                    OnPropertyChanged(nameof(IsMissingValue));
                    ValidatePCECommand.ChangeCanExecute();
                }
            }
        }
        private bool? _isOptinMailActive;

        public bool? IsOptinComActive
        {
            get => _isOptinComActive;
            set
            {
                if (SetDataBoundProperty(ref _isOptinComActive, value))
                {
                    OnPropertyChanged(nameof(IsMissingValue));
                    ValidatePCECommand.ChangeCanExecute();
                }
            }
        }
        private bool? _isOptinComActive;

        /// <summary>
        /// For example, Sms true, Mail false and Com null give true, so CanValidatePCE disables the
        /// command. Setting Com to false turns it false and enables the command.
        /// </summary>
        public bool IsMissingValue
        {
            get
            {
                return !IsOptinSmsActive.HasValue || !IsOptinMailActive.HasValue || !IsOptinComActive.HasValue;
            }
        }

        // commands
        public CommandAsync ValidatePCECommand { get; private set; }
        public CommandAsync GoBackCommand => new CommandAsync(() => NavigationService.PopBackInNavigationPageAsync());

        // payload
        private readonly CreationCardPayload _creationCardPayload;

        /// <summary>
        /// Keeps the payload filled by the contact step. The command is created last because the
        /// property setters call ChangeCanExecute on it.
        /// </summary>
        public PCEStepViewModel(CreationCardPayload creationCardPayload) : base(StatisticsInfo.Modules.CreationFid)
        {
            // payload
            _creationCardPayload = creationCardPayload;

            // service
            _firebaseStatisticService = DependencyService.Get<FirebaseStatisticService>();

            // command
            ValidatePCECommand = new CommandAsync(ValidatePCEAsync, CanValidatePCE);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Records the PCE step every time the page appears.
            _firebaseStatisticService.SendCreationFidStep(FirebaseStatisticService.CreateFidStep.PceStep);
        }

        private bool CanValidatePCE()
        {
            return !IsMissingValue;
        }

        private Task ValidatePCEAsync()
        {
            // Connectivity is checked when the command runs, not in CanValidatePCE. So the button
            // stays enabled offline, and a tap shows the no-internet banner instead of navigating.
            if (!IsNetworkConnected)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Commun_Bandeau_PasInternet,
                    DisplayStatusMessage.Severity.Error));
                return Task.CompletedTask;
            }

            // Value is read without checks. It relies on all three answers being set, which
            // CanValidatePCE requires before the command is enabled.
            _creationCardPayload.IsOptinComActive = IsOptinComActive.Value;
            _creationCardPayload.IsOptinMailActive = IsOptinMailActive.Value;
            _creationCardPayload.IsOptinSmsActive = IsOptinSmsActive.Value;

            var passwordStepViewModel = new PasswordStepViewModel(_creationCardPayload);
            // The navigation task is returned rather than awaited, so the caller of this method
            // awaits it.
            return NavigationService.PushAsync(passwordStepViewModel);
        }
    }
}
