using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Maintenance
{
    /// <summary>
    /// The popup GeneralMaintenanceHandler pushes at the first outage (HTTP 503): the services are
    /// under maintenance.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralMaintenancePage : PopupPageBase
    {
        public GeneralMaintenancePage()
        {
            InitializeComponent();
        }
    }
}
