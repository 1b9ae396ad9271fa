/*
 * Base for Rg.Plugins.Popup popups. It applies the app-wide PopupTemplate and exposes bindable
 * settings the template can use: frame visibility, content size and a close command. It forwards
 * appearing and disappearing to a PageViewModelBase binding context. When CloseCommandOverride is
 * set and background closing is enabled, background taps and the back button both run that command
 * instead of the plugin's default dismissal.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;

namespace Bill.Controls.Navigation
{
    public class PopupPageBase : PopupPage
    {
        #region Bindable properties
        
        /// <summary>
        /// TwoWay bindings let a view model supply the close command. The null default leaves the
        /// plugin's closing behaviour in place.
        /// </summary>
        public static readonly BindableProperty CloseCommandOverrideProperty = BindableProperty.Create(nameof(CloseCommandOverride), typeof(Command), typeof(PopupPageBase), null, BindingMode.TwoWay);
        public static readonly BindableProperty IsFrameVisibleProperty = BindableProperty.Create(nameof(IsFrameVisible), typeof(bool), typeof(PopupPageBase), true, BindingMode.TwoWay);
        public static readonly BindableProperty ContentHeightRequestProperty = BindableProperty.Create(nameof(ContentHeightRequest), typeof(double), typeof(PopupPageBase), default(double), BindingMode.TwoWay);
        public static readonly BindableProperty ContentWidthRequestProperty = BindableProperty.Create(nameof(ContentWidthRequest), typeof(double), typeof(PopupPageBase), default(double), BindingMode.TwoWay);

        #endregion

        #region Properties
        
        /// <summary>
        /// Null when the binding context is not a PageViewModelBase, in which case the lifecycle
        /// forwarding below is skipped.
        /// </summary>
        internal PageViewModelBase ViewModel => BindingContext as PageViewModelBase;

        public Command CloseCommandOverride
        {
            get => (Command)GetValue(CloseCommandOverrideProperty);
            set => SetValue(CloseCommandOverrideProperty, value);
        }

        public bool IsFrameVisible
        {
            get => (bool)GetValue(IsFrameVisibleProperty);
            set => SetValue(IsFrameVisibleProperty, value);
        }

        public double ContentHeightRequest
        {
            get => (double)GetValue(ContentHeightRequestProperty);
            set => SetValue(ContentHeightRequestProperty, value);
        }

        public double ContentWidthRequest
        {
            get => (double)GetValue(ContentWidthRequestProperty);
            set => SetValue(ContentWidthRequestProperty, value);
        }

        #endregion

        public PopupPageBase()
        {
            HasSystemPadding = false;
            CloseWhenBackgroundIsClicked = true;
            // The "PopupTemplate" resource must already be in the application resources when any
            // popup is constructed, and it must be a ControlTemplate or the cast fails.
            ControlTemplate = (ControlTemplate) Application.Current.Resources["PopupTemplate"];
        }

        #region Navigation events

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ViewModel?.OnDisappearing(false);
        }

        protected override bool OnBackgroundClicked()
        {
            // The override applies only while CloseWhenBackgroundIsClicked stays true. Setting
            // that flag to false restores the plugin's own handling even when a command is set.
            if (CloseCommandOverride != null && CloseWhenBackgroundIsClicked)
            {
                CloseCommandOverride.Execute(null);
                // Returning false stops the plugin from closing the popup itself, leaving
                // dismissal entirely to the command.
                return false;
            }

            return base.OnBackgroundClicked();
        }

        protected override bool OnBackButtonPressed()
        {
            // This uses the same condition as background clicks, so CloseWhenBackgroundIsClicked
            // also governs the back button.
            if (CloseCommandOverride != null && CloseWhenBackgroundIsClicked)
            {
                CloseCommandOverride.Execute(null);

                //On veux pas que l'utilisateur sorte du PopupPage autrement que par la close command on override;
                return true;
            }

            // Without an override, the plugin's base handling decides what the back button does.
            return base.OnBackButtonPressed();
        }

        #endregion
    }
}
