/*
 * Shows the detail of one after-sales case chosen in the list. The caller sets Dossier before the
 * page appears. OnAppearingAsync then fetches the detail by case number through the cache service
 * and fills the step timeline, the store or site label and the guarantee text. Title and
 * IsDossierEnCours read Dossier on each access, so it must be set before binding. The fullscreen
 * command opens a modal that reuses this Dossier and the guarantee text computed here.
 */
using Bill.Business.Models.PriseRendezVous.MesRendezVous;
using Bill.Business.Models.Services;
using Bill.Business.Models.SAV;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Bill.Core.Collections;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.SAV.DetailDossier
{
    public class DetailDossierViewModel : PageViewModelBase
    {
        private string _magasinFormatted;
        private bool _isMagasin;
        private bool _isSite;
        private string _siteName;
        private string _textGarantie;

        /// <summary>
        /// Picks the localized title from the open or closed state of Dossier; a null Dossier
        /// throws here because it is dereferenced directly.
        /// </summary>
        public string Title
        {
            get
            {
                if (!Dossier.IsClosed)
                {
                    return TextResources.Mes_SAV_Detail_Titre;
                }

                return TextResources.Mes_SAV_Closed_Detail_Titre;
            }
        }

        public string MagasinDossier
        {
            get
            {
                if (!Dossier.IsClosed)
                {
                    return TextResources.Mes_SAV_Detail_Titre;
                }

                return TextResources.Mes_SAV_Closed_Detail_Titre;
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command around ShowWebPage.
        /// </summary>
        public Command RedirectToWebPageUrl
        {
            get => new Command(ShowWebPage);
        }

        public DossierItemViewModel Dossier { get; set; }
        public bool IsDossierEnCours { get => !Dossier.IsClosed; }

        public Command GoToFullscreenCommand
        {
            get => new Command(GoToFullScreen);
        }

        /// <summary>
        /// Created once and refilled in place by ReplaceRange, so bindings keep the same collection
        /// instance across reloads.
        /// </summary>
        public ObservableRangeCollection<DossierStepItemViewModel> StepList
        {
            get;
            set;
        } = new ObservableRangeCollection<DossierStepItemViewModel>();

        public DetailDossierViewModel() : base(StatisticsInfo.Modules.SAV) { }

        /// <summary>
        /// These properties are filled by LoadAsync after the page is already bound, so they raise
        /// change notifications through SetDataBoundProperty.
        /// </summary>
        public string MagasinFormatted
        {
            get => _magasinFormatted;
            set
            {
                SetDataBoundProperty(ref _magasinFormatted, value);
            }
        }

        public bool IsMagasin
        {
            get => _isMagasin;
            set
            {
                SetDataBoundProperty(ref _isMagasin, value);
            }
        }

        public bool IsSite
        {
            get => _isSite;
            set
            {
                SetDataBoundProperty(ref _isSite, value);
            }
        }

        public string SiteName
        {
            get => _siteName;
            set
            {
                SetDataBoundProperty(ref _siteName, value);
            }
        }

        public string TextGarantie
        {
            get => _textGarantie;
            set
            {
                SetDataBoundProperty(ref _textGarantie, value);
            }
        }

        private void ShowWebPage()
        {
            Launcher.OpenAsync("https://www.e.tormelia");
        }

        /// <summary>
        /// Passes the current TextGarantie. If this runs before LoadAsync has set it, the
        /// fullscreen view receives null.
        /// </summary>
        private void GoToFullScreen()
        {
            var viewModel = new FullscreenDossierViewModel
            {
                Dossier = Dossier,
                TextGarantie = TextGarantie
            };

            NavigationService.PushModal(viewModel);
        }

        /// <summary>
        /// The finally block ends the loading state even when the fetch throws or is cancelled.
        /// </summary>
        public override async Task OnAppearingAsync()
        {
            try
            {
                IsLoading = true;
                await LoadAsync();
            }
            finally
            {
                IsLoaded = true;
                IsLoading = false;
            }
        }

        /// <summary>
        /// When the fetch fails, the method returns before touching any bound property, so the page
        /// keeps its previous or default values.
        /// </summary>
        private async Task LoadAsync()
        {
            var payload = new DossierPayload
            {
                CaseNumber = Dossier.CaseNumber,
            };

            // The fetch goes through the globally registered cache service and carries the view
            // model's cancellation token.
            var response = await DependencyService.Get<CRCCacheService>(DependencyFetchTarget.GlobalInstance)
                .FetchAsync<DossierItemResponse>(ServiceDescriptor.GET_SAV_DETAIL, ViewModelCancellationToken, payload, true, false, true);

            if (!response.IsSuccessful)
            {
                return;
            }

            // Marks each step's position. With three steps, index 0 is first and index 2 (Count-1)
            // is last, and only index 2 gets the closed or in-progress flag. A single step is both
            // first and last.
            var stepViewModels = response.Steps
                .Select((step, index) => new DossierStepItemViewModel(step, index == 0, index == response.Steps.Count-1, Dossier.IsClosed))
                .ToList();

            // IsMagasin and IsSite are set as an exclusive pair, so exactly one of them is true
            // after a successful load.
            if (!response.IsFromSite)
            {
                MagasinFormatted = string.Format(TextResources.Mes_SAV_Case_Magasin_Text, response.Magasin);
                IsSite = false;
                IsMagasin = true;
            } else
            {
                SiteName = "e.tormelia";
                IsMagasin = false;
                IsSite = true;
            }

            // Taken from the detail response, not from Dossier.IsGarantie.
            TextGarantie = response.IsGarantie ? TextResources.Mes_SAV_Sous_Garantie : TextResources.Mes_SAV_Hors_Garantie;

            // Replaces the whole list, so appearing again does not append duplicate steps.
            StepList.ReplaceRange(stepViewModels);
        }
    }
}
