/*
 * Backs the prizes modal and its regulation action. The constructor stores the regulation URL and
 * format, and Prizes raises change notification through SetDataBoundProperty. The actions menu
 * offers a single regulation choice. When it is picked, a format containing "pdf" downloads the
 * file and opens it with the PDF MIME type; any other format pushes a web content modal with the
 * encoded URL.
 */
using Bill.Business.Models.Jeux;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Helpers;
using Bill.Core;
using Bill.Core.Commands;
using Bill.Services;
using Bill.Utils.Helpers;
using Bill.ViewModels.Jeux.Tombola.Result;
using Bill.ViewModels.WebContent;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Bill.Business.Models.Jeux.TombolaGame;

namespace Bill.ViewModels.Jeux.Tombola.TombolaList
{
	/// <summary>
	/// Concrete view model for the prizes details modal
	/// </summary>
	public class PrizesDetailsModalViewModel : PageViewModelBase
	{
		private static readonly string OPTIONS_REGLEMENT = TextResources.Jeux_OptionWeko_Reglement;
		private readonly string _urlReglement;
		private readonly string _reglementFormat;

		internal const string TombolaKey = "JeuTombola";
		
		private List<PrizeItemViewModel> _prizes;
		/// <summary>
		/// The list of the prizes
		/// </summary>
		public List<PrizeItemViewModel> Prizes
		{
			get => _prizes;
			set => SetDataBoundProperty(ref _prizes, value);
		}
		/// <inheritdoc cref="CommandAsync"/>
		public CommandAsync OpenActionsMenuCommand => new CommandAsync(OpenActionsMenuClickedAsync);

		/// <summary>
		/// Constructor of the <see cref="PrizesDetailsModalViewModel"/>
		/// </summary>
		/// <param name="urlReglement">The url of the regulation</param>
		/// <param name="reglementFormat">The extension of the file</param>
		public PrizesDetailsModalViewModel(string urlReglement, string reglementFormat) 
			: base(StatisticsInfo.Modules.Tombola, BatchProxyService.TrackView.None)
        {
			_urlReglement = urlReglement;
			_reglementFormat = reglementFormat;
		}

		/// <summary>
		/// Runs on every menu command. It does nothing if the user dismisses the choice or if no
		/// regulation URL was given.
		/// </summary>
		private async Task OpenActionsMenuClickedAsync()
		{
			var response = await ContextActionsHelper.RequestChoiceWithoutTitle(OPTIONS_REGLEMENT);

			if (!response.Answered)
				return;

			// The answer is compared to the same resource string that was offered, so any other
			// choice is ignored.
			if (response.Choice == OPTIONS_REGLEMENT && _urlReglement != null)
			{
				// The match is case-insensitive and by substring, so "PDF" or "application/pdf"
				// both take the download path.
				if(_reglementFormat.ToLower().Contains("pdf"))
				{
					// The file is saved under the fixed name "reglement.pdf" and opened from the
					// returned path.
					string fileDownloaded = await UrlHelper.DownloadFileAsync(_urlReglement, "reglement.pdf");
					var open = new OpenFileHelper();
					open.OpenFileFromPath(fileDownloaded, "application/pdf");
				}
				else
				{
					NavigationService.PushModal(
						new WebContentModalViewModel(UrlHelper.UrlEncode(_urlReglement),
							TextResources.Jeux_ReglementModal_TitreVue,
							statisticsInfo: StatisticsInfo.Modules.Jeux));
				}
			}
		}
	}
}
