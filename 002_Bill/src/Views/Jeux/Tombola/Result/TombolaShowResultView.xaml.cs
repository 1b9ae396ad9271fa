/*
 * Builds the tombola result page, whose carousel shows one card per prize; each card's view tree
 * is created in code by LoadPrizeItemTemplate rather than in XAML. Each card binds in two ways:
 * bindings given only a property name read the card's own item, while bindings with source
 * RootTombolaResult and a "BindingContext.X" path read the page's view model and so show the same
 * value on every card. Row 0 of a card picks a won, lost or not-played block through
 * CurrentGame.HasWon and CurrentGame.IsDoneNotPlayed, with some bindings inverted by the
 * application-level BoolToReversedBoolConverter. A static Unit subject is shared by every instance
 * of the page.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Bill.ViewModels.Jeux.Tombola.Result;
using Bill.Utils.Extensions;
using Bill.Services;
using System;
using Bill.Controls.Images;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Bill.Views.Jeux.Tombola.Result
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TombolaShowResultView : ContentPageBase
    {
        /// <summary>
        /// Being static, this one subject is shared by every page instance and lives as long as the
        /// application domain, so subscribers stay attached across page instances until they
        /// dispose their subscriptions.
        /// </summary>
        static Subject<Unit> _onCurrentActiveJeuChangeSubject = new Subject<Unit>();
        /// <summary>
        /// Handing out the subject typed as IObservable lets outside code subscribe while only this
        /// class can call OnNext on the underlying subject.
        /// </summary>
        public static IObservable<Unit> OnCurrentActiveJeuChange => _onCurrentActiveJeuChangeSubject;

        public TombolaShowResultView()
        {
            // InitializeComponent must run first: it assigns the x:Name fields such as
            // PrizesCarousel and RootTombolaResult, which the next line and every binding built by
            // the template rely on.
            InitializeComponent();
            // The prize cards are built by LoadPrizeItemTemplate, one tree per prize.
            PrizesCarousel.ItemTemplate = new DataTemplate(LoadPrizeItemTemplate);
        }

        // Modele d'affichage d'un lot :
        // + Ligne 0 : gagne / perdu / pas joue
        // + Ligne 1 : image, marque, nom du lot et description courte
        // + Ligne 2 : ligne de separation
        // + Lignes 3 a 5 : numero gagnant, defis, billets
        internal object LoadPrizeItemTemplate()
        {
            // Looked up once per card and reused by every inverted visibility binding below; the
            // cast and lookup run before any view is built, so a missing resource key fails the
            // whole template here.
            var boolToReversedBoolConverter = (IValueConverter)Application.Current.Resources["BoolToReversedBoolConverter"];

            // Root card grid with six fixed rows totalling 220 + 280 + 10 + 80 + 80 + 80 = 750
            // units, and an 83-unit icon column beside a star column that takes the rest of the
            // width. Children added without Grid.SetRow or Grid.SetColumn land in row 0, column 0.
            var grille = new Grid()
            {
                BackgroundColor = Color.White,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(220) },
                    new RowDefinition { Height = new GridLength(280) },
                    new RowDefinition { Height = new GridLength(10) },
                    new RowDefinition { Height = new GridLength(80) },
                    new RowDefinition { Height = new GridLength(80) },
                    new RowDefinition { Height = new GridLength(80) },
                },
                ColumnDefinitions  =
                {
                    new ColumnDefinition { Width = new GridLength(83) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                },
            };

            // Ligne 1
            var grilleResultat = new Grid()
            {
                Padding = new Thickness(20),
            };
            // Spanning both columns lets the result block centre across the full card width
            // instead of inside the 83-unit icon column.
            Grid.SetColumnSpan(grilleResultat, 2);
            // Inverted IsDoneNotPlayed: this block shows only for a game that was played.
            // stackLayoutPasJoue binds the same path without the converter, so for a boolean value
            // exactly one of the two fills row 0.
            grilleResultat.SetBinding(IsVisibleProperty,
                                      new Binding("BindingContext.CurrentGame.IsDoneNotPlayed",
                                                  converter: boolToReversedBoolConverter,
                                                  source: RootTombolaResult));

            // case gagne
            var labelBannerText = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = (Double)Application.Current.Resources["FontSizeBody2"],
                TextColor = Color.White,
            };
            // No source is given, so this resolves against the card's own BindingContext, unlike
            // the RootTombolaResult bindings.
            labelBannerText.SetBinding(Label.TextProperty, nameof(PrizeItemViewModel.BannerText));

            // Winning badge: a fixed congratulation line from the text resources, followed by the
            // per-prize banner text.
            var boxGagne = new Frame()
            {
                Padding = new Thickness(35, 12),
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["TombolaColor"],
                HasShadow = false,
                CornerRadius = 3,
                Content = new StackLayout()
                {
                    Spacing = 0,
                    Children =
                    {
                        new Label()
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            FontFamily = (string)Application.Current.Resources["SemiBoldFont"],
                            FontSize = (Double)Application.Current.Resources["FontSizeBody1"],
                            TextColor = Color.White,
                            Text = Bill.Business.Resources.TextResources.Tombola_Historique_Felicitations,
                        },

                        labelBannerText
                    }
                }
            };

            // Stacks the winning icon above the badge; the whole stack is the "won" variant of the
            // result area.
            var stackLayout1 = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                Children =
                {
                    new Image()
                    {
                        WidthRequest = 80,
                        HeightRequest = 80,
                        Source = "tombola_historique_gagne"
                    },

                    boxGagne
                }
            };
            // Visible only while HasWon is true; stackLayoutPerdu binds the same path through the
            // inverting converter, so the two never show together.
            stackLayout1.SetBinding(IsVisibleProperty,
                                    new Binding("BindingContext.CurrentGame.HasWon",
                                                source: RootTombolaResult));

            // grilleResultat has no row or column definitions, so every child shares its single
            // cell and only the visibility bindings decide what appears.
            grilleResultat.Children.Add(stackLayout1);

            // case perdu
            var boxPerdu = new Frame()
            {
                Padding = new Thickness(30, 0),
                HeightRequest = 42,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["TombolaColor"],
                HasShadow = false,
                CornerRadius = 3,
                Content = new Label()
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily =(string)Application.Current.Resources["SemiBoldFont"], 
                    FontSize =(Double)Application.Current.Resources["FontSizeBody1"], 
                    TextColor =Color.White ,
                    Text =Bill.Business.Resources.TextResources.Tombola_Historique_Perdu
                }
            };

            // "Lost" variant, built like the winning one but with a taller icon (73 × 105) and a
            // single fixed text.
            var stackLayoutPerdu = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0,
                Children =
                {
                    new Image()
                    {
                        WidthRequest = 73,
                        HeightRequest = 105,
                        Source = "tombola_historique_perdu",
                    },

                    boxPerdu
                }
            };
            // Inverse of HasWon. Because grilleResultat itself is hidden when IsDoneNotPlayed is
            // true, this lost block only appears for a played game that was not won.
            stackLayoutPerdu.SetBinding(IsVisibleProperty,
                                        new Binding("BindingContext.CurrentGame.HasWon",
                                                    converter: boolToReversedBoolConverter,
                                                    source: RootTombolaResult));

            grilleResultat.Children.Add(stackLayoutPerdu);

            grilleResultat.Children.Add(new Grid());

            // Description du resultat
            var labelDescription = new Label()
            {
                Margin = new Thickness(20, 0, 20, -10),
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            // Same condition as the lost stack: the description only accompanies a loss.
            // VerticalOptions End anchors it to the bottom of the cell, and the -10 bottom margin
            // lets it extend 10 units below that edge.
            labelDescription.SetBinding(IsVisibleProperty,
                                        new Binding("BindingContext.CurrentGame.HasWon",
                                                    converter: boolToReversedBoolConverter,
                                                    source: RootTombolaResult));
            // The text comes from the page view model, not from the prize item, so every card
            // shows the same description.
            labelDescription.SetBinding(Label.TextProperty,
                                        new Binding("BindingContext.DescriptionText",
                                                    source: RootTombolaResult));

            grilleResultat.Children.Add(labelDescription);

            // Added without a row, so the result area occupies row 0 (220 units) of the card.
            grille.Children.Add(grilleResultat);

            // Pas joue 1
            var stackLayoutPasJoue = new StackLayout()
            {
                Padding = new Thickness(20),
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0,
                Children =
                {
                    new Image()
                    {
                        WidthRequest = 73,
                        HeightRequest = 105,
                        Source = "tombola_historique_perdu",
                    },

                    // casePasJoue
                    new Frame()
                    {
                        Padding = new Thickness(15, 0),
                        HeightRequest = 42,
                        HorizontalOptions = LayoutOptions.Center,
                        BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["TombolaColor"],
                        HasShadow = false,
                        CornerRadius = 3,
                        Content = new Label()
                        {
                            VerticalOptions = LayoutOptions.Center,
                            FontFamily =(string)Application.Current.Resources["SemiBoldFont"], 
                            FontSize =(Double)Application.Current.Resources["FontSizeBody1"], 
                            TextColor =Color.White ,
                            Text =Bill.Business.Resources.TextResources.Tombola_Historique_PasJoue
                        }
                    }
                }
            };
            // Not-played block; like grilleResultat it spans both columns of row 0, and the two
            // never show at once because they use opposite IsDoneNotPlayed conditions.
            Grid.SetColumnSpan(stackLayoutPasJoue, 2);
            // No converter here: shown exactly when IsDoneNotPlayed is true.
            stackLayoutPasJoue.SetBinding(IsVisibleProperty,
                                          new Binding("BindingContext.CurrentGame.IsDoneNotPlayed",
                                                      source: RootTombolaResult));

            grille.Children.Add(stackLayoutPasJoue);

            // pas joue 2
            var labelPasJoueProchainTirage = new Label()
            {
                Margin = new Thickness(20, 0, 20, 4),
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = (Double)Application.Current.Resources["FontSizeBody2"],
                Text =Bill.Business.Resources.TextResources.Tombola_Historique_PasJoueProchainTirage,
            };
            // This fixed resource text sits in row 0 too, pinned to the bottom by VerticalOptions
            // End with a 4-unit bottom margin, below the not-played image and badge.
            Grid.SetColumnSpan(labelPasJoueProchainTirage, 2);
            // Same condition as stackLayoutPasJoue, so the hint about the next draw only
            // accompanies the not-played block.
            labelPasJoueProchainTirage.SetBinding(IsVisibleProperty,
                                                  new Binding("BindingContext.CurrentGame.IsDoneNotPlayed",
                                                              source: RootTombolaResult));

            grille.Children.Add(labelPasJoueProchainTirage);

            // Added after the row-0 blocks in the same cell; in a Grid, later children are drawn
            // above earlier ones that share a cell.
            var boxFond = new BoxView();
            Grid.SetColumnSpan(boxFond, 2);
            grille.Children.Add(boxFond);

            // Ligne 2 : detail du lot
            var grilleLot = new Grid()
            {
                VerticalOptions = LayoutOptions.Center,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(226) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
            };
            // Row 1 of the outer grid, spanning both columns.
            Grid.SetRow(grilleLot, 1);
            Grid.SetColumnSpan(grilleLot, 2);

            // Image du lot
            var imageLot = new WebImage()
            {
                Margin = new Thickness(20),
            };
            // Prize picture URL read from the card's item; it fills row 0 of grilleLot with a
            // 20-unit margin.
            imageLot.SetBinding(CachedImage.SourceProperty, nameof(PrizeItemViewModel.PictureUrl));
            grilleLot.Children.Add(imageLot);

            // Image de la marque
            var imageMarque = new WebImage()
            {
                HeightRequest = 28,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
            };
            // The brand logo shares row 0 with the prize picture; End alignment and a 28-unit
            // height place it on the right edge, drawn over the picture because it is added later.
            imageMarque.SetBinding(CachedImage.SourceProperty, nameof(PrizeItemViewModel.BrandUrl));
            grilleLot.Children.Add(imageMarque);

            // Texte du lot
            var labelNomLot = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = (string)Application.Current.Resources["SemiBoldFont"],
                FontSize = (Double)Application.Current.Resources["FontSizeSubtitle1"],
            };
            // Auto row: its height follows the text of the name and quantity.
            Grid.SetRow(labelNomLot, 1);
            labelNomLot.SetBinding(Label.TextProperty, nameof(PrizeItemViewModel.NameAndQuantityWin));
            grilleLot.Children.Add(labelNomLot);

            // Description courte
            var labelDescriptionCourte = new Label()
            {
                Margin = new Thickness(20, 8),
                HeightRequest = 100,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = (string)Application.Current.Resources["SemiBoldFont"],
                TextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"],
                TextDecorations = TextDecorations.Underline,
            };
            Grid.SetRow(labelDescriptionCourte, 2);
            // Visibility comes from the card's own HadWonAndNotTake, while the text below comes
            // from the page view model, so the same underlined text appears only on cards whose
            // item has that flag set.
            labelDescriptionCourte.SetBinding(IsVisibleProperty, nameof(PrizeItemViewModel.HadWonAndNotTake));
            labelDescriptionCourte.SetBinding(Label.TextProperty,
                                              new Binding("BindingContext.ShortDescriptionText",
                                                          source: RootTombolaResult));

            // Tapping the underlined text runs the page-level ShowDescriptionTextCommand; no
            // CommandParameter is set, so the command gets a null parameter whichever card was
            // tapped.
            var tapDescription = new TapGestureRecognizer();
            tapDescription.SetBinding(TapGestureRecognizer.CommandProperty,
                                      new Binding("BindingContext.ShowDescriptionTextCommand",
                                                  source: RootTombolaResult));
            labelDescriptionCourte.GestureRecognizers.Add(tapDescription);

            grilleLot.Children.Add(labelDescriptionCourte);

            grille.Children.Add(grilleLot);

            // Ligne separation 1
            var ligneSeparation1 = new BoxView()
            {
                HeightRequest = 10,
            };
            // Fills the 10-unit separator row (row 2) across both columns.
            Grid.SetRow(ligneSeparation1, 2);
            Grid.SetColumnSpan(ligneSeparation1, 2);
            grille.Children.Add(ligneSeparation1);

            // Ligne des numeros
            var grilleNumeros = new Grid();
            // No column is set, so the ticket block sits in row 3 of the narrow 83-unit icon
            // column.
            Grid.SetRow(grilleNumeros, 3);

            // The ticket image and the number stack below share one cell; the number's 16-unit top
            // margin places it over the image.
            grilleNumeros.Children.Add(new Image()
            {
                WidthRequest = 40,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                Source = "tombola_historique_bulletin"
            });

            // N° Bulletin
            var labelNumeroBulletin = new Label();
            // Winning number text from the card's item, placed after the fixed "N°" label.
            labelNumeroBulletin.SetBinding(Label.TextProperty, nameof(PrizeItemViewModel.WinningNumberString));

            // The keyless Style in Resources applies implicitly to both labels in this stack:
            // white, 10-unit text, bottom-aligned, in the "LorlenixBeta" font family.
            var stackLayoutNumero = new StackLayout()
            {
                Margin = new Thickness(0, 16, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Resources =
                {
                    new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter { Property = Label.TextColorProperty, Value = Color.White },
                            new Setter { Property = Label.FontSizeProperty, Value = 10d, },
                            new Setter { Property = Label.VerticalOptionsProperty, Value = LayoutOptions.End, },
                            new Setter { Property = Label.FontFamilyProperty, Value = "LorlenixBeta", },
                        }
                    },
                },
                Children =
                {
                    new Label()
                    {
                        Text = "N°",
                    },
                    labelNumeroBulletin
                }
            };
            // The ticket number overlay only shows on a won game; the ticket image itself stays
            // visible in every state.
            stackLayoutNumero.SetBinding(IsVisibleProperty,
                                         new Binding("BindingContext.CurrentGame.HasWon",
                                                     source: RootTombolaResult));
            grilleNumeros.Children.Add(stackLayoutNumero);

            grille.Children.Add(grilleNumeros);

            // N Gagnant
            var labelNumeroGagnant = new Label()
            {
                FontSize = (Double)Application.Current.Resources["FontSizeBody2"],
            };
            // Row 3, star column: the card item's winning-number display text beside the ticket
            // icon.
            Grid.SetRow(labelNumeroGagnant, 3);
            Grid.SetColumn(labelNumeroGagnant, 1);
            labelNumeroGagnant.SetBinding(Label.TextProperty, nameof(PrizeItemViewModel.WinningNumberDisplay));
            grille.Children.Add(labelNumeroGagnant);

            // Ligne de separation 2
            var ligneSeparation2 = new BoxView();
            // Spans row 3 across both columns and is added after the row's label, so it is drawn
            // above that row's content.
            Grid.SetRow(ligneSeparation2, 3);
            Grid.SetColumnSpan(ligneSeparation2, 2);
            grille.Children.Add(ligneSeparation2);

            // Etoile des defis
            var imageEtoileDefis = new Image()
            {
                Margin = new Thickness(10, 0),
                WidthRequest = 45,
                HeightRequest = 43,
                HorizontalOptions = LayoutOptions.Center,
                Source = "tombola_historique_etoileDefis"
            };
            // Challenge star for played games (inverted IsDoneNotPlayed); imageEtoileVide takes
            // the same cell under the opposite condition, so one of the two stars always shows.
            Grid.SetRow(imageEtoileDefis, 4);
            imageEtoileDefis.SetBinding(IsVisibleProperty,
                                        new Binding("BindingContext.CurrentGame.IsDoneNotPlayed",
                                                    converter: boolToReversedBoolConverter,
                                                    source: RootTombolaResult));
            grille.Children.Add(imageEtoileDefis);

            // forme vierge
            var imageEtoileVide = new Image()
            {
                Margin = new Thickness(10, 0),
                WidthRequest = 45,
                HeightRequest = 43,
                HorizontalOptions = LayoutOptions.Center,
                Source = "tombola_etoile_vide"
            };
            // Empty star for a not-played game, same size and margin as the filled star so the
            // count label stays centred on either one.
            Grid.SetRow(imageEtoileVide, 4);
            imageEtoileVide.SetBinding(IsVisibleProperty,
                                       new Binding("BindingContext.CurrentGame.IsDoneNotPlayed",
                                                   source: RootTombolaResult));
            grille.Children.Add(imageEtoileVide);

            // Nombre de challenge
            var labelNombreChallenges = new Label()
            {
                Margin = new Thickness(0,5,0,0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = (string)Application.Current.Resources["SemiBoldFont"],
                FontSize = 13,
                TextColor = (Color)Xamarin.Forms.Application.Current.Resources["TombolaColor"],
            };
            // The count is overlaid on the star in the same row-4 icon cell, centred with a 5-unit
            // top margin.
            Grid.SetRow(labelNombreChallenges, 4);
            // Challenge count is read from the page view model, so it is identical on every card.
            labelNombreChallenges.SetBinding(Label.TextProperty,
                                             new Binding("BindingContext.ChallengesCount",
                                                         source: RootTombolaResult));
            grille.Children.Add(labelNombreChallenges);

            // Information pour les challenges
            var labelInformationChallenges = new Label()
            {
                FontSize = (Double)Application.Current.Resources["FontSizeBody2"] ,
            };
            Grid.SetRow(labelInformationChallenges, 4);
            // Row 4, star column: page-level text explaining the challenge count beside the star.
            Grid.SetColumn(labelInformationChallenges, 1);
            labelInformationChallenges.SetBinding(Label.TextProperty,
                                                  new Binding("BindingContext.ChallengesCountInformation",
                                                              source: RootTombolaResult));
            grille.Children.Add(labelInformationChallenges);

            // Ligne de separation 3
            var ligneSeparation3 = new BoxView();
            // Like the row-3 separator, this covers both columns of row 4 and is drawn over the
            // content added before it.
            Grid.SetRow(ligneSeparation3, 4);
            Grid.SetColumnSpan(ligneSeparation3, 2);
            grille.Children.Add(ligneSeparation3);

            // Image urne
            var imageUrne = new Image()
            {
                WidthRequest = 56,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.Center,
                Source = "tombola_urne"
            };
            // Ballot-box icon in row 5, icon column; it has no visibility binding and shows in
            // every state.
            Grid.SetRow(imageUrne, 5);
            grille.Children.Add(imageUrne);

            // Nombre de billets dans l'urne
            var labelBillets = new Label()
            {
                FontSize = (Double)Application.Current.Resources["FontSizeBody2"],
            };
            Grid.SetRow(labelBillets, 5);
            // Row 5, star column: page-level text about the tickets in the ballot box, the same on
            // every card.
            Grid.SetColumn(labelBillets, 1);
            labelBillets.SetBinding(Label.TextProperty,
                                    new Binding("BindingContext.BilletsCountInformations",
                                                source: RootTombolaResult));
            grille.Children.Add(labelBillets);

            // DataTemplate calls this method once per realised card, so each card gets its own
            // view tree, while the converter fetched at the top is a single shared application
            // resource.
            return grille;
        }
    }
}
