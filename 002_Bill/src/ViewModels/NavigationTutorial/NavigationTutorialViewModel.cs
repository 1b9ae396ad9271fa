/*
 * Runs a timed, self-advancing tour of five steps shown as a modal page.
 * TriggerStartTimeoutLoopAsync shows the current step and starts PlayStepsLoopAsync. That loop
 * waits RemainingStepDurationSeconds, resets it to the full step duration and calls ChangeStep
 * until the last step is passed. Pausing and skipping stop the wait through the shared
 * CancellationTokenSource, and skipping or resuming starts a new loop. A cancelled wait keeps its
 * unspent time, so a resumed step only waits for what is left. Outside detailed mode the tour
 * closes itself after the last step; in detailed mode it stays there until the exit button is
 * used.
 */
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Core.Commands;
using Bill.ViewModels.Home;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Bill.ViewModels.NavigationTutorial
{
    public class NavigationTutorialViewModel : PageViewModelBase
    {
        /// <summary>
        /// Step length outside detailed mode; detailed mode uses the 7-second value, and
        /// CompleteStepDurationSeconds picks between the two.
        /// </summary>
        private const int CompleteStepDurationFirstLaunchSeconds = 5;
        private const int CompleteStepDurationDetailedModeSeconds = 7;
        /// <summary>
        /// Token source of the running loop; it is null until the first loop starts, and each new
        /// loop cancels it and replaces it.
        /// </summary>
        private CancellationTokenSource? _stepsLoopCancellationTokenSource;
        private int _stepIndex;
        private NavigationTutorialStepItemViewModel _currentStep;
        private bool _isStepTransitionLoopPaused;
        /// <summary>
        /// Length of the next wait: the full duration for a new step, or what was left when a wait
        /// was cancelled. Example: a 5-second step paused after 2 s leaves 3, so resuming waits 3
        /// s.
        /// </summary>
        private double _remainingStepDurationSeconds;
        /// <summary>
        /// While false, SkipStepAsync does nothing; it is volatile because a Task.Run task sets it
        /// back to true.
        /// </summary>
        private volatile bool _isSkipStepEnabled = true;
        private List<NavigationTutorialStepItemViewModel> _steps;

        public int StepCount { get; set; } = 5;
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
        public HomeViewModel HomeViewModel { get; private set; }
        private int CompleteStepDurationSeconds => IsDetailedMode ? CompleteStepDurationDetailedModeSeconds : CompleteStepDurationFirstLaunchSeconds;
        public bool IsDetailedMode { get; private set; }
        public CommandAsync SkipStepCommand => new CommandAsync(SkipStepAsync);
        /// <summary>
        /// The last step's exit button (detailed mode, which stays on that step): closes the tour.
        /// </summary>
        public Xamarin.Forms.Command GoBackCommand => new Xamarin.Forms.Command(() => NavigationService.PopModal());

        /// <summary>
        /// Mode and account state are read here, when the steps are built, not when the tour
        /// starts.
        /// </summary>
        public NavigationTutorialViewModel(bool isDetailedMode, StatisticsInfo.Modules statisticModule = StatisticsInfo.Modules.Start) : base(statisticModule)
        {
            IsDetailedMode = isDetailedMode;
            HomeViewModel = HomeViewModel.Current;
            CreateTutorial();
        }

        /// <summary>
        /// Detail text is filled in only in detailed mode, except on the last step, which shows its
        /// onboarding text otherwise. The third description depends on whether
        /// AppContext.Context.CurrentAccount is set, and only the last step in detailed mode shows
        /// the exit button.
        /// </summary>
        private void CreateTutorial()
        {
            _steps = new List<NavigationTutorialStepItemViewModel>()
            {
                new NavigationTutorialStepItemViewModel(0,
                    TextResources.NavigationTutorial_Step1_Title,
                    TextResources.NavigationTutorial_Step1_Description,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step1_Detail : string.Empty,
                    "navigationtutorial_step1_icon",
                    "IllustrationStep1"),
                new NavigationTutorialStepItemViewModel(1,
                    TextResources.NavigationTutorial_Step2_Title,
                    TextResources.NavigationTutorial_Step2_Description,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step2_Detail : string.Empty,
                    "navigationtutorial_step2_icon",
                    "IllustrationStep2"),
                new NavigationTutorialStepItemViewModel(2,
                    TextResources.NavigationTutorial_Step3_Title,
                    AppContext.Context.CurrentAccount != null ? TextResources.NavigationTutorial_Step3_Description : TextResources.NavigationTutorial_Step3_DescriptionNoFid,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step3_Detail : string.Empty,
                    "navigationtutorial_step3_icon",
                    "IllustrationStep3"),
                new NavigationTutorialStepItemViewModel(3,
                    TextResources.NavigationTutorial_Step4_Title,
                    TextResources.NavigationTutorial_Step4_Description,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step4_Detail : string.Empty,
                    "navigationtutorial_step4_icon",
                    "IllustrationStep4"),
                new NavigationTutorialStepItemViewModel(4,
                    TextResources.NavigationTutorial_Step5_Title,
                    TextResources.NavigationTutorial_Step5_Description,
                    IsDetailedMode ? TextResources.NavigationTutorial_Step5_Detail : TextResources.NavigationTutorial_Step5_DetailOnBoarding,
                    "navigationtutorial_step5_icon",
                    "IllustrationStep5",
                    IsDetailedMode),
            };
        }

        /// <summary>
        /// Outside detailed mode this first records in the cache that the tour was shown. It then
        /// shows the step at _stepIndex with a full duration and returns the loop task.
        /// </summary>
        internal Task TriggerStartTimeoutLoopAsync()
        {
            if (IsDetailedMode == false)
            {
                CacheService.Current.AddValueString("HasNavigationTutorialBeenDisplayed", true);
            }

            CurrentStep = _steps[_stepIndex];
            RemainingStepDurationSeconds = CompleteStepDurationSeconds;
            return PlayStepsLoopAsync();
        }

        /// <summary>
        /// Cancels any loop already running, then waits out each step on a fresh token. Only the
        /// first wait can be a leftover from a pause; each later step gets the full duration.
        /// </summary>
        private async Task PlayStepsLoopAsync()
        {
            if (_stepsLoopCancellationTokenSource != null)
            {
                _stepsLoopCancellationTokenSource.Cancel();
            }

            _stepsLoopCancellationTokenSource = new CancellationTokenSource();
            CancellationToken stepsLoopCancellationToken = _stepsLoopCancellationTokenSource.Token;

            Stopwatch? stopwatchStep = null;

            try
            {
                do
                {
                    stopwatchStep = Stopwatch.StartNew();
                    await Task.Delay(TimeSpan.FromSeconds(RemainingStepDurationSeconds), stepsLoopCancellationToken);
                    RemainingStepDurationSeconds = CompleteStepDurationSeconds;
                } while (ChangeStep());
            }
            catch (TaskCanceledException)
            {
                // Only the wait in progress was cut short, so its elapsed time is subtracted from
                // the remainder the next loop will wait for.
                if (stopwatchStep != null)
                {
                    RemainingStepDurationSeconds -= stopwatchStep.Elapsed.TotalSeconds;
                }
            }
        }

        /// <summary>
        /// Advances the index and returns whether a step exists there. Example: with five steps,
        /// the call that moves the index from 4 to 5 returns false, which ends the loop; outside
        /// detailed mode it also closes the modal, and in detailed mode the last step stays shown.
        /// </summary>
        private bool ChangeStep()
        {
            _stepIndex++;

            if (_stepIndex >= _steps.Count)
            {
                if (!IsDetailedMode)
                {
                    NavigationService.PopModal();
                }

                return false;
            }

            CurrentStep = _steps[_stepIndex];

            return true;
        }

        /// <summary>
        /// Ignored while skipping is disabled or before any loop has started. Otherwise it stops
        /// the current wait, gives the next step a full duration and, if there is a next step,
        /// starts a new loop.
        /// </summary>
        private Task SkipStepAsync()
        {
            if (!_isSkipStepEnabled || _stepsLoopCancellationTokenSource == null)
            {
                return Task.CompletedTask;
            }

            _stepsLoopCancellationTokenSource.Cancel();
            RemainingStepDurationSeconds = CompleteStepDurationSeconds;

            if (!ChangeStep())
            {
                return Task.CompletedTask;
            }

            return PlayStepsLoopAsync();
        }

        /// <summary>
        /// A request for the state already in effect does nothing. Pausing cancels the wait and
        /// keeps the leftover time; resuming restarts the loop with that leftover.
        /// </summary>
        internal async Task ChangeStepsLoopStateAsync(bool pauseLoop)
        {
            if (IsStepTransitionLoopPaused == pauseLoop)
            {
                return;
            }

            IsStepTransitionLoopPaused = pauseLoop;

            if (IsStepTransitionLoopPaused)
            {
                _stepsLoopCancellationTokenSource.Cancel();
            }
            else
            {
                // Skipping stays off for 100 ms after a resume. If the tour has already been
                // paused again when the background task checks, skipping is turned back on at
                // once.
                _isSkipStepEnabled = false;
                
                var stepResumingLoopTasks = new List<Task>()
                {
                    PlayStepsLoopAsync(),
                    Task.Run(async () =>
                    {
                        if (!IsStepTransitionLoopPaused)
                        {
                            await Task.Delay(TimeSpan.FromMilliseconds(100));
                        }

                        _isSkipStepEnabled = true;
                    }),
                };

                // Completes only when the restarted loop ends or is cancelled, not when skipping
                // is turned back on.
                await Task.WhenAll(stepResumingLoopTasks);
            }
        }
    }
}
