/*
 * Runs a URL scheme given both an app URL and a browser URL.
 */
namespace Bill.Business.Services.ActionForSocialNetwork
{
    public interface IUrlScheme
    {
        void ExecuteUrlScheme(string urlApp, string urlBrowser);
    }
}
