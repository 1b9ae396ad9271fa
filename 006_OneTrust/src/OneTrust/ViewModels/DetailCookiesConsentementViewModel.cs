/*
 * Builds the cookie-detail page for a single consent category. The constructor reads
 * CategoryToShow from the shared client and finds that group in the preference-center data. It
 * takes the title from GroupName and turns each object in FirstPartyCookies into a ConsentSdk
 * holding a name and a description.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using OneTrust.Clients;
using OneTrust.Helpers;
using Xamarin.Forms;

namespace OneTrust.ViewModels
{
    internal class DetailCookiesConsentementViewModel : ViewModelBase
    {
        public string Title { get; set; }

        /// <summary>
        /// Each read builds a new CommandAsync, whose task pops the current navigation page.
        /// </summary>
        public Command GoBackCommand => new CommandAsync(GoBack);

        public List<ConsentSdk> ConsentSdks { get; set; } = new List<ConsentSdk>();

        public DetailCookiesConsentementViewModel()
        {
            OneTrustClient client = OneTrustBuilder.Instance.OneTrustClient;
            var category = client.CategoryToShow;
            var preferenceCenterCategory = client.GetPreferenceCenterCategory(category);
            Title = client.GetCategoryDataValue(preferenceCenterCategory, "GroupName", (string)null);

            var firstPartyCookies = client.GetCategoryDataValue(preferenceCenterCategory, "FirstPartyCookies", (JArray)null);

            // A missing FirstPartyCookies array leaves ConsentSdks empty, and entries that are not
            // objects are skipped.
            foreach (JToken firstPartyCookieToken in firstPartyCookies ?? new JArray())
            {
                if (firstPartyCookieToken is JObject firstPartyCookieJson)
                {
                    ConsentSdks.Add(new ConsentSdk
                    {
                        Name = client.GetCategoryDataValue(firstPartyCookieJson, "Name", (string)null),
                        Description = client.GetCategoryDataValue(firstPartyCookieJson, "Description", (string)null)
                    });
                }
            }
        }

        private Task GoBack() => Application.Current.MainPage.Navigation.PopAsync();
    }
}
