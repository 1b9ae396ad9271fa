/*
 * Backs a news popup: when it appears it posts a view statistic for the current News if stats are
 * activated, and its command opens that news link externally.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Models.Home;
using Bill.Models.Statistics;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Xamarin.Forms;

namespace Bill.UI.Home.HomeNews
{
	public class NewsPopupViewModel : PageViewModelBase
	{
		#region -- Public properties --

		public News News { get; set; }

		#endregion


		#region -- Public methods --

		/// <summary>
		/// Expression-bodied, so each read of the property builds a new command instance.
		/// </summary>
		public CommandAsync NavigateToNewsCommand => new CommandAsync(NavigateToNewsAsync);

		public NewsPopupViewModel() : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
		{

		}

		public override Task OnAppearingAsync()
		{
			return SendActuStatisticsAsync();
		}

		#endregion


		#region -- Private helpers --

		private Task NavigateToNewsAsync()
		{
			return DependencyService.Get<LinkService>().OpenWebExternalUrl(News.UrlNavigation);
		}

		private Task SendActuStatisticsAsync()
		{
			if (!Models.Services.ServiceDescriptor.ADD_STATS.IsActivated())
			{
				return Task.CompletedTask;
			}

			// Timestamp uses local device time; News must be set before the page appears, since
			// its Id is read here.
			var payload = new StatisticsActuPayload { DateStat = DateTime.Now, IdActu = News.Id };
			return DependencyService.Get<HttpService>().Post<GenericResponse>(Models.Services.ServiceDescriptor.ADD_STATS_ACTU, payload);
		}

		#endregion

	}
}
