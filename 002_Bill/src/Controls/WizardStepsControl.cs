/*
 * Draws a horizontal row of wizard step badges in a Grid, each followed by a stretching white line
 * except the last. Changing StepIndex or StepCurrentText triggers UpdateUI, which validates the
 * values, clears all children and columns, and rebuilds every step through CreateStep. Each step
 * is drawn in one of three ways: done steps show a check icon, the current step shows
 * StepCurrentText, and pending steps show their one-based number. StepsCount has no change
 * callback, so it should be set before StepIndex, which is checked against it.
 */
using System;
using Bill.Controls.Images;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WizardStepsControl : Grid
    {
        public static readonly BindableProperty StepsCountProperty = BindableProperty.Create(propertyName: "StepsCount",
                                                                                             returnType: typeof(int),
                                                                                             declaringType: typeof(WizardStepsControl),
                                                                                             defaultValue: 5);

        /// <summary>
        /// The default of -1 puts no middle or last step at or before the index, so the first badge
        /// shows StepCurrentText and the rest show their numbers.
        /// </summary>
        public static readonly BindableProperty StepIndexProperty = BindableProperty.Create(propertyName: "StepIndex",
                                                                                            returnType: typeof(int),
                                                                                            declaringType: typeof(WizardStepsControl),
                                                                                            defaultValue: -1,
                                                                                            propertyChanged: StepPropertyChanged);

        public static readonly BindableProperty StepCurrentTextProperty = BindableProperty.Create(propertyName: "StepCurrentText",
                                                                                                  returnType: typeof(string),
                                                                                                  declaringType: typeof(WizardStepsControl),
                                                                                                  defaultValue: string.Empty,
                                                                                                  propertyChanged: StepPropertyChanged);

        public int StepsCount
        {
            get { return (int)GetValue(StepsCountProperty); }

            set { SetValue(StepsCountProperty, value); }
        }

        public int StepIndex
        {
            get { return (int)GetValue(StepIndexProperty); }

            set { SetValue(StepIndexProperty, value); }
        }

        public string StepCurrentText
        {
            get { return (string)GetValue(StepCurrentTextProperty); }

            set { SetValue(StepCurrentTextProperty, value); }
        }

        public object LabelLastStep { get; private set; }

        public WizardStepsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared by StepIndex and StepCurrentText, so a change to either rebuilds the whole row at
        /// once.
        /// </summary>
        private static void StepPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WizardStepsControl)bindable;

            control.UpdateUI();
        }

        private void UpdateUI()
        {
            // Runs on every rebuild, so setting StepIndex while StepsCount still holds an older,
            // smaller value throws here.
            if (StepsCount < 2)
            {
                throw new InvalidOperationException(String.Format("Error WizardStepsControl: StepsCount:{0} should be greater than 2", StepsCount));
            }

            if (StepIndex >= StepsCount)
            {
                throw new InvalidOperationException(String.Format("Error WizardStepsControl: inconsistency between StepIndex:{0} and StepsCount:{1}", StepIndex, StepsCount));
            }


            // Both collections are emptied because CreateStep appends columns and places each
            // child in the last column, so leftovers would shift every new step.
            Children.Clear();
            ColumnDefinitions.Clear();

            // The first step is handled apart from the loop: any StepIndex of 0 or below,
            // including the default -1, makes it the current step with the caller's text.
            if (StepIndex > 0)
            {
                CreateStep(isDoneOrCurrent: true);
            }
            else
            {
                CreateStep(isDoneOrCurrent: true, labelText: StepCurrentText);
            }

            // Covers the middle steps 1 to StepsCount-2. For example, StepsCount 4 and StepIndex 2
            // give a check at 1, the current text at 2, and the last step pending as "4".
            for (int i = 1; i < (StepsCount - 1); i++)
            {
                if (StepIndex < i)
                {
                    CreateStep(isDoneOrCurrent: false, labelText: (i + 1).ToString());
                }
                else if (StepIndex == i)
                {
                    CreateStep(isDoneOrCurrent: true, labelText: StepCurrentText);
                }
                else
                {
                    CreateStep(isDoneOrCurrent: true);
                }

            }

            // The last step passes isLast so no separator follows it. When the last step is
            // current, an empty or null text shows a check instead of a blank label.
            if (StepIndex < (StepsCount - 1))
            {
                CreateStep(isDoneOrCurrent: false, labelText: StepsCount.ToString(), isLast: true);
            }
            else
            {
                if (!string.IsNullOrEmpty(StepCurrentText))
                {
                    CreateStep(isDoneOrCurrent: true, labelText: StepCurrentText, isLast: true);
                }
                else
                {
                    CreateStep(isDoneOrCurrent: true, labelText: null, isLast: true);
                }
            }
        }

        /// <summary>
        /// Each call adds one Auto column for the badge and, unless isLast, one Star column for the
        /// separator, so n steps give 2n-1 columns with the lines sharing the free width.
        /// </summary>
        private void CreateStep(bool isDoneOrCurrent, string labelText = null, bool isLast = false)
        {

            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });

            var frame = new Frame()
            {
                HasShadow = false,
                CornerRadius = 15,
            };

            if (Device.RuntimePlatform == Device.iOS)
            {
                frame.Padding = new Thickness(10);
            }
            else
            {
                frame.Padding = new Thickness(10, 5);
            }

            if (isDoneOrCurrent)
            {
                frame.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["TormeliaSecondaryColor"];
            }
            else
            {
                frame.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["TormeliaBackgroundColor"];
                frame.BorderColor = Color.White;
            }

            // A null labelText picks the check image. An empty string still makes an empty label,
            // because only null is tested here.
            if (labelText != null)
            {
                Label label = new Label() { Text = labelText.ToUpperInvariant() };
                frame.Content = label;
            }
            else
            {
                var image = new ImageExtended()
                {
                    TintColor = Color.White,
                    Source = "commun_icone_check"
                };
                // Replaces the platform-specific padding set above, so image badges get the same
                // padding on every platform.
                frame.Padding = new Thickness(8);
                frame.Content = image;
            }

            Children.Add(frame);
            // The badge's column was added at the start of this call, so it is the last column at
            // this point.
            SetColumn(frame, ColumnDefinitions.Count - 1);


            // Ajout du separateur
            if (!isLast)
            {
                ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                var boxView = new BoxView()
                {
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.White
                };

                Children.Add(boxView);
                // This separator column was just appended after the badge's column, so Count - 1
                // again points at the new column.
                SetColumn(boxView, ColumnDefinitions.Count - 1);
            }
        }
    }
}
