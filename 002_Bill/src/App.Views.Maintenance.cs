using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Maintenance popup (HTTP 503 from the back end).
        /// </summary>
        static partial void RegisterMaintenanceViews(ViewFactory viewFactory)
        {
            viewFactory.Register<ViewModels.Maintenance.GeneralMaintenanceViewModel, Views.Maintenance.GeneralMaintenancePage>();
        }
    }
}
