/*
 * Builds the scratch-card list page. Three card layouts (won, lost, not yet played) are built in
 * code and stored with a GrattageDataTemplateSelector in the page resources before the XAML is
 * loaded. Each template runs its factory once for every row, and the row's item view model
 * supplies the bound images and amounts. The page keeps its GrattageListViewModel from
 * BindingContext changes and uses it to rewrite the subtitle when the collapsible block is folded
 * or unfolded.
 */
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Grattage;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.AttachedProperties;
using Bill.Controls.Containers;

namespace Bill.Views.Jeux.Grattage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    /// <summary>
    /// This is the GrattageListPage class.
    /// </summary>
    public partial class GrattageListPage : ContentPageBase
    {
        #region Fields
        /// <summary>
        /// Holds the view model. It stays null until BindingContext is first set, and the subtitle
        /// handler dereferences it without a check.
        /// </summary>
        private GrattageListViewModel _viewmodel; 
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public GrattageListPage()
        {
            #region Resources
            // Set before InitializeComponent: the game item template of the XAML finds the
            // selector here when a row is built.
            DataTemplate winItemTemplate = new DataTemplate(LoadWinningCardTemplate);
            // Each DataTemplate calls its factory every time a row is created, so every card gets
            // its own new view tree.
            DataTemplate lostItemTemplate = new DataTemplate(LoadLostCardTemplate);
            DataTemplate notPlayedItemTemplate = new DataTemplate(CreateScratchingCardItemView);
            // The selector holds the same template instances that are also stored in the
            // dictionary, so both paths give the same layouts.
            GrattageDataTemplateSelector grattageDataTemplateSelector = new GrattageDataTemplateSelector
            {
                LostItemTemplate = lostItemTemplate,
                NotPlayedItemTemplate = notPlayedItemTemplate,
                WinItemTemplate = winItemTemplate
            };
            // A new dictionary replaces the page's Resources, and these keys are the names the
            // XAML can use to reach the templates and the selector.
            Resources = new ResourceDictionary
            {
                { "WinItemTemplate", winItemTemplate },
                { "LostItemTemplate", lostItemTemplate },
                { "NotPlayedItemTemplate", notPlayedItemTemplate },
                { "GrattageDataTemplateSelector", grattageDataTemplateSelector }
            };
            #endregion Resources

            // This runs after Resources is filled, so that lookups made while the XAML loads find
            // the four keys.
            InitializeComponent();
            // Keeps _viewmodel in step with each new BindingContext that is assigned after this
            // point.
            BindingContextChanged += GrattageListView_BindingContextChanged;
        }
        #endregion

        #region Eventhandler
        /// <summary>
        /// Gère le changement de valeur du binding context pour récupérer le view model de la page
        /// </summary>
        private void GrattageListView_BindingContextChanged(object sender, EventArgs e)
        {
            // This is a direct cast, so a BindingContext of another type throws
            // InvalidCastException, while a null one sets _viewmodel to null.
            _viewmodel = (GrattageListViewModel)BindingContext;
        }
        /// <summary>
        /// Gère le changement de valeur de ExpendedContentIsHidden pour le calcul du sous-titre de la page en fonction de l'état du block repliable
        /// </summary>
        private void CollapsibleControl_ExpendedContentIsHiddenChanged(object sender, bool contentIsHidden)
        {
            // When folded, the subtitle shows the unplayed count followed by a resource text, e.g.
            // count 3 gives "3 " plus that text. When unfolded, it shows the current store's name.
            if (contentIsHidden)
                SubTitle = _viewmodel.CountUnplayedCard + " " + TextResources.Jeux_Grattage_SousTitreReduit;
            else
                SubTitle = AppContext.Context.CurrentMagasin.Name;
        }
        #endregion

        /// <summary>
        /// Builds one winning-card cell: the played background, a badge, the bound Gain amount and
        /// a caption, all inside a white-stroked border.
        /// </summary>
        private View LoadWinningCardTemplate()
        {
            var background = new Image
            {
                WidthRequest = 135d,
                HeightRequest = 135d,
                Aspect = Aspect.Fill
            };
            // The binding path resolves against the row's BindingContext, which is the item view
            // model, not the page's view model.
            background.SetBinding(Image.SourceProperty, nameof(ScratchingCardItemViewModel.BackgroundImageAlreadyPlayed));

            var badge = new Image
            {
                Source = ImageSource.FromFile("gagne"),
                TranslationY = 1d
            };

            // Styling comes from FindStaticResource, and each cast throws if the key holds a value
            // of another type.
            var gainLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = (double)FindStaticResource("FontSizeH5"),
                FontFamily = (string)FindStaticResource("PriceBoldFont"),
                TextColor = (Color)FindStaticResource("TormeliaGrattageColor")
            };
            gainLabel.SetBinding(Label.TextProperty, nameof(ScratchingCardItemViewModel.Gain));

            var captionLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 8d,
                Text = TextResources.Jeux_ListeGrattage_Gagnant
            };

            var content = new StackLayout
            {
                Margin = new Thickness(2d),
                VerticalOptions = LayoutOptions.Center,
                Spacing = 4d
            };
            content.Children.Add(badge);
            content.Children.Add(gainLabel);
            content.Children.Add(captionLabel);

            var border = new Border
            {
                Margin = new Thickness(5d),
                BackgroundColor = Color.Transparent
            };
            // Stroke and thickness are set through their bindable properties, giving the same
            // 2-point white frame as the other two templates.
            border.SetValue(Border.StrokeProperty, Color.White);
            border.SetValue(Border.StrokeThicknessProperty, new Thickness(2d));
            border.Content = content;

            // Grid children share one cell and stack in the order they are added, so the border
            // and its content are drawn over the background image.
            var grid = new Grid { Margin = new Thickness(5d) };
            // Sets the text that the VoiceOver attached property gives this cell.
            grid.SetValue(AccessibilityProperty.VoiceOverProperty, "Carte gagnante");
            grid.Children.Add(background);
            grid.Children.Add(border);

            // The 150-point container fits the 135-point image plus the 5-point grid margin on
            // each side (135 + 5 + 5 = 145).
            return new ShadowContainer
            {
                WidthRequest = 150d,
                HeightRequest = 150d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = grid
            };
        }

        /// <summary>
        /// Builds the lost-card cell on the same frame as the winning cell, but the border holds
        /// only the badge, with no amount or caption.
        /// </summary>
        private View LoadLostCardTemplate()
        {
            var background = new Image
            {
                WidthRequest = 135d,
                HeightRequest = 135d,
                Aspect = Aspect.Fill
            };
            background.SetBinding(Image.SourceProperty, nameof(ScratchingCardItemViewModel.BackgroundImageAlreadyPlayed));

            var badge = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("perdu")
            };

            var border = new Border
            {
                Margin = new Thickness(5d),
                BackgroundColor = Color.Transparent
            };
            border.SetValue(Border.StrokeProperty, Color.White);
            border.SetValue(Border.StrokeThicknessProperty, new Thickness(2d));
            border.Content = badge;

            var grid = new Grid { Margin = new Thickness(5d) };
            grid.SetValue(AccessibilityProperty.VoiceOverProperty, "Carte perdue");
            grid.Children.Add(background);
            grid.Children.Add(border);

            return new ShadowContainer
            {
                WidthRequest = 150d,
                HeightRequest = 150d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = grid
            };
        }

        private object FindStaticResource(string key)
        {
            // Looks in the page's own Resources first, which holds the four template entries, and
            // then falls back to the application dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The application dictionary's indexer throws if the key is absent there too.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Because this factory is static it cannot call FindStaticResource, so it reads its color
        /// straight from the application resources.
        /// </summary>
        private static View CreateScratchingCardItemView()
        {
            var background = new Image
            {
                WidthRequest = 135d,
                HeightRequest = 135d,
                Aspect = Aspect.Fill
            };
            // Binds BackgroundImage rather than BackgroundImageAlreadyPlayed, which the two played
            // templates use.
            background.SetBinding(Image.SourceProperty, nameof(ScratchingCardItemViewModel.BackgroundImage));

            var logo = new Image
            {
                Source = ImageSource.FromFile("grattez_gagnez")
            };
            logo.SetValue(AccessibilityProperty.VoiceOverProperty, "Carte non jouée");

            var upToLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 8d,
                Text = "jusqu'à"
            };

            var flagImage = new Image
            {
                HeightRequest = 49d,
                Source = ImageSource.FromFile("Grattage_Etiquette_DrapeauValeur")
            };

            // The negative TranslationY lifts the bound GainMax text 2 points so it sits over the
            // flag image.
            var gainMaxLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16d,
                TextColor = Color.White,
                TranslationY = -2d
            };
            gainMaxLabel.SetBinding(Label.TextProperty, nameof(ScratchingCardItemViewModel.GainMax));

            // The flag image and the GainMax label share this grid's single cell, so the text is
            // drawn over the 49-point flag.
            var flagGrid = new Grid
            {
                HeightRequest = 49d,
                VerticalOptions = LayoutOptions.Start
            };
            flagGrid.Children.Add(flagImage);
            flagGrid.Children.Add(gainMaxLabel);

            var playLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = 14d,
                TextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"],
                Text = TextResources.Jeux_ListeGrattage_AJouer
            };

            var content = new StackLayout
            {
                Margin = new Thickness(5d),
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0d
            };
            content.Children.Add(logo);
            content.Children.Add(upToLabel);
            content.Children.Add(flagGrid);
            content.Children.Add(playLabel);

            var border = new Border
            {
                Margin = new Thickness(5d),
                BackgroundColor = Color.Transparent
            };
            border.SetValue(Border.StrokeProperty, Color.White);
            border.SetValue(Border.StrokeThicknessProperty, new Thickness(2d));
            border.Content = content;

            // InputTransparent is set only in this template, so touches on an unplayed card pass
            // through this grid to the elements beneath it.
            var grid = new Grid
            {
                Margin = new Thickness(5d),
                InputTransparent = true
            };
            grid.Children.Add(background);
            grid.Children.Add(border);

            var shadow = new ShadowContainer
            {
                WidthRequest = 150d,
                HeightRequest = 150d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            shadow.Content = grid;

            // Returns the same 150-point shadow frame as the played templates, so all three card
            // states line up in the list.
            return shadow;
        }
    }
}
