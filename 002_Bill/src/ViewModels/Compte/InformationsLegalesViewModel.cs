/*
 * Loads a list of legal documents and a LabelDigitalServiceAct text for a legal-information page
 * through CRCCacheService, reading either the cache or the server. Both load overrides call one
 * loader, whose flag chooses Get for the cache or FetchAsync for the server. The loader fills the
 * document list first and the label second. Each document becomes an item view model that carries
 * the page's navigation command, and running that command pushes a terms page for the document's
 * id, titled with its label.
 */
using Bill.Business.Models.InfoLegales;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.Compte
{
    public class InformationsLegalesViewModel : PageViewModelCacheAware
    {
        #region Constructor

        /// <summary>
        /// The loading mode given here pairs with the LoadDataFromCache and LoadDataFromServer
        /// overrides below, which differ only in the flag they pass to LoadDataAsync.
        /// </summary>
        public InformationsLegalesViewModel()
            : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.InfosLegales, Business.Services.BatchProxyService.TrackView.None, true)
        { }

        #endregion

        #region Properties

        private string _labelDigitalServiceAct;
        public string LabelDigitalServiceAct
        {
            get => _labelDigitalServiceAct;
            set => SetDataBoundProperty(ref _labelDigitalServiceAct, value);
        }

        private List<InfomationsLegalDocumentItemViewModel> _infomationsLegalDocumentList;
        public List<InfomationsLegalDocumentItemViewModel> InfomationsLegalDocumentList
        {
            get => _infomationsLegalDocumentList;
            set => SetDataBoundProperty(ref _infomationsLegalDocumentList, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Expression-bodied, so every read builds a new Command; each document item keeps the
        /// instance that was created while the list was being built.
        /// </summary>
        public Command GoToDocumentCommand
            => new Command<InfomationsLegalDocumentItemViewModel>(GoToDocument);

        #endregion

        #region Overrides

        public override Task<bool> LoadDataFromCache() => LoadDataAsync(false);

        public override Task<bool> LoadDataFromServer() => LoadDataAsync(true);

        #endregion

        #region Private methods

        /// <summary>
        /// Loads the documents and then the stats, one after the other. The stats load runs even
        /// when the document load failed, and both results are discarded, so this always returns
        /// true.
        /// </summary>
        private async Task<bool> LoadDataAsync(bool loadFromServer)
        {
            await LoadAvailableDocumentsAsync(loadFromServer);
            await LoadInfoLegalesStatsAsync(loadFromServer);

            return true;
        }

        private async Task<bool> LoadAvailableDocumentsAsync(bool loadFromServer)
        {
            // A false flag reads the cached response and a true flag fetches from the server; both
            // use the view model's cancellation token.
            var response = !loadFromServer
                ? await DependencyService.Get<CRCCacheService>().Get<InformationsLegalAvailableResponse>(
                    ServiceDescriptor.GET_INFO_LEGALES_LISTER_DOCUMENTS,
                    ViewModelCancellationToken)
                : await DependencyService.Get<CRCCacheService>().FetchAsync<InformationsLegalAvailableResponse>(
                    ServiceDescriptor.GET_INFO_LEGALES_LISTER_DOCUMENTS,
                    ViewModelCancellationToken);

            // On failure the list already bound stays as it was.
            if (!response.IsSuccessful)
            {
                return false;
            }

            // Replaces the whole list in one assignment, so the view gets a single change
            // notification rather than one per item.
            InfomationsLegalDocumentList = response.DocumentList.Select(infoLegalDocument => new InfomationsLegalDocumentItemViewModel(infoLegalDocument, GoToDocumentCommand)).ToList();

            return true;
        }

        /// <summary>
        /// Makes the same cache-or-server choice as the document load, but for the stats payload.
        /// Only the label is taken from it, and a failed response keeps the current label.
        /// </summary>
        public async Task<bool> LoadInfoLegalesStatsAsync(bool loadFromServer)
        {
            var response = !loadFromServer
               ? await DependencyService.Get<CRCCacheService>().Get<InformationsLegalesStats>(
                   ServiceDescriptor.GET_INFO_LEGALES_STATS,
                   ViewModelCancellationToken)
               : await DependencyService.Get<CRCCacheService>().FetchAsync<InformationsLegalesStats>(
                   ServiceDescriptor.GET_INFO_LEGALES_STATS,
                   ViewModelCancellationToken);

            if (!response.IsSuccessful)
            {
                return false;
            }

            LabelDigitalServiceAct = response.LabelDigitalServiceAct;

            return true;
        }

        /// <summary>
        /// Opens the server-backed terms page for the tapped item: its Id selects the document and
        /// its Label becomes the page title.
        /// </summary>
        private void GoToDocument(InfomationsLegalDocumentItemViewModel infomationsLegalDocumentItemView)
        {
            var documentViewModel = new CGU.TermsAndCondtionsServerViewModel
            {
                IdDocument = infomationsLegalDocumentItemView.Id,
                PageTitle = infomationsLegalDocumentItemView.Label
            };

            NavigationService.Push(documentViewModel);
        }

        #endregion
    }

    /// <summary>
    /// Flat binding item that copies the id and label out of the service model and holds the
    /// parent's command, which expects this item as its parameter.
    /// </summary>
    public class InfomationsLegalDocumentItemViewModel
    {
        public string Id { get; set; }
        public string Label { get; set; }
        public Command GoToDocumentCommand { get; set; }

        public InfomationsLegalDocumentItemViewModel(InformationsLegalDocument infoLegalDocument, Command goToDocumentCommand)
        {
            Id = infoLegalDocument.Id;
            Label = infoLegalDocument.Label;
            GoToDocumentCommand = goToDocumentCommand;
        }

    }
}
