/*
 * Code-behind for a tutorial page that shows one illustration at a time and lets a press-and-hold
 * control the step loop. When the binding context is set, it takes the view model, listens for
 * CurrentStep changes to swap which named illustration view is visible, and gives the stepper part
 * a callback that starts the view model's timeout loop. Touch state changes are stored and handled
 * asynchronously, and a press counts only if it is still the latest state after 150 ms.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Utils.Extensions;
using Bill.ViewModels.NavigationTutorial;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms.Xaml;

namespace Bill.Views.NavigationTutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationTutorialPage
    {
        #region Private fields

        private NavigationTutorialViewModel _navigationTutorialViewModel;

        /// <summary>
        /// Previously shown illustration, kept so it can be hidden when the step changes.
        /// </summary>
        private Xamarin.Forms.View _currentIllustrationPart;

        /// <summary>
        /// Latest touch event, overwritten on every state change; HandleTouchAsync rereads it after
        /// its delay.
        /// </summary>
        private TouchStateChangedEventArgs _currentTouchStateChangedEventArgs;

        #endregion //-- Private fields

        #region Constructors

        public NavigationTutorialPage()
            : base(false, false)
        {
            InitializeComponent();
        }

        #endregion //-- Constructors

        #region Overrides

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // BindingContext must be a NavigationTutorialViewModel, or the cast throws.
            _navigationTutorialViewModel = (NavigationTutorialViewModel) BindingContext;
            _navigationTutorialViewModel.PropertyChanged += NavigationTutorialViewModelPropertyChanged;

            NavigationTutorialStepperPart.TriggerStartTimeoutLoopAction = () =>
            {
                _navigationTutorialViewModel.TriggerStartTimeoutLoopAsync();
            };
        }

        #endregion //-- Overrides

        #region Private methods

        private void NavigationTutorialViewModelPropertyChanged(object sender,
                                                                global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NavigationTutorialViewModel.CurrentStep))
            {
                UpdateCurrentStepUI();
            }
        }

        private void UpdateCurrentStepUI()
        {
            if (_currentIllustrationPart != null)
            {
                _currentIllustrationPart.IsVisible = false;
            }

            // Looks up the element whose x:Name matches the step's IllustrationName; if none
            // matches or it is not a View, nothing is shown.
            _currentIllustrationPart = this.FindByName(_navigationTutorialViewModel.CurrentStep.IllustrationName) as Xamarin.Forms.View;
            if (_currentIllustrationPart != null)
            {
                _currentIllustrationPart.IsVisible = true;
            }
        }

        private void TouchEffectStateChanged(object sender, TouchStateChangedEventArgs e)
        {
            // Touches that arrive before a binding context is set are ignored.
            if (_navigationTutorialViewModel == null)
            {
                return;
            }

            _currentTouchStateChangedEventArgs = e;
            HandleTouchAsync().FireAndForget();
        }

        private async Task HandleTouchAsync()
        {
            var currentState = _currentTouchStateChangedEventArgs.State;
            if (currentState == TouchState.Pressed)
            {
                // If Pressed is followed by Released within 150 ms, the field already holds
                // Released, so this call returns and only the Released call reaches the view
                // model.
                await Task.Delay(TimeSpan.FromMilliseconds(150));

                if (currentState != _currentTouchStateChangedEventArgs.State)
                {
                    return;
                }
            }

            // Passes true while pressed and false for any other touch state.
            await _navigationTutorialViewModel.ChangeStepsLoopStateAsync(currentState == TouchState.Pressed);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the page cannot be left this way.
            return true;
        }

        #endregion //-- Private methods
    }
}
