/*
 * Sets the app's foreground flag each time the tab container page reappears, but not on its first
 * showing.
 */
using Bill.Business.Services;
using Bill.Services;
using Bill.Business.Services.Statistics;
using Xamarin.Essentials;

namespace Bill.UI.ModeNormal
{
	public class MainTabControlViewModel : PageViewModelBase
	{
		bool _isInitialized;

		public MainTabControlViewModel() : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
		{

		}

		public override void OnAppearing()
		{
			base.OnAppearing();

			// The first appearance is the initial display, so it only sets _isInitialized.
			if (_isInitialized)
				App.AppContext.IsInForeground = true;

			_isInitialized = true;
		}
	}
}
