/*
 * Draws a horizontal progress stepper as a row of BoxViews: StepsCount dots, each preceded by a
 * connector line, plus one trailing line after the last dot, giving 2 × StepsCount + 1 children.
 * Any change to StepsCount or StepIndex clears and redraws the row through UpdateUI. Dots before
 * StepIndex are completed, the dot at StepIndex is current and drawn larger, and later dots are
 * future. The default StepIndex of -1 shows every dot as future. Separately, a change of
 * Shell.NavBarIsVisible on this control lifts its containing ContentPresenter above its siblings.
 */
using System;
using System.Runtime.CompilerServices;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.Controls
{
    public partial class SimpleStepsControls : StackLayout
    {
        /// <summary>
        /// Diameter of the current dot. Other dots use half of it, 12, and halving again for
        /// CornerRadius makes each one a circle.
        /// </summary>
        private const int stepperSize = 24;

        public static readonly BindableProperty StepsCountProperty =
            BindableProperty.Create(propertyName: nameof(StepsCount), returnType: typeof(int),
                declaringType: typeof(SimpleStepsControls), defaultValue: 5, defaultBindingMode: BindingMode.OneWay, propertyChanged: StepPropertyChanged);

        public static readonly BindableProperty StepIndexProperty =
            BindableProperty.Create(propertyName: nameof(StepIndex), returnType: typeof(int),
                declaringType: typeof(SimpleStepsControls), defaultValue: -1, defaultBindingMode: BindingMode.OneWay, propertyChanged: StepPropertyChanged);

        public int StepsCount
        {
            get => (int)GetValue(StepsCountProperty);
            set => SetValue(StepsCountProperty, value);
        }

        public int StepIndex
        {
            get => (int)GetValue(StepIndexProperty);
            set => SetValue(StepIndexProperty, value);
        }

        public SimpleStepsControls()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            
            if (propertyName == Shell.NavBarIsVisibleProperty.PropertyName)
            {
                SetStepperAboveNavBar();
            }
        }

        private void SetStepperAboveNavBar()
        {
            // When no ContentPresenter contains the control, nothing happens. Otherwise its parent
            // must be a Grid, or the cast throws.
            var stepperContainingPage = this.GetContainingView<ContentPresenter>();
            if (stepperContainingPage == null)
            {
                return;
            }
            ((Grid)stepperContainingPage.Parent).RaiseChild(stepperContainingPage);
        }

        private static void StepPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var form = (SimpleStepsControls)bindable;
            form.UpdateUI();
        }

        void UpdateUI()
        {
            // This runs inside the property-change callback, so setting StepsCount below 2 throws
            // from the setter. A value of 2 is accepted.
            if (StepsCount < 2)
            {
                throw new InvalidOperationException(
                    $"Error SimpleStepsControls: StepsCount:{StepsCount} should be greater than 2");
            }

            if (StepIndex >= StepsCount)
            {
                // StepsCount may not be applied yet; the stepper is drawn again when it changes.
                Children.Clear();
                return;
            }

            Children.Clear();

            // The loop draws all but the last dot. For example, StepsCount 4 with StepIndex 1
            // gives completed, current and future here, and the last dot below is future.
            for (var i = 0; i < StepsCount - 1; i++)
            {
                if (StepIndex < i)
                {
                    CreateStep(StepState.Future);
                }
                else if (StepIndex == i)
                {
                    CreateStep(StepState.Current);
                }
                else
                {
                    CreateStep(StepState.Completed);
                }
            }

            // The last dot is current only when StepIndex is StepsCount − 1, because larger values
            // returned above. With StepsCount 4 and StepIndex 3, the row reads completed,
            // completed, completed, current.
            if (StepIndex < StepsCount - 1)
            {
                CreateStep(StepState.Future, true);
            }
            else
            {
                CreateStep(StepState.Current, true);
            }
        }

        void AddLine(StepState stepState)
        {
            Children.Add(new BoxView
            {
                HeightRequest = 3,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = GetStepColor(stepState)
            });
        }

        void CreateStep(StepState stepState, bool isLast = false)
        {
            // Each line takes the colour of the dot after it, and the trailing line takes the last
            // dot's colour. Lines expand to share the free width.
            AddLine(stepState);
            var size = stepState == StepState.Current ? stepperSize : stepperSize / 2;
            Children.Add(new BoxView
            {
                CornerRadius = size / 2,
                HeightRequest = size,
                WidthRequest = size,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = GetStepColor(stepState)
            });
            if (isLast)
            {
                AddLine(stepState);
            }
        }

        Color GetStepColor(StepState stepState)
        {
            // Completed and current both use TormeliaPrimaryColor from the application resources.
            // Future uses StepperInactiveColor from this control's own Resources, so both keys
            // must be defined.
            return stepState switch
            {
                StepState.Completed => (Color)Application.Current.Resources["TormeliaPrimaryColor"],
                StepState.Current => (Color)Application.Current.Resources["TormeliaPrimaryColor"],
                _ => (Color)Resources["StepperInactiveColor"]
            };
        }

        public enum StepState
        {
            Completed,
            Current,
            Future
        }
    }
}
