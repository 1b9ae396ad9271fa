/*
 * Drives a hidden item cell and hands its view model two animation delegates that the view model
 * can await. When an AvantagesHiddenItemViewModel is bound, the cell resets the layout's pivot,
 * rotation and opacity, shows the reveal button, then assigns the delegates. The first hides the
 * button and tilts the layout 10 degrees about its bottom-right corner. The second straightens it
 * and runs a combined rotate-and-fade exit about the top-left corner.
 */
using System;
using System.Threading.Tasks;
using Bill.Controls.Containers;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Bill.ViewModels.Avantages.Item;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Avantages.Item
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantageHiddenCell : Grid
    {
        public AvantageHiddenCell()
        {
            InitializeComponent();
            if (App.ScreenWidth < 360) //XS wide
            {
                FrameBorders.Margin = new Thickness(2, 10, 2, 0);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is AvantagesHiddenItemViewModel viewModel)
            {
                // The reset means each newly bound item starts upright, opaque and with its button
                // visible, whatever an earlier animation left behind.
                SetAnchorsToBottomRight();
                AvantageLayout.Rotation = 0;
                AvantageLayout.Opacity = 1;
                ShowHiddentAvantageButton.IsVisible = true;

                viewModel.AddAvantageAnimationAsync = () =>
                {
                    this.GetContainingView<CollectionViewExtended>().BringCellToFront(this);
                    ShowHiddentAvantageButton.IsVisible = false;
                    SetAnchorsToBottomRight();
                    return AvantageLayout.RotateTo(10, 750, new Easing(EasingHelper.EaseOutBack));
                };

                viewModel.AddAvantageSuccessAnimationAsync = () =>
                {
                    SetAnchorsToBottomRight();
                    // Rotation is cleared before the pivot moves, so the exit tilt toward -25
                    // starts upright from the top-left corner.
                    AvantageLayout.Rotation = 0;
                    SetAnchorsToTopLeft();
                    return ExitAnimation(250);
                };
            }
        }

        private Task ExitAnimation(uint duration = 250)
        {
            var animationSequence = new Animation();
            var rotAnimation = new Animation(
                (value) => AvantageLayout.Rotation = value,
                AvantageLayout.Rotation,
                -25,
                new Easing(EasingHelper.EaseOutBack));

            var opacityAnimation = new Animation(
                (value) => AvantageLayout.Opacity = value,
                AvantageLayout.Opacity,
                0,
                new Easing(EasingHelper.EaseOutBack));

            // Both children span the whole 0 to 1 range, so rotation and fade run together over
            // the full duration.
            animationSequence.Add(0, 1, rotAnimation);
            animationSequence.Add(0, 1, opacityAnimation);
            animationSequence.Commit(this, "compositeAnimation", 16, duration);

            // The returned task waits out the same duration rather than the animation's own
            // completion, so callers resume at about the time it ends.
            return Task.Delay(TimeSpan.FromMilliseconds(duration));
        }

        private void SetAnchorsToBottomRight()
        {
            AvantageLayout.AnchorX = 1;
            AvantageLayout.AnchorY = 1;
        }

        private void SetAnchorsToTopLeft()
        {
            AvantageLayout.AnchorX = 0;
            AvantageLayout.AnchorY = 0;
        }
    }
}
