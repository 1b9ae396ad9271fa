/*
 * Pushes a web page on the current tab, with every argument passed through to the base class. One
 * constructor takes a fixed address; the other takes a provider that is awaited when the screen
 * appears.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.WebContent
{
    /// <summary>
    /// A web page pushed on the current tab.
    /// </summary>
    public class WebContentViewModel : WebContentViewModelBase
    {
        /// <summary>
        /// The fixed address is set at once, so the base never calls a provider.
        /// </summary>
        public WebContentViewModel(string url, string title, StatisticsInfo.Modules statisticsInfo = StatisticsInfo.Modules.None,
            string subtitle = null, bool canNavigate = true, Action onClosedAction = null, bool keepHistory = false)
            : base(url, title, statisticsInfo, subtitle, canNavigate, onClosedAction, keepHistory)
        {
        }

        /// <summary>
        /// The provider runs on appearing only while Url is still null.
        /// </summary>
        public WebContentViewModel(Func<CancellationToken, Task<string>> url, string title, StatisticsInfo.Modules statisticsInfo = StatisticsInfo.Modules.None,
            string subtitle = null, bool canNavigate = true, Action onClosedAction = null, bool keepHistory = false)
            : base(url, title, statisticsInfo, subtitle, canNavigate, onClosedAction, keepHistory)
        {
        }
    }
}
