/*
 * Builds the "my store" tab in code: a map header, a row of call, route and plan actions, opening
 * hours with exceptional openings and closings, fuel prices, specialised shops, applications, a
 * website button and social networks. These sit in a pull-to-refresh scroll view with an activity
 * indicator layered over it. Nearly every value and command comes from bindings to property paths
 * on the binding context, such as Magasin.Horaires, HasCarburant or RefreshCommand, so the view
 * holds no data of its own. InitializeComponent must run first: it registers the view in its own
 * name scope and adds the local styles that the row templates later look up by key. List rows come
 * from DataTemplates that are built only when items appear. Each row has a full-size button that
 * sends the item as a parameter to a command on the view's binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Bill.Controls.Navigation;
using Bill.Data;
using Bill.Controls;
using Bill.Controls.Buttons;
using Bill.Controls.Containers;
using Bill.Models.Magasin;
using Bill.Converters;
using Bill.Models.Partenaire;
using Bill.AttachedProperties;
using Bill.Controls.Images;
using FFImageLoading.Forms;
using Xamarin.Forms.Internals;

namespace Bill.UI.Magasin
{
    [Xamarin.Forms.Xaml.XamlFilePath("UI/Magasin/MagasinView.xaml")]
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MagasinView : TabContentView
    {
        /// <summary>
        /// Reads only the application-level dictionary, so keys added to this view's own Resources
        /// are never found here. Callers cast the result to the type the target property needs.
        /// </summary>
        private static object AppResource(string key)
        {
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// The main grid has one fixed 276-unit map row, then seven auto rows filled in this order:
        /// actions (1), hours (2), fuel (3), specialised shops (4), applications (5), website
        /// button (6) and social networks (7). A new section needs its own row. The keyless Frame
        /// style is implicit, so it applies to the Frames in this view. The plan column's width
        /// follows HasMapMagActivated through ShowHideColumnConverter, and the plan button and its
        /// separator hide on the same flag. The vertical separators are placed at the start of
        /// columns 1 and 2, so each one draws the left edge of its column.
        /// </summary>
        private void InitializeComponent()
        {
            MagasinViewInstance = this;
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName(nameof(MagasinViewInstance), this);

            SetBinding(TabContentView.TitleProperty, "MagasinName");
            SetBinding(TabContentView.SubTitleProperty, "MagasinHoraire");
            SetValue(AccessibilityProperty.VoiceOverProperty, "Mon magasin");
            NavBarIcon = "commun_navigationBar_magasinGris";
            AutomationId = "MagasinView";

            var changeButton = new NavbarActionButton();
            changeButton.SetBinding(VisualElement.IsVisibleProperty, "IsNetworkConnected");
            changeButton.SetValue(Button.TextProperty, TextResources.Magasin_MonMagasin_Changer);
            changeButton.SetBinding(Button.CommandProperty, "ChangeMagasinCommand");
            NavButtons = changeButton;

            // Resources
            var boxViewSeparatorStyle = new Style(typeof(BoxView));
            boxViewSeparatorStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppResource("TormeliaBackgroundColor") });
            Resources.Add("BoxViewSeparatorStyle", boxViewSeparatorStyle);

            var horizontalSeparatorStyle = new Style(typeof(BoxView)) { BasedOn = boxViewSeparatorStyle };
            horizontalSeparatorStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d });
            horizontalSeparatorStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 20d) });
            Resources.Add("HorizontalBoxViewSeparatorStyle", horizontalSeparatorStyle);

            var verticalSeparatorStyle = new Style(typeof(BoxView)) { BasedOn = boxViewSeparatorStyle };
            verticalSeparatorStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 1d });
            Resources.Add("VerticalBoxViewSeparatorStyle", verticalSeparatorStyle);

            var frameStyle = new Style(typeof(Frame));
            frameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = false });
            frameStyle.Setters.Add(new Setter { Property = Frame.CornerRadiusProperty, Value = 0f });
            frameStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0d) });
            frameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 10d, 0d, 0d) });
            frameStyle.Setters.Add(new Setter { Property = Layout.IsClippedToBoundsProperty, Value = true });
            Resources.Add(frameStyle);

            var showHideColumnConverter = new ShowHideColumnConverter();
            Resources.Add("ShowHideColumnConverter", showHideColumnConverter);

            // Page
            var rootGrid = new Grid();
            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

            var scrollView = new ScrollView();
            scrollView.BackgroundColor = (Color)AppResource("TormeliaBackgroundColor");

            var mainGrid = new Grid
            {
                Padding = new Thickness(0d, 0d, 0d, 30d),
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(276d) });
            for (int i = 0; i < 7; i++)
            {
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            // Map
            var mapView = new MapItineraryView();
            mapView.SetBinding(MapItineraryView.BindableCenterProperty, "CameraPosition");
            mapView.SetBinding(MapItineraryView.BindablePinsProperty, "Pins");
            mapView.SetBinding(MapItineraryView.LabelAddressProperty, "Magasin.AddressToDisplay");
            mapView.SetBinding(MapItineraryView.MapPopupCommandProperty, "MapPopupCommand");
            mainGrid.Children.Add(mapView);

            // Actions
            var actionsGrid = new Grid { ColumnSpacing = 0d, RowSpacing = 0d };
            Grid.SetRow(actionsGrid, 1);
            actionsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            actionsGrid.RowDefinitions.Add(new RowDefinition());
            actionsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var planColumn = new ColumnDefinition();
            planColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("HasMapMagActivated", converter: showHideColumnConverter));
            actionsGrid.ColumnDefinitions.Add(planColumn);

            var topSeparator = new BoxView { Margin = new Thickness(0d), Style = horizontalSeparatorStyle };
            Grid.SetColumnSpan(topSeparator, 3);
            actionsGrid.Children.Add(topSeparator);

            var callButton = new ActionButton();
            Grid.SetRow(callButton, 1);
            callButton.SetValue(ActionButton.ImageProperty, "icone_telephone");
            callButton.SetBinding(VisualElement.IsEnabledProperty, "HasPhoneNumber");
            callButton.SetValue(ActionButton.TextProperty, TextResources.Magasin_MonMagasin_Appeler);
            callButton.SetBinding(ActionButton.CommandProperty, "CallMagasinCommand");
            actionsGrid.Children.Add(callButton);

            var roadMapButton = new ActionButton();
            Grid.SetRow(roadMapButton, 1);
            Grid.SetColumn(roadMapButton, 1);
            roadMapButton.SetValue(ActionButton.ImageProperty, "icone_itineraire");
            roadMapButton.SetValue(ActionButton.TextProperty, TextResources.Magasin_MonMagasin_Itineraire);
            roadMapButton.SetBinding(ActionButton.CommandProperty, "RoadMapCommand");
            actionsGrid.Children.Add(roadMapButton);

            var roadMapSeparator = new BoxView { HorizontalOptions = LayoutOptions.Start, Style = verticalSeparatorStyle };
            Grid.SetRow(roadMapSeparator, 1);
            Grid.SetColumn(roadMapSeparator, 1);
            actionsGrid.Children.Add(roadMapSeparator);

            var planButton = new ActionButton();
            Grid.SetRow(planButton, 1);
            Grid.SetColumn(planButton, 2);
            planButton.SetValue(ActionButton.ImageProperty, "icone_plan");
            planButton.SetBinding(VisualElement.IsVisibleProperty, "HasMapMagActivated");
            planButton.SetValue(ActionButton.TextProperty, TextResources.Magasin_MonMagasin_Plan);
            planButton.SetBinding(ActionButton.CommandProperty, "LoadPlanMagasinCommand");
            actionsGrid.Children.Add(planButton);

            var planSeparator = new BoxView { HorizontalOptions = LayoutOptions.Start, Style = verticalSeparatorStyle };
            Grid.SetRow(planSeparator, 1);
            Grid.SetColumn(planSeparator, 2);
            planSeparator.SetBinding(VisualElement.IsVisibleProperty, "HasMapMagActivated");
            actionsGrid.Children.Add(planSeparator);

            var bottomSeparator = new BoxView { Margin = new Thickness(0d), Style = horizontalSeparatorStyle };
            Grid.SetRow(bottomSeparator, 2);
            Grid.SetColumnSpan(bottomSeparator, 3);
            actionsGrid.Children.Add(bottomSeparator);

            mainGrid.Children.Add(actionsGrid);

            // Opening hours
            var horairesFrame = new Frame();
            Grid.SetRow(horairesFrame, 2);
            var horairesStack = new StackLayout { Spacing = 0d };

            var horairesHeader = new StackLayout
            {
                Padding = new Thickness(19d, 17d, 19d, 0d),
                Spacing = 15d,
                Orientation = StackOrientation.Horizontal
            };
            var horairesIcon = new ImageExtended { WidthRequest = 26d, HeightRequest = 26d };
            horairesIcon.TintColor = (Color)AppResource("TormeliaPrimaryColor");
            horairesIcon.Source = "icone_horloge";
            horairesHeader.Children.Add(horairesIcon);
            var horairesTitle = new Label();
            horairesTitle.FontSize = (double)AppResource("FontSizeBody1");
            horairesTitle.FontFamily = (string)AppResource("SemiBoldFont");
            horairesTitle.TextColor = (Color)AppResource("TormeliaPrimaryColor");
            horairesTitle.Text = TextResources.Magasin_MonMagasin_Horaires;
            horairesHeader.Children.Add(horairesTitle);
            horairesStack.Children.Add(horairesHeader);

            var ouverturesSeparator = new BoxView { Style = horizontalSeparatorStyle };
            ouverturesSeparator.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasOuvertureExceptionnel");
            horairesStack.Children.Add(ouverturesSeparator);

            var ouverturesTitle = new Label { Padding = new Thickness(30d, 0d) };
            ouverturesTitle.FontSize = (double)AppResource("FontSizeSubtitle1");
            ouverturesTitle.FontFamily = (string)AppResource("SemiBoldFont");
            ouverturesTitle.TextColor = (Color)AppResource("TormeliaSecondaryColor");
            ouverturesTitle.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasOuvertureExceptionnel");
            ouverturesTitle.Text = TextResources.Magasin_MonMagasin_OuverturesExceptionnelles;
            horairesStack.Children.Add(ouverturesTitle);

            var ouverturesCarousel = new CarouselViewControlExtended();
            ouverturesCarousel.SetValue(View.MarginProperty, new Thickness(0d, 9d, 0d, 0d));
            ouverturesCarousel.SetValue(Layout.PaddingProperty, new Thickness(30d, 0d));
            ouverturesCarousel.SetValue(VisualElement.HeightRequestProperty, 42d);
            ouverturesCarousel.SetValue(CarouselViewControlExtended.IndicatorsMarginProperty, new Thickness(0d, 0d, 0d, -4d));
            ouverturesCarousel.SetValue(CarouselViewControlExtended.IndicatorsHorizontalOptionsProperty, LayoutOptions.Start);
            ouverturesCarousel.SetValue(CarouselViewControlExtended.IndicatorsVisibilityProperty, CarouselViewControlExtended.CarouselIndicatorsVisibility.OnlyIfNeeded);
            ouverturesCarousel.IndicatorDisplayedMaxPageCount = 10;
            ouverturesCarousel.IndicatorDisplayedMinPageCount = 0;
            ouverturesCarousel.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasOuvertureExceptionnel");
            ouverturesCarousel.SetBinding(CarouselViewControlExtended.ItemsSourceProperty, "Magasin.OuvertureExceptionnels");
            ouverturesCarousel.SetValue(CarouselViewControlExtended.ItemTemplateProperty, CreateHoraireExceptionelTemplate());
            horairesStack.Children.Add(ouverturesCarousel);

            var fermeturesSeparator = new BoxView { Style = horizontalSeparatorStyle };
            fermeturesSeparator.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasFermetureExceptionnels");
            horairesStack.Children.Add(fermeturesSeparator);

            var fermeturesTitle = new Label { Padding = new Thickness(30d, 0d) };
            fermeturesTitle.FontSize = (double)AppResource("FontSizeSubtitle1");
            fermeturesTitle.FontFamily = (string)AppResource("SemiBoldFont");
            fermeturesTitle.TextColor = (Color)AppResource("TormeliaSecondaryColor");
            fermeturesTitle.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasFermetureExceptionnels");
            fermeturesTitle.Text = TextResources.Magasin_MonMagasin_FermeturesExceptionnelles;
            horairesStack.Children.Add(fermeturesTitle);

            var fermeturesCarousel = new CarouselViewControlExtended();
            fermeturesCarousel.SetValue(View.MarginProperty, new Thickness(0d, 9d, 0d, 0d));
            fermeturesCarousel.SetValue(Layout.PaddingProperty, new Thickness(30d, 0d));
            fermeturesCarousel.SetValue(VisualElement.HeightRequestProperty, 42d);
            fermeturesCarousel.SetValue(CarouselViewControlExtended.IndicatorsMarginProperty, new Thickness(0d, 0d, 0d, -4d));
            fermeturesCarousel.SetValue(CarouselViewControlExtended.IndicatorsHorizontalOptionsProperty, LayoutOptions.Start);
            fermeturesCarousel.SetValue(CarouselViewControlExtended.IndicatorsVisibilityProperty, CarouselViewControlExtended.CarouselIndicatorsVisibility.OnlyIfNeeded);
            fermeturesCarousel.IndicatorDisplayedMaxPageCount = 10;
            fermeturesCarousel.IndicatorDisplayedMinPageCount = 0;
            fermeturesCarousel.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasFermetureExceptionnels");
            fermeturesCarousel.SetBinding(CarouselViewControlExtended.ItemsSourceProperty, "Magasin.FermetureExceptionnels");
            fermeturesCarousel.SetValue(CarouselViewControlExtended.ItemTemplateProperty, CreateHoraireExceptionelTemplate());
            horairesStack.Children.Add(fermeturesCarousel);

            horairesStack.Children.Add(new BoxView { Style = horizontalSeparatorStyle });

            var horairesView = new HorairesView();
            horairesView.SetValue(Layout.PaddingProperty, new Thickness(30d, 0d, 30d, 20d));
            horairesView.SetBinding(HorairesView.HorairesProperty, "Magasin.Horaires");
            horairesStack.Children.Add(horairesView);

            horairesFrame.Content = horairesStack;
            mainGrid.Children.Add(horairesFrame);

            // Fuel
            var carburantFrame = new Frame();
            Grid.SetRow(carburantFrame, 3);
            carburantFrame.SetBinding(VisualElement.IsVisibleProperty, "HasCarburant");
            var carburantStack = new StackLayout { Spacing = 0d };

            var carburantHeader = new StackLayout
            {
                Padding = new Thickness(19d, 17d, 19d, 0d),
                Spacing = 15d,
                Orientation = StackOrientation.Horizontal
            };
            var carburantIcon = new ImageExtended { WidthRequest = 26d, HeightRequest = 26d };
            carburantIcon.TintColor = (Color)AppResource("TormeliaPrimaryColor");
            carburantIcon.Source = "icone_carburant";
            carburantHeader.Children.Add(carburantIcon);
            var carburantTitle = new Label();
            carburantTitle.FontSize = (double)AppResource("FontSizeBody1");
            carburantTitle.FontFamily = (string)AppResource("SemiBoldFont");
            carburantTitle.TextColor = (Color)AppResource("TormeliaPrimaryColor");
            carburantTitle.Text = TextResources.Magasin_MonMagasin_CarburantTitre;
            carburantHeader.Children.Add(carburantTitle);
            carburantStack.Children.Add(carburantHeader);

            carburantStack.Children.Add(new BoxView { Style = horizontalSeparatorStyle });

            var carburantList = new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 10d),
                Padding = new Thickness(30d, 0d),
                Spacing = 26d
            };
            carburantList.SetBinding(BindableLayout.ItemsSourceProperty, "InfoCarburants.Carburants");
            carburantList.SetBinding(VisualElement.IsVisibleProperty, "HasCarburant");
            BindableLayout.SetItemTemplate(carburantList, CreateCarburantTemplate());
            carburantStack.Children.Add(carburantList);

            var carburantInfos = new Label();
            carburantInfos.LineHeight = (double)AppResource("LineHeightLarge");
            carburantInfos.Padding = new Thickness(30d, 24d, 30d, 20d);
            carburantInfos.HorizontalOptions = LayoutOptions.Start;
            carburantInfos.HorizontalTextAlignment = TextAlignment.Start;
            carburantInfos.FontSize = (double)AppResource("FontSizeBody2");
            carburantInfos.SetBinding(Label.TextProperty, "InfoCarburants.Infos");
            carburantStack.Children.Add(carburantInfos);

            carburantFrame.Content = carburantStack;
            mainGrid.Children.Add(carburantFrame);

            // Specialised shops
            var conceptsFrame = new Frame();
            Grid.SetRow(conceptsFrame, 4);
            conceptsFrame.SetBinding(VisualElement.IsVisibleProperty, "HasConcepts");
            var conceptsStack = new StackLayout { Spacing = 0d };

            var conceptsHeader = new StackLayout
            {
                Padding = new Thickness(19d, 17d, 19d, 0d),
                Spacing = 15d,
                Orientation = StackOrientation.Horizontal
            };
            var conceptsIcon = new ImageExtended { WidthRequest = 26d, HeightRequest = 26d };
            conceptsIcon.TintColor = (Color)AppResource("TormeliaPrimaryColor");
            conceptsIcon.Source = "icone_concepts";
            conceptsHeader.Children.Add(conceptsIcon);
            var conceptsTitle = new Label();
            conceptsTitle.FontSize = (double)AppResource("FontSizeBody1");
            conceptsTitle.FontFamily = (string)AppResource("SemiBoldFont");
            conceptsTitle.TextColor = (Color)AppResource("TormeliaPrimaryColor");
            conceptsTitle.Text = TextResources.Magasin_MonMagasin_MagasinSpecialisesTitre;
            conceptsHeader.Children.Add(conceptsTitle);
            conceptsStack.Children.Add(conceptsHeader);

            conceptsStack.Children.Add(new BoxView { Margin = new Thickness(0d, 20d, 0d, 0d), Style = horizontalSeparatorStyle });

            var conceptsList = new StackLayout { Spacing = 0d };
            conceptsList.SetBinding(BindableLayout.ItemsSourceProperty, "Magasin.Concepts");
            BindableLayout.SetItemTemplate(conceptsList, new DataTemplate(new he { parentValues = new object[] { this }, root = this }.LoadDataTemplate));
            conceptsStack.Children.Add(conceptsList);

            conceptsFrame.Content = conceptsStack;
            mainGrid.Children.Add(conceptsFrame);

            // Applications
            var applicationsFrame = new Frame();
            Grid.SetRow(applicationsFrame, 5);
            applicationsFrame.SetBinding(VisualElement.IsVisibleProperty, "HasApplications");
            var applicationsStack = new StackLayout { Spacing = 0d };

            var applicationsHeader = new StackLayout
            {
                Padding = new Thickness(19d, 17d, 19d, 0d),
                Spacing = 15d,
                Orientation = StackOrientation.Horizontal
            };
            var applicationsIcon = new ImageExtended { WidthRequest = 26d, HeightRequest = 26d };
            applicationsIcon.TintColor = (Color)AppResource("TormeliaPrimaryColor");
            applicationsIcon.Source = "icone_applications";
            applicationsHeader.Children.Add(applicationsIcon);
            var applicationsTitle = new Label();
            applicationsTitle.FontSize = (double)AppResource("FontSizeBody1");
            applicationsTitle.FontFamily = (string)AppResource("SemiBoldFont");
            applicationsTitle.TextColor = (Color)AppResource("TormeliaPrimaryColor");
            applicationsTitle.Text = TextResources.Magasin_MonMagasin_Applications;
            applicationsHeader.Children.Add(applicationsTitle);
            applicationsStack.Children.Add(applicationsHeader);

            applicationsStack.Children.Add(new BoxView { Margin = new Thickness(0d, 20d, 0d, 0d), Style = horizontalSeparatorStyle });

            var applicationsList = new StackLayout { Spacing = 0d };
            applicationsList.SetBinding(BindableLayout.ItemsSourceProperty, "Magasin.Applications");
            BindableLayout.SetItemTemplate(applicationsList, CreatePartenaireItemTemplate());
            applicationsStack.Children.Add(applicationsList);

            applicationsFrame.Content = applicationsStack;
            mainGrid.Children.Add(applicationsFrame);

            // Website
            var siteButton = new Button { Margin = new Thickness(20d, 18d, 20d, 8d) };
            Grid.SetRow(siteButton, 6);
            siteButton.Style = (Style)AppResource("ActionButton");
            siteButton.Text = TextResources.Magasin_MonMagasin_SiteTitre;
            siteButton.SetBinding(Button.CommandProperty, "GoToSitesCommand");
            mainGrid.Children.Add(siteButton);

            // Social networks
            var socialFrame = new Frame { Padding = new Thickness(0d) };
            Grid.SetRow(socialFrame, 7);
            socialFrame.SetBinding(VisualElement.IsVisibleProperty, "HasReseauxSociaux");
            var socialList = new StackLayout { Spacing = 0d };
            socialList.SetBinding(BindableLayout.ItemsSourceProperty, "ListKnowedSocialNetwork");
            BindableLayout.SetItemTemplate(socialList, CreateSocialNetworkTemplate());
            socialFrame.Content = socialList;
            mainGrid.Children.Add(socialFrame);

            scrollView.Content = mainGrid;
            refreshView.Content = scrollView;
            rootGrid.Children.Add(refreshView);
            rootGrid.Children.Add(new ActivityIndicatorView());
            Content = rootGrid;
        }

        /// <summary>
        /// Set to this at the start of InitializeComponent and registered under its own name in the
        /// view's name scope. The concept row template finds the view through that registration to
        /// reach GoToConceptCommand on the view's binding context.
        /// </summary>
        private MagasinView MagasinViewInstance;

        #region Private methods

        /// <summary>
        /// Used by both the exceptional openings carousel and the exceptional closings carousel.
        /// Each call returns a separate template.
        /// </summary>
        private DataTemplate CreateHoraireExceptionelTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    VerticalOptions = LayoutOptions.Start
                };
                // A dynamic resource, so the colour follows later changes to
                // TormeliaSecondaryColor, unlike the one-time AppResource reads in
                // InitializeComponent.
                label.SetDynamicResource(Label.TextColorProperty, "TormeliaSecondaryColor");
                label.SetBinding(Label.TextProperty, nameof(Horaire.HoraireExceptionelDisplay));
                return label;
            });
        }

        /// <summary>
        /// Each fuel row has three columns: a colour swatch in an auto column, the title in the
        /// star column that takes the leftover width, and the price in an auto column on the right.
        /// </summary>
        private DataTemplate CreateCarburantTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                // A 21 by 21 rounded square filled with the item's Color.
                var colorBox = new BoxView
                {
                    WidthRequest = 21d,
                    HeightRequest = 21d,
                    VerticalOptions = LayoutOptions.Center,
                    CornerRadius = new CornerRadius(4)
                };
                colorBox.SetBinding(VisualElement.BackgroundColorProperty, nameof(Carburant.Color));
                grid.Children.Add(colorBox);

                var titleLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(titleLabel, 1);
                titleLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeBody1");
                titleLabel.SetDynamicResource(Label.FontFamilyProperty, "SemiBoldFont");
                titleLabel.SetBinding(Label.TextProperty, nameof(Carburant.Titre));
                grid.Children.Add(titleLabel);

                // The font family is set directly by its name, not looked up from resources like
                // the other fonts.
                var priceLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = "EdouardBeta"
                };
                Grid.SetColumn(priceLabel, 2);
                priceLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeH6");
                priceLabel.SetDynamicResource(Label.TextColorProperty, "TormeliaPrimaryColor");
                // The format appends the unit, so a Prix that prints as 1.85 is shown as "1.85
                // €/L".
                priceLabel.SetBinding(Label.TextProperty, nameof(Carburant.Prix), stringFormat: "{0} €/L");
                grid.Children.Add(priceLabel);

                return grid;
            });
        }

        #endregion

        private sealed partial class he
        {
            /// <summary>
            /// A borderless white button fills the 60-high row and catches taps. The
            /// input-transparent grid drawn on top shows the logo, name, separator and chevron, and
            /// lets touches pass through to the button.
            /// </summary>
            internal object LoadDataTemplate()
            {
                Grid result = new Grid
                {
                    HeightRequest = 60d
                };

                Button button = new Button
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 0,
                    BorderWidth = 0d
                };
                // The row's own binding context is the concept item, so the command is reached
                // through the view found by name. The path BindingContext.GoToConceptCommand is
                // resolved against that view.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.GoToConceptCommand", source: FindReference("MagasinViewInstance")));
                // The "." path passes the concept item itself as the command parameter.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                result.Children.Add(button);

                Grid grid = new Grid
                {
                    Padding = new Thickness(20d, 0d, 26d, 0d),
                    ColumnSpacing = 10d,
                    InputTransparent = true
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                WebImage webImage = new WebImage
                {
                    WidthRequest = 40d,
                    HeightRequest = 40d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                webImage.SetBinding(CachedImage.SourceProperty, new Binding("UrlLogo"));
                grid.Children.Add(webImage);

                Label label = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(label, 1);
                // Looked up once, when the row is built. FontSizeSubtitle1 is not in the view's
                // dictionary, so it comes from the application fallback. The separator style
                // further down is found in the view's own Resources.
                label.FontSize = (double)FindResource("FontSizeSubtitle1");
                label.FontFamily = (string)FindResource("SemiBoldFont");
                label.SetBinding(Label.TextProperty, new Binding("DisplayedName"));
                grid.Children.Add(label);

                // The negative 30 horizontal margin pushes the line out past the grid's 20 and 26
                // side padding.
                BoxView boxView = new BoxView
                {
                    Margin = new Thickness(-30d, 0d),
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetColumnSpan(boxView, 3);
                boxView.Style = (Style)FindResource("HorizontalBoxViewSeparatorStyle");
                grid.Children.Add(boxView);

                Image image = new Image
                {
                    HeightRequest = 13d,
                    Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("chevron_cta")
                };
                Grid.SetColumn(image, 2);
                grid.Children.Add(image);

                result.Children.Add(grid);
                return result;
            }

            /// <summary>
            /// Goes through parentValues in order and returns the first non-null match from any
            /// element's name scope, or null if none has one. Here parentValues holds only the
            /// view, so the search ends on the instance registered in InitializeComponent.
            /// </summary>
            private object FindReference(string name)
            {
                foreach (object value in parentValues)
                {
                    if (value is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope)
                    {
                        object found = scope.FindByName(name);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Checks each parent's own Resources before the application dictionary, so local keys
            /// such as HorizontalBoxViewSeparatorStyle win over application ones.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (object value in parentValues)
                {
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object resource))
                    {
                        return resource;
                    }
                }
                return Application.Current.Resources[key];
            }
        }

        private sealed partial class he
        {
            /// <summary>
            /// Set when the template is created to an array holding only the view. Both lookups
            /// search it in order.
            /// </summary>
            internal object[] parentValues;

            internal MagasinView root;
        }

        /// <summary>
        /// Checks the view's dictionary first, then the application's, and returns null when
        /// neither holds the key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Uses the same layout as the concept rows, but binds LogoImgURL and Name and reaches its
        /// command without a name lookup.
        /// </summary>
        private DataTemplate CreatePartenaireItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var container = new Grid { HeightRequest = 60 };

                var button = new Button
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 0,
                    BorderWidth = 0
                };
                // Inside the lambda, this is the MagasinView, so the path resolves against the
                // view's binding context even though the row's own context is the application
                // item.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.GoToApplicationCommand", source: this));
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                container.Children.Add(button);

                var content = new Grid
                {
                    Padding = new Thickness(20, 0, 26, 0),
                    ColumnSpacing = 10,
                    InputTransparent = true
                };
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                content.ColumnDefinitions.Add(new ColumnDefinition());
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var logo = new WebImage
                {
                    WidthRequest = 40,
                    HeightRequest = 40,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                logo.SetBinding(CachedImage.SourceProperty, "LogoImgURL");
                content.Children.Add(logo);

                var name = new Label { VerticalOptions = LayoutOptions.Center };
                Grid.SetColumn(name, 1);
                // Font values are read once per row through FindResource and are not updated
                // afterwards.
                name.FontSize = (double)FindResource("FontSizeSubtitle1");
                name.FontFamily = (string)FindResource("SemiBoldFont");
                name.SetBinding(Label.TextProperty, "Name");
                content.Children.Add(name);

                var separator = new BoxView
                {
                    Margin = new Thickness(-30, 0),
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetColumnSpan(separator, 3);
                separator.Style = (Style)FindResource("HorizontalBoxViewSeparatorStyle");
                content.Children.Add(separator);

                var chevron = new Image
                {
                    HeightRequest = 13,
                    Source = "chevron_cta"
                };
                Grid.SetColumn(chevron, 2);
                content.Children.Add(chevron);

                container.Children.Add(content);
                return container;
            });
        }

        /// <summary>
        /// Each row shows an icon and a description in two columns, with no chevron, and its
        /// separator spans both columns.
        /// </summary>
        private DataTemplate CreateSocialNetworkTemplate()
        {
            return new DataTemplate(() =>
            {
                var root = new Grid { HeightRequest = 60d };

                var button = new Button
                {
                    BackgroundColor = Color.White,
                    CornerRadius = 0,
                    BorderWidth = 0d
                };
                // Bound to the view itself, as in the application rows, so ReseauxSocialCommand
                // receives the social network item as its parameter.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.ReseauxSocialCommand", source: this));
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                root.Children.Add(button);

                var content = new Grid
                {
                    Padding = new Thickness(16d, 0d),
                    ColumnSpacing = 20d,
                    InputTransparent = true
                };
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                content.ColumnDefinitions.Add(new ColumnDefinition());

                var image = new Image
                {
                    WidthRequest = 25d,
                    HeightRequest = 25d,
                    VerticalOptions = LayoutOptions.Center
                };
                image.SetBinding(Image.SourceProperty, new Binding("Image"));
                content.Children.Add(image);

                var label = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = (string)GetStaticResource("SemiBoldFont"),
                    FontSize = (double)GetStaticResource("FontSizeSubtitle1"),
                    TextColor = (Color)GetStaticResource("TormeliaPrimaryColor")
                };
                Grid.SetColumn(label, 1);
                label.SetBinding(Label.TextProperty, new Binding("Description"));
                content.Children.Add(label);

                // The negative 20 margin pushes the line out past the grid's 16-unit side padding
                // to the row edges.
                var separator = new BoxView
                {
                    Margin = new Thickness(-20d, 0d),
                    VerticalOptions = LayoutOptions.End,
                    Style = (Style)GetStaticResource("HorizontalBoxViewSeparatorStyle")
                };
                Grid.SetColumnSpan(separator, 2);
                content.Children.Add(separator);

                root.Children.Add(content);
                return root;
            });
        }

        /// <summary>
        /// Uses the same lookup order as FindResource: the view's own dictionary first, then the
        /// application's.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
