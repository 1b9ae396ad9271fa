/*
 * Scrollable prompt view whose two commands open modal flows through a NavigationService taken
 * from the DependencyService: one leads to login, the other to the first card-creation step.
 */
namespace Bill.Views.Compte.Incitation
{
    using Business.Resources;
    using Services;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncitationEncartementView : ScrollView
    {
        private readonly NavigationService _navigationService;

        /// <summary>
        /// Each read builds a new Command instance, so a binding that re-reads the property gets a
        /// different object.
        /// </summary>
        public Command AddFidelityCardCommand => new Command(AddFidelityCard);

        public Command CreateFidelityCardCommand => new Command(CreateFidelityCard);

        /// <summary>
        /// Write-only: the value goes straight to the ShowSettingsAccess element's IsVisible.
        /// </summary>
        public bool IsSettingsAccessVisible { set => this.ShowSettingsAccess.IsVisible = value; }

        public IncitationEncartementView()
        {
            InitializeComponent();

            _navigationService = DependencyService.Get<NavigationService>();
        }

        private void AddFidelityCard()
        {
            _navigationService.PushModal<ViewModels.Compte.Login.LoginViewModel>(true);
        }

        private void CreateFidelityCard()
        {
            // Passes true by name here, as AddFidelityCard does positionally.
            _navigationService.PushModal<ViewModels.CreationFid.UserInformationStepViewModel>(createNavigationPage: true);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
