/*
 * Backs the popup showing one news item. Each time it appears it posts a view statistic for that
 * item, when the statistics service is enabled. Its command opens the item's URL in an external
 * browser. News must be set before the popup appears, since both paths read it.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Services;
using Bill.Business.Models.Statistics;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Core.Commands;
using Bill.Models;
using Bill.Models.Home;
using Xamarin.Forms;

namespace Bill.ViewModels.Home.HomeNews
{
    public class NewsPopupViewModel : PageViewModelBase
    {
        public NewsItemViewModel News { get; set; }

        // #COMMANDS

        public CommandAsync NavigateToNewsCommand => new CommandAsync(NavigateToNewsAsync);

        // #CONSTRUCTORS:

        public NewsPopupViewModel() : base(StatisticsInfo.Modules.Home, BatchProxyService.TrackView.None)
        {
        }

        public override Task OnAppearingAsync()
        {
            // Runs on every appearance, so reopening the popup posts another statistic.
            return SendActuStatisticsAsync();
        }

        // #METHODS

        private Task NavigateToNewsAsync()
        {
            var service = DependencyService.Get<LinkService>();
            return service.OpenWebExternalUrl(News.UrlNavigation);
        }

        private Task SendActuStatisticsAsync()
        {
            // When the statistics service is disabled, nothing is sent and a completed task is
            // returned.
            if (!ServiceDescriptor.ADD_STATS.IsActivated())
            {
                return Task.CompletedTask;
            }
            // Records the device's local time of the view and the news item's id.
            var statisticsActuPayload = new StatisticsActuPayload
            {
                DateStat = DateTime.Now,
                IdActu = News.Id
            };
            var service = DependencyService.Get<HttpService>();
            return service.Post<GenericResponse>(ServiceDescriptor.ADD_STATS_ACTU, statisticsActuPayload);
        }
    }
}
