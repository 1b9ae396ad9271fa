/*
 * Plays a one-off onboarding animation over the activable advantages list. When the view gets a
 * parent, it finds its containing list page, fades in a dim background and a finger image, then
 * tilts a tutorial cell right and then left, showing the load and skip info frames in turn. While
 * this runs, the page's real first cell is hidden. At the end the view restores that cell, hides
 * itself and clears the view model's tutorial flag.
 */
using Bill.Core;
using Bill.UI.Avantages.Activation.Item;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Bill.Utils.Extensions.UiExtensions;

namespace Bill.UI.Avantages.Activation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingTutorialView : Grid
    {
        public OnboardingTutorialView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shifts the content root down so the tutorial cell lines up with the real first cell.
        /// </summary>
        internal void SetTutorialCellY(double firstCellY)
        {
            GridContentRoot.TranslationY = firstCellY;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // OnParentSet also fires when the view is detached and Parent becomes null, so the
            // animation only starts on attach.
            if (Parent == null)
                return;

            PlayFirstBonAnimationAsync().FireAndForget();
        }

        private async Task PlayFirstBonAnimationAsync()
        {
            AvantagesActivableListPage avantagesActivableListView = this.GetContainingView<AvantagesActivableListPage>();
            // Without the page there is no first cell to hide and no view model to update, so
            // nothing animates.
            if (avantagesActivableListView == null)
                return;

            await Task.Delay(800);
            await Task.WhenAll(
                BoxViewBackground.FadeTo(1, 250, Easing.SinIn),
                ImageFinger.FadeTo(1, 250, Easing.SinIn));
            await Task.Delay(800);

            avantagesActivableListView.IsFirstAvantageCellViewVisible = false;
            TutorialCell.AnchorX = 1.0;
            // Pivots at the cell's right edge; the finger's anchor lies past its own right edge,
            // so it swings on a wider arc.
            ImageFinger.AnchorX = 1.7;
            await DisplayInfoOnboarding(targetRotation: 25, FrameInfoLoad, targetOpacity: 1);
            await Task.Delay(800);
            await DisplayInfoOnboarding(targetRotation: 0, FrameInfoLoad, targetOpacity: 0);
            await Task.Delay(800);

            TutorialCell.AnchorX = 0.0;
            ImageFinger.AnchorX = -0.7;
            await DisplayInfoOnboarding(targetRotation: -25, FrameInfoSkip, targetOpacity: 1);
            await Task.Delay(800);
            await DisplayInfoOnboarding(targetRotation: 0, FrameInfoSkip, targetOpacity: 0);
            await BoxViewBackground.FadeTo(0, 250, Easing.SinIn);

            avantagesActivableListView.IsFirstAvantageCellViewVisible = true;
            // The cast assumes the page's BindingContext is an AvantagesActivableListViewModel.
            this.IsVisible = false;
            ((AvantagesActivableListViewModel)avantagesActivableListView.BindingContext).IsOnboardingTutorialDisplayed = false;

            // local functions
            async Task DisplayInfoOnboarding(int targetRotation, View infoViewToDisplay, int targetOpacity)
            {
                // Rotation and fade run together for 800 ms each, so a call with rotation 0 and
                // opacity 0 reverses the previous tilt.
                await Task.WhenAll(
                        TutorialCell.RotateTo(targetRotation, 800, Easing.CubicInOut),
                        ImageFinger.RotateTo(targetRotation, 800, Easing.CubicInOut),
                        infoViewToDisplay.FadeTo(targetOpacity, 800, Easing.CubicInOut));
            }
        }
    }

    public class OnboardingTutorialViewModel : ViewModelBase
    {
        public AvantageActivableItemViewModel AvantageActivableItemViewModel { get; set; }


        public OnboardingTutorialViewModel(AvantageActivableItemViewModel avantageActivableItemViewModel)
        {
            AvantageActivableItemViewModel = avantageActivableItemViewModel;
        }
    }
}
