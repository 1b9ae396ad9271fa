using System;
using Bill.Business.Services.Abstract;
using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    /// <summary>
    /// One screen inside a tab's stack (TabControlBase). It has no page of its own, so the tab
    /// control tells it when it appears or disappears; it hands that on to its view model and to
    /// whoever listens to Appearing / Disappearing. Its navbar (title, subtitle, back button, nav
    /// buttons) comes from the "TabContentViewWithNavbar" template.
    /// </summary>
    public class TabContentView : ContentView, IDisposable
    {
        public const string NavBarTemplateChildName = "NavBar";

        #region Bindable properties

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TabContentView), string.Empty);
        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(nameof(SubTitle), typeof(string), typeof(TabContentView), string.Empty);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create(nameof(HasBackButton), typeof(bool), typeof(TabContentView), false);
        public static readonly BindableProperty NavBarBackgroundColorProperty = BindableProperty.Create(nameof(NavBarBackgroundColor), typeof(Color), typeof(TabContentView), Color.White, propertyChanged: OnNavBarLookChanged);
        public static readonly BindableProperty IsNavBarShadowEnabledProperty = BindableProperty.Create(nameof(IsNavBarShadowEnabled), typeof(bool), typeof(TabContentView), true, propertyChanged: OnNavBarLookChanged);
        public static readonly BindableProperty NavBarVisibleProperty = BindableProperty.Create(nameof(NavBarVisible), typeof(bool), typeof(TabContentView), true, propertyChanged: OnNavBarVisibleChanged);
        public static readonly BindableProperty TapOnNavbarCommandProperty = BindableProperty.Create(nameof(TapOnNavbarCommand), typeof(Command), typeof(TabContentView));
        public static readonly BindableProperty BackCommandOverrideProperty = BindableProperty.Create(nameof(BackCommandOverride), typeof(Command), typeof(TabContentView));
        public static readonly BindableProperty NavButtonsProperty = BindableProperty.Create(nameof(NavButtons), typeof(View), typeof(TabContentView), propertyChanged: OnNavButtonsChanged);

        #endregion

        private CustomNavView _navView;

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        public TabContentView()
        {
            ApplyNavBarTemplate();
        }

        #region Properties

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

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
        /// False drops the navbar template: the content fills the whole tab.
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

        public Command BackCommandOverride
        {
            get => (Command)GetValue(BackCommandOverrideProperty);
            set => SetValue(BackCommandOverrideProperty, value);
        }

        /// <summary>
        /// Buttons shown on the right of the navbar.
        /// </summary>
        public View NavButtons
        {
            get => (View)GetValue(NavButtonsProperty);
            set => SetValue(NavButtonsProperty, value);
        }

        /// <summary>
        /// Name of the screen in the tab navigation; its title unless a screen names itself.
        /// </summary>
        public virtual string TabName => Title;

        internal PageViewModelBase ViewModel => BindingContext as PageViewModelBase;

        /// <summary>
        /// The navbar drawn by the template; null while the navbar is not shown.
        /// </summary>
        public CustomNavView NavView => _navView;

        #endregion

        #region Navigation events

        public virtual void OnAppearing()
        {
            UpdateStatusBarColor();
            ViewModel?.OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// mustPersist is true when the view only goes under a newly pushed one.
        /// </summary>
        public virtual void OnDisappearing(bool mustPersist = false)
        {
            ViewModel?.OnDisappearing(mustPersist);
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateStatusBarColor()
        {
            DependencyService.Get<IStatusBarService>()?.SetColor(NavBarBackgroundColor);
        }

        #endregion

        #region Template

        private static void OnNavBarVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TabContentView)bindable).ApplyNavBarTemplate();
        }

        private void ApplyNavBarTemplate()
        {
            if (NavBarVisible && Application.Current?.Resources != null
                && Application.Current.Resources.TryGetValue("TabContentViewWithNavbar", out var template))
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
                _navView.IsModal = false;
                if (NavButtons != null)
                {
                    _navView.AddNavButtons(NavButtons);
                }
            }
        }

        private static void OnNavButtonsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (TabContentView)bindable;
            view._navView?.AddNavButtons((View)newValue);
        }

        private static void OnNavBarLookChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TabContentView)bindable).UpdateNavBarLook();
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
        /// Drops the content and the bindings once the view has left the tab's stack.
        /// </summary>
        public virtual void Dispose()
        {
            Appearing = null;
            Disappearing = null;
            BindingContext = null;
            Content = null;
        }
    }
}
