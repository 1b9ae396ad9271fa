/*
 * Lets a grid be dragged sideways and then either snapped back to rest or opened, either fully off
 * screen or to a partial offset, based on a distance threshold. A gesture source outside this
 * class feeds drag offsets to InvokeHorizontalSwipe and then calls InvokeSwipeEnded to settle the
 * position. _startingPointTranslationX links the two: it holds the resting translation that each
 * drag offset is added to. While a drag is running, pull-to-refresh on an enclosing RefreshView or
 * ListView is turned off, and it is turned back on when the swipe ends. CompleteSwipe opens or
 * closes the container from code.
 */
using System;
using System.Threading.Tasks;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    public class SwipeableContainer : Grid
    {
        /// <summary>
        /// Resting translation that drag offsets are relative to; updated after every settle
        /// animation and reset when the binding context changes.
        /// </summary>
        private double _startingPointTranslationX;
        /// <summary>
        /// Last enabled state pushed to the parent views. It starts false, so a disable request
        /// made before any enable leaves the parents as they are.
        /// </summary>
        private bool _isPullRefreshEnable;

        /// <summary>
        /// Direction of the current movement, used to apply a 5px dead zone before the direction
        /// can reverse; None until the first accepted move.
        /// </summary>
        private TranslationWay _currentTranslationWay;

        /// <summary>
        /// Set by InvokeSwipeEnded so that repeated end calls for one drag run only once; cleared
        /// by the next accepted move.
        /// </summary>
        private bool _swipeEnded;

        public event EventHandler<SwipeEventArgs> OnHorizontalSwipe;
        public event EventHandler<SwipeEndEventArgs> OnSwipeEnded;

        #region Properties

        public enum TranslationWay
        {
            None = 0,
            LeftToRight = 1,
            RightToLeft = 2
        }

        public static readonly BindableProperty PartialThresholdProperty =
            BindableProperty.Create(nameof(PartialThreshold), typeof(double), typeof(SwipeableContainer),
                120.0);

        public static readonly BindableProperty HasPartialThresholdProperty = BindableProperty.Create(
            nameof(HasPartialThreshold), typeof(bool), typeof(SwipeableContainer));

        public static readonly BindableProperty IsSwipeEnabledProperty = BindableProperty.Create(
            nameof(IsSwipeEnabled), typeof(bool), typeof(SwipeableContainer),
            true);

        public static readonly BindableProperty SwipeDirectionProperty = BindableProperty.Create(
            nameof(SwipeDirection), typeof(SwipeDirectionConfig), typeof(SwipeableContainer),
            SwipeDirectionConfig.LeftToRight);

        public double PartialThreshold
        {
            get => (double) GetValue(PartialThresholdProperty);
            set => SetValue(PartialThresholdProperty, value);
        }

        public SwipeDirectionConfig SwipeDirection
        {
            get => (SwipeDirectionConfig) GetValue(SwipeDirectionProperty);
            set => SetValue(SwipeDirectionProperty, value);
        }

        public bool HasPartialThreshold
        {
            get => (bool) GetValue(HasPartialThresholdProperty);
            set => SetValue(HasPartialThresholdProperty, value);
        }

        public bool IsSwipeEnabled
        {
            get => (bool) GetValue(IsSwipeEnabledProperty);
            set => SetValue(IsSwipeEnabledProperty, value);
        }
        #endregion

        private void ManageParentPullToRefresh(bool isEnabled)
        {
            // Skips the parent lookups when the requested state is already applied.
            if (_isPullRefreshEnable == isEnabled)
                return;
            
            _isPullRefreshEnable = isEnabled;
            var refreshView = this.GetContainingView<RefreshView>();
            if (refreshView != null) refreshView.IsEnabled = isEnabled;

            var listView = this.GetContainingView<ListView>();
            if (listView != null) listView.IsPullToRefreshEnabled = isEnabled;
        }

        public void InvokeHorizontalSwipe(double translation)
        {
            if (IsSwipeEnabled == false)
                return;
            ManageParentPullToRefresh(isEnabled: false);
            // The offset is added to the resting position, so a drag that starts from an open
            // container continues from there.
            var newTranslation = _startingPointTranslationX + translation;
            // Keeps the container on the configured side of zero. For example, with LeftToRight, a
            // resting position of 0 and an offset of -10, the result is -10, so the move is
            // ignored.
            if (SwipeDirection == SwipeDirectionConfig.RightToLeft && newTranslation > 0 ||
                SwipeDirection == SwipeDirectionConfig.LeftToRight && newTranslation < 0)
                return;
            // Arms InvokeSwipeEnded again for this drag.
            _swipeEnded = false;
            
            //this code add a 5px of delta before change the way of translation.
            if (_currentTranslationWay == TranslationWay.None)
                _currentTranslationWay =
                    TranslationX < newTranslation ? TranslationWay.LeftToRight : TranslationWay.RightToLeft;
            else if (_currentTranslationWay == TranslationWay.LeftToRight)
            {
                if (TranslationX > newTranslation)
                {
                    // For example, moving left-to-right at TranslationX 50: a new value of 47 is
                    // only 3px back and is dropped, while 44 flips the direction and is applied.
                    if (TranslationX - newTranslation < 5)
                        return;
                    _currentTranslationWay = TranslationWay.RightToLeft;
                }
            }
            else if (_currentTranslationWay == TranslationWay.RightToLeft)
            {
                if (TranslationX < newTranslation)
                {
                    if (newTranslation - TranslationX < 5)
                        return;
                    _currentTranslationWay = TranslationWay.LeftToRight;
                }
            }
                
            TranslationX = newTranslation;
            
            // Delta is the raw gesture offset, not the resulting translation.
            OnHorizontalSwipe?.Invoke(this, new SwipeEventArgs {Delta = translation});
        }

        public async Task InvokeSwipeEnded(bool force = false)
        {
            if (IsSwipeEnabled == false || _swipeEnded)
                return;
            ManageParentPullToRefresh(isEnabled: true);
            _swipeEnded = true;
            double threshold;
            // With force, the threshold is the distance of the resting position, so from a resting
            // position of 0 any nonzero translation counts as open.
            if (force)
                threshold = Math.Abs(_startingPointTranslationX);
            else
            {
                // With the default PartialThreshold of 120, a partial swipe opens past 60px, and a
                // full swipe opens past 120px.
                if (HasPartialThreshold)
                    threshold = PartialThreshold / 2;
                else
                    threshold = PartialThreshold;
            }

            var isOverThresold = Math.Abs(TranslationX) > threshold;
            if (isOverThresold)
            {
                // A full open slides the container out by its width plus both horizontal margins;
                // a partial open stops at PartialThreshold.
                if (HasPartialThreshold == false)
                    await this.TranslateTo(
                        SwipeDirection == SwipeDirectionConfig.LeftToRight
                            ? Width + Margin.Left + Margin.Right
                            : -(Width + Margin.Left + Margin.Right), 0, easing: Easing.SinIn);
                else
                    await this.TranslateTo(
                        SwipeDirection == SwipeDirectionConfig.LeftToRight ? PartialThreshold : -PartialThreshold, 0,
                        easing: Easing.SinIn);
                
                // The bound item's OnSwippedAction runs on the UI thread only after the open
                // animation has finished, and it receives the item itself.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    (BindingContext as ISwipeableItem)?.OnSwippedAction.Invoke(BindingContext as ISwipeableItem);
                });
            }
            else
                await this.TranslateTo(0, 0, easing: Easing.SinIn);

            // Stored after the await, so the next drag starts from the settled open or closed
            // position.
            _startingPointTranslationX = TranslationX;
            OnSwipeEnded?.Invoke(this, new SwipeEndEventArgs {IsOpen = isOverThresold});
        }

        protected override void OnBindingContextChanged()
        {
            // Resets the view so a newly bound item starts closed and the next drag begins from
            // zero.
            TranslationX = 0;
            _startingPointTranslationX = 0;
            base.OnBindingContextChanged();
        }

        public enum SwipeAnimation
        {
            Open,
            Close
        }

        /// <summary>
        /// Opens or closes from code to the same targets InvokeSwipeEnded uses, but with a chosen
        /// duration. It leaves _swipeEnded unchanged, raises no events and does not invoke the
        /// item's action.
        /// </summary>
        internal void CompleteSwipe(SwipeAnimation swipeAnimation, uint duration = 300)
        {
            double translateTo;
            if (swipeAnimation == SwipeAnimation.Open)
            {
                if (HasPartialThreshold)
                {
                    if (SwipeDirection == SwipeDirectionConfig.LeftToRight)
                        translateTo = PartialThreshold;
                    else
                        translateTo = -PartialThreshold;
                }
                else
                {
                    if (SwipeDirection == SwipeDirectionConfig.LeftToRight)
                        translateTo = Width + Margin.Left + Margin.Right;
                    else
                        translateTo = -(Width + Margin.Left + Margin.Right);
                }
            }
            else
                translateTo = 0;

            ThreadHelper.InvokeOnUIThread(async () =>
            {
                await this.TranslateTo(translateTo, 0, duration, Easing.SinIn);
                // Runs after the animation completes so the resting position matches the final
                // translation.
                _startingPointTranslationX = TranslationX;
            });
        }

        public enum SwipeDirectionConfig
        {
            LeftToRight,
            RightToLeft
        }
    }

    public class SwipeEventArgs : EventArgs
    {
        public double Delta { get; set; }
    }

    public class SwipeEndEventArgs : EventArgs
    {
        public bool IsOpen { get; set; }
    }
}
