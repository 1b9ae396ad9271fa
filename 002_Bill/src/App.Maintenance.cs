/*
 * Supplies the App constructor's InitializeGeneralMaintenance hook by creating and initializing a
 * GeneralMaintenanceHandler.
 */
using Bill.Views.Maintenance;

namespace Bill
{
    public partial class App
    {
        partial void InitializeGeneralMaintenance()
        {
            new GeneralMaintenanceHandler().Initialize();
        }
    }
}
