/*
 * Builds the account tab's whole visual tree in code and binds each part by property name to the
 * view's binding context. The root grid holds a registration prompt and a pull-to-refresh scroll
 * view, and IsRegistrationNeeded shows one and hides the other through a reversing converter. The
 * scroll view stacks a greeting header, the loyalty card with barcode and balance, a wallet
 * button, a horizontal voucher list, and action links. The voucher list ends with an extra "see
 * more" tile built by the nested rd class. That tile finds resources and this view through the
 * name scope registered at startup.
 */
using System.Linq;
using Bill.Analytics;
using Bill.AttachedProperties;
using Bill.Behaviors;
using Bill.Controls;
using Bill.Controls.Buttons;
using Bill.Converters;
using Bill.Core;
using Bill.Data;
using Bill.Models;
using Bill.Models.Compte;
using Bill.Services;
using Bill.UI.BonAchat.Cell;
using Bill.UI.Compte.Incitation;
using Bill.Consts;
using Bill.Controls.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using ZXing;

namespace Bill.UI.Compte
{
    [XamlFilePath("UI/Compte/MonCompteView.xaml")]
    public partial class MonCompteView : TabContentView
    {
        public MonCompteView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered in the name scope under its own name so the "see more" tile can look up this
        /// view and bind to its binding context.
        /// </summary>
        private MonCompteView MonCompteViewInstance;

        /// <summary>
        /// Registers the name scope and adds the converter to local Resources before anything else,
        /// because later lookups by GetResource and rd depend on both.
        /// </summary>
        private void InitializeComponent()
        {
            MonCompteViewInstance = this;
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName(nameof(MonCompteViewInstance), this);
            Title = Data.TextResources.Compte_MonCompte_TitreVue;

            SetBinding(HasBackButtonProperty, new Binding(nameof(MonCompteViewModel.CanGoBack)));
            Resources.Add(nameof(CardNumberNeverEmptyConverter), new CardNumberNeverEmptyConverter());

            var rootGrid = new Grid();

            var incitationView = new IncitationEncartementView { GotSetting = true };
            incitationView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRegistrationNeeded"));
            rootGrid.Children.Add(incitationView);

            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing"));
            refreshView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRegistrationNeeded", converter: GetResource<IValueConverter>("BoolToReversedBoolConverter")));
            refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));

            var scrollView = new ScrollView { BackgroundColor = GetResource<Color>("TormeliaBackgroundColor") };
            scrollView.SetValue(AccessibilityProperty.VoiceOverProperty, "Mon compte");

            var mainLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                BackgroundColor = GetResource<Color>("TormeliaBackgroundColor")
            };

            // Header with greeting
            var headerGrid = new Grid
            {
                HeightRequest = 128,
                BackgroundColor = GetResource<Color>("FidelityBackgroundColor"),
                IsClippedToBounds = true
            };
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var cardIllustration = new Image
            {
                Margin = new Thickness(0, -20, -82, -56),
                HeightRequest = 200,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Rotation = 10,
                Source = "commun_carteFid_illustration"
            };
            Grid.SetColumnSpan(cardIllustration, 2);
            headerGrid.Children.Add(cardIllustration);

            var greetingLayout = new StackLayout
            {
                Padding = new Thickness(14, 28, 100, 0),
                Spacing = 0
            };
            Grid.SetColumnSpan(greetingLayout, 2);
            greetingLayout.Children.Add(new Label
            {
                FontSize = GetResource<double>("FontSizeSubtitle1"),
                Text = Data.TextResources.Compte_MonCompte_Bonjour
            });
            var firstNameLabel = new Label
            {
                FontSize = GetResource<double>("FontSizeH5"),
                FontFamily = GetResource<string>("BoldFont"),
                LineBreakMode = LineBreakMode.WordWrap
            };
            firstNameLabel.SetBinding(Label.TextProperty, new Binding("Compte.FirstName"));
            greetingLayout.Children.Add(firstNameLabel);
            headerGrid.Children.Add(greetingLayout);
            mainLayout.Children.Add(headerGrid);

            // Loyalty card
            var cardGrid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 10),
                Padding = new Thickness(10),
                WidthRequest = 355,
                HeightRequest = 416,
                BackgroundColor = GetResource<Color>("TormeliaSecondaryColor")
            };
            cardGrid.RowDefinitions.Add(new RowDefinition());
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.RowDefinitions.Add(new RowDefinition());

            var cardBackground = new Image
            {
                Aspect = Aspect.Fill,
                Source = "compte_monCompte_fondCarte"
            };
            Grid.SetRowSpan(cardBackground, 3);
            cardGrid.Children.Add(cardBackground);

            var cardLayout = new StackLayout { Spacing = 0 };
            cardLayout.Children.Add(new Image
            {
                Margin = new Thickness(0, 10),
                WidthRequest = 129,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Center,
                Source = "commun_tormelia_logo"
            });

            var barcodeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0
            };
            var barcodeTapGesture = new TapGestureRecognizer();
            barcodeTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoToFullscreenCommand"));
            barcodeLayout.GestureRecognizers.Add(barcodeTapGesture);

            var barcodeGrid = new Grid();
            var barcodeImage = new BarcodeImageView
            {
                WidthRequest = 210,
                HeightRequest = 110,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                BarcodeFormat = BarcodeFormat.EAN_13
            };
            barcodeImage.SetBinding(ZXing.Net.Mobile.Forms.ZXingBarcodeImageView.BarcodeValueProperty,
                new Binding("FidelityCardNumber", BindingMode.OneWay, GetResource<IValueConverter>(nameof(CardNumberNeverEmptyConverter)), source: App.AppContext));
            barcodeGrid.Children.Add(barcodeImage);

            var barcodeMaskLayout = new StackLayout
            {
                WidthRequest = 240,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                Spacing = 8,
                Orientation = StackOrientation.Horizontal,
                TranslationX = 15,
                TranslationY = 10
            };
            barcodeMaskLayout.Children.Add(new Grid
            {
                Margin = new Thickness(19, 0, 0, 0),
                WidthRequest = 82,
                BackgroundColor = Color.White
            });
            barcodeMaskLayout.Children.Add(new Grid
            {
                WidthRequest = 84,
                BackgroundColor = Color.White
            });
            barcodeGrid.Children.Add(barcodeMaskLayout);
            barcodeLayout.Children.Add(barcodeGrid);

            var cardNumberLayout = new StackLayout
            {
                WidthRequest = 240,
                HeightRequest = 22,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 8,
                Orientation = StackOrientation.Horizontal,
                TranslationX = 5
            };
            cardNumberLayout.Children.Add(CreateCardNumberPart("CardNumberPart1", 19, Color.Default, LayoutOptions.Center));
            cardNumberLayout.Children.Add(CreateCardNumberPart("CardNumberPart2", 90, Color.White, LayoutOptions.Start));
            cardNumberLayout.Children.Add(CreateCardNumberPart("CardNumberPart3", 90, Color.White, LayoutOptions.Start));
            barcodeLayout.Children.Add(cardNumberLayout);
            cardLayout.Children.Add(barcodeLayout);

            var hideNumberLabel = new Label
            {
                Margin = new Thickness(0, 10, 0, 0),
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = GetResource<double>("FontSizeSubtitle1"),
                FontFamily = GetResource<string>("SemiBoldFont"),
                TextColor = GetResource<Color>("TormeliaPrimaryColor"),
                Text = Data.TextResources.Compte_MonCompte_MasquerNumCarteFid
            };
            hideNumberLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsShowingFidelityCardNumber", converter: GetResource<IValueConverter>("BoolToReversedBoolConverter")));
            var hideNumberTapGesture = new TapGestureRecognizer();
            hideNumberTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowingFidelityCardNumberCommand"));
            hideNumberLabel.GestureRecognizers.Add(hideNumberTapGesture);
            cardLayout.Children.Add(hideNumberLabel);
            cardGrid.Children.Add(cardLayout);

            var separator = new Image
            {
                Margin = new Thickness(25, 0),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.Fill,
                TranslationY = 8,
                Source = "commun_separateur_tiret"
            };
            Grid.SetRow(separator, 1);
            cardGrid.Children.Add(separator);

            var balanceLayout = new StackLayout
            {
                Margin = new Thickness(40, 50, 0, 0),
                Spacing = 0
            };
            Grid.SetRow(balanceLayout, 2);
            balanceLayout.Children.Add(new Label
            {
                FontSize = GetResource<double>("FontSizeBody2"),
                FontFamily = GetResource<string>("SemiBoldFont"),
                TextColor = GetResource<Color>("TormeliaPrimaryColor"),
                Text = Data.TextResources.Compte_MonCompte_Solde
            });
            var amountLabel = new Label
            {
                Margin = new Thickness(0, -7, 0, 0),
                FontFamily = GetResource<string>("PriceBoldFont"),
                FontSize = GetResource<double>("FontSizeH2"),
                TextColor = GetResource<Color>("TormeliaPrimaryColor")
            };
            amountLabel.SetBinding(Label.TextProperty, new Binding("Compte.FidelityCardAmount"));
            balanceLayout.Children.Add(amountLabel);

            var pointsGrid = new Grid { Margin = new Thickness(0, 10, 0, 0) };
            pointsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            pointsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var pointsLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = GetResource<double>("FontSizeCaption"),
                FontFamily = GetResource<string>("SemiBoldFont"),
                TextColor = GetResource<Color>("TormeliaPrimaryColor")
            };
            pointsLabel.SetBinding(Label.FormattedTextProperty, new Binding("FormatedLabelAndPoints"));
            pointsGrid.Children.Add(pointsLabel);

            var fullscreenImage = new Image
            {
                Margin = new Thickness(0, 0, 27, 0),
                WidthRequest = 50,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                Source = "compte_monCompte_carteFullscreen"
            };
            Grid.SetColumn(fullscreenImage, 1);
            var fullscreenTapGesture = new TapGestureRecognizer();
            fullscreenTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoToFullscreenCommand"));
            fullscreenImage.GestureRecognizers.Add(fullscreenTapGesture);
            pointsGrid.Children.Add(fullscreenImage);
            balanceLayout.Children.Add(pointsGrid);
            cardGrid.Children.Add(balanceLayout);
            mainLayout.Children.Add(cardGrid);

            // Wallet
            var walletGrid = new Grid { BackgroundColor = Color.White };
            walletGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPasskitCompatibleDevice"));
            var walletImage = new Image
            {
                Margin = new Thickness(0, 20),
                WidthRequest = 100,
                HeightRequest = 31,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "Add_to_Apple_Wallet_rgb_FR.png"
            };
            var walletTapGesture = new TapGestureRecognizer();
            walletTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("AskForPassbookCommand"));
            walletImage.GestureRecognizers.Add(walletTapGesture);
            walletGrid.Children.Add(walletImage);
            walletGrid.Children.Add(new ActivityIndicatorView
            {
                WidthRequest = 100,
                HeightRequest = 31
            });
            walletGrid.Children.Add(new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = GetResource<Color>("TormeliaBackgroundColor")
            });
            mainLayout.Children.Add(walletGrid);

            // Vouchers
            var voucherGrid = new Grid { BackgroundColor = Color.White };
            var voucherScrollView = new ScrollView { Orientation = ScrollOrientation.Horizontal };
            voucherScrollView.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowVoucherList"));
            var voucherLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            voucherLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("CouponsVoucherList"));
            BindableLayout.SetItemTemplate(voucherLayout, CreateCouponVoucherTemplate());
            voucherLayout.Behaviors.Add(new StackLayoutWithBindableLayoutItemsSourceBehavior
            {
                ExtraLastItemTemplate = new DataTemplate(new rd { parentValues = new object[] { this } }.LoadDataTemplate)
            });
            voucherScrollView.Content = voucherLayout;
            voucherGrid.Children.Add(voucherScrollView);

            var voucherSeparator = new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = GetResource<Color>("TormeliaBackgroundColor")
            };
            voucherSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowVoucherList"));
            voucherGrid.Children.Add(voucherSeparator);
            mainLayout.Children.Add(voucherGrid);

            mainLayout.Children.Add(new GenerositeView { Margin = new Thickness(0, 0, 0, 10) });

            // Account actions
            var budgetButton = CreateActionLink("compte_monCompte_monBudget", Data.TextResources.Compte_MonCompte_TitreBudget, "GoToBudgetDashboardCommand");
            budgetButton.SetValue(AccessibilityProperty.VoiceOverProperty, "Gérer mon budget");
            budgetButton.SetValue(Features.FeatureFlagProperty, Features.Feature.PRC_TDB);
            mainLayout.Children.Add(budgetButton);

            var advantagesButton = CreateActionLink("compte_monCompte_paiementTel", Data.TextResources.Compte_MonCompte_Decagnotage, "GoToAdvantagesHistoryCommand");
            advantagesButton.AutomationId = "GoToAdvantageTestUI";
            mainLayout.Children.Add(advantagesButton);

            var ticketsButton = CreateActionLink("compte_monCompte_ticket", Data.TextResources.Compte_MonCompte_TicketEtFacture, "GoToTicketsCommand");
            ticketsButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTicketsAndInvoices"));
            mainLayout.Children.Add(ticketsButton);

            var giftCardButton = CreateActionLink("compte_monCompte_carteCadeau", Data.TextResources.Compte_MonCompte_CarteCadeau, "GoToCarteCadeauCommande");
            giftCardButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasCarteCadeau"));
            mainLayout.Children.Add(giftCardButton);

            mainLayout.Children.Add(CreateActionLink("compte_monCompte_infoPerso", Data.TextResources.Compte_MonCompte_InformationPerso, "ModifyPersonalDataCommand"));

            var communicationButton = CreateActionLink("compte_monCompte_preference", Data.TextResources.MesCommunications_Compte_Titre, "GoToCommunicationCommand");
            communicationButton.SetValue(AccessibilityProperty.VoiceOverProperty, "Mes préférences");
            mainLayout.Children.Add(communicationButton);

            var settingsGrid = new Grid
            {
                Padding = new Thickness(62, 20),
                BackgroundColor = Color.White
            };
            var settingsButton = new Xamarin.Forms.Button
            {
                Style = GetResource<Style>("ActionButton"),
                Text = Data.TextResources.Compte_MonCompte_Reglage
            };
            settingsButton.SetBinding(Xamarin.Forms.Button.CommandProperty, new Binding("ShowSettingsCommand"));
            settingsGrid.Children.Add(settingsButton);
            mainLayout.Children.Add(settingsGrid);

            mainLayout.Children.Add(new BoxView { HeightRequest = 20 });

            scrollView.Content = mainLayout;
            refreshView.Content = scrollView;
            rootGrid.Children.Add(refreshView);
            Content = rootGrid;
        }

        /// <summary>
        /// Builds one cell of the three-part card number under the barcode. The path names the
        /// binding-context property shown. For example, part 1 uses width 19 and the default
        /// background with a centered label, while parts 2 and 3 use width 90 on white.
        /// </summary>
        private Grid CreateCardNumberPart(string path, double width, Color backgroundColor, LayoutOptions labelOptions)
        {
            var partGrid = new Grid
            {
                WidthRequest = width,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = backgroundColor
            };
            var partLabel = new Label
            {
                HorizontalOptions = labelOptions,
                FontSize = GetResource<double>("FontSizeBody1"),
                FontFamily = GetResource<string>("SemiBoldFont"),
                TextColor = Color.Black
            };
            partLabel.SetBinding(Label.TextProperty, new Binding(path));
            partGrid.Children.Add(partLabel);
            return partGrid;
        }

        /// <summary>
        /// Wraps a large call-to-action row whose command is bound by path, so the view model must
        /// expose a command under that name.
        /// </summary>
        private CTALarge CreateActionLink(string imageName, string text, string commandPath)
        {
            var link = new CTALarge();
            link.SetValue(CTALarge.ImageNameProperty, imageName);
            link.SetValue(CTALarge.TextProperty, text);
            link.SetBinding(CTALarge.CommandProperty, new Binding(commandPath));
            return link;
        }

        /// <summary>
        /// Looks in this view's Resources first and falls back to the application dictionary; the
        /// cast fails if the stored value is not a T.
        /// </summary>
        private T GetResource<T>(string key)
        {
            return Resources.TryGetValue(key, out var value)
                ? (T)value
                : (T)Application.Current.Resources[key];
        }

        private DataTemplate CreateCouponVoucherTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new CouponVoucherCell();
                // The cell's binding context is the voucher item, so the command is taken from
                // this view's BindingContext through an explicit source.
                cell.SetBinding(CouponVoucherCell.TappedCommandProperty,
                    new Binding("BindingContext.GoToCouponsVoucherDetailsCommand", source: this));
                return cell;
            });
        }

        private sealed partial class rd
        {
            /// <summary>
            /// Parent objects to search, here only the MonCompteView that creates the template.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Builds a fresh frame each time the template loads: a 120-by-120 tile with an icon
            /// and a "see more" label that opens the full voucher list.
            /// </summary>
            internal object LoadDataTemplate()
            {
                string compte_BonAchat_VoirPlus = TextResources.Compte_BonAchat_VoirPlus;

                Frame frame = new Frame();
                frame.Margin = new Thickness(10.0, 20.0);
                frame.Padding = new Thickness(0.0);
                frame.BackgroundColor = (Color)FindResource("TormeliaPrimaryColor");
                frame.CornerRadius = 4f;
                frame.HasShadow = false;

                Grid grid = new Grid();
                grid.WidthRequest = 120.0;
                grid.HeightRequest = 120.0;
                grid.VerticalOptions = LayoutOptions.Start;
                grid.RowSpacing = 6.0;
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition());

                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.GoToAllCouponsVoucherCommand", source: FindReference("MonCompteViewInstance")));
                grid.GestureRecognizers.Add(tapGestureRecognizer);

                Image image = new Image();
                image.Margin = new Thickness(0.0, 20.0, 0.0, 0.0);
                image.WidthRequest = 45.0;
                image.HeightRequest = 45.0;
                image.HorizontalOptions = LayoutOptions.Center;
                image.VerticalOptions = LayoutOptions.Start;
                image.Source = "compte_monCompte_mesBons";
                grid.Children.Add(image);

                Label label = new Label();
                label.SetValue(Grid.RowProperty, 1);
                label.HorizontalOptions = LayoutOptions.Center;
                label.VerticalOptions = LayoutOptions.Start;
                label.HorizontalTextAlignment = TextAlignment.Center;
                label.FontAttributes = FontAttributes.Bold;
                label.FontSize = (double)FindResource("FontSizeBody2");
                label.TextColor = Color.White;
                label.Text = compte_BonAchat_VoirPlus;
                grid.Children.Add(label);

                frame.Content = grid;
                return frame;
            }

            private object FindResource(string key)
            {
                // Searches parents in array order and returns the first match, so local resources
                // override application ones.
                foreach (VisualElement parent in parentValues.OfType<VisualElement>())
                {
                    if (parent.Resources != null && parent.Resources.TryGetValue(key, out object value))
                    {
                        return value;
                    }
                }

                // Returns null when neither a parent nor the application has the key.
                object appValue = null;
                Application.Current?.Resources?.TryGetValue(key, out appValue);
                return appValue;
            }

            private object FindReference(string name)
            {
                // Resolves a name through each parent's name scope, returning null if none
                // registered it.
                foreach (BindableObject parent in parentValues.OfType<BindableObject>())
                {
                    object value = Xamarin.Forms.Internals.NameScope.GetNameScope(parent)?.FindByName(name);
                    if (value != null)
                    {
                        return value;
                    }
                }

                return null;
            }
        }
    }
}
