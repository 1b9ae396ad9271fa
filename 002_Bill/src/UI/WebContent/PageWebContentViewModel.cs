/*
 * Declares a concrete page view model over the same base as the modal variant, with identical
 * constructors that forward every argument and add nothing else.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Bill.Services.Statistics;

namespace Bill.UI.WebContent
{
    public class PageWebContentViewModel : PageWebContentViewModelBase
    {
        /// <summary>
        /// The URL comes from an asynchronous provider that receives a cancellation token; subtitle
        /// defaults to null and the close action to none.
        /// </summary>
        public PageWebContentViewModel(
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
        /// Overload for a URL that is already known.
        /// </summary>
        public PageWebContentViewModel(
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
