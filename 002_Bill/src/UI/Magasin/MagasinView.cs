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

namespace Bill.UI.Magasin
{
    [Xamarin.Forms.Xaml.XamlFilePath("UI/Magasin/MagasinView.xaml")]
    public partial class MagasinView : TabContentView
    {
        public MagasinView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads Application.Current.Resources, so app resources must be loaded before this view is
        /// built; callers cast the result, so a missing or mistyped key fails here.
        /// </summary>
        private static object AppResource(string key)
        {
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the whole tab in code: row 0 is the 276-high map, rows 1 to 7 hold actions,
        /// hours, fuel, shops, apps, website and social networks.
        /// </summary>
        private void InitializeComponent()
        {
            MagasinViewInstance = this;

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
            ouverturesCarousel.SetValue(CarouselViewControlExtended.ItemTemplateProperty, new DataTemplate(LoadOuvertureExceptionnelleItem));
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
            fermeturesCarousel.SetValue(CarouselViewControlExtended.ItemTemplateProperty, new DataTemplate(LoadFermetureExceptionnelleItem));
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
            BindableLayout.SetItemTemplate(carburantList, new DataTemplate(LoadCarburantItem));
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
            BindableLayout.SetItemTemplate(conceptsList, new DataTemplate(LoadConceptItem));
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
            BindableLayout.SetItemTemplate(applicationsList, new DataTemplate(LoadApplicationItem));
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
            BindableLayout.SetItemTemplate(socialList, new DataTemplate(LoadSocialNetworkItem));
            socialFrame.Content = socialList;
            mainGrid.Children.Add(socialFrame);

            scrollView.Content = mainGrid;
            refreshView.Content = scrollView;
            rootGrid.Children.Add(refreshView);
            rootGrid.Children.Add(new ActivityIndicatorView());
            Content = rootGrid;
        }
    }
}
