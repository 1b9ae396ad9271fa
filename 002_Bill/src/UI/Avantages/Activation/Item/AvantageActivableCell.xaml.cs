/*
 * A Xamarin.Forms grid cell shows one activable item in a collection view and lets the user swipe
 * it to trigger one of two view-model commands. When a new binding context arrives, the cell hands
 * the view model its own exit-animation, restore and reset delegates, so the model can play a
 * rotate-and-fade exit or put the layout back. During a swipe the offset drives rotation and a
 * dimmed opacity, and on release an offset past 60 either way executes a command, otherwise the
 * swipe resets. Frame margins depend on screen width and on whether the item sits in the right
 * column, and are recomputed 250 ms after the list reports a disposition change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Bill.Controls.Containers;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Avantages.Activation.Item
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantageActivableCell : Grid
    {
        private const int Spacing = 10;
        private const int DemiSpacing = 5;
        private const int LowResolutionHorizontalMargin = 2;

        private const int SwipeTriggerThreshold = 60;
        private const int MaxRotationHideAnimation = 25;

        private const uint AnimationDurationMilliseconds = 500;

        private double _currentSwipeOffset;
        private AvantageActivableItemViewModel _avantageActivableItemViewModel;
        private bool? _currentCellPositionIsOnRight;

        /// <summary>
        /// Screens narrower than 360 get a fixed, thin horizontal margin instead of the
        /// column-dependent one.
        /// </summary>
        private bool IsLowResolutionDevice => App.ScreenWidth < 360;

        public AvantageActivableCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // Rotation and opacity are cleared before the early return, so a cell left rotated or
            // faded by an exit animation shows up upright even when rebound to the same model.
            AvantageLayout.Rotation = 0;
            AvantageLayout.Opacity = 1;

            // The same model instance is already wired, so the delegates and margin are not set
            // again.
            if (_avantageActivableItemViewModel == BindingContext)
            {
                return;
            }

            base.OnBindingContextChanged();

            _avantageActivableItemViewModel = (AvantageActivableItemViewModel)BindingContext;
            if (_avantageActivableItemViewModel == null) return;

            _avantageActivableItemViewModel.AddAvantageAnimationAsync = fromSwipeGesture =>
            {
                // The cell is raised above its neighbours so the rotating, fading layout is not
                // drawn under adjacent cells.
                this.GetContainingView<CollectionViewExtended>().BringCellToFront(this);

                return ExitAnimation(SwipeDirection.Left, fromSwipeGesture);
            };

            _avantageActivableItemViewModel.OnPositionRestored = () =>
            {
                AvantageLayout.Rotation = 0;
                AvantageLayout.Opacity = 1;
            };

            _avantageActivableItemViewModel.HideAvantageAnimationAsync = fromSwipeGesture =>
            {
                this.GetContainingView<CollectionViewExtended>().BringCellToFront(this);

                return ExitAnimation(SwipeDirection.Right, fromSwipeGesture);
            };

            _avantageActivableItemViewModel.ResetSwipeAction = ResetSwipe;

            UpdateMargin();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The cell subscribes when it gets a parent list whose binding context is the list
            // view model, and unsubscribes when its renderer changes.
            if (propertyName == nameof(Parent))
            {
                if ((Parent as CollectionView)?.BindingContext is AvantagesActivableListViewModel avantagesViewModel)
                {
                    avantagesViewModel.AvantagesDispositionChanged += OnAvantagesDispositionChanged;
                }
            }
            else if (propertyName == nameof(Renderer))
            {
                if ((Parent as CollectionView)?.BindingContext is AvantagesActivableListViewModel avantagesViewModel)
                {
                    avantagesViewModel.AvantagesDispositionChanged -= OnAvantagesDispositionChanged;
                }
            }

            void OnAvantagesDispositionChanged(object sender, EventArgs e)
            {
                // ContinueWith runs off the UI thread, so the margin update is marshalled back
                // before touching layout.
                Task.Delay(250).ContinueWith(task => ThreadHelper.InvokeOnUIThread(UpdateMargin));
            }
        }

        private void UpdateMargin()
        {
            if (IsLowResolutionDevice)
            {
                FrameBorders.Margin = new Thickness(LowResolutionHorizontalMargin,
                                                    Spacing,
                                                    LowResolutionHorizontalMargin,
                                                    0);
            }
            else if (_avantageActivableItemViewModel != null)
            {
                // IsOnRight is a delegate on the view model that is given the item itself.
                var isOnRight = _avantageActivableItemViewModel.IsOnRight.Invoke(_avantageActivableItemViewModel);

                // The cached value starts null, so the first call always applies a margin; later
                // calls only change it when the column flips.
                if (isOnRight == _currentCellPositionIsOnRight)
                {
                    return;
                }

                _currentCellPositionIsOnRight = isOnRight;

                // Right column gives left 5 and right 10, left column gives left 10 and right 5,
                // so the inner gap is 5 + 5 = 10, matching the outer edges.
                FrameBorders.Margin = new Thickness(isOnRight ? DemiSpacing : Spacing,
                                                    Spacing,
                                                    isOnRight ? Spacing : DemiSpacing,
                                                    0);
            }
        }

        private Task ExitAnimation(SwipeDirection swipeDirection, bool fromSwipeGesture)
        {
            var parentAnimation = new Animation();

            if (!fromSwipeGesture)
            {
                // A left exit pivots on the right edge and turns to +25 degrees; a right exit
                // pivots on the left edge and turns to -25.
                AvantageLayout.AnchorX = swipeDirection == SwipeDirection.Left ? 1 : 0;

                var rotationAnimation = new Animation(value => AvantageLayout.Rotation = value,
                                                      AvantageLayout.Rotation,
                                                      swipeDirection == SwipeDirection.Left ? MaxRotationHideAnimation : -MaxRotationHideAnimation,
                                                      easing: new Easing(EasingHelper.EaseOutBack));

                parentAnimation.Add(0, 1, rotationAnimation);
            }

            var swipeAnimation = new Animation(value => AvantageLayout.Opacity = value,
                                               AvantageLayout.Opacity,
                                               0,
                                               easing: new Easing(EasingHelper.EaseOutBack));

            parentAnimation.Add(0, 1, swipeAnimation);

            parentAnimation.Commit(this,
                                   "compositeAnimation",
                                   rate: 16,
                                   length: AnimationDurationMilliseconds);

            // The returned task just waits the animation length rather than tracking the
            // animation's own completion.
            return Task.Delay(TimeSpan.FromMilliseconds(AnimationDurationMilliseconds));
        }

        private void SwipeChanging(object sender, SwipeChangingEventArgs e)
        {
            _currentSwipeOffset = e.Offset;

            AvantageLayout.AnchorX = _currentSwipeOffset < 0 ? 0 : 1;

            // Rotation is a quarter of the offset: an offset of 60 gives 15 degrees, -100 gives
            // -25.
            AvantageLayout.Rotation = _currentSwipeOffset * MaxRotationHideAnimation / 100;

            // Opacity drops to 0.8 once the offset passes the 60 trigger, signalling that release
            // will act.
            AvantageLayout.Opacity = Math.Abs(_currentSwipeOffset) > SwipeTriggerThreshold ? 0.8 : 1;
        }

        private void SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            // Only the offset from the last change event counts; exactly 60 or -60 falls through
            // to a reset.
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

        private void ResetSwipe()
        {
            // Opacity is not restored here; the view model's OnPositionRestored delegate covers
            // that.
            SwipeView.Close(animated: false);
            AvantageLayout.Rotation = 0;
        }
    }
}
