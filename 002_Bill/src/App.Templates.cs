using Bill.Controls.Navigation;
using Bill.Services;
using Xamarin.Forms;

namespace Bill
{
    /// <summary>
    /// The control templates of the application resources (see InitializeComponent). Each factory
    /// builds the template's content when a control applies it; values come from the templated
    /// control through TemplatedParent bindings.
    /// </summary>
    public partial class App
    {
        private static Binding FromTemplatedParent(string path) => new Binding(path, source: RelativeBindingSource.TemplatedParent);

        /// <summary>
        /// Navbar (named "NavBar") over the content, with the status banner at the top of the
        /// content. The navbar's buttons and colour are set by the templated control.
        /// </summary>
        private static Grid BuildNavBarLayout(bool withBackButtonIsClose)
        {
            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)Current.Resources["GridLengthHeightNavBar"] });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var navBar = new CustomNavView { StyleId = TabContentView.NavBarTemplateChildName };
            // The buttons the screen puts in the navbar (CustomNavigationButtons, NavButtons) bind to
            // the screen's view model: the navbar takes the templated control's binding context.
            navBar.SetBinding(BindableObject.BindingContextProperty, FromTemplatedParent("BindingContext"));
            // One way: the navbar's title properties are two-way, and a value written back to the screen would drop the screen's own
            // binding (the home's store name, set from its view model).
            navBar.SetBinding(CustomNavView.TitleProperty, new Binding("Title", BindingMode.OneWay, source: RelativeBindingSource.TemplatedParent));
            navBar.SetBinding(CustomNavView.SubTitleProperty, new Binding("SubTitle", BindingMode.OneWay, source: RelativeBindingSource.TemplatedParent));
            navBar.SetBinding(CustomNavView.HasBackButtonProperty, FromTemplatedParent("HasBackButton"));
            navBar.SetBinding(CustomNavView.TapOnNavbarCommandProperty, FromTemplatedParent("TapOnNavbarCommand"));
            navBar.SetBinding(CustomNavView.BackCommandOverrideProperty, FromTemplatedParent("BackCommandOverride"));
            if (withBackButtonIsClose)
            {
                navBar.SetBinding(CustomNavView.BackButtonIsCloseProperty, FromTemplatedParent("BackButtonIsClose"));
            }
            grid.Children.Add(navBar, 0, 0);

            grid.Children.Add(new ContentPresenter(), 0, 1);
            grid.Children.Add(new ApplicationStatusView { VerticalOptions = LayoutOptions.Start }, 0, 1);

            return grid;
        }

        /// <summary>
        /// TabContentViewWithNavbar: a tab screen's navbar and content.
        /// </summary>
        private sealed class __TemplateFactory
        {
            internal object[] parentValues;
            internal App root;

            internal object LoadDataTemplate()
            {
                var grid = BuildNavBarLayout(false);
                NameScopeNavBar(grid);
                return grid;
            }
        }

        /// <summary>
        /// ModalTemplate: a modal's navbar (back or close), its content and, over everything, its
        /// FrontContent.
        /// </summary>
        private sealed class __TemplateFactory1
        {
            internal object[] parentValues;
            internal App root;

            internal object LoadDataTemplate()
            {
                var grid = BuildNavBarLayout(true);
                AddFrontContent(grid);
                NameScopeNavBar(grid);
                return grid;
            }
        }

        /// <summary>
        /// PopupTemplate: the popup's content in a white frame centred on the dimmed screen,
        /// sized by ContentWidthRequest / ContentHeightRequest when they are set.
        /// </summary>
        private sealed class __TemplateFactory2
        {
            internal object[] parentValues;
            internal App root;

            internal object LoadDataTemplate()
            {
                return BuildPopupFrame(new ContentPresenter());
            }
        }

        /// <summary>
        /// TitleAndClosePopupTemplate: PopupTemplate with the popup's title and a close button
        /// above its content.
        /// </summary>
        private sealed class __TemplateFactory3
        {
            internal object[] parentValues;
            internal App root;

            internal object LoadDataTemplate()
            {
                var layout = new Grid { RowSpacing = 8 };
                layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var title = new Label { Style = (Style)Current.Resources["LabelSectionHeaderStyle"] };
                // Popup pages set no Title of their own: their view models hold it.
                title.SetBinding(Label.TextProperty, FromTemplatedParent("BindingContext.Title"));
                layout.Children.Add(title, 0, 0);

                var close = new ImageButton
                {
                    Source = "commun_navigationBar_close",
                    BackgroundColor = Color.Transparent,
                    WidthRequest = 34,
                    HeightRequest = 34,
                    VerticalOptions = LayoutOptions.Start
                };
                AutomationProperties.SetName(close, "Fermer");
                close.Clicked += (sender, e) => ClosePopup((Element)sender);
                layout.Children.Add(close, 1, 0);

                var content = new ContentPresenter();
                layout.Children.Add(content, 0, 1);
                Grid.SetColumnSpan(content, 2);

                return BuildPopupFrame(layout);
            }

            /// <summary>
            /// The popup's CloseCommandOverride closes it when set, else the popup is popped.
            /// </summary>
            private static void ClosePopup(Element closeButton)
            {
                var popup = closeButton.Parent;
                while (popup != null && !(popup is PopupPageBase))
                {
                    popup = popup.Parent;
                }

                var popupPage = popup as PopupPageBase;
                if (popupPage?.CloseCommandOverride != null)
                {
                    popupPage.CloseCommandOverride.Execute(null);
                    return;
                }

                DependencyService.Get<NavigationService>()?.PopPopupAsync();
            }
        }

        /// <summary>
        /// PageExtendedTemplate: a page's navbar and content.
        /// </summary>
        private sealed class __TemplateFactory4
        {
            internal object[] parentValues;
            internal App root;

            internal object LoadDataTemplate()
            {
                var grid = BuildNavBarLayout(true);
                AddFrontContent(grid);
                NameScopeNavBar(grid);
                return grid;
            }
        }

        private static void AddFrontContent(Grid grid)
        {
            var front = new ContentView();
            // The full-screen content binds to the page's view model, as the navbar does.
            front.SetBinding(BindableObject.BindingContextProperty, FromTemplatedParent("BindingContext"));
            front.SetBinding(ContentView.ContentProperty, FromTemplatedParent("FrontContent"));
            grid.Children.Add(front, 0, 0);
            Grid.SetRowSpan(front, 2);
        }

        /// <summary>
        /// Registers the navbar under its name, so the templated control finds it with
        /// GetTemplateChild.
        /// </summary>
        private static void NameScopeNavBar(Grid grid)
        {
            var nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(grid, nameScope);
            foreach (var child in grid.Children)
            {
                if (child is CustomNavView navView)
                {
                    ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName(TabContentView.NavBarTemplateChildName, navView);
                }
            }
        }

        /// <summary>
        /// A size request of 0 (not set on the popup) leaves the frame to size itself.
        /// </summary>
        private static readonly IValueConverter UnsetWhenZero = new SizeRequestConverter();

        private sealed class SizeRequestConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => value is double size && size > 0 ? size : -1d;

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => throw new System.NotSupportedException();
        }

        private static Grid BuildPopupFrame(View content)
        {
            var frame = new Frame
            {
                BackgroundColor = Color.White,
                CornerRadius = 8,
                Padding = new Thickness(16),
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = content
            };
            frame.SetBinding(VisualElement.WidthRequestProperty, new Binding("ContentWidthRequest", source: RelativeBindingSource.TemplatedParent, converter: UnsetWhenZero));
            frame.SetBinding(VisualElement.HeightRequestProperty, new Binding("ContentHeightRequest", source: RelativeBindingSource.TemplatedParent, converter: UnsetWhenZero));
            frame.SetBinding(Frame.HasShadowProperty, FromTemplatedParent("IsFrameVisible"));

            var root = new Grid { Padding = new Thickness(24) };
            root.Children.Add(frame);
            return root;
        }
    }
}
