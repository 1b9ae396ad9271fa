/*
 * Fills the texts of a tutorial modal according to a case chosen by the caller. On appearing, it
 * reads the "case" navigation parameter and parses it into ShowCase. It then assigns a fixed set
 * of text resources for that case. The TitleText and SubtitleText setters also raise change
 * notices for GotTitle and GotSubTitle, which report whether each text is non-empty.
 */
using System;
using System.Linq;
using Bill.Data;
using Bill.Services;
using Bill.Services.Navigation;
using Bill.Services.Statistics;
using Bill.UI.Common;

namespace Bill.UI.Divers
{
    public class TutoHtmlLabelModalViewModel : PageViewModelBase
    {
        internal const string CaseParameterKey = "case";

        private string _validText;
        private string _titlePageText;
        private string _titleText;
        private string _subtitleText;

        public string ValidText
        {
            get => _validText;
            set => SetDataBoundProperty(ref _validText, value);
        }

        public string TitlePageText
        {
            get => _titlePageText;
            set => SetDataBoundProperty(ref _titlePageText, value);
        }

        public string TitleText
        {
            get => _titleText;
            set
            {
                // GotTitle is derived from TitleText and has no setter, so it needs its own
                // notification after every set.
                SetDataBoundProperty(ref _titleText, value);
                OnPropertyChanged(nameof(GotTitle));
            }
        }

        public string SubtitleText
        {
            get => _subtitleText;
            set
            {
                // Same reason as TitleText: GotSubTitle only changes through this setter.
                SetDataBoundProperty(ref _subtitleText, value);
                OnPropertyChanged(nameof(GotSubTitle));
            }
        }

        public bool GotTitle => !string.IsNullOrEmpty(TitleText);

        public bool GotSubTitle => !string.IsNullOrEmpty(SubtitleText);

        /// <summary>
        /// Defaults to Enseigne, the first enum value, when no valid parameter was ever parsed. A
        /// later appearance without a valid parameter keeps the previous value.
        /// </summary>
        public ShowCase ActualCase { get; set; }

        public TutoHtmlLabelModalViewModel() :
            base(StatisticsInfo.Modules.FirebaseAccount, BatchProxyService.TrackView.None)
        {
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Takes the first parameter whose Key equals "case". The result is null when there is
            // none.
            string casePageViewModelParameter =
                Parameters.FirstOrDefault(parameter => parameter.Key == CaseParameterKey)?.Value;

            if (casePageViewModelParameter != null)
            {
                // Enum.TryParse without the ignoreCase flag matches names case-sensitively and
                // also accepts numeric strings, so "2" gives Dashboard. A failed parse leaves
                // ActualCase unchanged.
                if (Enum.TryParse(casePageViewModelParameter, out ShowCase possibleActualCase))
                {
                    ActualCase = possibleActualCase;
                }
            }

            // Only Avantage and TicketDemat set SubtitleText. The other cases leave it untouched,
            // so on a fresh instance GotSubTitle stays false for them.
            switch (ActualCase)
            {
                case ShowCase.Enseigne:
                    TitlePageText = TextResources.Tuto_Enseigne_TitrePage;
                    ValidText = TextResources.MesCommunications_Tuto_Enseigne;
                    TitleText = TextResources.MesCommunications_Tuto_TitreEnseigne;
                    break;

                case ShowCase.Achat:
                    TitlePageText = TextResources.Tuto_Achat_TitrePage;
                    ValidText = TextResources.MesCommunications_Tuto_Achat;
                    TitleText = TextResources.MesCommunications_Tuto_TitreAchat;
                    break;

                case ShowCase.Dashboard:
                    TitlePageText = TextResources.Budget_Principale_Titre;
                    ValidText = TextResources.Budget_Aide_DescriptionUn;
                    // Dashboard joins two resources with a single space to form one title.
                    TitleText = $"{TextResources.Budget_Aide_Titre} {TextResources.Budget_Aide_SousTitre}";
                    break;

                case ShowCase.Avantage:
                    ValidText = TextResources.Compte_Generosite_Tuto;
                    TitleText = TextResources.Compte_Generosite_TitreTuto;
                    SubtitleText = TextResources.Compte_Generosite_SousTitreTuto;
                    TitlePageText = TextResources.Compte_Generosite_Titre;
                    break;

                case ShowCase.TicketDemat:
                    TitlePageText = TextResources.Tuto_TicketDemat_TitrePage;
                    ValidText = TextResources.MesCommunications_Tuto_TicketDemat_Description;
                    TitleText = TextResources.MesCommunications_Tuto_TicketDemat_Titre;
                    SubtitleText = TextResources.MesCommunications_Tuto_TicketDemat_SousTitre;
                    break;
            }
        }

        /// <summary>
        /// Member names are what the "case" parameter is parsed against, so renaming one changes
        /// the accepted parameter text.
        /// </summary>
        public enum ShowCase
        {
            Enseigne,
            Achat,
            Dashboard,
            Avantage,
            TicketDemat
        }
    }
}
