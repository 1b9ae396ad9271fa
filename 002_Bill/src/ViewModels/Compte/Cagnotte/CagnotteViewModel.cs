/*
 * Shows the loyalty-card kitty. It fetches FidelityInfo through the cache service and splits its
 * generosity entries into a total and a list of rows. It then stores the whole response on the
 * current account. The cache and server load overrides both run LoadDataAsync and differ only in
 * the forceUpdate flag passed to the fetch. Commands offer an Apple Wallet pass, a generosity info
 * modal and the kitty history page. IsGenerositeVisible follows GenerositeGainList, and
 * IsPasskitCompatibleDevice is set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Compte.Cagnotte;
using Bill.Business.Models.Referentials;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.ViewModels.Divers;
using Bill.ViewModels.MaCarte;
using Xamarin.Forms;
using static Bill.Business.Services.Statistics.StatisticsInfo;

namespace Bill.ViewModels.Compte.Cagnotte
{
    public class CagnotteViewModel : FidelityCardViewModelBase
    {
        private bool _isPasskitCompatibleDevice;
        private string _totalGenerosite;
        private List<GenerositeGainItemViewModel> _generositeGainList;
        private bool _isGenerositeVisible;

        #region Constructor

        public CagnotteViewModel() : base(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer, Modules.Cagnotte)
        {
            // The && short-circuits, so the PassKit service is only resolved and queried on iOS;
            // on any other platform the wallet flag is false.
            IsPasskitCompatibleDevice = Device.RuntimePlatform == Device.iOS && DependencyService.Get<IPassKitService>().IsPasskitAvailable();
        }

        #endregion
        /// <summary>
        /// Commande pour activer la carte wallet, methode <see cref="AskForPassbookAsync"/>
        /// </summary>
        public CommandAsync AskForPassbookCommand => new CommandAsync(AskForPassbookAsync);

        /// <summary>
        /// Commande pour afficher les informations sur la générosité
        /// </summary>
        public Command GoToGenerositeInfoCommand => new Command(GoToGenerositeInfo);

        /// <summary>
        /// Commande pour afficher l'historique de la cagnotte
        /// </summary>
        public Command GoToCagnotteHistoryCommand => new Command(GoToCagnotteHistory);

        /// <summary>
        /// Evaluated on every read, so the year shown is the current year at the moment the binding
        /// reads it.
        /// </summary>
        public string SinceGenerosite => string.Format(TextResources.Compte_Generosite_Date, DateTime.Now.Year);

        public string TotalGenerosite
        {
            get => _totalGenerosite;
            set => SetDataBoundProperty(ref _totalGenerosite, value);
        }

        public List<GenerositeGainItemViewModel> GenerositeGainList
        {
            get => _generositeGainList;
            set
            {
                // Visibility is recomputed only when SetDataBoundProperty reports a change; Any is
                // called on the new list, so a null list cannot be assigned.
                if (SetDataBoundProperty(ref _generositeGainList, value))
                {
                    IsGenerositeVisible = _generositeGainList.Any();
                }
            }
        }

        public bool IsGenerositeVisible
        {
            get => _isGenerositeVisible;
            set => SetDataBoundProperty(ref _isGenerositeVisible, value);
        }

        /// <summary>
        /// Afficher bouton wallet
        /// </summary>
        public bool IsPasskitCompatibleDevice
        {
            get => _isPasskitCompatibleDevice;
            set => SetDataBoundProperty(ref _isPasskitCompatibleDevice, value);
        }

        /// <inheritdoc/>
        public override Task<bool> LoadDataFromCache()
        {
            return LoadDataAsync(false);
        }

        /// <inheritdoc/>
        public override Task<bool> LoadDataFromServer()
        {
            return LoadDataAsync(true);
        }

        /// <summary>
        /// Charger les donnés
        /// </summary>
        /// <param name="forceServerData">Bool force data</param>
        private async Task<bool> LoadDataAsync(bool forceServerData)
        {
            var response = await DependencyService.Get<CRCCacheService>()
                .GetOrFetchAsync<FidelityInfo>(ServiceDescriptor.MON_COMPTE_SOLDES_CARTE_FID,
                    ViewModelCancellationToken, forceUpdate: forceServerData);

            // On failure nothing is assigned, so whatever an earlier load put on screen stays and
            // the caller gets false.
            if (!response.IsSuccessful)
            {
                return false;
            }

            // The entry with IdValue 0 holds the total and is left out here; every other entry
            // becomes one row. Example: entries {IdValue 0, Value 12.5} and {IdValue 3} give one
            // row and a total built from 12.5.
            GenerositeGainList = response.GenerositeGainList
                .Where(j => j.IdValue != 0).Select(generositeGainResponse => new GenerositeGainItemViewModel(generositeGainResponse)).ToList();

            // Single needs exactly one entry with IdValue 0 and throws if there are none or
            // several; a null Value becomes its type's default before formatting.
            TotalGenerosite = (response.GenerositeGainList?.Single(j => j.IdValue == 0)?.Value).GetValueOrDefault().ToGalmetroPriceString();
            // Overwrites the Fidelity data held on the shared current account with this response.
            AppContext.Context.CurrentAccount.Fidelity = response;

            RefreshUI();
            return true;
        }

        /// <summary>
        /// Appel to end-point pour récupérer les données du passbook
        /// </summary>
        private async Task AskForPassbookAsync()
        {
            // Both the raise and the reset of IsLoading are dispatched through the UI thread
            // helper; the finally block resets it whatever the outcome.
            ThreadHelper.InvokeOnUIThread(() => IsLoading = true);

            try
            {
                // A pass already in Wallet only triggers an information message; otherwise the
                // pass is requested from the server and the returned bytes go to the PassKit view.
                if (DependencyService.Get<IPassKitService>().IsAlreadyAdded() == false)
                {
                    var result = await DependencyService.Get<HttpService>()
                        .PostBytes(ServiceDescriptor.PASSBOOK_APPLE, null);

                    // A null result is turned into an exception so it takes the same logging path
                    // as any other failure.
                    if (result == null)
                    {
                        throw new InvalidOperationException("Passbook result is null");
                    }

                    DependencyService.Get<IPassKitService>().ShowPasskitView(result);
                }
                else
                {
                    MessageHelper.DisplayInformation(TextResources.Compte_WalletApple_Titre, TextResources.Compte_WalletApple_Description);
                }
            }
            catch (Exception e)
            {
                // Every failure is only logged; the user sees no error, just the loading indicator
                // stopping.
                Logger.WriteLog(string.Format("Passbook generation error. {0}", e));
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(() => IsLoading = false);
            }
        }

        /// <summary>
        /// Modale TutoHtmlLabelModalViewModel pour cagnotte
        /// </summary>
        private void GoToGenerositeInfo()
        {
            TutoHtmlLabelModalViewModel tutoHtmlLabelModalViewModel = new TutoHtmlLabelModalViewModel();
            // The modal receives the enum member's name as a string under the "case" key.
            tutoHtmlLabelModalViewModel.AddParameter("case", TutoHtmlLabelModalViewModel.ShowCase.Avantage.ToString());
            NavigationService.PushModal(tutoHtmlLabelModalViewModel);
        }

        /// <summary>
        /// Aller vers la popup d'historique de la cagnotte
        /// </summary>
        private void GoToCagnotteHistory()
        {
            NavigationService.Push<DecagnottageHistoryViewModel>();
        }
    }
}
