/*
 * For links whose host is exactly "mailing.tormelia", the query parameter "a" is set to "resolve"
 * and the rewritten URL is requested through HttpService.GetExternalApi. Other hosts complete at
 * once with no request.
 */
using Bill.Business.Services.Http;
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    public class DialogInsightService
    {
        public Task ConfirmLinkAsync(System.Uri uri)
        {
            if (uri.Host == "mailing.tormelia")
            {
                var uriBuilder = new UriBuilder(uri);

                NameValueCollection query = HttpUtility.ParseQueryString(uriBuilder.Query);
                // Overwrites any existing "a" value; other parameters are kept.
                query["a"] = "resolve";

                uriBuilder.Query = query.ToString();

                return DependencyService.Get<HttpService>().GetExternalApi<string>(uriBuilder.ToString(), null, false, true, true);
            }

            return Task.CompletedTask;
        }
    }
}
