/*
 * Shows the result of a tombola draw as a carousel of prize cards whose layout is built entirely
 * in code. The constructor installs the card template and records an analytics view, and each time
 * the view appears it closes any popups still open. Each card mixes two binding sources: plain
 * paths read the carousel item (a Prize), while PageBinding paths start at this view and go
 * through its BindingContext, so every card reads the same CurrentGame flags and counts from the
 * page's view model. Those flags decide which of the overlapping controls in each grid cell is
 * visible.
 */
using Bill.Converters.Visibility;
using Bill.UI.Jeux.Tombola.Resources;
using Xamarin.Forms;
using Bill.Controls.Images;
using Bill.Data;
using Bill.Data.Tracking.Analytics;
using Bill.Localization;
using Bill.Models.Jeux;
using Bill.Services.Jeux;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using DataTemplate = Xamarin.Forms.DataTemplate;

namespace Bill.UI.Jeux.Tombola.Result
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaShowResultView : Controls.Navigation.TabContentView
    {
        private static TombolaService TombolaService => ServiceLocator.Instance.TombolaService;
        protected override bool BackButtonUsesOnNavigatedBack => true;

        protected override string PageAnalyticsTitle => "ShowTombolaResult";

        /// <summary>
        /// Set to true only in OnBackButtonPressed, just before the page is popped.
        /// </summary>
        private bool exit;

        public TombolaShowResultView()
        {
            InitializeComponent();
            // The prize card is built in code (CreatePrizeTemplate).
            PrizesCarousel.ItemTemplate = CreatePrizeTemplate();
            // Runs once per constructed instance, so each new result view records one analytics
            // view.
            EltatiaTracker.TrackTombolaResultView(AnalyticsMetadata);
        }

        /// <summary>
        /// Handles the back press itself: the flag is raised, the page is popped from the
        /// navigation stack, and true is returned to report the press as handled.
        /// </summary>
        protected override async Task<bool> OnBackButtonPressed()
        {
            exit = true;
            // Awaited so that the method returns only after the pop has completed.
            await Navigation.PopAsync();
            return true;
        }

        protected override async Task OnAppearing()
        {
            // The null-conditional chain makes the comparison false when the popup service or its
            // stack is null, so nothing is popped in that case or when the stack is empty.
            if (PopupNavigation.Instance?.PopupStack?.Count > 0)
            {
                // ConfigureAwait(true) resumes on the captured UI context after the popups close.
                await PopupNavigation.Instance.PopAllAsync().ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Looks up the key in this view's own resources first and falls back to the application
        /// resources. The local check is skipped when Resources is null.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            // The application dictionary's indexer throws KeyNotFoundException for an unknown key.
            // Callers cast the result directly, so a value of the wrong type throws
            // InvalidCastException, and a null result cast to Color or double throws
            // NullReferenceException.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Uses this view, not the card's item, as the binding source. That is why the paths passed
        /// in start with "BindingContext.": they reach the page's view model even from inside a
        /// carousel item whose own context is a Prize.
        /// </summary>
        private Binding PageBinding(string path, IValueConverter converter = null)
        {
            return new Binding(path, converter: converter, source: this);
        }

        /// <summary>
        /// Builds the card shown for each carousel item. Six fixed rows are stacked: the result
        /// header, the prize, a spacer, the winning ticket, the challenges and the tickets.
        /// Controls that share a cell are shown or hidden by bindings instead of being added
        /// conditionally.
        /// </summary>
        private DataTemplate CreatePrizeTemplate()
        {
            // The factory runs every time the carousel creates a card, so each card gets its own
            // controls and looks up its resources again.
            return new DataTemplate(() =>
            {
                // Inverts a bool, letting a single flag drive two opposite controls.
                var reversedBoolConverter = (IValueConverter)FindStaticResource("BoolToReversedBoolConverter");

                // The fixed row heights add up to 220 + 280 + 10 + 80 + 80 + 80 = 750, so the card
                // has a constant height whatever the content.
                var root = new Grid { BackgroundColor = Color.White };
                root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(220) });
                root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(280) });
                root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
                root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(80) });
                root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(80) });
                root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(80) });
                // Column 0 is a fixed 83-wide icon column. Column 1 has the default star width and
                // takes the remaining space for the text.
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(83) });
                root.ColumnDefinitions.Add(new ColumnDefinition());

                // Result of a played draw
                var playedGrid = new Grid { Padding = new Thickness(20) };
                // No row is set, so the grid sits in row 0, which it shares with notPlayedLayout,
                // nextDrawLabel and headerSeparator.
                Grid.SetColumnSpan(playedGrid, 2);
                // Visible unless the draw ended without participation. For example, with
                // IsDoneNotPlayed = false the converter yields true and this grid shows, while
                // notPlayedLayout and nextDrawLabel, bound to the flag directly, are hidden.
                playedGrid.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.IsDoneNotPlayed", reversedBoolConverter));

                var wonLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Spacing = 0
                };
                // wonLayout and lostLayout occupy the same cell and are bound to HasWon and its
                // inverse, so exactly one of them shows inside playedGrid.
                wonLayout.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.HasWon"));
                wonLayout.Children.Add(new Image
                {
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Source = "tombola_historique_gagne"
                });

                var wonFrame = new Frame
                {
                    Padding = new Thickness(35, 12),
                    HorizontalOptions = LayoutOptions.Center,
                    BackgroundColor = (Color)FindStaticResource("TombolaColor"),
                    HasShadow = false,
                    CornerRadius = 3
                };
                var wonTextLayout = new StackLayout { Spacing = 0 };
                wonTextLayout.Children.Add(new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    FontFamily = (string)FindStaticResource("SemiBoldFont"),
                    FontSize = (double)FindStaticResource("FontSizeBody1"),
                    TextColor = Color.White,
                    Text = TextResources.Tombola_Historique_Felicitations
                });
                var bannerLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = (double)FindStaticResource("FontSizeBody2"),
                    TextColor = Color.White
                };
                // Reads the banner text from the card's own Prize, unlike the page-sourced flags
                // around it.
                bannerLabel.SetBinding(Label.TextProperty, nameof(Prize.BannerText));
                wonTextLayout.Children.Add(bannerLabel);
                wonFrame.Content = wonTextLayout;
                wonLayout.Children.Add(wonFrame);
                playedGrid.Children.Add(wonLayout);

                var lostLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 0
                };
                // Shown when HasWon is false. The description label below uses the same condition.
                lostLayout.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.HasWon", reversedBoolConverter));
                lostLayout.Children.Add(new Image
                {
                    WidthRequest = 73,
                    HeightRequest = 105,
                    Source = "tombola_historique_perdu"
                });
                var lostFrame = new Frame
                {
                    Padding = new Thickness(30, 0),
                    HeightRequest = 42,
                    HorizontalOptions = LayoutOptions.Center,
                    BackgroundColor = (Color)FindStaticResource("TombolaColor"),
                    HasShadow = false,
                    CornerRadius = 3
                };
                lostFrame.Content = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = (string)FindStaticResource("SemiBoldFont"),
                    FontSize = (double)FindStaticResource("FontSizeBody1"),
                    TextColor = Color.White,
                    Text = TextResources.Tombola_Historique_Perdu
                };
                lostLayout.Children.Add(lostFrame);
                playedGrid.Children.Add(lostLayout);

                playedGrid.Children.Add(new Grid());

                // A bottom margin of -10 lets the label reach 10 units into playedGrid's 20-unit
                // padding, bringing it closer to the edge of the row.
                var descriptionLabel = new Label
                {
                    Margin = new Thickness(20, 0, 20, -10),
                    VerticalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                descriptionLabel.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.HasWon", reversedBoolConverter));
                // The text comes from the page's view model, so every card shows the same
                // description.
                descriptionLabel.SetBinding(Label.TextProperty, PageBinding("BindingContext.DescriptionText"));
                playedGrid.Children.Add(descriptionLabel);
                root.Children.Add(playedGrid);

                // Draw done without participation
                var notPlayedLayout = new StackLayout
                {
                    Padding = new Thickness(20),
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 0
                };
                Grid.SetColumnSpan(notPlayedLayout, 2);
                // Bound to the flag directly: it shows only for a draw that ended without
                // participation, taking the place of playedGrid in row 0.
                notPlayedLayout.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.IsDoneNotPlayed"));
                notPlayedLayout.Children.Add(new Image
                {
                    WidthRequest = 73,
                    HeightRequest = 105,
                    Source = "tombola_historique_perdu"
                });
                var notPlayedFrame = new Frame
                {
                    Padding = new Thickness(15, 0),
                    HeightRequest = 42,
                    HorizontalOptions = LayoutOptions.Center,
                    BackgroundColor = (Color)FindStaticResource("TombolaColor"),
                    HasShadow = false,
                    CornerRadius = 3
                };
                notPlayedFrame.Content = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = (string)FindStaticResource("SemiBoldFont"),
                    FontSize = (double)FindStaticResource("FontSizeBody1"),
                    TextColor = Color.White,
                    Text = TextResources.Tombola_Historique_PasJoue
                };
                notPlayedLayout.Children.Add(notPlayedFrame);
                root.Children.Add(notPlayedLayout);

                // Anchored to the bottom of row 0 with a 4-unit bottom margin. It shows together
                // with notPlayedLayout.
                var nextDrawLabel = new Label
                {
                    Margin = new Thickness(20, 0, 20, 4),
                    VerticalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = (double)FindStaticResource("FontSizeBody2"),
                    Text = TextResources.Tombola_Historique_PasJoueProchainTirage
                };
                Grid.SetColumnSpan(nextDrawLabel, 2);
                nextDrawLabel.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.IsDoneNotPlayed"));
                root.Children.Add(nextDrawLabel);

                // Placed in row 0 across both columns. No size or colour is set, so its look comes
                // from the BoxView defaults and any style that applies.
                var headerSeparator = new BoxView();
                Grid.SetColumnSpan(headerSeparator, 2);
                root.Children.Add(headerSeparator);

                // Prize
                var prizeGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    RowSpacing = 0
                };
                // The prize block is centred vertically within the 280-high row 1.
                Grid.SetRow(prizeGrid, 1);
                Grid.SetColumnSpan(prizeGrid, 2);
                // The picture gets a fixed 226-high row. The name and the short description rows
                // size to their content.
                prizeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(226) });
                prizeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                prizeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var pictureImage = new WebImage { Margin = new Thickness(20) };
                pictureImage.SetBinding(CachedImage.SourceProperty, nameof(Prize.PictureUrl));
                prizeGrid.Children.Add(pictureImage);

                // Added to the same cell as the picture and aligned to the end, so the brand logo
                // is drawn over the right side of the picture.
                var brandImage = new WebImage
                {
                    HeightRequest = 28,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                brandImage.SetBinding(CachedImage.SourceProperty, nameof(Prize.BrandUrl));
                prizeGrid.Children.Add(brandImage);

                var prizeNameLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    FontFamily = (string)FindStaticResource("SemiBoldFont"),
                    FontSize = (double)FindStaticResource("FontSizeSubtitle1")
                };
                Grid.SetRow(prizeNameLabel, 1);
                prizeNameLabel.SetBinding(Label.TextProperty, nameof(Prize.NameAndQuantityWin));
                prizeGrid.Children.Add(prizeNameLabel);

                var shortDescriptionLabel = new Label
                {
                    Margin = new Thickness(20, 8),
                    HeightRequest = 100,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontFamily = (string)FindStaticResource("SemiBoldFont"),
                    TextColor = (Color)FindStaticResource("TormeliaPrimaryColor"),
                    TextDecorations = TextDecorations.Underline
                };
                Grid.SetRow(shortDescriptionLabel, 2);
                // Visibility comes from the card's Prize, while the text and the tap command come
                // from the page's view model, so only cards whose prize has HadWonAndNotTake set
                // show the link.
                shortDescriptionLabel.SetBinding(IsVisibleProperty, nameof(Prize.HadWonAndNotTake));
                shortDescriptionLabel.SetBinding(Label.TextProperty, PageBinding("BindingContext.ShortDescriptionText"));
                var descriptionTap = new TapGestureRecognizer();
                // The tap runs the page view model's command without passing a parameter.
                descriptionTap.SetBinding(TapGestureRecognizer.CommandProperty, PageBinding("BindingContext.ShowDescriptionTextCommand"));
                shortDescriptionLabel.GestureRecognizers.Add(descriptionTap);
                prizeGrid.Children.Add(shortDescriptionLabel);
                root.Children.Add(prizeGrid);

                var prizeSeparator = new BoxView { HeightRequest = 10 };
                Grid.SetRow(prizeSeparator, 2);
                Grid.SetColumnSpan(prizeSeparator, 2);
                root.Children.Add(prizeSeparator);

                // Winning ticket
                var ticketGrid = new Grid();
                // Only a row is set, so the ticket sits in column 0, the 83-wide icon column, with
                // the number overlaid on the ticket image.
                Grid.SetRow(ticketGrid, 3);
                ticketGrid.Children.Add(new Image
                {
                    WidthRequest = 40,
                    HeightRequest = 60,
                    HorizontalOptions = LayoutOptions.Center,
                    Source = "tombola_historique_bulletin"
                });

                // The 16-unit top margin pushes the number down onto the ticket image drawn in the
                // same cell. It shows only when the current game was won.
                var numberLayout = new StackLayout
                {
                    Margin = new Thickness(0, 16, 0, 0),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Start,
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                numberLayout.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.HasWon"));
                var numberStyle = new Style(typeof(Label));
                numberStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
                numberStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 10d });
                numberStyle.Setters.Add(new Setter { Property = VerticalOptionsProperty, Value = LayoutOptions.End });
                numberStyle.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "EdouardBeta" });
                // A style added without a key is an implicit style for Label within this layout's
                // resources, so it applies only to the two labels inside numberLayout.
                numberLayout.Resources.Add(numberStyle);
                numberLayout.Children.Add(new Label { Text = "N°" });
                var numberLabel = new Label();
                // Reads the winning number from the card's Prize.
                numberLabel.SetBinding(Label.TextProperty, nameof(Prize.WinningNumberString));
                numberLayout.Children.Add(numberLabel);
                ticketGrid.Children.Add(numberLayout);
                root.Children.Add(ticketGrid);

                var winningNumberLabel = new Label { FontSize = (double)FindStaticResource("FontSizeBody2") };
                Grid.SetRow(winningNumberLabel, 3);
                Grid.SetColumn(winningNumberLabel, 1);
                // The descriptive text next to the ticket icon also comes from the Prize, not from
                // the page.
                winningNumberLabel.SetBinding(Label.TextProperty, nameof(Prize.WinningNumberDisplay));
                root.Children.Add(winningNumberLabel);

                var ticketSeparator = new BoxView();
                Grid.SetRow(ticketSeparator, 3);
                Grid.SetColumnSpan(ticketSeparator, 2);
                root.Children.Add(ticketSeparator);

                // Challenges
                var challengesStar = new Image
                {
                    Margin = new Thickness(10, 0),
                    WidthRequest = 45,
                    HeightRequest = 43,
                    HorizontalOptions = LayoutOptions.Center,
                    Source = "tombola_historique_etoileDefis"
                };
                Grid.SetRow(challengesStar, 4);
                // The challenges star and the empty star share a cell and are bound to opposite
                // values of IsDoneNotPlayed, so one of the two shows.
                challengesStar.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.IsDoneNotPlayed", reversedBoolConverter));
                root.Children.Add(challengesStar);

                var emptyStar = new Image
                {
                    Margin = new Thickness(10, 0),
                    WidthRequest = 45,
                    HeightRequest = 43,
                    HorizontalOptions = LayoutOptions.Center,
                    Source = "tombola_etoile_vide"
                };
                Grid.SetRow(emptyStar, 4);
                emptyStar.SetBinding(IsVisibleProperty, PageBinding("BindingContext.CurrentGame.IsDoneNotPlayed"));
                root.Children.Add(emptyStar);

                var challengesCountLabel = new Label
                {
                    Margin = new Thickness(0, 5, 0, 0),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = (string)FindStaticResource("SemiBoldFont"),
                    FontSize = 13,
                    TextColor = (Color)FindStaticResource("TombolaColor")
                };
                // Added after the stars in the same cell, so the count is drawn on top of
                // whichever star is visible.
                Grid.SetRow(challengesCountLabel, 4);
                // The count comes from the page's view model, so every card shows the same number.
                challengesCountLabel.SetBinding(Label.TextProperty, PageBinding("BindingContext.ChallengesCount"));
                root.Children.Add(challengesCountLabel);

                var challengesInformationLabel = new Label { FontSize = (double)FindStaticResource("FontSizeBody2") };
                Grid.SetRow(challengesInformationLabel, 4);
                Grid.SetColumn(challengesInformationLabel, 1);
                challengesInformationLabel.SetBinding(Label.TextProperty, PageBinding("BindingContext.ChallengesCountInformation"));
                root.Children.Add(challengesInformationLabel);

                var challengesSeparator = new BoxView();
                Grid.SetRow(challengesSeparator, 4);
                Grid.SetColumnSpan(challengesSeparator, 2);
                root.Children.Add(challengesSeparator);

                // Tickets
                var urnImage = new Image
                {
                    WidthRequest = 56,
                    HeightRequest = 40,
                    HorizontalOptions = LayoutOptions.Center,
                    Source = "tombola_urne"
                };
                // The urn icon has no binding and is always shown.
                Grid.SetRow(urnImage, 5);
                root.Children.Add(urnImage);

                var ticketsInformationLabel = new Label { FontSize = (double)FindStaticResource("FontSizeBody2") };
                Grid.SetRow(ticketsInformationLabel, 5);
                Grid.SetColumn(ticketsInformationLabel, 1);
                // The ticket information also comes from the page's view model rather than from
                // the card's Prize.
                ticketsInformationLabel.SetBinding(Label.TextProperty, PageBinding("BindingContext.BilletsCountInformations"));
                root.Children.Add(ticketsInformationLabel);

                // The root grid becomes the content of the card that the carousel is creating.
                return root;
            });
        }
    }
}
