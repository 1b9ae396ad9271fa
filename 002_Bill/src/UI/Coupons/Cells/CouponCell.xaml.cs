using System.CodeDom.Compiler;
using Bill.Controls.Containers;
using Bill.Models.Coupons;
using Bill.Utils.Helpers;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using Bill.AttachedProperties;
using Bill.Controls;
using Bill.Controls.Images;
using Bill.Business.Resources;
using Bill.UI.Coupons.Styles;

namespace Bill.UI.Coupons.Cells
{
    [XamlFilePath("UI/Coupons/Cells/CouponCell.xaml")]
    public partial class CouponCell : ViewCell
    {
        private CouponItem _currentCouponItem;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private ViewCell CouponViewCell;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Grid GridRoot;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Grid GridAddingTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Image ImageAddingTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Grid GridAddedTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Image ImageAddedTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Label LabelAddedTransition;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private SwipeableContainer SwipeableContainer;

        public bool CanAdd
        {
            get => (bool) GetValue(CanAddProperty);
            set => SetValue(CanAddProperty, value);
        }

        public Command<Coupon> AddCommand => CouponsViewModel.Current.AddCouponCommand;

        public Command<Coupon> AddCouponToMemoCommand => CouponsViewModel.Current.AddCouponToMemoCommand;

        public Command<Coupon> ShowCouponCommand => CouponsViewModel.Current.ShowCouponCommand;

        public Command<Coupon> CheckCouponCommand => CouponsViewModel.Current.CheckCouponCommand;


        public CouponCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            RestoreCell();
            var newCouponItem = BindingContext as CouponItem;
            var coupon = newCouponItem?.Coupon;
            CouponsViewModel.Current.PropertyChanged -= ScreenViewModelPropertyChanged;

            if (coupon == null)
                return;

            _currentCouponItem = newCouponItem;
            SetStateUI(newCouponItem);
            newCouponItem.PropertyChanged -= CouponPropertyChanged;
            newCouponItem.PropertyChanged += CouponPropertyChanged;
            CanAdd = !coupon.IsCouponOnCard && CouponsViewModel.Current.ActionsButtonAvailable;
            CouponsViewModel.Current.PropertyChanged += ScreenViewModelPropertyChanged;
        }

        private void ScreenViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CouponsViewModel.Current.ActionsButtonAvailable))
                CanAdd = _currentCouponItem?.Coupon?.IsCouponOnCard != true && CouponsViewModel.Current.ActionsButtonAvailable;
        }

        private void RestoreCell()
        {
            GridRoot.IsVisible = true;
            SwipeableContainer.TranslationX = 0;
            if (_currentCouponItem != null)
                _currentCouponItem.PropertyChanged -= CouponPropertyChanged;
        }

        private void CouponPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var couponItem = (CouponItem) sender;

            if (e.PropertyName == nameof(CouponItem.State))
                ThreadHelper.InvokeOnUIThread(() => SetStateUI(couponItem), false);
        }

        private void SetStateUI(CouponItem couponItem)
        {
            switch (couponItem.State)
            {
                case CouponItem.CouponState.NotAdded:
                    SwipeableContainer.IsVisible = true;
                    GridAddingTransition.IsVisible = false;
                    GridAddedTransition.IsVisible = false;
                    if (SwipeableContainer.TranslationX > 0)
                        SwipeableContainer.CompleteSwipe(SwipeableContainer.SwipeAnimation.Close, 300);
                    break;
                case CouponItem.CouponState.AddInProgress:
                    SwipeableContainer.IsVisible = false;
                    GridAddingTransition.IsVisible = true;
                    ImageAddingTransition.Rotation = 0;
                    ImageAddingTransition.RotateTo(360, 2000);
                    break;
                case CouponItem.CouponState.AddSuccesfull:
                    LabelAddedTransition.Opacity = 0;
                    ImageAddedTransition.Scale = 0;
                    GridAddedTransition.IsVisible = true;
                    LabelAddedTransition.FadeTo(1, 250);
                    ImageAddedTransition.ScaleTo(1, 250, Xamarin.Forms.Easing.BounceIn);
                    break;
                case CouponItem.CouponState.Disappearing:
                case CouponItem.CouponState.Added:
                    GridRoot.IsVisible = false;
                    break;
            }
        }

        /// <summary>
        /// Builds the cell in code; overlays are added to GridRoot before SwipeableContainer, so
        /// they sit beneath the card until the card itself moves or hides.
        /// </summary>
        private void InitializeComponent()
        {
            CouponViewCell = this;
            Height = 310d;

            GridRoot = new Grid
            {
                Resources = new ResourceDictionary { MergedWith = typeof(CouponsStyles) },
                Margin = new Thickness(0d, 0d, 0d, 6d)
            };
            GridRoot.SetValue(AccessibilityProperty.VoiceOverProperty, "Bon");

            // Overlay shown while the coupon is being added
            ImageAddingTransition = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "bons_ajoutbons_ajoutencours"
            };
            GridAddingTransition = new Grid
            {
                BackgroundColor = (Color)FindResource("TormeliaSecondaryColor"),
                IsVisible = false
            };
            GridAddingTransition.Children.Add(ImageAddingTransition);
            GridRoot.Children.Add(GridAddingTransition);

            // Overlay shown once the coupon has been added
            ImageAddedTransition = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "bons_ajoutbons_ajoutok"
            };
            LabelAddedTransition = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = (string)FindResource("SemiBoldFont"),
                FontSize = (double)FindResource("FontSizeSubtitle1"),
                TextColor = Color.White,
                Text = TextResources.Coupon_Cellule_Succes
            };
            var addedStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Spacing = 20d
            };
            addedStack.Children.Add(ImageAddedTransition);
            addedStack.Children.Add(LabelAddedTransition);
            GridAddedTransition = new Grid
            {
                BackgroundColor = (Color)FindResource("SuccessColor"),
                IsVisible = false
            };
            GridAddedTransition.Children.Add(addedStack);
            GridRoot.Children.Add(GridAddedTransition);

            SwipeableContainer = new SwipeableContainer();
            SwipeableContainer.SetBinding(SwipeableContainer.IsSwipeEnabledProperty, new Binding("CanAdd", source: this));

            var cardGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                BackgroundColor = Color.White
            };
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(26d) });
            cardGrid.RowDefinitions.Add(new RowDefinition());
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d) });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(90d) });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(130d) });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(9d, GridUnitType.Star) });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(88d, GridUnitType.Star) });
            cardGrid.GestureRecognizers.Add(new TapGestureRecognizer());

            var couponImage = new WebImage
            {
                WidthRequest = 134d,
                HeightRequest = 134d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                IsAnimated = false
            };
            Grid.SetRow(couponImage, 1);
            Grid.SetColumn(couponImage, 1);
            couponImage.SetBinding(WebImage.ViewCellImageSourceProperty, new Binding("Coupon.PhotoUrl"));
            cardGrid.Children.Add(couponImage);

            var stickerImage = new WebImage
            {
                Margin = new Thickness(0d, -30d, -42d, 0d),
                WidthRequest = 116d,
                HeightRequest = 116d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                HasPlaceHolderError = false
            };
            Grid.SetRow(stickerImage, 1);
            Grid.SetColumn(stickerImage, 1);
            stickerImage.SetBinding(WebImage.ViewCellImageSourceProperty, new Binding("Coupon.UrlSticker"));
            cardGrid.Children.Add(stickerImage);

            // Prices, titles and validity
            var detailsStack = new StackLayout
            {
                Margin = new Thickness(0d, 0d, 4d, 26d),
                VerticalOptions = LayoutOptions.End,
                Spacing = 0d
            };
            Grid.SetColumn(detailsStack, 3);
            Grid.SetRowSpan(detailsStack, 2);

            var priceStack = new StackLayout { Spacing = 0d };
            var originPriceLabel = new Label
            {
                FontSize = (double)FindResource("FontSizeBody1"),
                FontFamily = (string)FindResource("PriceBoldFont"),
                TextColor = (Color)FindResource("TormeliaDisabledColor")
            };
            originPriceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.IsTEL", converter: (IValueConverter)FindResource("BoolToReversedBoolConverter")));
            var originPriceSpan = new Span { TextDecorations = TextDecorations.Strikethrough };
            originPriceSpan.SetBinding(Span.TextProperty, new Binding("Coupon.OriginPrice"));
            originPriceLabel.FormattedText = new FormattedString { Spans = { originPriceSpan } };
            priceStack.Children.Add(originPriceLabel);
            var priceControl = new PriceControl();
            priceControl.SetBinding(PriceControl.PriceProperty, new Binding("Coupon.AfterReductionPrice"));
            priceStack.Children.Add(priceControl);
            detailsStack.Children.Add(priceStack);

            var titleLabel = new Label
            {
                Style = (Style)FindResource("LabelProductTitleStyle"),
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 2
            };
            titleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.DisplaySimpleTitle"));
            titleLabel.SetBinding(Label.TextProperty, new Binding("Coupon.TitleText"));
            detailsStack.Children.Add(titleLabel);

            var storeTitleLine1Label = new Label { Style = (Style)FindResource("LabelProductTitleStyle") };
            storeTitleLine1Label.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.MagasinTitleTextLine1", converter: (IValueConverter)FindResource("LabelTextToVisibilityConverter")));
            storeTitleLine1Label.SetBinding(Label.TextProperty, new Binding("Coupon.MagasinTitleTextLine1"));
            detailsStack.Children.Add(storeTitleLine1Label);

            var storeTitleLine2Label = new Label { Style = (Style)FindResource("LabelProductTitleStyle") };
            storeTitleLine2Label.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.MagasinTitleTextLine2", converter: (IValueConverter)FindResource("LabelTextToVisibilityConverter")));
            storeTitleLine2Label.SetBinding(Label.TextProperty, new Binding("Coupon.MagasinTitleTextLine2"));
            detailsStack.Children.Add(storeTitleLine2Label);

            var storeTitleLine3Label = new Label { FontSize = (double)FindResource("FontSizeCaption") };
            storeTitleLine3Label.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.MagasinTitleTextLine3", converter: (IValueConverter)FindResource("LabelTextToVisibilityConverter")));
            storeTitleLine3Label.SetBinding(Label.TextProperty, new Binding("Coupon.MagasinTitleTextLine3"));
            detailsStack.Children.Add(storeTitleLine3Label);

            var validityLabel = new Label
            {
                Margin = new Thickness(0d, 8d, 0d, 0d),
                Style = (Style)FindResource("LabelValidityDateStyle")
            };
            validityLabel.SetBinding(Label.TextProperty, new Binding("Coupon.ValidationText"));
            detailsStack.Children.Add(validityLabel);
            cardGrid.Children.Add(detailsStack);

            // Tap area opening the coupon
            var showCouponArea = new BoxView();
            Grid.SetRowSpan(showCouponArea, 2);
            Grid.SetColumnSpan(showCouponArea, 4);
            var showCouponTap = new TapGestureRecognizer();
            showCouponTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowCouponCommand", source: this));
            showCouponTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Coupon"));
            showCouponArea.GestureRecognizers.Add(showCouponTap);
            cardGrid.Children.Add(showCouponArea);

            // Code check
            var checkStack = new StackLayout
            {
                Margin = new Thickness(0d, 6d, 0d, 0d),
                VerticalOptions = LayoutOptions.Start,
                Spacing = 2d,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(checkStack, 1);
            Grid.SetColumn(checkStack, 3);
            checkStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.IsCouponOnCardAndCanBeCheck"));
            var checkTap = new TapGestureRecognizer();
            checkTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("CheckCouponCommand", source: this));
            checkTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Coupon"));
            checkStack.GestureRecognizers.Add(checkTap);
            checkStack.Children.Add(new Label
            {
                Style = (Style)FindResource("LabelEanStyle"),
                Text = TextResources.Coupon_Cellule_Verifier
            });
            var eanLabel = new Label { Style = (Style)FindResource("LabelEanStyle") };
            eanLabel.SetBinding(Label.TextProperty, new Binding("Coupon.EanToShow"));
            checkStack.Children.Add(eanLabel);
            cardGrid.Children.Add(checkStack);

            var separator = new BoxView { BackgroundColor = (Color)FindResource("TormeliaBackgroundColor") };
            Grid.SetRow(separator, 2);
            Grid.SetColumnSpan(separator, 4);
            cardGrid.Children.Add(separator);

            // Action buttons
            var actionsGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                ColumnSpacing = 0d
            };
            Grid.SetRow(actionsGrid, 3);
            Grid.SetColumnSpan(actionsGrid, 4);
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20d) });
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10d) });
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20d) });

            var showCouponButton = new Button
            {
                HorizontalOptions = LayoutOptions.Start,
                Style = (Style)FindResource("SecondaryActionButton"),
                FontSize = (double)FindResource("FontSizeBody2"),
                Text = TextResources.Coupon_Cellule_VoirBon
            };
            Grid.SetColumn(showCouponButton, 1);
            showCouponButton.SetBinding(Button.CommandProperty, new Binding("ShowCouponCommand", source: this));
            showCouponButton.SetBinding(Button.CommandParameterProperty, new Binding("Coupon"));
            showCouponButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("Coupon.IsCouponOnCardAndNoEan"),
                Value = "True",
                Setters = { new Setter { Property = Grid.ColumnSpanProperty, Value = 3 } }
            });
            actionsGrid.Children.Add(showCouponButton);

            var addButton = new Button
            {
                Padding = new Thickness(2d, 0d),
                Style = (Style)FindResource("ActionButton"),
                FontSize = (double)FindResource("FontSizeBody2"),
                Text = TextResources.Coupon_Cellule_Ajouter
            };
            Grid.SetColumn(addButton, 3);
            addButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.IsCouponOnCard", converter: (IValueConverter)FindResource("BoolToReversedBoolConverter")));
            addButton.SetBinding(Button.CommandProperty, new Binding("AddCommand", source: this));
            addButton.SetBinding(Button.CommandParameterProperty, new Binding("Coupon"));
            addButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("CanAdd", source: this),
                Value = "False",
                Setters = { new Setter { Property = VisualElement.StyleProperty, Value = FindResource("InactiveActionButton") } }
            });
            actionsGrid.Children.Add(addButton);

            var memoGrid = new Grid();
            Grid.SetColumn(memoGrid, 3);
            memoGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.IsCouponOnCardAndGotEan"));

            var addToMemoButton = new Button
            {
                Style = (Style)FindResource("ActionButton"),
                FontSize = (double)FindResource("FontSizeSubtitle1"),
                FontFamily = (string)FindResource("SemiBoldFont"),
                Text = TextResources.Coupon_Cellule_AjouterMemo
            };
            addToMemoButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.AddedToMemo", converter: (IValueConverter)FindResource("BoolToReversedBoolConverter")));
            addToMemoButton.SetBinding(Button.CommandProperty, new Binding("AddCouponToMemoCommand", source: this));
            addToMemoButton.SetBinding(Button.CommandParameterProperty, new Binding("Coupon"));
            memoGrid.Children.Add(addToMemoButton);

            var memoOkStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            var memoOkImage = new Image
            {
                WidthRequest = 18d,
                HeightRequest = 18d,
                VerticalOptions = LayoutOptions.Center,
                Source = "bons_mesbons_danslistememo"
            };
            memoOkImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.AddedToMemo"));
            memoOkStack.Children.Add(memoOkImage);
            var memoOkLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = (double)FindResource("FontSizeSubtitle2"),
                FontFamily = (string)FindResource("SemiBoldFont"),
                TextColor = (Color)FindResource("SuccessColor"),
                Text = TextResources.Coupon_Cellule_MemoOK
            };
            memoOkLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.AddedToMemo"));
            memoOkStack.Children.Add(memoOkLabel);
            memoGrid.Children.Add(memoOkStack);
            actionsGrid.Children.Add(memoGrid);
            cardGrid.Children.Add(actionsGrid);

            // Remaining days banner
            var remainingDaysGrid = new Grid
            {
                Padding = new Thickness(14d, 0d),
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = (Color)FindResource("TormeliaSecondaryColor")
            };
            Grid.SetColumnSpan(remainingDaysGrid, 3);
            remainingDaysGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("Coupon.CouponLastRemainingDaysText", converter: (IValueConverter)FindResource("LabelTextToVisibilityConverter")));
            var remainingDaysLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = (double)FindResource("FontSizeBody2"),
                FontFamily = (string)FindResource("BoldFont"),
                TextColor = Color.White
            };
            remainingDaysLabel.SetBinding(Label.TextProperty, new Binding("Coupon.CouponLastRemainingDaysText"));
            remainingDaysGrid.Children.Add(remainingDaysLabel);
            cardGrid.Children.Add(remainingDaysGrid);

            SwipeableContainer.Children.Add(cardGrid);
            GridRoot.Children.Add(SwipeableContainer);

            // Round notches on the top and bottom edges
            GridRoot.Children.Add(new BoxView
            {
                Margin = new Thickness(0d, -13d, 0d, 0d),
                WidthRequest = 20d,
                HeightRequest = 20d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = (Color)FindResource("TormeliaBackgroundColor"),
                CornerRadius = new CornerRadius(10d)
            });
            GridRoot.Children.Add(new BoxView
            {
                Margin = new Thickness(0d, 0d, 0d, -13d),
                WidthRequest = 20d,
                HeightRequest = 20d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = (Color)FindResource("TormeliaBackgroundColor"),
                CornerRadius = new CornerRadius(10d)
            });

            View = GridRoot;
        }

        private object FindResource(string key)
        {
            // Local merged styles win over application resources; a missing key yields null,
            // making the casting callers throw.
            if (GridRoot.Resources != null && GridRoot.Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
