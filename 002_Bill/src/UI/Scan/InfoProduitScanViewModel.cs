/*
 * Handles barcode reads on the scan page. A read that passes the web URL check opens in a web
 * modal; any other read goes to ScanService on a background task, whose callback shows product
 * details or an error. IsAnalyzing gates scanning: each read clears it, and dismissing an error or
 * closing the modal sets it back, as does OnAppearing.
 */
using Bill.Core;
using Bill.Core.Messages;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.DependencyInjection;
using Bill.Models.InfoProduit;
using Bill.Models.Scan;
using Bill.Models.WebContent;
using Bill.Services;
using Bill.Services.Navigation;
using Bill.Services.Statistics;
using Bill.Utils.Application;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Bill.Models.Services;
using Bill.Utils.Statistics;
using Bill.UI.WebContent;
using Bill.Tools.WebContentList.Utils;
using Bill.Models.Utils;
using ZXing;
using Bill.UI.InfoProduit;

namespace Bill.UI.Scan
{
	public class InfoProduitScanViewModel : PageViewModelBase, IScanListener
	{
		#region statics
		internal const string RootLink = "scan";
		#endregion

		#region members
		private bool _isAnalyzing;
		private bool _manualInputInProgress;
		#endregion
		#region properties
		public List<BarcodeFormat> Formats { get; set; }
		public string Tips { get; set; }
		public string CodeBarre { get; set; }
		public bool CanScan { get; set; }
		public IScanListener ScanListener { get; set; }
		public bool GotInfoProduit => ServiceDescriptor.INFOS_PRODUITS.IsActivated();
		public bool ManualInputInProgress
		{
			get { return _manualInputInProgress; }
			set
			{
				SetDataBoundProperty(ref _manualInputInProgress, value);
			}
		}
		public bool IsAnalyzing
		{
			get
			{
				return _isAnalyzing;
			}
			set
			{
				SetDataBoundProperty(ref _isAnalyzing, value);
			}
		}
		#endregion

		public override void OnAppearing()
		{
			base.OnAppearing();
			// Resumes scanning and clears the spinner each time the page shows, which covers the
			// GotScanResult paths that navigate away without resetting either flag.
			IsAnalyzing = true;
			IsLoading = false;
		}

		public override void OnNavigationCompleted()
		{
			base.OnNavigationCompleted();
			Logger.WriteLog(("Navigate Super Scan"));
		}
		public void GotScanResult(ScanResult result)
		{
			IsAnalyzing = false;
			// With no network nothing is looked up, and scanning restarts only once the user
			// closes the error popup.
			if (!IsNetworkConnected)
			{
				ThreadHelper.InvokeOnUIThread(() =>
				{
					Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoConnexion, DisplayStatusMessage.Severity.Warning));
					MessageHelper.DisplayError(
						TextResources.Commun_PopUp_Oups,
						TextResources.Scan_ScanControle_PasConnexion,
						() => {
							IsAnalyzing = true;
						});
				});
				return;
			}
			// A null result leaves IsAnalyzing false, so scanning stays paused until the page
			// appears again.
			if (result != null)
			{
				string url = UrlHelper.UrlEncode(result.BarcodeValue);
				// CheckWebUrl receives the encoded value by ref, so the modal opens whatever URL
				// it leaves behind, not necessarily the raw barcode text.
				if (UrlHelper.CheckWebUrl(ref url))
				{
					NavigationService.PushModal(new PageModalWebContentViewModel(url, string.Empty,
						StatisticsInfo.Modules.None, null, true, () =>
						{
							IsAnalyzing = true;
						}));
				}
				else
				{
					IsLoading = true;
					// The async lambda is started without being awaited, so GotScanResult returns
					// before the analysis ends and the callbacks run later.
					Task.Factory.StartNew(async () =>
					{
						await Xamarin.Forms.DependencyService.Get<ScanService>().AnalyzeAsync(
							result.BarcodeValue,
							result.BarcodeFormat,
							result.BarcodeAddon,
							InfoProduitTagOrigin.Scan,
							(type, data) =>
							{
								// The first callback argument picks the reaction, data is cast per
								// case, and any unrecognised type falls through to the error
								// branch.
								switch (type)
								{
									case "OUVERTURE_IXNELIA:":
										MessageHelper.DisplayInformation("Succès !", "Mode privé activé avec succès.", () =>
										{
											NavigationService.ReplaceViewFromTabControl(TabControl.Tabs.Accueil, false);
										});
										break;
									case "INFOS_PRODUIT":
										var infos = data as InfoProduitDetails;
										// A missing or differently typed payload is treated as a
										// failed lookup, so the spinner stops and scanning
										// resumes.
										if (infos == null)
										{
											ThreadHelper.InvokeOnUIThread(() =>
											{
												MessageHelper.DisplayError(
													TextResources.Commun_PopUp_Oups,
													TextResources.Scan_ScanControle_ErreurProduit, null);
												IsLoading = false;
												IsAnalyzing = true;
											});
											return;
										}
										var vm = new InfoProduitViewModel
										{
											HasScanButton = true,
										};
										vm.AddParameter("ecranorigine", InfoProduitTagOrigin.Scan.ToString());
										vm.AddParameter("ean", infos.Ean);
										NavigationService.PushViewFromTabControl(vm);
										break;
									default:
										// Uses the response Value as the message text; if data is
										// not a ScanDataResponse, the message passed is null.
										MessageHelper.DisplayError(
												TextResources.Commun_PopUp_Oups,
												(data as ScanDataResponse)?.Value?.ToString(),
												null);
										IsLoading = false;
										IsAnalyzing = true;
										break;
								}
							},
							(errorMessage) =>
							{
								IsLoading = false;
								MessageHelper.DisplayError(
										TextResources.Commun_PopUp_Oups,
										errorMessage,
										() =>
										{
											ThreadHelper.InvokeOnUIThread(() =>
											{
												IsAnalyzing = true;
											});
										});
							}
					, ViewModelCancellationToken).ConfigureAwait(false);
					});
				}
			}
		}

		public override bool CanAccessToService()
		{
			// The page is reachable unless the product info service is in maintenance; whether
			// that service is activated is not checked here.
			return !ServiceDescriptor.INFOS_PRODUITS.IsInMaintenance();
		}
	}
}
