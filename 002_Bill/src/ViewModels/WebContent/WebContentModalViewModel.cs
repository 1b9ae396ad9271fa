using System;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.WebContent
{
    /// <summary>
    /// A web page shown as a modal (WebContentPageModal); closing it runs the opener's action.
    /// </summary>
    public class WebContentModalViewModel : WebContentViewModelBase
    {
        public WebContentModalViewModel(string url, string title, StatisticsInfo.Modules statisticsInfo = StatisticsInfo.Modules.None,
            string subtitle = null, bool canNavigate = true, Action onClosedAction = null)
            : base(url, title, statisticsInfo, subtitle, canNavigate, onClosedAction)
        {
        }

        public void CloseModalScreen()
        {
            NavigationService.PopModal();
            OnClosed();
        }
    }
}
