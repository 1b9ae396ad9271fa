/*
 * Each time the page appears, one of two embedded HTML documents is loaded into a web-view source,
 * and a matching page title is set. The case comes from the navigation parameter keyed by
 * CaseParameterKey and is parsed into TermsCase. If that parameter is missing or can't be parsed,
 * the previous ActualCase is kept. PageTitle and HtmlContent are set through SetDataBoundProperty,
 * so bound views pick up the new values.
 */
using Bill.Business.Core;
using Bill.Business.Resources;
using Bill.Business.Services.Statistics;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Bill.ViewModels.CGU
{
    public class TermsAndCondtionsViewModelBase : PageViewModelBase, ITermsAndCondtionsViewModelBase
    {
        #region Constructor
        public TermsAndCondtionsViewModelBase() : base(StatisticsInfo.Modules.FirebaseAccount, 0)
        {
        }

        #endregion
        #region public Enums
        public enum TermsCase
        {
            CGU_Creation_Carte,
            CDP_Creation_Carte
        }
        #endregion

        #region public Constants
        /// <summary>
        /// The value stored under this key must parse as a TermsCase, for example
        /// "CDP_Creation_Carte".
        /// </summary>
        internal const string CaseParameterKey = "case";
        #endregion

        #region Properties
        private string _pageTitle;
        public string PageTitle
        {
            get => _pageTitle;
            set => SetDataBoundProperty(ref _pageTitle, value);
        }

        /// <summary>
        /// Starts as CGU_Creation_Carte because that is the enum's zero value.
        /// </summary>
        public TermsCase ActualCase { get; set; }

        private HtmlWebViewSource _htmlContent;

        public HtmlWebViewSource HtmlContent
        {
            get => _htmlContent;
            set => SetDataBoundProperty(ref _htmlContent, value);
        }
        #endregion

        #region Methods

        public override void OnAppearing()
        {
            base.OnAppearing();

            var valueParameter = Parameters.FirstOrDefault(parameter => parameter.Key == CaseParameterKey)?.Value;

            // Enum.TryParse matches names case-sensitively and also accepts numbers, so "1"
            // selects CDP_Creation_Carte, while "5" parses to an undefined value.
            if (valueParameter != null && Enum.TryParse(valueParameter, out TermsCase termsCase))
            {
                ActualCase = termsCase;
            }

            Assembly assembly = typeof(TermsAndCondtionsViewModelBase).GetTypeInfo().Assembly;
            Stream stream = null;

            switch (ActualCase)
            {
                case TermsCase.CGU_Creation_Carte:
                    stream = assembly.GetManifestResourceStream("Bill.Resources.CGU_CarteTormelia.html");
                    PageTitle = TextResources.CreationFid_CGU_Titre;
                    break;
                case TermsCase.CDP_Creation_Carte:
                    stream = assembly.GetManifestResourceStream("Bill.Resources.CDP_CarteTormelia.html");
                    PageTitle = TextResources.CreationFid_CDP_Titre;
                    break;
                // Reached for values that are neither member, such as a parsed "5". It returns
                // before the reader is created, so the title and content keep their old values.
                default:
                    Logger.WriteLog("Error unavailable CaseParameterKey: " + CaseParameterKey);
                    return;
            }
            // Disposing the reader also closes the manifest resource stream.
            using (var reader = new StreamReader(stream))
            {
                HtmlContent = new HtmlWebViewSource
                {
                    Html = reader.ReadToEnd()
                };
            }
        }
        #endregion
    }
}
