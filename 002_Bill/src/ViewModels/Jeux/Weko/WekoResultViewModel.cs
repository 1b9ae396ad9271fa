using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.Jeux.Weko
{
	/// <summary>
	/// view model of the Weko result page
	/// </summary>
	public class WekoResultViewModel : PageViewModelCacheAware
	{
		/// <summary>
		/// Last list shown, kept so an identical cache or server answer does not reset Results and
		/// redraw the list.
		/// </summary>
		private List<WekoGameHistory> _oldweko;

		private List<WekoGameHistory> _results;
		/// <summary>
		/// The weko results
		/// </summary>
		public List<WekoGameHistory> Results
		{
			get => _results;
			set => SetDataBoundProperty(ref _results, value);
		}

		private bool _hasNoResult;
		/// <summary>
		/// Flag defining if the list is empty. Allows to display a NoResult view
		/// </summary>
		public bool HasNoResult
		{
			get => _hasNoResult;
			private set => SetDataBoundProperty(ref _hasNoResult, value);
		}

		/// <summary>
		/// The command to navigate to the detail
		/// </summary>
		public Command<WekoGameHistory> ShowResultDetailsCommand => new Command<WekoGameHistory>(ShowResult);

		/// <summary>
		/// Default constructor of the <see cref="WekoResultViewModel"/>
		/// </summary>
		public WekoResultViewModel() 
			: base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.Weko, BatchProxyService.TrackView.None)
		{
		}

		/// <inheritdoc />
		public override Task<bool> LoadDataFromCache() => LoadDataAsync(false);

		/// <inheritdoc />
		public override Task<bool> LoadDataFromServer() => LoadDataAsync(true);

		private async Task<bool> LoadDataAsync(bool forceServerData = false)
		{
			var cacheService = DependencyService.Get<CRCCacheService>();

			WekoHistoryResponse weko = null;
			if (!forceServerData)
			{
				weko = await cacheService.Get<WekoHistoryResponse>(ServiceDescriptor.GET_WEKOHISTORY, ViewModelCancellationToken);
			}
			else
			{
				weko = await cacheService.FetchAsync<WekoHistoryResponse>(ServiceDescriptor.GET_WEKOHISTORY, cancellationToken: ViewModelCancellationToken);
			}

			// An unsuccessful or empty answer returns false and leaves the previous Results on
			// screen.
			if (weko.IsSuccessful 
				&& weko.GameHistoryList?.Any() == true 
				&& !weko.GameHistoryList.IsEqualWith(_oldweko))
			{
				_oldweko = weko.GameHistoryList;

				Results = weko.GameHistoryList;
				// Always false at this point, because the condition above already requires a
				// non-empty list.
				HasNoResult = !Results?.Any() == true;

				// True whenever Results changed, as Results was just set from a non-empty list.
				return forceServerData || Results != null;
			}

			return false;
		}

		/// <summary>
		/// Set view model parameters to display then display a detailed view
		/// </summary>
		/// <param name="value">The clicked value</param>
		private void ShowResult(WekoGameHistory value)
		{
			var vm = new WekoResultDetailViewModel();

			// The id goes as a string because the detail page parses it back with int.TryParse.
			vm.AddParameter(WekoResultDetailViewModel.WekoResultIdKey, value.Id.ToString());

			NavigationService.Push(vm);
		}
	}
}
