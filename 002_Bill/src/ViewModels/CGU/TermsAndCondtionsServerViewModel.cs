/*
 * Loads one legal document as HTML when the page appears and exposes it for a web view. IdDocument
 * must be set before the page shows, because LoadDataAsync copies it into the request payload sent
 * through CRCCacheService. A failed response sets NoConnectionNoData and leaves HtmlContent as it
 * was. PageTitle is a bound property that nothing in this class assigns.
 */
using Bill.Business.Models.InfoLegales;
using Bill.Business.Models.Services;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.ViewModels.CGU
{
    public class TermsAndCondtionsServerViewModel : PageViewModelBase, ITermsAndCondtionsViewModelBase
    {
        private string _pageTitle;

        private HtmlWebViewSource _htmlContent;

        /// <summary>
        /// Plain property with no change notification; its value is read once per appearance, when
        /// the payload is built.
        /// </summary>
        public string IdDocument { get; set; }

        public string PageTitle
        {
            get => _pageTitle;
            set => SetDataBoundProperty(ref _pageTitle, value);
        }

        public HtmlWebViewSource HtmlContent
        {
            get => _htmlContent;
            set => SetDataBoundProperty(ref _htmlContent, value);
        }

        public TermsAndCondtionsServerViewModel() : base(StatisticsInfo.Modules.InfosLegales)
        {
        }

        public override Task OnAppearingAsync()
        {
            // The base's OnAppearing (the screen's statistics) has run already: it is what runs
            // OnAppearingAsync, so calling it here again would loop.
            return LoadDataAsync();
        }
        /// <summary>
        /// The bool result is not used by OnAppearingAsync. It only passes the task on.
        /// </summary>
        private async Task<bool> LoadDataAsync()
        {
            InformationsLegalesDocumentPayload informationsLegalesDocumentPayload = new InformationsLegalesDocumentPayload
            {
                IdDocument = IdDocument
            };
            InformationsLegalesDocument informationsLegalesDocumentResponse = await DependencyService.Get<CRCCacheService>().FetchAsync<InformationsLegalesDocument>(ServiceDescriptor.GET_INFO_LEGALES_DOCUMENT, ViewModelCancellationToken, informationsLegalesDocumentPayload);
            // On failure no HTML is set, so the view relies on the NoConnectionNoData flag for its
            // empty state.
            if (!informationsLegalesDocumentResponse.IsSuccessful)
            {
                NoConnectionNoData = true;
                return false;
            }
            // The HTML string is wrapped in an HtmlWebViewSource so a bound WebView can render it
            // as is.
            HtmlContent = new HtmlWebViewSource
            {
                Html = informationsLegalesDocumentResponse.DocHtml
            };
            return true;
        }
    }
}
