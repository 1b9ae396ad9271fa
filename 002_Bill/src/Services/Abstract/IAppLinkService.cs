/*
 * Opens store or app links and checks whether an app URL can open.
 */
namespace Bill.Business.Services.Abstract
{
    public interface IAppLinkService
    {
        void OpenStoreUrl(string urlStore, string urlApp);
        bool CanOpenStoreUrl(string urlApp);
    }
}
