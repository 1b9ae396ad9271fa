/*
 * Plays a one-time swipe tutorial over the first cell of the activable list page once this view is
 * attached. It fades in a backdrop and finger, tilts a sample cell right and then left while
 * showing matching info frames, then hides itself, shows the real first cell again and clears the
 * view model's tutorial flag.
 */
using System.Threading.Tasks;
using Bill.Business.Utils.Extensions;
using Bill.ViewModels.Avantages.Activation;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Views.Avantages.Activation
{
	public partial class OnboardingTutorialView : Grid
	{
		public OnboardingTutorialView() => InitializeComponent();

		internal void SetTutorialCellY(double firstCellY) => GridContentRoot.TranslationY = firstCellY;

		protected override void OnParentSet()
		{
			base.OnParentSet();

			// Detaching also raises this event, so the animation starts only when a parent is set.
			if (Parent == null)
			{
				return;
			}

			PlayFirstBonAnimationAsync().FireAndForget();
		}

		async Task PlayFirstBonAnimationAsync()
		{
			// Without the containing page there is no cell to hide or restore, so nothing runs.
			var avantagesActivableListView = this.GetContainingView<AvantagesActivableListPage>();

			if (avantagesActivableListView == null)
			{
				return;
			}

			await Task.Delay(800);

			await Task.WhenAll(
				BoxViewBackground.FadeTo(1, easing: Easing.SinIn),
				ImageFinger.FadeTo(1, easing: Easing.SinIn));

			await Task.Delay(800);

			// Hides the real first cell so only the tilting tutorial copy is visible.
			avantagesActivableListView.IsFirstAvantageCellViewVisible = false;

			TutorialCell.AnchorX = 1;
			// Moves the finger's pivot past its right edge so it swings along with the cell.
			ImageFinger.AnchorX = 1.7;

			await PlayIndicationFingerAnimationAsync(25, FrameInfoLoad, 1);

			await Task.Delay(800);

			await PlayIndicationFingerAnimationAsync(0, FrameInfoLoad, 0);

			await Task.Delay(800);

			TutorialCell.AnchorX = 0;
			ImageFinger.AnchorX = -0.7;

			await PlayIndicationFingerAnimationAsync(-25, FrameInfoSkip, 1);

			await Task.Delay(800);

			await PlayIndicationFingerAnimationAsync(0, FrameInfoSkip, 0);

			await BoxViewBackground.FadeTo(0, easing: Easing.SinIn);

			avantagesActivableListView.IsFirstAvantageCellViewVisible = true;

			IsVisible = false;

			((AvantagesActivableListViewModel)avantagesActivableListView.BindingContext).IsOnboardingTutorialDisplayed = false;
		}

		/// <summary>
		/// Each step takes 800 ms, with the cell and finger rotating together while the info frame
		/// fades.
		/// </summary>
		async Task PlayIndicationFingerAnimationAsync(int targetRotation,
			View infoViewToDisplay,
			int targetOpacity) => await Task.WhenAll(TutorialCell.RotateTo(targetRotation, 800, Easing.CubicInOut),
			ImageFinger.RotateTo(targetRotation, 800, Easing.CubicInOut),
			infoViewToDisplay.FadeTo(targetOpacity, 800, Easing.CubicInOut));

	}
}
