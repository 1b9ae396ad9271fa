/*
 * Resolves links from one mailing host. For that host it sets the query parameter a to resolve and
 * issues a request through HttpService.GetExternalApi; any other host completes immediately
 * without a request.
 */
using System.Threading.Tasks;
using System.Web;
using Xamarin.Forms;

namespace Bill.Services
{
    public class DialogInsightService
    {
        public Task ConfirmLinkAsync(System.Uri uri)
        {
            if (uri.Host == "mailing.retailer.example")
            {
                var builder = new System.UriBuilder(uri);

                var query = HttpUtility.ParseQueryString(builder.Query);
                query["a"] = "resolve";

                builder.Query = query.ToString();

                return DependencyService.Get<HttpService>().GetExternalApi<string>(builder.ToString(), null, false, true, true);
            }

            return Task.CompletedTask;
        }
    }
}
