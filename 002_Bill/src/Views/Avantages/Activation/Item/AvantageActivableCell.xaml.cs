/*
 * A list cell that rotates and fades its card while it is swiped. When the swipe is released past
 * 60 units, it runs the item view model's hide command for a leftward (negative) offset or its add
 * command for a positive one. Otherwise it snaps back. On binding, it hands the view model
 * callbacks for exit animations, position restore and swipe reset, so the view model can drive
 * those visuals. Side-dependent margins are computed from the view model's IsOnRight. They are
 * recomputed after the list view model raises AvantagesDispositionChanged, which the cell
 * subscribes to when its Parent becomes a CollectionView and leaves on a Renderer change.
 */
using Bill.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Threading.Tasks;
using Bill.Business.Utils.Helpers;
using Bill.Controls.Containers;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Bill.ViewModels.Avantages.Activation;
using Bill.ViewModels.Avantages.Activation.Item;

namespace Bill.Views.Avantages.Activation.Item
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class AvantageActivableCell : Grid
  {
    public AvantageActivableCell() => InitializeComponent();

		const int Spacing = 10;
		const int DemiSpacing = Spacing / 2;
		const int LowResolutionHorizontalMargin = 2;
		const int SwipeTriggerThreshold = 60;
		const int MaxRotationHideAnimation = 25;
		const uint AnimationDurationMilliseconds = 500;

		/// <summary>
		/// Last offset reported by SwipeChanging; SwipeEnded decides from it, not from its own
		/// event args.
		/// </summary>
		double _currentSwipeOffset;

		AvantageActivableItemViewModel _avantageActivableItemViewModel;

		bool IsLowResolutionDevice => App.ScreenWidth < 360;

		/// <summary>
		/// Null until the first side-dependent margin is applied, so that first call is never
		/// skipped.
		/// </summary>
		bool? _currentCellPositionIsOnRight;

		protected override void OnBindingContextChanged ()
		{
            // Clears any rotation or fade left on the card by an earlier swipe or exit animation
            // before new data is shown.
            AvantageLayout.Rotation = 0;
            AvantageLayout.Opacity = 1;
			base.OnBindingContextChanged ();


			bool inputTransparent = InputTransparent;
            //We don't want to do this when a delete animation occur
			if (_avantageActivableItemViewModel == BindingContext || inputTransparent)
				return;
            
            _avantageActivableItemViewModel = (AvantageActivableItemViewModel)BindingContext;
			if (_avantageActivableItemViewModel == null)
				return;

            // Bringing the cell to the front lets the rotating, fading card draw over its
            // neighbours during the exit.
            _avantageActivableItemViewModel.AddAvantageAnimationAsync = async (fromSwipeGesture) =>
			{
				this.GetContainingView<CollectionViewExtended> ().BringCellToFront(this);
				await ExitAnimation (SwipeDirection.Left, fromSwipeGesture);
			};
			_avantageActivableItemViewModel.OnPositionRestored = () =>
			{
                AvantageLayout.Rotation = 0;
                AvantageLayout.Opacity = 1;
			};
			_avantageActivableItemViewModel.HideAvantageAnimationAsync = async (fromSwipeGesture) =>
			{
				this.GetContainingView<CollectionViewExtended>().BringCellToFront(this);
                await ExitAnimation(SwipeDirection.Right, fromSwipeGesture);
			};
			_avantageActivableItemViewModel.ResetSwipeAction = () =>
			{
				ResetSwipe ();
			};

			UpdateMargin ();
		}

		protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(Parent))
            {
                if ((Parent as CollectionView)?.BindingContext is AvantagesActivableListViewModel vm)
                {
                    vm.AvantagesDispositionChanged += OnAvantagesDispositionChanged;
                    return;
                }
            }

			if (propertyName == "Renderer")
            {
                if ((Parent as CollectionView)?.BindingContext is AvantagesActivableListViewModel vm)
                {
                    vm.AvantagesDispositionChanged -= OnAvantagesDispositionChanged;
                }
            }
		}

        private void OnAvantagesDispositionChanged(object sender, EventArgs e)
        {
            //We make a delay to allow the cell to update first, so we can caclculate new alignment
            Task.Delay(250).ContinueWith(_ =>
            {
                // The delay's continuation does not run on the UI thread, so the margin change is
                // marshalled back to it.
                ThreadHelper.InvokeOnUIThread(() => UpdateMargin());
            });
        }


		void UpdateMargin()
		{
            // Screens narrower than 360 get fixed 2-unit side margins whatever the side, and the
            // side cache is left untouched.
            if (IsLowResolutionDevice)
            {
                FrameBorders.Margin = new Thickness(LowResolutionHorizontalMargin, Spacing, LowResolutionHorizontalMargin, 0);
            }
            else if (_avantageActivableItemViewModel != null)
            {
                // Example: on the right the margin becomes 5,10,10,0, and on the left 10,10,5,0.
                // Two neighbouring cells therefore meet with 5 + 5 = 10 between them.
                bool isOnRight = _avantageActivableItemViewModel.IsOnRight(_avantageActivableItemViewModel);

                if (_currentCellPositionIsOnRight == isOnRight)
                    return;

                _currentCellPositionIsOnRight = isOnRight;

                //Margin need to be inverted
                FrameBorders.Margin = new Thickness(isOnRight ? DemiSpacing : Spacing, Spacing, isOnRight ? Spacing : DemiSpacing, 0);
            }
        }


        Task ExitAnimation(SwipeDirection swipeDirection, bool fromSwipeGesture)
		{
			var animation = new Animation();
			// A swipe has already rotated the card by hand, so only a programmatic exit adds the
			// rotation. Left pivots on the right edge to +25 degrees, and right pivots on the left
			// edge to -25 degrees.
			if (!fromSwipeGesture)
			{
				AvantageLayout.AnchorX = swipeDirection == SwipeDirection.Left ? 1 : 0;
                var rotationAnimation = new Animation(value => AvantageLayout.Rotation = value, AvantageLayout.Rotation, swipeDirection == SwipeDirection.Left ? MaxRotationHideAnimation : -MaxRotationHideAnimation, new Easing(EasingHelper.EaseOutBack));
				animation.Add(0, 1, rotationAnimation);
			}
			var opacityAnimation = new Animation(value => AvantageLayout.Opacity = value, AvantageLayout.Opacity, 0, new Easing(EasingHelper.EaseOutBack));
			animation.Add(0, 1, opacityAnimation);
			// Runs every 16 ms for 500 ms under one name on this cell, so a second commit with
			// that name replaces a running one.
			animation.Commit(this, "compositeAnimation", 16, AnimationDurationMilliseconds);
			// Callers await this delay, not the animation.
			return Task.Delay(TimeSpan.FromMilliseconds(AnimationDurationMilliseconds));
		}

        void SwipeChanging(object sender, SwipeChangingEventArgs e)
		{
			_currentSwipeOffset = e.Offset;
			AvantageLayout.AnchorX = _currentSwipeOffset < 0 ? 0 : 1;
			// Example: an offset of -80 pivots on the left edge and gives -80 * 25 / 100 = -20
			// degrees. Past 60 in either direction, opacity drops to 0.8 as a hint that releasing
			// will trigger an action.
			AvantageLayout.Rotation = _currentSwipeOffset * MaxRotationHideAnimation / 100;
			AvantageLayout.Opacity = Math.Abs(_currentSwipeOffset) > SwipeTriggerThreshold ? 0.8 : 1;
		}

		void SwipeEnded(object sender, SwipeEndedEventArgs e)
		{
            // -61 hides and +61 adds. Offsets from -60 to 60, inclusive of both, only snap the
            // card back.
            if (_currentSwipeOffset < -SwipeTriggerThreshold)
            {
                _avantageActivableItemViewModel.HideBonFromSwipeCommand.Execute(null);
            }
			else if (_currentSwipeOffset > SwipeTriggerThreshold)
			{
				_avantageActivableItemViewModel.AddToCardFromSwipeCommand.Execute(null);
            }
			else
			{
				ResetSwipe();
			}
		
		}

		void ResetSwipe()
		{
			// Closing without animation resets the swipe at once; the rotation set during the
			// gesture is cleared by hand.
			SwipeView.Close(animated: false);
			AvantageLayout.Rotation = 0;
        }
  }
}
