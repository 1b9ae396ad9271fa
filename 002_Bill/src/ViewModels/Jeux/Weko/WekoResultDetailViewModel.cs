/*
 * Shows the detail of one Weko draw result, with an optional button toward its winnings. On
 * appearing, LoadAsync reads the draw id from the page parameters and fetches that draw's history
 * detail through the cache service. It then sets the button's visibility and label from the win,
 * in-store collection and voucher distribution flags. The button's command either shows an
 * information popup or switches to the advantages tab and pushes the activatable list. When the
 * page disappears after a winning result, a store review request is started on the UI thread.
 */
using Bill.Business.Models.Jeux;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.StoreReview;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core;
using Bill.UI.TabControl;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.Jeux.Weko
{
	/// <summary>
	/// View model for the WekoResultDetailPage view.
	/// </summary>
	public class WekoResultDetailViewModel : PageViewModelBase
	{
		/// <summary>
		/// Parameter key under which callers such as WekoResultViewModel pass the draw id as a
		/// string.
		/// </summary>
		internal const string WekoResultIdKey = "id";

		private WekoHistoryDetail _detail;
		/// <summary>
		/// The weko result detail.
		/// </summary>
		public WekoHistoryDetail Detail
		{
			get => _detail;
			set => SetDataBoundProperty(ref _detail, value);
		}

		private bool _displayResultatWekoButton;
		/// <summary>
		/// Wheter the button should be displayed or not.
		/// </summary>
		public bool DisplayResultatWekoButton
		{
			get => _displayResultatWekoButton;
			set => SetDataBoundProperty(ref _displayResultatWekoButton, value);
		}

		private string _resultatWekoLabelButton;
		/// <summary>
		/// The label to display for the weko result button
		/// </summary>
		public string ResultatWekoLabelButton
		{
			get => _resultatWekoLabelButton;
			set => SetDataBoundProperty(ref _resultatWekoLabelButton, value);
		}

		/// <summary>
		/// Command used to open the available vouchers
		/// </summary>
		public Command ResultatWekoCommand => new Command(ResultatWeko);

		/// <summary>
		/// Default constructor of the <see cref="WekoResultDetailViewModel"/>
		/// </summary>
		public WekoResultDetailViewModel() : base(StatisticsInfo.Modules.Weko, BatchProxyService.TrackView.None)
		{
		}

		/// <summary>
		/// Checks the same condition LoadAsync uses for the "collect" label, so that label leads to
		/// the popup rather than to navigation.
		/// </summary>
		private void ResultatWeko()
		{
			if (Detail.HasToCollectInStore && !Detail.VouchersDistributed)
			{
				MessageHelper.DisplayInformation(
					TextResources.Jeux_ResultatWeko_MesGainsPopupTitre,
					TextResources.Jeux_ResultatWeko_MesGainsPopupDescription
				);
			}
			else
			{
				NavigationService.SelectTab(Tabs.Avantages);
				NavigationService.Push<Avantages.Activation.AvantagesActivableListViewModel>();
			}
		}

		/// <summary>
		/// Called by the view when appearing
		/// </summary>
		/// <returns>Task to await</returns>
		public override Task OnAppearingAsync() => LoadAsync();

		private async Task LoadAsync()
		{
			try
			{
				IsLoading = true;

				var paramId = Parameters.FirstOrDefault(parameter => parameter.Key == WekoResultIdKey);

				// A missing or non-numeric id leaves the page empty. IsLoaded stays unset, but the
				// finally block still clears IsLoading.
				if (paramId == null
					|| !int.TryParse(paramId.Value, out var idGame))
				{
					return;
				}

				var payload = new WekoHistoryDetailPayload()
				{
					IdTirage = idGame,
				};

				Detail = await DependencyService
					.Get<CRCCacheService>()
					.FetchAsync
					<WekoHistoryDetail>(ServiceDescriptor.GET_WEKOHISTORYDETAIL, ViewModelCancellationToken, payload);

				// Without a win, the button keeps its defaults: hidden, with no label. For a win
				// with vouchers distributed, the button shows the "my winnings" label. For a win
				// not collected in store and not yet distributed, it stays hidden.
				if (Detail.HasWin)
				{
					if (Detail.HasToCollectInStore && !Detail.VouchersDistributed)
					{
						DisplayResultatWekoButton = true;
						ResultatWekoLabelButton = TextResources.Jeux_ResultatWeko_RetirerMesGains;
					}
					else
					{
						DisplayResultatWekoButton = Detail.VouchersDistributed;
						ResultatWekoLabelButton = TextResources.Jeux_ResultatWeko_MesGains;
					}
				}

				IsLoaded = true;
			}
			finally
			{
				IsLoading = false;
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			// Detail is still null if loading returned early, so the null check keeps the review
			// request from running then.
			if (Detail != null && Detail.HasWin)
			{
				ThreadHelper.InvokeOnUIThreadAsync(() => DependencyService
					.Get<StoreReviewClient>()
					.RequestForReviewAsync()
				);
			}
		}
	}
}
