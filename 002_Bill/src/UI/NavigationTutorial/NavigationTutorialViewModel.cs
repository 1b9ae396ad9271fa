/*
 * Runs a timed five-step navigation tutorial that advances on its own and can be paused, resumed
 * and skipped; in first-launch mode it records that it was shown and calls GoBack after the last
 * step. TriggerStartTimeoutLoopAsync must run first: it shows the first step and starts
 * PlayStepsLoopAsync, which waits out each step and calls ChangeStep to advance. Pausing, resuming
 * and skipping work by cancelling the current loop's token source and starting a fresh loop where
 * needed. RemainingStepDurationSeconds carries an interrupted step's unused time into the next
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.Home;

namespace Bill.UI.NavigationTutorial
{
    public class NavigationTutorialViewModel : PageViewModelBase
    {
        #region Attributes

        private const int CompleteStepDurationFirstLaunchSeconds = 5;

        private const int CompleteStepDurationDetailedModeSeconds = 7;

        /// <summary>
        /// Token source of the loop currently running; each new loop cancels and replaces it, and
        /// it stays null until the first loop starts.
        /// </summary>
        private CancellationTokenSource _stepsLoopCancellationTokenSource;

        private int _stepIndex;

        private NavigationTutorialStepItemViewModel _currentStep;

        private bool _isStepTransitionLoopPaused;

        /// <summary>
        /// Seconds left on the current step; reset to the full duration on each step change and
        /// reduced by the elapsed time when a loop is cancelled.
        /// </summary>
        private double _remainingStepDurationSeconds;

        private List<NavigationTutorialStepItemViewModel> _steps;

        #endregion

        #region Properties

        public double RemainingStepDurationSeconds 
        {
            get => _remainingStepDurationSeconds;
            private set => SetDataBoundProperty(ref _remainingStepDurationSeconds, value);
        }

        public NavigationTutorialStepItemViewModel CurrentStep
        {
            get => _currentStep;
            set => SetDataBoundProperty(ref _currentStep, value);
        }

        public bool IsStepTransitionLoopPaused
        {
            get => _isStepTransitionLoopPaused;
            set => SetDataBoundProperty(ref _isStepTransitionLoopPaused, value);
        }

        private int CompleteStepDurationSeconds => IsDetailedMode ? CompleteStepDurationDetailedModeSeconds : CompleteStepDurationFirstLaunchSeconds;

        public HomeViewModel HomeViewModel { get; private set; }

        public int StepCount { get; set; } = 5;

        public bool IsDetailedMode { get; private set; }

        #endregion

        #region CommandAsync

        public CommandAsync SkipStepCommand => new CommandAsync(SkipStepAsync);
        /// <summary>
        /// Skips are ignored while this is false; it is cleared while a paused loop resumes and set
        /// again from a Task.Run delegate, hence volatile.
        /// </summary>
        private volatile bool _isSkipStepEnabled = true;

        #endregion

        #region Constructors

        public NavigationTutorialViewModel(bool isDetailedMode) : base(StatisticsInfo.Modules.Start, BatchProxyService.TrackView.None)
        {
            IsDetailedMode = isDetailedMode;
            HomeViewModel = HomeViewModel.Current;
            CreateTutorial();
        }

        #endregion

        #region Methods

        private void CreateTutorial()
        {
            // Five steps are built once. Outside detailed mode their detail texts are empty,
            // except step five, which always has one. The third description depends on whether a
            // current account exists, and the last argument is true only for step five in detailed
            // mode.
            _steps = new List<NavigationTutorialStepItemViewModel>()
            {
                new NavigationTutorialStepItemViewModel(0,
                    TextResources.NavigationTutorial_Step1_Title,
                    TextResources.NavigationTutorial_Step1_Description,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step1_Detail : string.Empty,
                    "navigationtutorial_step1_icon",
                    "IllustrationStep1",
                    false),
                new NavigationTutorialStepItemViewModel(1,
                    TextResources.NavigationTutorial_Step2_Title,
                    TextResources.NavigationTutorial_Step2_Description,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step2_Detail : string.Empty,
                    "navigationtutorial_step2_icon",
                    "IllustrationStep2",
                    false),
                new NavigationTutorialStepItemViewModel(2,
                    TextResources.NavigationTutorial_Step3_Title,
                    App.AppContext.CurrentAccount != null ? TextResources.NavigationTutorial_Step3_Description : TextResources.NavigationTutorial_Step3_DescriptionNoFid,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step3_Detail : string.Empty,
                    "navigationtutorial_step3_icon",
                    "IllustrationStep3",
                    false),
                new NavigationTutorialStepItemViewModel(3,
                    TextResources.NavigationTutorial_Step4_Title,
                    TextResources.NavigationTutorial_Step4_Description,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step4_Detail : string.Empty,
                    "navigationtutorial_step4_icon",
                    "IllustrationStep4",
                    false),
                new NavigationTutorialStepItemViewModel(4,
                    TextResources.NavigationTutorial_Step5_Title,
                    TextResources.NavigationTutorial_Step5_Description,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step5_Detail : TextResources.NavigationTutorial_Step5_DetailOnBoarding,
                    "navigationtutorial_step5_icon",
                    "IllustrationStep5",
                    IsDetailedMode),
            };
        }

        internal Task TriggerStartTimeoutLoopAsync()
        {
            // Only the first-launch tutorial writes the displayed flag to the cache.
            if(!IsDetailedMode)
            {
                CacheService.Current.AddValueString("HasNavigationTutorialBeenDisplayed", true);
            }

            CurrentStep = _steps[_stepIndex];

            // The first step starts with its full duration, for example 5 seconds in first-launch
            // mode or 7 in detailed mode.
            RemainingStepDurationSeconds = CompleteStepDurationSeconds;

            return PlayStepsLoopAsync();
        }

        private async Task PlayStepsLoopAsync()
        {
            if(_stepsLoopCancellationTokenSource != null)
            {
                _stepsLoopCancellationTokenSource.Cancel();
            }

            _stepsLoopCancellationTokenSource = new CancellationTokenSource();
            var stepsLoopCancellationToken = _stepsLoopCancellationTokenSource.Token;
            // The anonymous type only declares a variable of a known shape; its stopwatch stays
            // null until the first wait begins, which the catch checks.
            var taggedStopWatchStep = new { StopWatchStep = (Stopwatch)null };

            try
            {
                do
                {
                    taggedStopWatchStep = new
                    {
                        StopWatchStep = Stopwatch.StartNew()
                    };

                    await Task.Delay(TimeSpan.FromSeconds(RemainingStepDurationSeconds), stepsLoopCancellationToken);

                    RemainingStepDurationSeconds = CompleteStepDurationSeconds;
                } while(ChangeStep());
            }
            catch(TaskCanceledException)
            {
                if(taggedStopWatchStep.StopWatchStep != null)
                {
                    // Example: pausing 2 seconds into a 5-second step leaves 3 seconds, so the
                    // next loop waits only 3 seconds before advancing.
                    RemainingStepDurationSeconds -= taggedStopWatchStep.StopWatchStep.Elapsed.TotalSeconds;
                }
            }
        }

        /// <summary>
        /// Advances the index, shows that step and returns true. Past the last step it returns
        /// false, leaves CurrentStep on the last step and, in first-launch mode, calls GoBack;
        /// further calls keep returning false.
        /// </summary>
        private bool ChangeStep()
        {
            ++_stepIndex;

            if(_stepIndex >= _steps.Count)
            {
                if(!IsDetailedMode)
                {
                    GoBack();
                }
                return false;
            }

            CurrentStep = _steps[_stepIndex];

            return true;
        }

        private Task SkipStepAsync()
        {
            // Does nothing while skipping is disabled during a resume, or before any loop has been
            // started.
            if(!_isSkipStepEnabled || _stepsLoopCancellationTokenSource == null)
            {
                return Task.CompletedTask;
            }

            _stepsLoopCancellationTokenSource.Cancel();
            RemainingStepDurationSeconds = CompleteStepDurationSeconds;

            if(!ChangeStep())
            {
                return Task.CompletedTask;
            }

            return PlayStepsLoopAsync();
        }

        /// <summary>
        /// Pauses or resumes the automatic step loop; a call asking for the current state returns
        /// at once.
        /// </summary>
        internal async Task ChangeStepsLoopStateAsync(bool pauseLoop)
        {
            if(IsStepTransitionLoopPaused == pauseLoop)
            {
                return;
            }

            IsStepTransitionLoopPaused = pauseLoop;

            if(IsStepTransitionLoopPaused)
            {
                // Requires a loop to have been started, since the token source is null before
                // TriggerStartTimeoutLoopAsync runs; the cancelled loop saves the step's remaining
                // time.
                _stepsLoopCancellationTokenSource.Cancel();
            }
            else
            {
                // Skipping stays off until the helper task below sets it back, about 100 ms after
                // the loop restarts, or at once if the loop was paused again by then.
                _isSkipStepEnabled = false;
                // This await completes only when the restarted loop ends or is cancelled, not when
                // skipping is re-enabled.
                await Task.WhenAll(
                    PlayStepsLoopAsync(),
                    Task.Run(async() =>
                    {
                        if(!IsStepTransitionLoopPaused)
                        {
                            // Wait to eventually skip next step
                            await Task.Delay(TimeSpan.FromMilliseconds(100));
                        }
                        _isSkipStepEnabled = true;
                    }));
            }
        }

        #endregion
    }
}
