/*
 * Builds a store details page entirely in code: a map, an address card with action buttons,
 * opening hours with carousels of exceptional openings and closings, fuel stations, concepts,
 * social networks and a website button. Every value and command reaches the views through bindings
 * to the page's binding context. InitializeComponent registers the page in its name scope under
 * "MagasinViewInstance", so that the social network item template can reach the page's context
 * from inside a per-item context. Page-level styles go into Resources before any view looks them
 * up through GetStaticResource, so that order has to stay. DataTemplate calls the factory methods
 * at the end of the file once for each item in a bound list.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Bill.Controls.Navigation;
using Bill.UI.Magasin;
using System.Collections.Generic;
using Bill.AttachedProperties;
using Bill.Business.Resources;
using Bill.Controls.Containers;
using Bill.Controls.Images;
using Bill.Views.Magasin.Concept;
using Xamarin.Forms.Internals;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Bill.Business.Models.Magasin;
using System.Runtime.CompilerServices;
using System.Reactive.Linq;

namespace Bill.Views.Magasin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MagasinPage : Bill.Controls.Navigation.ContentPageBase
    {
        /// <summary>
        /// Set to the page itself in InitializeComponent.
        /// </summary>
        private MagasinPage MagasinViewInstance;

        /// <summary>
        /// The page is built in code by InitializeComponent; no view model is bound here.
        /// </summary>
        public MagasinPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("MagasinViewInstance", this);
            if (StyleId == null)
                StyleId = "MagasinViewInstance";
            MagasinViewInstance = this;

            this.SetBinding(Page.TitleProperty, "MagasinName");
            SetValue(AccessibilityProperty.VoiceOverProperty, "Mon magasin");
            SetValue(ContentPageBase.HasBackButtonProperty, true);
            SetValue(Element.AutomationIdProperty, "MagasinView");

            // Navigation bar: change store link
            var changeMagasinGrid = new Grid
            {
                Padding = new Thickness(4, 4, 4, 18)
            };
            var changeMagasinTap = new TapGestureRecognizer();
            changeMagasinTap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeMagasinCommand");
            changeMagasinGrid.GestureRecognizers.Add(changeMagasinTap);
            var changeMagasinLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.End,
                FontFamily = (string)GetStaticResource("SemiBoldFont"),
                TextColor = (Color)GetStaticResource("TormeliaPrimaryColor"),
                TextDecorations = TextDecorations.Underline
            };
            changeMagasinLabel.SetBinding(VisualElement.IsVisibleProperty, "IsNetworkConnected");
            changeMagasinLabel.Text = TextResources.Magasin_MonMagasin_Changer;
            changeMagasinGrid.Children.Add(changeMagasinLabel);
            SetValue(ContentPageBase.CustomNavigationButtonsProperty, changeMagasinGrid);
            SetValue(ContentPageBase.SubTitleCustomViewProperty, new MagasinOpeningStateView());

            // Page resources
            var boxViewSeparatorStyle = new Style(typeof(BoxView));
            boxViewSeparatorStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetStaticResource("TormeliaBackgroundColor") });
            Resources.Add("BoxViewSeparatorStyle", boxViewSeparatorStyle);

            var horizontalBoxViewSeparatorStyle = new Style(typeof(BoxView))
            {
                BasedOn = (Style)GetStaticResource("BoxViewSeparatorStyle")
            };
            horizontalBoxViewSeparatorStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d });
            Resources.Add("HorizontalBoxViewSeparatorStyle", horizontalBoxViewSeparatorStyle);

            var verticalBoxViewSeparatorStyle = new Style(typeof(BoxView))
            {
                BasedOn = (Style)GetStaticResource("BoxViewSeparatorStyle")
            };
            verticalBoxViewSeparatorStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 1d });
            Resources.Add("VerticalBoxViewSeparatorStyle", verticalBoxViewSeparatorStyle);

            var frameStyle = new Style(typeof(Frame));
            frameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = false });
            frameStyle.Setters.Add(new Setter { Property = Frame.CornerRadiusProperty, Value = 0f });
            frameStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(0) });
            frameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 10, 0, 0) });
            frameStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.IsClippedToBoundsProperty, Value = true });
            Resources.Add(frameStyle);

            // Page content
            var rootGrid = new Grid();
            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing", BindingMode.TwoWay));
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

            var scrollView = new ScrollView
            {
                BackgroundColor = (Color)GetStaticResource("TormeliaBackgroundColor")
            };
            var contentStack = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 30),
                Spacing = 10
            };

            // Map
            var mapItineraryView = new MapItineraryView
            {
                HeightRequest = 220
            };
            mapItineraryView.SetBinding(MapItineraryView.BindableCenterProperty, "CameraPosition");
            mapItineraryView.SetBinding(MapItineraryView.BindablePinsProperty, "Pins");
            mapItineraryView.SetBinding(MapItineraryView.MapPopupCommandProperty, "MapPopupCommand");
            contentStack.Children.Add(mapItineraryView);

            // Address frame
            var addressFrame = new Frame
            {
                Margin = new Thickness(10, -74, 10, 0),
                Padding = new Thickness(0),
                CornerRadius = 6f
            };
            var addressGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 80 },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            var addressImage = new ImageExtended
            {
                Margin = new Thickness(0, 16, 16, 0),
                WidthRequest = 26,
                HeightRequest = 32,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            addressImage.TintColor = (Color)GetStaticResource("TormeliaDisabledColor");
            addressImage.Source = "magasin_header_adresse";
            addressGrid.Children.Add(addressImage);

            var addressTitleLabel = new Label
            {
                Padding = new Thickness(14, 22, 0, 22),
                FontFamily = (string)GetStaticResource("SemiBoldFont"),
                FontSize = (double)GetStaticResource("FontSizeBody1"),
                Text = TextResources.Magasin_AdresseFrame_Title
            };
            addressGrid.Children.Add(addressTitleLabel);

            var addressTitleSeparator = new BoxView
            {
                VerticalOptions = LayoutOptions.End,
                Style = (Style)GetStaticResource("HorizontalBoxViewSeparatorStyle")
            };
            addressGrid.Children.Add(addressTitleSeparator);

            var addressLabel = new Label
            {
                LineHeight = (double)GetStaticResource("LineHeightLarge"),
                Padding = new Thickness(14, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(addressLabel, 1);
            addressLabel.SetBinding(Label.TextProperty, "Magasin.AddressToDisplay");
            addressGrid.Children.Add(addressLabel);

            var addressSeparator = new BoxView
            {
                VerticalOptions = LayoutOptions.End,
                Style = (Style)GetStaticResource("HorizontalBoxViewSeparatorStyle")
            };
            Grid.SetRow(addressSeparator, 1);
            addressGrid.Children.Add(addressSeparator);

            var actionButtonsGrid = new MagasinActionButtonsGrid
            {
                ColumnSpacing = 1
            };
            Grid.SetRow(actionButtonsGrid, 2);
            actionButtonsGrid.BackgroundColor = (Color)GetStaticResource("TormeliaBackgroundColor");

            var itineraireButton = new MagasinActionButton
            {
                Label = TextResources.Magasin_MonMagasin_Itineraire,
                ImageSource = "icone_itineraire"
            };
            itineraireButton.SetBinding(MagasinActionButton.CommandProperty, "RoadMapCommand");
            actionButtonsGrid.Children.Add(itineraireButton);

            var chatButton = new MagasinActionButton
            {
                Label = "Discuter",
                ImageSource = "icone_chatclient"
            };
            chatButton.SetBinding(VisualElement.IsVisibleProperty, "HasChatClientActivated");
            chatButton.SetBinding(MagasinActionButton.CommandProperty, "GotoChatClientCommand");
            actionButtonsGrid.Children.Add(chatButton);

            var planButton = new MagasinActionButton
            {
                Label = TextResources.Magasin_MonMagasin_Plan,
                ImageSource = "icone_plan"
            };
            planButton.SetBinding(VisualElement.IsVisibleProperty, "HasMapMagasinVisible");
            planButton.SetBinding(MagasinActionButton.CommandProperty, "GotoPlanMagasinCommand");
            actionButtonsGrid.Children.Add(planButton);

            var callButton = new MagasinActionButton
            {
                Label = TextResources.Magasin_MonMagasin_Appeler,
                ImageSource = "icone_telephone"
            };
            callButton.SetBinding(MagasinActionButton.CommandProperty, "CallMagasinCommand");
            actionButtonsGrid.Children.Add(callButton);

            addressGrid.Children.Add(actionButtonsGrid);
            addressFrame.Content = addressGrid;
            contentStack.Children.Add(addressFrame);

            // Opening hours frame
            var horairesFrame = new Frame
            {
                Margin = new Thickness(10, 0),
                CornerRadius = 6f
            };
            var horairesStack = new StackLayout
            {
                Spacing = 0
            };
            var horairesHeaderGrid = new Grid
            {
                Padding = new Thickness(14, 20),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            var horlogeImage = new ImageExtended
            {
                WidthRequest = 26,
                HeightRequest = 26,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(horlogeImage, 1);
            horlogeImage.TintColor = (Color)GetStaticResource("TormeliaDisabledColor");
            horlogeImage.Source = "icone_horloge";
            horairesHeaderGrid.Children.Add(horlogeImage);

            var horairesTitleLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = (double)GetStaticResource("FontSizeBody1"),
                FontFamily = (string)GetStaticResource("SemiBoldFont"),
                Text = TextResources.Magasin_MonMagasin_Horaires
            };
            horairesHeaderGrid.Children.Add(horairesTitleLabel);
            horairesStack.Children.Add(horairesHeaderGrid);

            var ouvertureSeparator = new BoxView
            {
                Style = (Style)GetStaticResource("HorizontalBoxViewSeparatorStyle")
            };
            ouvertureSeparator.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasOuvertureExceptionnel");
            horairesStack.Children.Add(ouvertureSeparator);

            var ouvertureLabel = new Label
            {
                Padding = new Thickness(14, 14, 14, 0),
                FontSize = (double)GetStaticResource("FontSizeSubtitle1"),
                FontFamily = (string)GetStaticResource("SemiBoldFont"),
                TextColor = Color.White,
                BackgroundColor = (Color)GetStaticResource("TormeliaPrimaryColor")
            };
            ouvertureLabel.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasOuvertureExceptionnel");
            ouvertureLabel.Text = TextResources.Magasin_MonMagasin_OuverturesExceptionnelles;
            horairesStack.Children.Add(ouvertureLabel);

            var ouvertureCarousel = new CarouselViewControlExtended
            {
                Padding = new Thickness(14, 4, 14, 14),
                HeightRequest = 42
            };
            ouvertureCarousel.IndicatorColor = (Color)GetStaticResource("TormeliaDisabledColor");
            ouvertureCarousel.IndicatorSelectedColor = Color.White;
            ouvertureCarousel.BackgroundColor = (Color)GetStaticResource("TormeliaPrimaryColor");
            ouvertureCarousel.SetValue(CarouselViewControlExtended.IndicatorsMarginProperty, new Thickness(0, 0, 0, 0));
            ouvertureCarousel.SetValue(CarouselViewControlExtended.IndicatorsHorizontalOptionsProperty, LayoutOptions.Start);
            ouvertureCarousel.SetValue(CarouselViewControlExtended.IndicatorsVisibilityProperty, CarouselViewControlExtended.CarouselIndicatorsVisibility.OnlyIfNeeded);
            ouvertureCarousel.IndicatorDisplayedMaxPageCount = 10;
            ouvertureCarousel.IndicatorDisplayedMinPageCount = 1;
            ouvertureCarousel.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasOuvertureExceptionnel");
            ouvertureCarousel.SetBinding(CarouselViewControlExtended.ItemsSourceProperty, "Magasin.OuvertureExceptionnels");
            var ouvertureTemplate = new DataTemplate(CreateHoraireExceptionnelLabel);
            ouvertureCarousel.SetValue(CarouselViewControlExtended.ItemTemplateProperty, ouvertureTemplate);
            horairesStack.Children.Add(ouvertureCarousel);

            var fermetureSeparator = new BoxView
            {
                Style = (Style)GetStaticResource("HorizontalBoxViewSeparatorStyle")
            };
            fermetureSeparator.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasFermetureExceptionnels");
            horairesStack.Children.Add(fermetureSeparator);

            var fermetureLabel = new Label
            {
                Padding = new Thickness(14, 14, 14, 0),
                FontSize = (double)GetStaticResource("FontSizeSubtitle1"),
                FontFamily = (string)GetStaticResource("SemiBoldFont"),
                TextColor = Color.White,
                BackgroundColor = (Color)GetStaticResource("TormeliaPrimaryColor")
            };
            fermetureLabel.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasFermetureExceptionnels");
            fermetureLabel.Text = TextResources.Magasin_MonMagasin_FermeturesExceptionnelles;
            horairesStack.Children.Add(fermetureLabel);

            var fermetureCarousel = new CarouselViewControlExtended
            {
                Padding = new Thickness(14, 4, 14, 14),
                HeightRequest = 42
            };
            fermetureCarousel.IndicatorColor = (Color)GetStaticResource("TormeliaDisabledColor");
            fermetureCarousel.IndicatorSelectedColor = Color.White;
            fermetureCarousel.BackgroundColor = (Color)GetStaticResource("TormeliaPrimaryColor");
            fermetureCarousel.SetValue(CarouselViewControlExtended.IndicatorsMarginProperty, new Thickness(0, 0, 0, 0));
            fermetureCarousel.SetValue(CarouselViewControlExtended.IndicatorsHorizontalOptionsProperty, LayoutOptions.Start);
            fermetureCarousel.SetValue(CarouselViewControlExtended.IndicatorsVisibilityProperty, CarouselViewControlExtended.CarouselIndicatorsVisibility.OnlyIfNeeded);
            fermetureCarousel.IndicatorDisplayedMaxPageCount = 10;
            fermetureCarousel.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasFermetureExceptionnels");
            fermetureCarousel.SetBinding(CarouselViewControlExtended.ItemsSourceProperty, "Magasin.FermetureExceptionnels");
            var fermetureTemplate = new DataTemplate(CreateHoraireExceptionnelLabel);
            fermetureCarousel.SetValue(CarouselViewControlExtended.ItemTemplateProperty, fermetureTemplate);
            horairesStack.Children.Add(fermetureCarousel);

            var horairesSeparator = new BoxView
            {
                Style = (Style)GetStaticResource("HorizontalBoxViewSeparatorStyle")
            };
            horairesStack.Children.Add(horairesSeparator);

            var horairesView = new HorairesView
            {
                Padding = new Thickness(0, 20, 0, 20)
            };
            horairesView.SetBinding(HorairesView.HorairesProperty, "Magasin.Horaires");
            horairesStack.Children.Add(horairesView);

            horairesFrame.Content = horairesStack;
            contentStack.Children.Add(horairesFrame);

            // Fuel stations
            var stationServiceStack = new StackLayout
            {
                Spacing = 0
            };
            stationServiceStack.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasStationService");
            var carburantHeader = new ConceptHeaderView();
            carburantHeader.SetValue(ConceptHeaderView.TitleProperty, TextResources.Magasin_MonMagasin_CarburantTitre);
            stationServiceStack.Children.Add(carburantHeader);

            var singleStationContent = new ContentView();
            singleStationContent.SetBinding(VisualElement.IsVisibleProperty, "Magasin.HasOnlyOneStationService");
            var singleStationStack = new StackLayout
            {
                Spacing = 0
            };
            singleStationStack.SetBinding(BindableObject.BindingContextProperty, "Magasin.StationsServices[0]");
            var carburantItemView = new CarburantItemView
            {
                Margin = new Thickness(10, 1, 10, 0)
            };
            singleStationStack.Children.Add(carburantItemView);
            var singleStationFooter = new BoxView
            {
                Margin = new Thickness(10, 0),
                HeightRequest = 10,
                CornerRadius = new CornerRadius(0, 0, 6, 6),
                BackgroundColor = Color.White
            };
            singleStationStack.Children.Add(singleStationFooter);
            singleStationContent.Content = singleStationStack;
            stationServiceStack.Children.Add(singleStationContent);

            var stationsScrollView = new ScrollView
            {
                Margin = new Thickness(0, 1, 0, 0),
                Orientation = ScrollOrientation.Horizontal,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };
            stationsScrollView.SetBinding(VisualElement.IsVisibleProperty, new Binding("Magasin.HasOnlyOneStationService", converter: (IValueConverter)GetStaticResource("BoolToReversedBoolConverter")));
            var stationsOuterStack = new StackLayout
            {
                Padding = new Thickness(10, 0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            var stationsLeftEdge = new BoxView
            {
                WidthRequest = 6,
                HeightRequest = 1,
                CornerRadius = new CornerRadius(0, 0, 6, 0),
                BackgroundColor = Color.White
            };
            stationsOuterStack.Children.Add(stationsLeftEdge);

            var stationsStack = new StackLayout
            {
                Spacing = 1,
                Orientation = StackOrientation.Horizontal
            };
            stationsStack.SetBinding(BindableLayout.ItemsSourceProperty, "Magasin.StationsServices");
            var stationsTemplate = new DataTemplate(CreateCarburantItemView);
            stationsStack.SetValue(BindableLayout.ItemTemplateProperty, stationsTemplate);
            stationsOuterStack.Children.Add(stationsStack);

            var stationsRightEdge = new BoxView
            {
                WidthRequest = 6,
                HeightRequest = 1,
                CornerRadius = new CornerRadius(0, 0, 0, 6),
                BackgroundColor = Color.White
            };
            stationsOuterStack.Children.Add(stationsRightEdge);
            stationsScrollView.Content = stationsOuterStack;
            stationServiceStack.Children.Add(stationsScrollView);
            contentStack.Children.Add(stationServiceStack);

            // Concepts
            var conceptsStack = new StackLayout
            {
                Spacing = 2
            };
            conceptsStack.SetBinding(BindableLayout.ItemsSourceProperty, "Magasin.Concepts");
            conceptsStack.SetBinding(VisualElement.IsVisibleProperty, "HasConcepts");
            var conceptsTemplate = new DataTemplate(CreateConceptCell);
            conceptsStack.SetValue(BindableLayout.ItemTemplateProperty, conceptsTemplate);
            contentStack.Children.Add(conceptsStack);

            // Social networks
            var socialNetworksFrame = new Frame
            {
                Margin = new Thickness(10, 10, 10, 0),
                Padding = new Thickness(0),
                CornerRadius = 6f
            };
            socialNetworksFrame.SetBinding(VisualElement.IsVisibleProperty, "HasReseauxSociaux");
            var socialNetworksStack = new StackLayout
            {
                Spacing = 0
            };
            socialNetworksStack.SetBinding(BindableLayout.ItemsSourceProperty, "ListKnowedSocialNetwork");
            var socialNetworksTemplate = new DataTemplate(LoadSocialNetworkTemplate);
            socialNetworksStack.SetValue(BindableLayout.ItemTemplateProperty, socialNetworksTemplate);
            socialNetworksFrame.Content = socialNetworksStack;
            contentStack.Children.Add(socialNetworksFrame);

            // Chain website button
            var siteEnseigneButton = new Button
            {
                Margin = new Thickness(10, 10, 10, 0)
            };
            siteEnseigneButton.Style = (Style)GetStaticResource("OutlinedButtonStyle");
            siteEnseigneButton.BorderColor = (Color)GetStaticResource("TormeliaPrimaryColor");
            siteEnseigneButton.TextColor = (Color)GetStaticResource("TormeliaPrimaryColor");
            siteEnseigneButton.Text = TextResources.Magasin_Enseigne_Button;
            siteEnseigneButton.SetBinding(Button.CommandProperty, "GoToSiteEnseigneCommand");
            contentStack.Children.Add(siteEnseigneButton);

            scrollView.Content = contentStack;
            refreshView.Content = scrollView;
            rootGrid.Children.Add(refreshView);
            rootGrid.Children.Add(new Bill.Controls.ActivityIndicatorView());
            Content = rootGrid;
        }

        /// <summary>
        /// Looks in the page's own Resources first, then in the application's resources. An absent
        /// key throws, which aborts page construction. The BasedOn lookup of
        /// "BoxViewSeparatorStyle" works only because that style is added just before it.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Shared item template for the exceptional openings carousel and the exceptional closings
        /// carousel.
        /// </summary>
        private Label CreateHoraireExceptionnelLabel()
        {
            Label label = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                TextColor = Color.White
            };
            // The binding resolves against each carousel item, so items must expose
            // LabelHoraireExceptionnel.
            label.SetBinding(Label.TextProperty, nameof(Horaire.LabelHoraireExceptionnel));
            return label;
        }

        /// <summary>
        /// Each station card gets a fixed 320 width, so several cards sit side by side in the
        /// horizontal scroll view when there is more than one station.
        /// </summary>
        private CarburantItemView CreateCarburantItemView()
        {
            CarburantItemView carburantItemView = new CarburantItemView
            {
                Padding = new Thickness(0d, 0d, 0d, 10d),
                WidthRequest = 320d
            };
            return carburantItemView;
        }

        private ConceptCell CreateConceptCell()
        {
            ConceptCell conceptCell = new ConceptCell
            {
                ContentPadding = new Thickness(24d, 0d)
            };
            return conceptCell;
        }

        /// <summary>
        /// Builds one social network row, whose binding context is the network item.
        /// </summary>
        private View LoadSocialNetworkTemplate()
        {
            var grid2 = new Grid
            {
                HeightRequest = 60
            };
            {
                var button = new Button
                {
                    CornerRadius = 0,
                    BackgroundColor = Color.White,
                    BorderWidth = 0,
                };
                // The item context has no command, so the binding takes its source from the page
                // found by name and reads the command from the page's binding context.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.ReseauxSocialCommand", source: this.FindByName<Element>("MagasinViewInstance")));
                // Passes the whole network item to the command.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid2.Children.Add(button);
            }
            {
                // InputTransparent lets taps pass through the image and text to the button
                // underneath, which fills the row.
                var grid3 = new Grid
                {
                    Padding = new Thickness(14, 0),
                    ColumnSpacing = 14,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength (30, GridUnitType.Absolute) },
                        new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
                    },
                    InputTransparent = true,
                };
                {
                    var image = new Image()
                    {
                        WidthRequest = 26,
                        HeightRequest = 26,
                        VerticalOptions = LayoutOptions.Center
                    };
                    image.SetBinding(Image.SourceProperty, new Binding("Image"));
                    grid3.Children.Add(image, 0, 0);
                }
                {
                    // These three lookups read only the application's resources and skip the
                    // page's own Resources.
                    var label = new Label()
                    {
                        VerticalOptions = LayoutOptions.Center,
                        FontFamily = (string)Application.Current.Resources["SemiBoldFont"],
                        FontSize = (double)Application.Current.Resources["FontSizeSubtitle1"],
                        TextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"],
                    };
                    Grid.SetColumn(label, 1);
                    label.SetBinding(Label.TextProperty, new Binding("Description"));
                    grid3.Children.Add(label);
                }
                {
                    // The negative margin stretches the separator over the grid's 14-unit side
                    // padding, and spanning both columns makes it cover the full row.
                    var boxView = new BoxView()
                    {
                        Margin = new Thickness(-20, 0),
                        Style = (Style)GetStaticResource("HorizontalBoxViewSeparatorStyle"),
                        VerticalOptions = LayoutOptions.End
                    };
                    Grid.SetColumnSpan(boxView, 2);
                    grid3.Children.Add(boxView);
                }
                grid2.Children.Add(grid3);
            }
            return grid2;
        }
    }
}
