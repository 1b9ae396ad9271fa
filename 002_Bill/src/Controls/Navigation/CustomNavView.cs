/*
 * A navigation bar view whose title, subtitle and back behaviour come from bindable properties,
 * and whose text, back and close-icon colours are all derived from one background colour. Children
 * built from XAML are bound to the view itself in OnChildAdded, which is also where the title and
 * subtitle labels are found. The title and subtitle change callbacks then write into those labels
 * directly. Back handling goes through GoBack, which prefers a caller-supplied command and
 * otherwise asks NavigationService to pop a pushed page, step back inside a modal navigation page,
 * or close the modal.
 */
using Bill.Core;
using Bill.Services;
using Bill.Business.Utils.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavView : ContentView
    {
        #region Bindable props
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create("HasBackButton", typeof(bool), typeof(CustomNavView), false, BindingMode.TwoWay);
        /// <summary>
        /// A change of this value sets HasBackButton to its inverse, so setting it to true makes
        /// HasBackButton false.
        /// </summary>
        public static readonly BindableProperty BackButtonIsCloseProperty = BindableProperty.Create("BackButtonIsClose", typeof(bool), typeof(CustomNavView), false, BindingMode.TwoWay, propertyChanged: BackButtonIsCloseChanged);
        /// <summary>
        /// When set, GoBack runs only this command and skips the default navigation.
        /// </summary>
        public static readonly BindableProperty BackCommandOverrideProperty = BindableProperty.Create("BackCommandOverride", typeof(Command), typeof(CustomNavView), null, BindingMode.OneWay);
        public static readonly BindableProperty TapOnNavbarCommandProperty = BindableProperty.Create("TapOnNavbarCommand", typeof(Command), typeof(CustomNavView), null, BindingMode.OneWay);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(CustomNavView), "", BindingMode.TwoWay, propertyChanged: TitleChanged);
        /// <summary>
        /// Title and SubTitle reach their labels through change callbacks rather than bindings.
        /// </summary>
        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create("SubTitle", typeof(string), typeof(CustomNavView), "", BindingMode.TwoWay, propertyChanged: SubTitleChanged);

        public bool HasBackButton
        {
            get { return (bool)GetValue(HasBackButtonProperty); }
            set { SetValue(HasBackButtonProperty, value); }
        }

        public bool BackButtonIsClose
        {
            get { return (bool)GetValue(BackButtonIsCloseProperty); }
            set
            {
                SetValue(BackButtonIsCloseProperty, value);
                // Assigning from code repeats the inversion done by BackButtonIsCloseChanged, so
                // HasBackButton ends up as !value either way.
                HasBackButton = !BackButtonIsClose;
            }
        }

        public Command BackCommandOverride
        {
            get { return (Command)GetValue(BackCommandOverrideProperty); }
            set { SetValue(BackCommandOverrideProperty, value); }
        }

        public Command TapOnNavbarCommand
        {
            get { return (Command)GetValue(TapOnNavbarCommandProperty); }
            set { SetValue(TapOnNavbarCommandProperty, value); }
        }

        /// <summary>
        /// Plain property with no change notification; only GoBack reads it, to choose between the
        /// push and modal paths.
        /// </summary>
        public bool IsModal { get; set; }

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
        #endregion

        #region Variables
        private string _navBarIcon;
        private Color _navBarBackgroundColor;
        private bool _isNavBarShadowEnabled;

        /// <summary>
        /// Found lazily in OnChildAdded; the first match is kept.
        /// </summary>
        private Label _labelTitle, _labelSubTitle;
        #endregion

        #region Properties
        public string NavBarIcon
        {
            get { return _navBarIcon; }
            set
            {
                _navBarIcon = value;
                OnPropertyChanged("NavBarIcon");
            }
        }

        public Color NavBarBackgroundColor
        {
            get { return _navBarBackgroundColor; }
            // The setter raises changes for TextColor, BackColor and CloseButtonImageSource as
            // well, because they are computed from this colour and have no fields of their own. It
            // has no equality check, so every assignment notifies.
            set
            {
                _navBarBackgroundColor = value;
                OnPropertyChanged("NavBarBackgroundColor");
                OnPropertyChanged("TextColor");
                OnPropertyChanged("BackColor");
                OnPropertyChanged("CloseButtonImageSource");
            }
        }

        public string CloseButtonImageSource
        {
            get
            {
                // Only exact white counts as a light bar; any other colour, such as a dark blue,
                // gets the white close icon, white back colour and white text.
                if (NavBarBackgroundColor == Color.White)
                    return "commun_navigationBar_close";
                else
                    return "commun_navigation_closewhite";
            }
        }

        public Color BackColor
        {
            get
            {
                if (NavBarBackgroundColor == Color.White)
                    return (Color)Application.Current.Resources["TormeliaPrimaryColor"];
                else
                    return Color.White;
            }
        }

        public Color TextColor
        {
            get
            {
                if (NavBarBackgroundColor == Color.White)
                    return Color.Black;
                else
                    return Color.White;
            }
        }

        public bool IsNavBarShadowEnabled
        {
            get => _isNavBarShadowEnabled;
            set
            {
                // Raises a change only when the value actually differs.
                if (_isNavBarShadowEnabled != value)
                {
                    _isNavBarShadowEnabled = value;
                    OnPropertyChanged("IsNavBarShadowEnabled");
                }
            }
        }

        /// <summary>
        /// Each read builds a new Command that wraps GoBack.
        /// </summary>
        public Command BackCommand => new Command(GoBack);

        #endregion

        #region Constructeurs
        public CustomNavView()
        {
            _navBarIcon = string.Empty;
            // With these defaults (white background, no icon, shadow on), the text is black and
            // the back colour is the primary colour from resources.
            _navBarBackgroundColor = Color.White;
            _isNavBarShadowEnabled = true;

            InitializeComponent();

            // Only the numeric Value of the GridLength resource is used as the height; its unit
            // type is ignored.
            this.HeightRequest = ((GridLength)Application.Current.Resources["GridLengthHeightNavBar"]).Value;
        }
        #endregion

        #region Methods
        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);

            // Each added child's name scope is searched until both labels are found; later
            // children never replace them.
            if (_labelTitle == null)
                _labelTitle = child.FindByName<Label>("LabelTitle");

            if (_labelSubTitle == null)
                _labelSubTitle = child.FindByName<Label>("LabelSubTitle");

            // Every child gets this view as its binding context, so its XAML bindings to
            // NavBarIcon, TextColor and the commands resolve here.
            child.BindingContext = this;
        }

        /// <summary>
        /// Writes straight into the label located in OnChildAdded.
        /// </summary>
        private static void TitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CustomNavView)bindable)._labelTitle.Text = (string)newValue;
        }

        private static void BackButtonIsCloseChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CustomNavView)bindable).HasBackButton = !(bool)newValue;
        }

        private static void SubTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CustomNavView cn = (CustomNavView)bindable;

            // Null, empty or whitespace hides the label and leaves its old text in place.
            if (string.IsNullOrWhiteSpace((string)newValue))
                cn._labelSubTitle.IsVisible = false;
            else
            {
                cn._labelSubTitle.Text = (string)newValue;
                cn._labelSubTitle.IsVisible = true;
            }
        }

        internal void AddNavButtons(View navButtons)
        {
            // Replaces the whole content with the given view.
            Content = navButtons;
        }

        public void GoBack()
        {
            NavigationService navigationService = DependencyService.Get<NavigationService>();

            // The override wins and runs with a null parameter; when it is set, no default
            // navigation happens.
            if (BackCommandOverride != null)
            {
                BackCommandOverride.Execute(null);
            }
            else
            {
                // On a pushed, non-modal page, back goes as the phone's back button does: off the
                // page stack first, else back in the tab control.
                if (!IsModal)
                {
                    // Case Navigation Push
                    navigationService.Pop();
                }
                else
                {
                    // On a modal, if the current modal is a navigation page and the service
                    // reports that it is not on its last page, only that inner stack is popped.
                    // Otherwise the whole modal is closed.
                    if (DependencyService.Get<NavigationService>().CurrentModalIsNavigationPage && DependencyService.Get<NavigationService>().CurrentModalNavigationIsNotLast)
                    {
                        // The async pop is not awaited, so GoBack returns before the navigation
                        // finishes.
                        DependencyService.Get<NavigationService>().PopBackInNavigationPageAsync().FireAndForget();
                    }
                    else
                    {
                        DependencyService.Get<NavigationService>().PopModal();
                    }
                }
            }
        }
        #endregion
    }
}
