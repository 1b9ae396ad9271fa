/*
 * Backs a modal fullscreen view of one case, opened from the detail page with its Dossier and
 * guarantee text. While the modal is shown, the brightness service forces full brightness, and the
 * disappearing hook restores normal brightness. The two calls must stay paired, or brightness is
 * left at full after the modal closes.
 */
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.ViewModels.SAV.DetailDossier
{
    public class FullscreenDossierViewModel : PageViewModelBase
    {
        private DossierItemViewModel _dossier;
        private string _textGarantie;

        public DossierItemViewModel Dossier
        {
            get => _dossier;
            set
            {
                SetDataBoundProperty(ref _dossier, value);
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

        /// <summary>
        /// Each read creates a new Command that pops this modal.
        /// </summary>
        public Command CloseModalCommand
        {
            get => new Command(CloseModal);
        }

        public FullscreenDossierViewModel() : base(StatisticsInfo.Modules.SAV)
        {
        }

        /// <summary>
        /// Base logic runs first, then brightness is forced to full for as long as the modal is
        /// visible.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();

            DependencyService.Get<IBrightnessManagement>().ForceBrightnessFull();
        }

        /// <summary>
        /// Restores normal brightness; this undoes the change made in OnAppearing.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            DependencyService.Get<IBrightnessManagement>().ForceBrightnessNormal();
        }

        private void CloseModal()
        {
            NavigationService.PopModal(false, false);
        }
    }
}
