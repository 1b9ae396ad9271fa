/*
 * Fills a tutorial modal with one of four sets of resource texts. On appearing it reads the "case"
 * navigation parameter, parses it into ShowCase and stores it in ActualCase, then the switch
 * assigns the page title, body, title and, for some cases, subtitle texts. The title and subtitle
 * setters also raise change notifications for GotTitle and GotSubTitle, so the view can hide empty
 * headings.
 */
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using System.Linq;

namespace Bill.ViewModels.Divers
{
    public class TutoHtmlLabelModalViewModel : PageViewModelBase
    {
        internal const string CaseParameterKey = "case";

        private string _validText;
        private string _titlePageText;
        private string _titleText;
        private string _subtitleText;

        public string ValidText { get => _validText; set => SetDataBoundProperty(ref _validText, value); }
        public string TitlePageText { get => _titlePageText; set => SetDataBoundProperty(ref _titlePageText, value); }
        public string TitleText { get => _titleText; set { SetDataBoundProperty(ref _titleText, value); OnPropertyChanged(nameof(GotTitle)); } }
        public string SubtitleText { get => _subtitleText; set { SetDataBoundProperty(ref _subtitleText, value); OnPropertyChanged(nameof(GotSubTitle)); } }
        public bool GotTitle => !string.IsNullOrEmpty(TitleText);
        public bool GotSubTitle => !string.IsNullOrEmpty(SubtitleText);

        /// <summary>
        /// Starts as Enseigne, the enum's zero value, and keeps its current value when the
        /// parameter is missing or does not parse.
        /// </summary>
        public ShowCase ActualCase { get; set; }

        public enum ShowCase
        {
            Enseigne,
            Achat,
            Avantage,
            TicketDemat,
        }

        public TutoHtmlLabelModalViewModel() : base(StatisticsInfo.Modules.FirebaseAccount)
        {
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Null when there are no parameters or none has the key "case"; with duplicate keys
            // the first one wins.
            string value = Parameters?.FirstOrDefault(parameter => parameter.Key == CaseParameterKey)?.Value;
            // Enum.TryParse is case-sensitive here and also accepts numeric strings: "2" gives
            // Avantage, while "9" parses to an unnamed value that matches no case below and leaves
            // all texts unchanged.
            if (value != null && System.Enum.TryParse(value, out ShowCase showCase))
            {
                ActualCase = showCase;
            }

            switch (ActualCase)
            {
                // Enseigne and Achat set no subtitle, so SubtitleText keeps any earlier value; on
                // a new instance it is null and GotSubTitle stays false.
                case ShowCase.Enseigne:
                    this.TitlePageText = TextResources.Tuto_Enseigne_TitrePage;
                    this.ValidText = TextResources.MesCommunications_Tuto_Enseigne;
                    this.TitleText = TextResources.MesCommunications_Tuto_TitreEnseigne;
                    break;
                case ShowCase.Achat:
                    this.TitlePageText = TextResources.Tuto_Achat_TitrePage;
                    this.ValidText = TextResources.MesCommunications_Tuto_Achat;
                    this.TitleText = TextResources.MesCommunications_Tuto_TitreAchat;
                    break;
                case ShowCase.Avantage:
                    this.ValidText = TextResources.Compte_Generosite_Tuto;
                    this.TitleText = TextResources.Compte_Generosite_TitreTuto;
                    this.SubtitleText = TextResources.Compte_Generosite_SousTitreTuto;
                    this.TitlePageText = TextResources.Compte_Generosite_Titre;
                    break;
                case ShowCase.TicketDemat:
                    this.TitlePageText = TextResources.Tuto_TicketDemat_TitrePage;
                    this.ValidText = TextResources.MesCommunications_Tuto_TicketDemat_Description;
                    this.TitleText = TextResources.MesCommunications_Tuto_TicketDemat_Titre;
                    this.SubtitleText = TextResources.MesCommunications_Tuto_TicketDemat_SousTitre;
                    break;
            }
        }
    }
}
