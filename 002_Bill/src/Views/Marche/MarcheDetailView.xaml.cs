/*
 * Builds the product detail page, whose carousel items are created in code rather than XAML.
 * `LoadProductTemplate` produces one scrolling control tree per carousel item, and most controls
 * in it bind to the item's own properties. The memo controls and the label-tap command bind
 * through the page's `BindingContext` by using `source: this`, so the memo state and commands come
 * from the page view model and not from the item. `GetResource` resolves styles, converters, fonts
 * and colors, looking in the page's dictionary before the application's. The hardware back button
 * first closes an open memo and only navigates back when no memo is shown.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;
using Bill.Business.Resources;
using Bill.Services;
using Bill.Controls;
using Bill.Controls.Buttons;
using Bill.Controls.Images;
using Bill.ViewModels.Marche;
using FFImageLoading.Forms;
using System.ComponentModel;
using Xamarin.Forms;
using Bill.ViewModels.Marche.Item;
using Bill.Views.Home;

namespace Bill.Views.Marche;

[XamlCompilation(XamlCompilationOptions.Compile)]
[DesignTimeVisible(false)]
public partial class MarcheDetailView : ContentPageBase
{
    /// <summary>
    /// Holds the most recently constructed page; each new instance overwrites it and nothing here
    /// clears it.
    /// </summary>
    public static MarcheDetailView Instance;

    public MarcheDetailView()
    {
        // Assigned before `InitializeComponent`, so `Instance` already points at this page while
        // the XAML components are being created.
        Instance = this;
        InitializeComponent();
        // Set after `InitializeComponent` because `MarketDetailCarousel` is only assigned there;
        // passing the factory method makes every carousel item get its own, unshared control tree.
        MarketDetailCarousel.ItemTemplate = new DataTemplate(LoadProductTemplate);
    }

    /// <summary>
    /// Back handling has two steps: a press while the memo is shown only hides it, and the next
    /// press pops the page.
    /// </summary>
    protected override void OnNavigationBackHardwareButtonPressed()
    {
        // When `BindingContext` is not a `MarcheDetailViewModel`, `viewModel` is null,
        // `viewModel?.ShowMemo == true` is false, and the press falls through to the pop.
        var viewModel = BindingContext as MarcheDetailViewModel;

        if (viewModel?.ShowMemo == true)
        {
            viewModel.ShowMemo = false;
            return;
        }

        // The task returned by `PopAsync` is not awaited, so this handler returns before
        // navigation finishes.
        DependencyService.Resolve<NavigationService>().PopAsync();
    }

    /// <summary>
    /// Page-level resources shadow application ones with the same key; a key found in neither
    /// reaches the application indexer, which throws.
    /// </summary>
    private object GetResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        return Application.Current.Resources[key];
    }

    private object LoadProductTemplate()
    {
        // Fetched once and reused by every binding that hides an optional section (special offer,
        // subtitle, striked price, origin and the three legal texts).
        var valueToBoolConverter = (IValueConverter)GetResource("ValueToBoolConverter");

        // Sections are stacked top to bottom in the order they are added below; the stack is
        // wrapped in a `ScrollView` at the end.
        var content = new StackLayout
        {
            Spacing = 0,
            BackgroundColor = Color.White
        };

        // Category banner
        var categoryHeader = new Grid
        {
            HeightRequest = 80,
            VerticalOptions = LayoutOptions.Start
        };
        // The item's `CategoryColor` also colors the special offer strip, so both banners always
        // match.
        categoryHeader.SetBinding(VisualElement.BackgroundColorProperty, "CategoryColor");

        var categoryIcon = new ImageExtended
        {
            Margin = new Thickness(20, 0, 0, 0),
            WidthRequest = 30,
            HeightRequest = 30,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };
        // The white tint is a fixed value, not bound, so the icon is white for every category.
        categoryIcon.SetValue(ImageExtended.TintColorProperty, Color.White);
        categoryIcon.SetBinding(Image.SourceProperty, "CategoryIcon");
        categoryHeader.Children.Add(categoryIcon);

        var categoryName = new Label
        {
            Style = (Style)GetResource("LabelCategoryName")
        };
        categoryName.SetBinding(Label.TextProperty, "CategoryName");
        categoryHeader.Children.Add(categoryName);

        content.Children.Add(categoryHeader);

        // Product image and labels
        var imageGrid = new Grid
        {
            HeightRequest = 280
        };

        // `IsClippedToBounds` is what makes the 6-unit corner radius cut the product image;
        // without it the image would draw square corners over the frame.
        var imageFrame = new Frame
        {
            Padding = new Thickness(0),
            WidthRequest = 188,
            HeightRequest = 188,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            CornerRadius = 6,
            HasShadow = false,
            IsClippedToBounds = true
        };

        var productImage = new WebImage
        {
            Aspect = Aspect.AspectFit
        };
        productImage.SetBinding(CachedImage.SourceProperty, "ProductImage");
        imageFrame.Content = productImage;
        imageGrid.Children.Add(imageFrame);

        var labelsLayout = new StackLayout
        {
            Margin = new Thickness(0, 20, 30, 0),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Start
        };
        // The labels stack shares the image grid's single cell, so it overlays the image's
        // top-right corner, inset 20 from the top and 30 from the right.
        labelsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Labels");
        // Each item in Labels is rendered by CreateLabelItemTemplate.
        BindableLayout.SetItemTemplate(labelsLayout, CreateLabelItemTemplate());
        imageGrid.Children.Add(labelsLayout);

        content.Children.Add(imageGrid);

        // Special offer banner
        var specialOfferGrid = new Grid();
        // The whole strip, background included, is hidden when the converter returns false for
        // `SpecialOffer`, so no empty colored bar remains.
        specialOfferGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("SpecialOffer", converter: valueToBoolConverter));

        var specialOfferBackground = new BoxView
        {
            HeightRequest = 45,
            VerticalOptions = LayoutOptions.Center
        };
        specialOfferBackground.SetBinding(VisualElement.BackgroundColorProperty, "CategoryColor");
        specialOfferGrid.Children.Add(specialOfferBackground);

        var specialOfferLabel = new Label
        {
            Margin = new Thickness(20, 0, 0, 0),
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Start,
            FontSize = (double)GetResource("FontSizeSubtitle1"),
            FontFamily = (string)GetResource("SemiBoldFont"),
            TextColor = Color.White
        };
        specialOfferLabel.SetBinding(Label.TextProperty, "SpecialOffer");
        specialOfferGrid.Children.Add(specialOfferLabel);

        content.Children.Add(specialOfferGrid);

        // Title, prices, sticker and origin
        var infoGrid = new Grid
        {
            Margin = new Thickness(20)
        };
        // Row 0 holds both the text stack and the sticker, the sticker end-aligned over the text's
        // right side; row 1 holds the origin label.
        infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var textLayout = new StackLayout
        {
            Spacing = 0,
            Orientation = StackOrientation.Vertical
        };

        var titleLabel = new Label
        {
            Margin = new Thickness(0, 10, 0, 4),
            VerticalOptions = LayoutOptions.Center,
            FontFamily = (string)GetResource("SemiBoldFont"),
            FontSize = (double)GetResource("FontSizeSubtitle1"),
            LineBreakMode = LineBreakMode.WordWrap
        };
        // The title passes through `CaseConverter` with parameter "u" before display.
        titleLabel.SetBinding(Label.TextProperty, new Binding("Title", converter: (IValueConverter)GetResource("CaseConverter"), converterParameter: "u"));
        textLayout.Children.Add(titleLabel);

        var subtitleLabel = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            FontSize = (double)GetResource("FontSizeSubtitle1"),
            LineBreakMode = LineBreakMode.WordWrap
        };
        // Visibility and text both bind to `Subtitle`, so the label takes no space when the
        // converter returns false.
        subtitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Subtitle", converter: valueToBoolConverter));
        subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
        textLayout.Children.Add(subtitleLabel);

        var priceLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal
        };

        var priceControl = new PriceControl();
        // `PriceControl` formats the bound `Price` itself; the `TypePrice` caption sits beside it,
        // aligned to the bottom.
        priceControl.SetBinding(PriceControl.PriceProperty, "Price");
        priceLayout.Children.Add(priceControl);

        var typePriceLabel = new Label
        {
            Margin = new Thickness(0, 0, 0, 4),
            VerticalOptions = LayoutOptions.End,
            FontSize = (double)GetResource("FontSizeCaption"),
            TextColor = (Color)GetResource("TormeliaPrimaryColor")
        };
        typePriceLabel.SetBinding(Label.TextProperty, "TypePrice");
        priceLayout.Children.Add(typePriceLabel);

        textLayout.Children.Add(priceLayout);

        var strikedPriceLabel = new Label
        {
            Margin = new Thickness(0, 4, 0, -4),
            VerticalTextAlignment = TextAlignment.End,
            FontSize = (double)GetResource("FontSizeCaption"),
            TextColor = (Color)GetResource("TormeliaDisabledColor"),
            LineBreakMode = LineBreakMode.TailTruncation
        };
        strikedPriceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("StrikedPrice", converter: valueToBoolConverter));
        // The localized text is used as a `String.Format` pattern, so it needs a {0} placeholder
        // for the striked price to appear.
        strikedPriceLabel.SetBinding(Label.TextProperty, new Binding("StrikedPrice", stringFormat: TextResources.Marche_Selection_AuLieuDe));
        textLayout.Children.Add(strikedPriceLabel);

        infoGrid.Children.Add(textLayout);

        // `Scale = 2` draws the sticker at twice its 80×80 request, about 160×160, while layout
        // still reserves only 80×80.
        var stickerImage = new WebImage
        {
            WidthRequest = 80,
            HeightRequest = 80,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center,
            Scale = 2
        };
        stickerImage.SetBinding(CachedImage.SourceProperty, "StickerUrl");
        stickerImage.HasPlaceHolderError = false;
        // Unlike the other optional fields, the sticker's visibility uses
        // `LabelTextToVisibilityConverter` rather than the shared converter.
        stickerImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("StickerUrl", converter: (IValueConverter)GetResource("LabelTextToVisibilityConverter")));
        infoGrid.Children.Add(stickerImage);

        var originLabel = new Label
        {
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalTextAlignment = TextAlignment.Center,
            Style = (Style)GetResource("LabelOrigin"),
            FontSize = 58,
            LineBreakMode = LineBreakMode.WordWrap
        };
        // Row 1 places the origin under both the text stack and the sticker.
        Grid.SetRow(originLabel, 1);
        originLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("PlaceOfOrigin", converter: valueToBoolConverter));
        originLabel.SetBinding(Label.TextProperty, "PlaceOfOrigin");
        infoGrid.Children.Add(originLabel);

        content.Children.Add(infoGrid);

        var topSeparator = new BoxView
        {
            Margin = new Thickness(0, 0, 0, 20),
            HeightRequest = 1,
            BackgroundColor = (Color)GetResource("TormeliaBackgroundColor")
        };
        content.Children.Add(topSeparator);

        // Legal notes
        var legalTermsLabel = new Label
        {
            LineHeight = (double)GetResource("LineHeightLarge"),
            Margin = new Thickness(20, 0, 20, 6),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            LineBreakMode = LineBreakMode.WordWrap
        };
        legalTermsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("LegalTerms", converter: valueToBoolConverter));
        legalTermsLabel.SetBinding(Label.TextProperty, "LegalTerms");
        content.Children.Add(legalTermsLabel);

        var termsForUseLabel = new Label
        {
            LineHeight = (double)GetResource("LineHeightLarge"),
            Margin = new Thickness(20, 0, 20, 6),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };
        termsForUseLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("TermsForUse", converter: valueToBoolConverter));
        termsForUseLabel.SetBinding(Label.TextProperty, "TermsForUse");
        content.Children.Add(termsForUseLabel);

        var healthTermsLabel = new Label
        {
            LineHeight = (double)GetResource("LineHeightLarge"),
            Margin = new Thickness(20, 0),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };
        // Each of the three legal texts is hidden separately, so any combination of them can
        // appear between the two separators.
        healthTermsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HealthTerms", converter: valueToBoolConverter));
        healthTermsLabel.SetBinding(Label.TextProperty, "HealthTerms");
        content.Children.Add(healthTermsLabel);

        var bottomSeparator = new BoxView
        {
            Margin = new Thickness(0, 20, 0, 0),
            HeightRequest = 1,
            BackgroundColor = (Color)GetResource("TormeliaBackgroundColor")
        };
        content.Children.Add(bottomSeparator);

        // Memo actions
        var memoGrid = new Grid
        {
            Padding = new Thickness(18),
            ColumnSpacing = 6
        };
        // Column 0 stretches and column 1 sizes to the "see memo" button.
        memoGrid.ColumnDefinitions.Add(new ColumnDefinition());
        memoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var addToMemoButton = new TextImageButton
        {
            HeightRequest = 50
        };
        // Spans both columns because it is the only control shown before the product is added.
        Grid.SetColumnSpan(addToMemoButton, 2);
        addToMemoButton.FontSize = (double)GetResource("FontSizeSubtitle1");
        addToMemoButton.FontFamily = (string)GetResource("SemiBoldFont");
        addToMemoButton.SetValue(TextImageButton.ImageSourceProperty, "bons_mesbons_listememo");
        // `source: this` resolves `BindingContext.AddedToMemo` on the page, not on the carousel
        // item, so every item reflects the same page-level memo state; this button uses
        // `BoolToReversedBoolConverter`, while the added-state row and the "see memo" button bind
        // the value directly.
        addToMemoButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.AddedToMemo", converter: (IValueConverter)GetResource("BoolToReversedBoolConverter"), source: this));
        addToMemoButton.SetValue(TextImageButton.TextProperty, TextResources.InfoProduit_General_AjouterMemo);
        // The command also comes from the page view model, so the carousel item's binding context
        // is not passed to it.
        addToMemoButton.SetBinding(TextImageButton.CommandProperty, new Binding("BindingContext.AddProductToMemoCommand", source: this));
        memoGrid.Children.Add(addToMemoButton);

        var addedToMemoLayout = new StackLayout
        {
            HeightRequest = 50,
            HorizontalOptions = LayoutOptions.Start,
            Orientation = StackOrientation.Horizontal
        };
        // Shares column 0 with the add button; with the reversing converter only one of the two is
        // visible at a time.
        addedToMemoLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.AddedToMemo", source: this));

        var addedToMemoIcon = new Image
        {
            WidthRequest = 18,
            HeightRequest = 18,
            VerticalOptions = LayoutOptions.Center,
            Source = "bons_mesbons_danslistememo"
        };
        addedToMemoLayout.Children.Add(addedToMemoIcon);

        var addedToMemoLabel = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            FontSize = (double)GetResource("FontSizeSubtitle2"),
            FontFamily = (string)GetResource("SemiBoldFont"),
            TextColor = (Color)GetResource("SuccessColor"),
            Text = TextResources.InfoProduit_General_MemoOK
        };
        addedToMemoLayout.Children.Add(addedToMemoLabel);

        memoGrid.Children.Add(addedToMemoLayout);

        var goToMemoButton = new Button
        {
            WidthRequest = 140,
            Style = (Style)GetResource("SecondaryActionButton")
        };
        // Placed in the auto-width column, next to the confirmation row, and shown on the same
        // condition as that row.
        Grid.SetColumn(goToMemoButton, 1);
        goToMemoButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.AddedToMemo", source: this));
        goToMemoButton.Text = TextResources.InfoProduit_General_VoirListeMemo;
        goToMemoButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.GoToMemoCommand", source: this));
        memoGrid.Children.Add(goToMemoButton);

        content.Children.Add(memoGrid);

        // Each carousel item scrolls on its own because the whole stack is wrapped per item.
        return new ScrollView
        {
            Content = content
        };
    }

    /// <summary>
    /// Builds the template for the `Labels` collection; each entry is rendered as a 55×55 tappable
    /// logo.
    /// </summary>
    private DataTemplate CreateLabelItemTemplate() {
        return new DataTemplate(() => {
            var image = new WebImage {
                WidthRequest = 55d,
                HeightRequest = 55d
            };
            // `nameof` binds the item's `Logo` property, so renaming that property keeps this
            // binding in step.
            image.SetBinding(CachedImage.SourceProperty, nameof(MarcheLabelItemViewModel.Logo));
            image.SetValue(CachedImage.AspectProperty, Aspect.AspectFit);

            var tap = new TapGestureRecognizer();
            // Inside the lambda, `this` is still the page, so the tap runs the page view model's
            // `ShowLabelDetailCommand`.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowLabelDetailCommand", source: this));
            // The path "." passes the label item itself, the image's binding context, as the
            // command parameter.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            image.GestureRecognizers.Add(tap);

            return image;
        });
    }
}
