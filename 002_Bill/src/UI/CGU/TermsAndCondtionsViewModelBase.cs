/*
 * On each appearance, reads the optional "case" navigation parameter and picks one of four
 * embedded HTML documents and its localized title. The document is then published through a
 * data-bound web view source. When the parameter is missing or unparsable, the case keeps its
 * previous value, so a fresh instance falls back to CGU_Home. Title and content go through
 * SetDataBoundProperty, so a later appearance with another case replaces both.
 */
using System;
using System.Linq;
using Xamarin.Forms;

using Bill.Services;
using Bill.Data;
using System.IO;
using System.Reflection;
using Bill.Services.Statistics;

namespace Bill.UI.CGU
{
    public class TermsAndCondtionsViewModelBase : PageViewModelBase
    {
        #region Constant

        /// <summary>
        /// The value is parsed as a TermsCase member name, such as "Article_5", or as a numeric
        /// string.
        /// </summary>
        internal const string CaseParameterKey = "case";

        #endregion


        #region Private variables

        private string _pageTitle;
        private HtmlWebViewSource _htmlContent;

        #endregion


        #region Public properties

        public string PageTitle
        {
            get => _pageTitle;
            set => SetDataBoundProperty(ref _pageTitle, value);
        }
        
        /// <summary>
        /// Starts as CGU_Home, the zero member, and keeps its last value across appearances unless
        /// a valid parameter overrides it.
        /// </summary>
        public TermsCase ActualCase { get; set; }
        
        public HtmlWebViewSource HtmlContent
        {
            get => _htmlContent;
            set => SetDataBoundProperty(ref _htmlContent, value);
        }

        #endregion


        #region Constructor and destructor

        public TermsAndCondtionsViewModelBase() : base(StatisticsInfo.Modules.FirebaseAccount, BatchProxyService.TrackView.None) { }

        #endregion


        #region Protected methodss

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var parameter = Parameters.FirstOrDefault(parameter => parameter.Key == CaseParameterKey)?.Value;

            // Enum.TryParse also accepts numbers, so "1" selects Article_5, while "9" yields an
            // undefined value that falls to the default branch.
            if (parameter != null && Enum.TryParse(parameter, out TermsCase termsCase)) ActualCase = termsCase;

            var assembly = typeof(TermsAndCondtionsViewModelBase).GetTypeInfo().Assembly;
            Stream stream = null;

            switch (ActualCase)
            {
                case TermsCase.CGU_Home:
                    stream = assembly.GetManifestResourceStream("Bill.Data.CGU.html");
                    PageTitle = TextResources.Home_CGU_Titre;
                    break;

                case TermsCase.Article_5:
                    stream = assembly.GetManifestResourceStream("Bill.Data.article5.html");
                    PageTitle = TextResources.Reglages_Article5_Titre;
                    break;

                case TermsCase.CGU_Creation_Carte:
                    stream = assembly.GetManifestResourceStream("Bill.Data.CGU_CarteTormelia.html");
                    PageTitle = TextResources.CreationFid_CGU_Titre;
                    break;

                case TermsCase.CDP_Creation_Carte:
                    stream = assembly.GetManifestResourceStream("Bill.Data.CDP_CarteTormelia.html");
                    PageTitle = TextResources.CreationFid_CDP_Titre;
                    break;

                // Returning here keeps the title and HTML from any earlier appearance and skips
                // building a reader over a null stream.
                default:
                    return;
            }

            // Disposing the reader also closes the manifest resource stream.
            using (var reader = new StreamReader(stream))
            {
                var content = reader.ReadToEnd();

                // A new source instance is assigned rather than editing Html in place, so the
                // change passes through the data-bound setter.
                HtmlContent = new HtmlWebViewSource { Html = content };
            }
        }

        #endregion


        #region Structures

        public enum TermsCase
        {
            CGU_Home,
            Article_5,
            CGU_Creation_Carte,
            CDP_Creation_Carte,
        }

        #endregion
    }
}
