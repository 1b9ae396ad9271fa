/*
 * Draws a row of progress gauges, one per tutorial step, and animates the current step's gauge
 * over a bindable number of seconds. Setting StepCount rebuilds the step items and equal-width
 * columns. When each item's container is bound, the item receives a closure that animates its
 * gauge. Changes to StepIndex, to the pause flag and to a positive Height all call the current
 * item's closure, and pausing aborts the running animation by its shared name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.Views.NavigationTutorial
{
    public partial class NavigationTutorialStepperPart : Grid
    {
        #region Fields

        /// <summary>
        /// Rebuilt on every StepCount change and used as the items source; it stays null until
        /// StepCount first changes, so until then every step lookup returns early.
        /// </summary>
        private List<NavigationTutorialStepItem> _stepItems;
        private Animation _currentAnimation;

        #endregion
        
        #region BindableProperties

        /// <summary>
        /// Read each time a step starts or resumes, so 2.5 gives a 2500 ms animation.
        /// </summary>
        public static readonly BindableProperty RemainingStepDurationSecondsProperty =
            BindableProperty.Create(nameof(RemainingStepDurationSeconds), typeof(double), typeof(NavigationTutorialStepperPart));

        public double RemainingStepDurationSeconds
        {
            get => (double)GetValue(RemainingStepDurationSecondsProperty);
            set => SetValue(RemainingStepDurationSecondsProperty, value);
        }

        public static readonly BindableProperty StepCountProperty =
            BindableProperty.Create(nameof(StepCount), typeof(int), typeof(NavigationTutorialStepperPart),
                propertyChanged: StepCountChanged);

        public int StepCount
        {
            get => (int)GetValue(StepCountProperty);
            set => SetValue(StepCountProperty, value);
        }
        
        /// <summary>
        /// Defaults to -1, so no step plays until an index inside the item range is set.
        /// </summary>
        public static readonly BindableProperty StepIndexProperty =
            BindableProperty.Create(nameof(StepIndex), typeof(int), typeof(NavigationTutorialStepperPart), -1,
                propertyChanged: StepIndexChanged);

        public int StepIndex
        {
            get => (int)GetValue(StepIndexProperty);
            set => SetValue(StepIndexProperty, value);
        }

        public static readonly BindableProperty IsStepTransitionLoopPausedProperty =
            BindableProperty.Create(nameof(IsStepTransitionLoopPaused), typeof(bool), typeof(NavigationTutorialStepperPart),
                propertyChanged: IsStepTransitionLoopPausedChanged);

        public bool IsStepTransitionLoopPaused
        {
            get => (bool)GetValue(IsStepTransitionLoopPausedProperty);
            set => SetValue(IsStepTransitionLoopPausedProperty, value);
        }

        /// <summary>
        /// Invoked after each positive Height change, just before the current step plays; if it is
        /// left unset, only the step plays.
        /// </summary>
        internal Action TriggerStartTimeoutLoopAction { get; set; }

        #endregion

        #region Constructors

        public NavigationTutorialStepperPart()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods
        #region Override

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Once the control has a positive height, waits 300 ms and then, on the UI thread,
            // starts the timeout loop and plays the current step; every later positive Height
            // change does this again.
            if (propertyName == nameof(Height) && Height > 0)
            {
                Task.Delay(TimeSpan.FromMilliseconds(300))
                    .ContinueWith(task => ThreadHelper.InvokeOnUIThread(() =>
                    {
                        TriggerStartTimeoutLoopAction?.Invoke();
                        UpdateSteps();
                    }, false));
            }
        }

        #endregion

        #region Private

        private void UpdateSteps()
        {
            // With no items or an index out of range, such as -1 or one equal to StepCount,
            // nothing plays.
            if (_stepItems == null || StepIndex < 0 || StepIndex >= _stepItems.Count)
            {
                return;
            }

            // A step whose container hasn't been bound yet has no action and is skipped.
            if (Height > 0 && _stepItems[StepIndex].PlayEvolutionAction != null)
            {
                _stepItems[StepIndex].PlayEvolutionAction();
            }
        }

        private void PauseStepsLoop(bool pause)
        {
            if (pause)
            {
                // Stops the running gauge animation, which was committed under this same name.
                this.AbortAnimation(nameof(NavigationTutorialStepperPart));
            }
            else if (_stepItems != null && StepIndex >= 0 && StepIndex < _stepItems.Count)
            {
                _stepItems[StepIndex].PlayEvolutionAction?.Invoke();
            }
        }
        
        private void ProgressBindingContextChanged(object sender, EventArgs e)
        {
            // Only containers bound to a step item get an action.
            if (!(((BindableObject)sender).BindingContext is NavigationTutorialStepItem navigationTutorialStepItem))
            {
                return;
            }

            // The closure captures its own container, so each step animates only its own gauge.
            navigationTutorialStepItem.PlayEvolutionAction = () =>
            {
                var progressContainer = (Grid)sender;

                // The first BoxView supplies the full width, and the last is the gauge that grows
                // toward it.
                var progressBorders = progressContainer.Children.OfType<BoxView>().First();
                var progressGauge = progressContainer.Children.OfType<BoxView>().Last();

                var animation = new Animation(width =>
                {
                    // Skips non-positive values, such as those near the start while the gauge's
                    // width request is still the unset -1.
                    if (width > 0)
                    {
                        progressGauge.WidthRequest = width;
                    }
                }, progressGauge.WidthRequest, progressBorders.Width);

                _currentAnimation = animation;
                // Committed on this control under a fixed name, which lets PauseStepsLoop abort
                // it; the length turns the remaining seconds into milliseconds.
                animation.Commit(
                    this,
                    nameof(NavigationTutorialStepperPart),
                    length: (uint)TimeSpan.FromSeconds(RemainingStepDurationSeconds).TotalMilliseconds,
                    finished: (d, b) =>
                    {
                        // On completion the gauge snaps to full width unless the loop is paused at
                        // that moment.
                        if (!IsStepTransitionLoopPaused)
                        {
                            progressGauge.WidthRequest = progressBorders.Width;
                        }
                    });
            };
        }

        private void CreateStepItems()
        {
            _stepItems = new List<NavigationTutorialStepItem>();
            ColumnDefinitions.Clear();
            // Adds one item and one star column per step, so all gauges share the width equally; a
            // count of zero leaves none.
            for (var i = 0; i < StepCount; i++)
            {
                _stepItems.Add(new NavigationTutorialStepItem(i));
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            // The layout builds one templated child per item.
            BindableLayout.SetItemsSource(this, _stepItems);
        }

        /// <summary>
        /// Any new count discards the previous items and their actions.
        /// </summary>
        private static void StepCountChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((NavigationTutorialStepperPart)bindable).CreateStepItems();
        }

        /// <summary>
        /// True aborts the animation, and false replays the current step.
        /// </summary>
        private static void IsStepTransitionLoopPausedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((NavigationTutorialStepperPart)bindable).PauseStepsLoop((bool)newValue);
        }

        /// <summary>
        /// Plays the step at the new index if it is in range and the control has a height.
        /// </summary>
        private static void StepIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((NavigationTutorialStepperPart)bindable).UpdateSteps();
        }

        #endregion
        #endregion
    }
}
