/*
 * Builds the product-info tab in code: a pull-to-refresh scroll view around an eleven-row grid
 * bound to view-model properties, with a scan button below.
 */
using Bill.Controls;
using Bill.Controls.Buttons;
using Bill.Controls.Containers;
using Bill.Controls.Images;
using Bill.Controls.Navigation;
using Bill.Data;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Bill.UI.InfoProduit
{
    public partial class InfoProduitView : TabContentView
    {
        private static T FindResource<T>(string key)
        {
            // The cast throws if the resource under this key has a different type.
            return (T)Application.Current.Resources[key];
        }

        private void InitializeComponent()
        {
            InfoProduitBasique = this;
            SetValue(TabContentView.TitleProperty, TextResources.InfoProduit_General_TitreVue);
            SetBinding(TabContentView.HasBackButtonProperty, "HasBackButton");

            var rootLayout = new StackLayout { Spacing = 0 };

            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

            var scrollView = new ScrollView();
            scrollView.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("NoConnectionNoData", converter: FindResource<IValueConverter>("BoolToReversedBoolConverter")));

            var contentGrid = new Grid();
            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = FindResource<object>("FontSizeBody2") });
            contentGrid.Resources.Add(labelStyle);

            GridContent = new Grid
            {
                Margin = new Thickness(0, 0, 0, 10),
                RowSpacing = 0,
                BackgroundColor = Color.White
            };
            GridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(222) });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            GridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Photo carousel
            var carousel = new CarouselViewControlExtended { Margin = new Thickness(0, 54, 0, 0) };
            carousel.SetBinding(CarouselViewControlExtended.IsSwipeEnabledProperty, "EnableCarouselSwiping");
            carousel.SetBinding(VisualElement.IsVisibleProperty, "ShowPhotoCarousel");
            carousel.SetBinding(CarouselViewControlExtended.ItemsSourceProperty, "InfoProduit.ProductPhotos");
            var photoTemplateLoader = new PhotoTemplateLoader { root = this };
            var photoTemplate = new DataTemplate(photoTemplateLoader.LoadDataTemplate);
            photoTemplateLoader.parentValues = new object[] { photoTemplate, carousel, GridContent, contentGrid, scrollView, refreshView, rootLayout, this };
            carousel.SetValue(CarouselViewControlExtended.ItemTemplateProperty, photoTemplate);
            GridContent.Children.Add(carousel);

            ActivityIndicatorCarousel = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            GridContent.Children.Add(ActivityIndicatorCarousel);

            // Badges
            var pastillesLayout = new StackLayout
            {
                Margin = new Thickness(0, 20, 20, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                InputTransparent = true
            };
            pastillesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "InfoProduit.Pastilles");
            var pastilleTemplateLoader = new PastilleTemplateLoader { root = this };
            var pastilleTemplate = new DataTemplate(pastilleTemplateLoader.LoadDataTemplate);
            pastilleTemplateLoader.parentValues = new object[] { pastilleTemplate, pastillesLayout, GridContent, contentGrid, scrollView, refreshView, rootLayout, this };
            BindableLayout.SetItemTemplate(pastillesLayout, pastilleTemplate);
            GridContent.Children.Add(pastillesLayout);

            var discountImage = new WebImage
            {
                Margin = new Thickness(-20, -4),
                WidthRequest = 162,
                HeightRequest = 162,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRowSpan(discountImage, 2);
            discountImage.HasPlaceHolderError = false;
            discountImage.SetBinding(CachedImage.SourceProperty, "InfoProduit.DiscountImgURL");
            GridContent.Children.Add(discountImage);

            // Price
            var priceLayout = new StackLayout
            {
                Margin = new Thickness(20, 0, 0, 25),
                Spacing = 0
            };
            Grid.SetRow(priceLayout, 1);

            var originPriceLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, -6),
                FontSize = FindResource<double>("FontSizeBody1"),
                FontFamily = "LorlenixBeta",
                TextColor = FindResource<Color>("TormeliaDisabledColor"),
                TextDecorations = TextDecorations.Strikethrough
            };
            originPriceLabel.SetBinding(Label.TextProperty, "InfoProduit.OriginPrice");
            priceLayout.Children.Add(originPriceLabel);

            var priceControl = new PriceControl();
            priceControl.SetBinding(PriceControl.PriceProperty, "InfoProduit.Price");
            priceLayout.Children.Add(priceControl);

            var validityLabel = new Label
            {
                Margin = new Thickness(0, 4, 0, 0),
                FontSize = FindResource<double>("FontSizeCaption"),
                TextColor = FindResource<Color>("TormeliaSecondaryColor")
            };
            validityLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ProductValidity", converter: FindResource<IValueConverter>("LabelTextToVisibilityConverter")));
            validityLabel.SetBinding(Label.TextProperty, "ProductValidity");
            priceLayout.Children.Add(validityLabel);
            GridContent.Children.Add(priceLayout);

            var firstSeparator = new BoxView { BackgroundColor = FindResource<Color>("TormeliaBackgroundColor") };
            Grid.SetRow(firstSeparator, 2);
            GridContent.Children.Add(firstSeparator);

            // Product details
            var detailsLayout = new StackLayout
            {
                Padding = new Thickness(20),
                Spacing = 4
            };
            Grid.SetRow(detailsLayout, 3);

            var titleLabel = new Label { Style = FindResource<Style>("LabelProductTitleStyle") };
            titleLabel.SetBinding(Label.TextProperty, "InfoProduit.Libelle");
            detailsLayout.Children.Add(titleLabel);

            var eanLabel = new Label
            {
                Margin = new Thickness(0, 6, 0, 0),
                FontSize = FindResource<double>("FontSizeBody2")
            };
            eanLabel.SetBinding(VisualElement.IsVisibleProperty, "HasEan");
            eanLabel.SetBinding(Label.TextProperty, "InfoProduitDetails.EanDisplay");
            detailsLayout.Children.Add(eanLabel);

            var prospectusLayout = new StackLayout { Spacing = 4 };
            prospectusLayout.SetBinding(VisualElement.IsVisibleProperty, "HasProspectuInfos");

            var packagingLabel = new Label { LineHeight = FindResource<double>("LineHeightLarge") };
            packagingLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("InfoProduitProspectus.ProductPackaging", converter: FindResource<IValueConverter>("LabelTextToVisibilityConverter")));
            packagingLabel.SetBinding(Label.TextProperty, "InfoProduitProspectus.ProductPackaging");
            prospectusLayout.Children.Add(packagingLabel);

            var descriptionLabel = new Label { LineHeight = FindResource<double>("LineHeightLarge") };
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, "IsProductDescVisible");
            descriptionLabel.SetBinding(Label.TextProperty, "InfoProduitProspectus.ProductDesc");
            prospectusLayout.Children.Add(descriptionLabel);

            var originLabel = new Label();
            originLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("InfoProduitProspectus.ProductOrigin", converter: FindResource<IValueConverter>("LabelTextToVisibilityConverter")));
            originLabel.SetBinding(Label.TextProperty, "InfoProduitProspectus.ProductOrigin");
            prospectusLayout.Children.Add(originLabel);

            detailsLayout.Children.Add(prospectusLayout);
            GridContent.Children.Add(detailsLayout);

            var secondSeparator = new BoxView { BackgroundColor = FindResource<Color>("TormeliaBackgroundColor") };
            Grid.SetRow(secondSeparator, 4);
            GridContent.Children.Add(secondSeparator);

            // Memo
            var memoGrid = new Grid
            {
                Padding = new Thickness(18),
                ColumnSpacing = 6
            };
            Grid.SetRow(memoGrid, 5);
            memoGrid.ColumnDefinitions.Add(new ColumnDefinition());
            memoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var addToMemoButton = new TextImageButton
            {
                WidthRequest = 250,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumnSpan(addToMemoButton, 2);
            addToMemoButton.FontSize = FindResource<double>("FontSizeSubtitle1");
            addToMemoButton.FontFamily = FindResource<string>("SemiBoldFont");
            addToMemoButton.SetValue(TextImageButton.ImageSourceProperty, "bons_mesbons_listememo");
            addToMemoButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("AddedToMemo", converter: FindResource<IValueConverter>("BoolToReversedBoolConverter")));
            addToMemoButton.SetValue(TextImageButton.TextProperty, TextResources.InfoProduit_General_AjouterMemo);
            addToMemoButton.SetBinding(TextImageButton.CommandProperty, "AddProductToMemoCommand");
            memoGrid.Children.Add(addToMemoButton);

            var memoOkLayout = new StackLayout
            {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };
            memoOkLayout.SetBinding(VisualElement.IsVisibleProperty, "AddedToMemo");

            var memoOkImage = new Image
            {
                WidthRequest = 18,
                HeightRequest = 18,
                VerticalOptions = LayoutOptions.Center,
                Source = "bons_mesbons_danslistememo"
            };
            memoOkLayout.Children.Add(memoOkImage);

            var memoOkLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = FindResource<double>("FontSizeSubtitle2"),
                FontFamily = FindResource<string>("SemiBoldFont"),
                TextColor = FindResource<Color>("SuccessColor"),
                Text = TextResources.InfoProduit_General_MemoOK
            };
            memoOkLayout.Children.Add(memoOkLabel);
            memoGrid.Children.Add(memoOkLayout);

            var goToMemoButton = new Button { Style = FindResource<Style>("SecondaryActionButton") };
            Grid.SetColumn(goToMemoButton, 1);
            goToMemoButton.SetBinding(VisualElement.IsVisibleProperty, "AddedToMemo");
            goToMemoButton.Text = TextResources.InfoProduit_General_VoirListeMemo;
            goToMemoButton.SetBinding(Button.CommandProperty, "GoToMemoCommand");
            memoGrid.Children.Add(goToMemoButton);
            GridContent.Children.Add(memoGrid);

            // Video
            var videoView = new InfoProduitVideoView();
            Grid.SetRow(videoView, 6);
            videoView.SetBinding(VisualElement.IsVisibleProperty, "HasVideoContent");
            GridContent.Children.Add(videoView);

            var thirdSeparator = new BoxView { BackgroundColor = FindResource<Color>("TormeliaBackgroundColor") };
            Grid.SetRow(thirdSeparator, 7);
            thirdSeparator.SetBinding(VisualElement.IsVisibleProperty, "HasProspectuInfos");
            GridContent.Children.Add(thirdSeparator);

            // Catalogue
            var catalogGrid = new Grid
            {
                Padding = new Thickness(20, 30, 20, 15),
                ColumnSpacing = 22
            };
            Grid.SetRow(catalogGrid, 8);
            catalogGrid.SetBinding(VisualElement.IsVisibleProperty, "HasProspectuInfos");
            catalogGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            catalogGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var catalogCoverImage = new Image
            {
                HeightRequest = 82,
                VerticalOptions = LayoutOptions.Center
            };
            catalogCoverImage.SetBinding(Image.SourceProperty, "InfoProduitProspectus.CatalogCoverURL");
            catalogGrid.Children.Add(catalogCoverImage);

            var catalogTextLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Spacing = 2
            };
            Grid.SetColumn(catalogTextLayout, 1);

            var seenInLabel = new Label
            {
                FontFamily = FindResource<string>("SemiBoldFont"),
                Text = TextResources.InfoProduit_Prospectus_VueDans
            };
            catalogTextLayout.Children.Add(seenInLabel);

            var catalogNameLabel = new Label();
            catalogNameLabel.SetBinding(Label.TextProperty, "InfoProduitProspectus.CatalogName");
            catalogTextLayout.Children.Add(catalogNameLabel);
            catalogGrid.Children.Add(catalogTextLayout);
            GridContent.Children.Add(catalogGrid);

            var fourthSeparator = new BoxView { BackgroundColor = FindResource<Color>("TormeliaBackgroundColor") };
            Grid.SetRow(fourthSeparator, 9);
            fourthSeparator.SetBinding(VisualElement.IsVisibleProperty, "IsAddProductDescVisible");
            GridContent.Children.Add(fourthSeparator);

            // Legal notices
            var legalLayout = new StackLayout
            {
                Margin = new Thickness(20, 24),
                Spacing = 20
            };
            Grid.SetRow(legalLayout, 10);
            legalLayout.SetBinding(VisualElement.IsVisibleProperty, "IsAddProductDescVisible");

            var legalTitleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                Text = TextResources.InfoProduit_MentionsLegales_Titre
            };
            legalLayout.Children.Add(legalTitleLabel);

            var legalTextLabel = new Label
            {
                LineHeight = FindResource<double>("LineHeightLarge"),
                HorizontalOptions = LayoutOptions.Start
            };
            legalTextLabel.SetBinding(Label.TextProperty, "InfoProduitProspectus.AddProductDesc");
            legalLayout.Children.Add(legalTextLabel);
            GridContent.Children.Add(legalLayout);

            contentGrid.Children.Add(GridContent);
            contentGrid.Children.Add(new ActivityIndicatorView());
            scrollView.Content = contentGrid;
            refreshView.SetValue(ContentView.ContentProperty, scrollView);
            rootLayout.Children.Add(refreshView);

            // Scan button
            var scanGrid = new Grid
            {
                Padding = new Thickness(20),
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = FindResource<Color>("TormeliaBackgroundColor")
            };
            scanGrid.SetBinding(VisualElement.IsVisibleProperty, "HasScanButton");

            var scanButton = new TextImageButton();
            scanButton.FontFamily = FindResource<string>("SemiBoldFont");
            scanButton.SetValue(TextImageButton.ImageSourceProperty, "commun_illustration_scan");
            scanButton.SetValue(TextImageButton.TextProperty, TextResources.FicheProduit_Scan_Bouton);
            scanButton.SetBinding(TextImageButton.CommandProperty, "ReScanCommand");
            scanGrid.Children.Add(scanButton);
            rootLayout.Children.Add(scanGrid);

            SetValue(ContentView.ContentProperty, rootLayout);
        }
    }
}
