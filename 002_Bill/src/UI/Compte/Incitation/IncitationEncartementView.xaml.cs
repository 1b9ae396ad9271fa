/*
 * A scrollable view that binds two commands: one opens the settings screen through the tab
 * navigation, the other opens the pre-login screen modally to add a fidelity card. GotSetting
 * drives ShowSetting.
 */
using Xamarin.Forms.Xaml;

using System.Reactive.Linq;

using Xamarin.Forms;
using Bill.Services;
using Bill.UI.Compte.Login;
using Bill.Data;
using Bill.UI.Settings;

namespace Bill.UI.Compte.Incitation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncitationEncartementView : ScrollView
    {
        private readonly NavigationService _navigationService;

        public bool GotSetting
        {
            get => _gotSetting;
            set
            {
                _gotSetting = value;
                // Change is raised for ShowSetting, not GotSetting, so only bindings to
                // ShowSetting refresh when this is set.
                OnPropertyChanged(nameof(ShowSetting));
            }
        }
        private bool _gotSetting;

        public bool ShowSetting => GotSetting;

        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public Xamarin.Forms.Command AddFidelityCardCommand => new Xamarin.Forms.Command(AddFidelityCard);

        public Xamarin.Forms.Command ShowSettingsCommand => new Xamarin.Forms.Command(ShowSettings);

        public IncitationEncartementView()
        {
            InitializeComponent();

            // Both commands call into this service, so they need it registered before they run.
            _navigationService = DependencyService.Get<NavigationService>();
        }

        private void ShowSettings()
        {
            _navigationService.PushViewFromTabControl<SettingsViewModel>();
        }

        private void AddFidelityCard()
        {
            _navigationService.PushModal<PreLoginViewModel>(true, false);
        }
    }
}
