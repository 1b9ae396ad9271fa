/*
 * Gives the shared web-content page view model a concrete type; each argument passes unchanged to
 * the base class, which holds all state and behavior.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Bill.Services.Statistics;

namespace Bill.UI.WebContent
{
    public class PageModalWebContentViewModel : PageWebContentViewModelBase
    {
        /// <summary>
        /// Takes a URL that is obtained asynchronously, given a cancellation token; by default
        /// there is no subtitle, the nav button is shown and no close callback is set.
        /// </summary>
        public PageModalWebContentViewModel(
            Func<CancellationToken, Task<string>> urlProvider,
            string title,
            StatisticsInfo.Modules statisticModuleKey,
            string subtitle = null,
            bool displayNavButton = true,
            Action onClosedAction = null)
            : base(urlProvider, title, statisticModuleKey, subtitle, displayNavButton, onClosedAction)
        {
        }

        /// <summary>
        /// Same defaults, but with a fixed URL string.
        /// </summary>
        public PageModalWebContentViewModel(
            string url,
            string title,
            StatisticsInfo.Modules statisticModuleKey,
            string subtitle = null,
            bool displayNavButton = true,
            Action onClosedAction = null)
            : base(url, title, statisticModuleKey, subtitle, displayNavButton, onClosedAction)
        {
        }
    }
}
