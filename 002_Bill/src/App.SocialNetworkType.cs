using Bill.Controls;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Security.Cryptography;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill
{
    public partial class App : Xamarin.Forms.Application
    {
        // The start (constructor, OnStart/OnSleep/OnResume) and the screens' registrations, one
        // block per area: App.Start.cs.

        /// <summary>
        /// Social networks the app can link to; UNKNOWN is the first member, so it is the default
        /// value.
        /// </summary>
        public enum SocialNetworkType
        {
            UNKNOWN,
            FACEBOOK,
            INSTAGRAM,
            PINTEREST,
            TWITTER
        }
    }
}
