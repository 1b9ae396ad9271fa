using System;
using System.ComponentModel;
using Bill.Services;
using Bill.Business.Services.Abstract;
using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    /// <summary>
    /// Base of the app's pages (tab host, modals, pushed pages). It hands the page's appearing
    /// and disappearing on to its view model, draws the navbar from the "PageExtendedTemplate"
    /// (or the template a subclass names) unless IsNavBarHidden, and routes the hardware back
    /// button through the navigation service.
    /// </summary>
    public class PageExtended : ContentPage, IDisposable
    {
        public const string NavBarTemplateChildName = "NavBar";

        #region Bindable properties

        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(nameof(SubTitle), typeof(string), typeof(PageExtended), string.Empty);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create(nameof(HasBackButton), typeof(bool), typeof(PageExtended), false);
        public static readonly BindableProperty BackButtonIsCloseProperty = BindableProperty.Create(nameof(BackButtonIsClose), typeof(bool), typeof(PageExtended), false);
        public static readonly BindableProperty NavBarBackgroundColorProperty = BindableProperty.Create(nameof(NavBarBackgroundColor), typeof(Color), typeof(PageExtended), Color.White, propertyChanged: OnNavBarLookChanged);
        public static readonly BindableProperty IsNavBarShadowEnabledProperty = BindableProperty.Create(nameof(IsNavBarShadowEnabled), typeof(bool), typeof(PageExtended), true, propertyChanged: OnNavBarLookChanged);
        public static readonly BindableProperty IsNavBarHiddenProperty = BindableProperty.Create(nameof(IsNavBarHidden), typeof(bool), typeof(PageExtended), false, propertyChanged: OnTemplateChoiceChanged);
        public static readonly BindableProperty NavBarVisibleProperty = BindableProperty.Create(nameof(NavBarVisible), typeof(bool), typeof(PageExtended), true, propertyChanged: OnTemplateChoiceChanged);
        public static readonly BindableProperty TapOnNavbarCommandProperty = BindableProperty.Create(nameof(TapOnNavbarCommand), typeof(Command), typeof(PageExtended));
        public static readonly BindableProperty BackCommandOverrideProperty = BindableProperty.Create(nameof(BackCommandOverride), typeof(Command), typeof(PageExtended));
        public static readonly BindableProperty UseBackCommandOverrideProperty = BindableProperty.Create(nameof(UseBackCommandOverride), typeof(bool), typeof(PageExtended), true);
        public static readonly BindableProperty CustomNavigationButtonsProperty = BindableProperty.Create(nameof(CustomNavigationButtons), typeof(View), typeof(PageExtended), propertyChanged: OnCustomNavigationButtonsChanged);
        public static readonly BindableProperty FrontContentProperty = BindableProperty.Create(nameof(FrontContent), typeof(View), typeof(PageExtended));

        #endregion

        private CustomNavView _navView;
        private INotifyPropertyChanged _observedViewModel;

        public PageExtended()
        {
            ApplyNavBarTemplate();
        }

        #region Properties

        public string SubTitle
        {
            get => (string)GetValue(SubTitleProperty);
            set => SetValue(SubTitleProperty, value);
        }

        public bool HasBackButton
        {
            get => (bool)GetValue(HasBackButtonProperty);
            set => SetValue(HasBackButtonProperty, value);
        }

        /// <summary>
        /// The back arrow becomes a close cross that closes the modal.
        /// </summary>
        public bool BackButtonIsClose
        {
            get => (bool)GetValue(BackButtonIsCloseProperty);
            set => SetValue(BackButtonIsCloseProperty, value);
        }

        public Color NavBarBackgroundColor
        {
            get => (Color)GetValue(NavBarBackgroundColorProperty);
            set => SetValue(NavBarBackgroundColorProperty, value);
        }

        public bool IsNavBarShadowEnabled
        {
            get => (bool)GetValue(IsNavBarShadowEnabledProperty);
            set => SetValue(IsNavBarShadowEnabledProperty, value);
        }

        /// <summary>
        /// True shows the page's content alone, without the navbar template.
        /// </summary>
        public bool IsNavBarHidden
        {
            get => (bool)GetValue(IsNavBarHiddenProperty);
            set => SetValue(IsNavBarHiddenProperty, value);
        }

        /// <summary>
        /// Same as IsNavBarHidden, seen the other way round.
        /// </summary>
        public bool NavBarVisible
        {
            get => (bool)GetValue(NavBarVisibleProperty);
            set => SetValue(NavBarVisibleProperty, value);
        }

        public Command TapOnNavbarCommand
        {
            get => (Command)GetValue(TapOnNavbarCommandProperty);
            set => SetValue(TapOnNavbarCommandProperty, value);
        }

        /// <summary>
        /// Runs instead of the default back / close navigation (when UseBackCommandOverride).
        /// </summary>
        public Command BackCommandOverride
        {
            get => (Command)GetValue(BackCommandOverrideProperty);
            set => SetValue(BackCommandOverrideProperty, value);
        }

        public bool UseBackCommandOverride
        {
            get => (bool)GetValue(UseBackCommandOverrideProperty);
            set => SetValue(UseBackCommandOverrideProperty, value);
        }

        /// <summary>
        /// Buttons shown on the right of the navbar.
        /// </summary>
        public View CustomNavigationButtons
        {
            get => (View)GetValue(CustomNavigationButtonsProperty);
            set => SetValue(CustomNavigationButtonsProperty, value);
        }

        /// <summary>
        /// Shown over the whole page, navbar included (full-screen content).
        /// </summary>
        public View FrontContent
        {
            get => (View)GetValue(FrontContentProperty);
            set => SetValue(FrontContentProperty, value);
        }

        internal PageViewModelBase ViewModel => BindingContext as PageViewModelBase;

        /// <summary>
        /// Whether the navbar's back goes through PopModal (modals) or the tab / page stack.
        /// </summary>
        protected virtual bool IsModalPage => false;

        /// <summary>
        /// Key of the application resource that draws this page's navbar.
        /// </summary>
        protected virtual string NavBarTemplateKey => "PageExtendedTemplate";

        #endregion

        #region Navigation events

        protected override void OnAppearing()
        {
            base.OnAppearing();
            UpdateStatusBarColor();
            ViewModel?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel?.OnDisappearing(false);
        }

        /// <summary>
        /// The override command, when used, takes the back press; a modal page is closed;
        /// otherwise the press is left to the page's host (false).
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (BackCommandOverride != null && UseBackCommandOverride)
            {
                BackCommandOverride.Execute(null);
                return true;
            }

            if (IsModalPage)
            {
                DependencyService.Get<NavigationService>()?.PopModal();
                return true;
            }

            return false;
        }

        public void UpdateStatusBarColor()
        {
            DependencyService.Get<IStatusBarService>()?.SetColor(NavBarBackgroundColor);
        }

        #endregion

        #region View model changes

        protected override void OnBindingContextChanged()
        {
            if (_observedViewModel != null)
            {
                _observedViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            base.OnBindingContextChanged();

            _observedViewModel = BindingContext as INotifyPropertyChanged;
            if (_observedViewModel != null)
            {
                _observedViewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ViewModelPropertyChanged(sender, e);
        }

        /// <summary>
        /// Called on every property change of the view model.
        /// </summary>
        protected virtual void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ViewModelPropertyChanged(e);
        }

        protected virtual void ViewModelPropertyChanged(PropertyChangedEventArgs e)
        {
        }

        #endregion

        #region Template

        private static void OnTemplateChoiceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((PageExtended)bindable).ApplyNavBarTemplate();
        }

        protected void ApplyNavBarTemplate()
        {
            if (!IsNavBarHidden && NavBarVisible && Application.Current?.Resources != null
                && Application.Current.Resources.TryGetValue(NavBarTemplateKey, out var template))
            {
                ControlTemplate = (ControlTemplate)template;
            }
            else
            {
                ControlTemplate = null;
            }
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _navView = GetTemplateChild(NavBarTemplateChildName) as CustomNavView;
            if (_navView != null)
            {
                UpdateNavBarLook();
                _navView.IsModal = IsModalPage;
                if (CustomNavigationButtons != null)
                {
                    _navView.AddNavButtons(CustomNavigationButtons);
                }
            }
        }

        private static void OnCustomNavigationButtonsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((PageExtended)bindable)._navView?.AddNavButtons((View)newValue);
        }

        private static void OnNavBarLookChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((PageExtended)bindable).UpdateNavBarLook();
        }

        /// <summary>
        /// The navbar's colour and shadow are plain properties of CustomNavView, so they are
        /// copied to it here.
        /// </summary>
        private void UpdateNavBarLook()
        {
            if (_navView != null)
            {
                _navView.NavBarBackgroundColor = NavBarBackgroundColor;
                _navView.IsNavBarShadowEnabled = IsNavBarShadowEnabled;
            }
        }

        #endregion

        /// <summary>
        /// Called by the navigation once the page has been replaced or popped for good.
        /// </summary>
        public virtual void Dispose()
        {
            if (_observedViewModel != null)
            {
                _observedViewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _observedViewModel = null;
            }
        }
    }
}
