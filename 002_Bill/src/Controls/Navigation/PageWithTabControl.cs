/*
 * Hides the navigation bar and handles the hardware back button within the tab control. A press
 * first pops a view stacked on the current tab; otherwise it returns to the Accueil tab. No press
 * ever leaves the page.
 */
using Bill.Core.Messages.Msg;
using Bill.Services;
using Bill.UI.Home;
using Bill.UI.TabControl;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    public class PageWithTabControl : PageExtended
    {
        public PageWithTabControl()
        {
            IsNavBarHidden = true;
        }

        protected override bool OnBackButtonPressed()
        {
            if (!base.OnBackButtonPressed())
            {
                NavigationService service = DependencyService.Get<NavigationService>();

                // Views pushed onto the current tab are popped one at a time before any tab switch
                // happens.
                if (service.HasViewFromTabControl())
                {
                    service.PopViewFromTabControl();
                    return true;
                }

                string currentTab = DependencyService.Get<NavigationService>().GetCurrentTabControl().GetViews()?.FirstOrDefault()?.ToString();

                // When the tab has no views, or its first view is HomeView, the press is swallowed
                // and nothing changes.
                if (currentTab == null || currentTab == typeof(HomeView).ToString())
                    return true;
                else
                {
                    // Subscribers learn of the switch to Accueil before the tab's view is
                    // replaced.
                    Messenger.Default.Send(new CurrentTabPageChangedMsg() { Tab = Tabs.Accueil });

                    DependencyService.Get<NavigationService>().ReplaceViewFromTabControl(Tabs.Accueil, false);
                }
            }

            // Every path returns true, so the back press is always consumed.
            return true;
        }
    }
}
