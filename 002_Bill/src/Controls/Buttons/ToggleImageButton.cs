/*
 * Turns ImageButton into a toggle that swaps between its original image and CheckedImageSource and
 * runs CheckedCommand or UncheckedCommand on each tap that toggles it. Every change to IsChecked,
 * whether from a tap or a binding, goes through IsCheckedChanged to UpdateUI, but the commands run
 * only from taps. Unless CanBeUnchecked is true, tapping cannot uncheck a checked button, and the
 * button becomes InputTransparent while checked.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Bill.Controls.Buttons
{
    public class ToggleImageButton : ImageButton
    {
        public static readonly BindableProperty CheckedImageSourceProperty = BindableProperty.Create ("CheckedImageSource", typeof (ImageSource), typeof (ToggleImageButton));
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create ("IsChecked", typeof (bool), typeof (ToggleImageButton), false, BindingMode.TwoWay, propertyChanged: IsCheckedChanged);
        public static readonly BindableProperty CheckedCommandProperty = BindableProperty.Create ("CheckedCommand", typeof (ICommand), typeof (ToggleImageButton));
        public static readonly BindableProperty UncheckedCommandProperty = BindableProperty.Create ("UncheckedCommand", typeof (ICommand), typeof (ToggleImageButton));
        public static readonly BindableProperty CanBeUncheckedProperty = BindableProperty.Create ("CanBeUnchecked", typeof (bool), typeof (ToggleImageButton), false);
        /// <summary>
        /// Holds the button's Source as captured by the first UpdateUI call; from then on it is
        /// treated as the unchecked image.
        /// </summary>
        ImageSource unselectedImageSource;

        public ImageSource CheckedImageSource
        {
            get { return (ImageSource)GetValue (CheckedImageSourceProperty); }
            set { SetValue (CheckedImageSourceProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue (IsCheckedProperty); }
            set { SetValue (IsCheckedProperty, value); }
        }

        public ICommand CheckedCommand
        {
            get { return (ICommand)GetValue (CheckedCommandProperty); }
            set { SetValue (CheckedCommandProperty, value); }
        }

        public ICommand UncheckedCommand
        {
            get { return (ICommand)GetValue (UncheckedCommandProperty); }
            set { SetValue (UncheckedCommandProperty, value); }
        }

        public bool CanBeUnchecked
        {
            get { return (bool)GetValue (CanBeUncheckedProperty); }
            set { SetValue (CanBeUncheckedProperty, value); }
        }

        public ToggleImageButton()
        {
            BackgroundColor = Color.Transparent;
            Clicked += HandleClicked;
        }

        void HandleClicked(object sender, EventArgs e)
        {
            if (IsChecked && !CanBeUnchecked) // Do not allow to uncheck the checked one with one tap unless CanBeUnchecked is true
                return;
            // Example with CanBeUnchecked false: a tap on an unchecked button sets IsChecked to
            // true, which swaps the image and makes the button input-transparent before
            // CheckedCommand runs with CommandParameter.
            IsChecked = !IsChecked;
            if (IsChecked)
            {
                if (CheckedCommand != null)
                    CheckedCommand.Execute (CommandParameter);
            }
            else
            {
                if (UncheckedCommand != null)
                    UncheckedCommand.Execute (CommandParameter);
            }
        }

        static void IsCheckedChanged (BindableObject bindable, object oldValue, object newValue)
        {
            var toggleImageButton = (ToggleImageButton)bindable;
            toggleImageButton.UpdateUI();
        }

        void UpdateUI()
        {
            // The image is captured only once; after that, every update sets Source from this
            // field or from CheckedImageSource.
            if (unselectedImageSource == null)
            {
                unselectedImageSource = Source;
            }
            Source = IsChecked ? CheckedImageSource : unselectedImageSource;
            // With CanBeUnchecked false, the checked button ignores input, so it can only be
            // unchecked by setting IsChecked from code or through a binding.
            if (!CanBeUnchecked)
                InputTransparent = IsChecked;
        }
    }
}
