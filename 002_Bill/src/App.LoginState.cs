/*
 * Supplies the App constructor's InitializeLoginStateUi hook by creating and initializing a
 * LoginStateUiHandler.
 */
using Bill.Services;

namespace Bill
{
    public partial class App
    {
        partial void InitializeLoginStateUi()
        {
            new LoginStateUiHandler().Initialize();
        }
    }
}
