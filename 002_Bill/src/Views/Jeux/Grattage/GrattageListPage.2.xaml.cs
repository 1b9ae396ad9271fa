using Bill.Business.Resources;
using Bill.Controls;
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Bill.ViewModels.Jeux.Grattage;
using Bill.Views.Compte.Incitation;
using Xamarin.Forms;

namespace Bill.Views.Jeux.Grattage
{
    public partial class GrattageListPage : ContentPageBase
    {
        #region Constructor

        public GrattageListPage()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Methode

        /// <summary>
        /// Builds the whole page in code; the contentGrid template resources must be registered
        /// before the list binds them.
        /// </summary>
        private void InitializeComponent()
        {
            ScratchingListView = this;
            GrattageListeView = new CollectionViewExtended();

            #region Resources

            DataTemplate winItemTemplate = new DataTemplate(new WinItemTemplateLoader { root = this }.LoadDataTemplate);
            DataTemplate lostItemTemplate = new DataTemplate(new LostItemTemplateLoader { root = this }.LoadDataTemplate);
            DataTemplate notPlayedItemTemplate = new DataTemplate(new NotPlayedItemTemplateLoader { root = this }.LoadDataTemplate);

            GrattageDataTemplateSelector grattageDataTemplateSelector = new GrattageDataTemplateSelector
            {
                LostItemTemplate = lostItemTemplate,
                NotPlayedItemTemplate = notPlayedItemTemplate,
                WinItemTemplate = winItemTemplate
            };

            ResourceDictionary contentResources = new ResourceDictionary
            {
                { "WinItemTemplate", winItemTemplate },
                { "LostItemTemplate", lostItemTemplate },
                { "NotPlayedItemTemplate", notPlayedItemTemplate },
                { "GrattageDataTemplateSelector", grattageDataTemplateSelector }
            };

            #endregion Resources

            Title = TextResources.Jeux_ListeGrattage_TitreVue;

            #region Bindings

            SetBinding(SubTitleProperty, new Binding(nameof(GrattageListViewModel.MagasinName)));
            SetBinding(NavBarBackgroundColorProperty, new Binding(nameof(GrattageListViewModel.NavBarColor)));
            SetBinding(HasBackButtonProperty, new Binding(nameof(GrattageListViewModel.CanGoBack)));

            #endregion Bindings

            Grid rootGrid = new Grid();
            rootGrid.SetBinding(IsVisibleProperty, new Binding(nameof(GrattageListViewModel.NoConnectionNoData),
                                                              converter: (IValueConverter)Application.Current.Resources["BoolToReversedBoolConverter"]));

            IncitationEncartementView incitationEncartementView = new IncitationEncartementView();
            incitationEncartementView.SetBinding(IsVisibleProperty, new Binding(nameof(GrattageListViewModel.IsRegistrationNeeded)));
            rootGrid.Children.Add(incitationEncartementView);

            GrattageOnBoardingView grattageOnBoardingView = new GrattageOnBoardingView();
            grattageOnBoardingView.SetBinding(IsVisibleProperty, new Binding(nameof(GrattageListViewModel.IsOnBoardingVisible)));
            rootGrid.Children.Add(grattageOnBoardingView);

            Grid contentGrid = new Grid
            {
                Resources = contentResources
            };
            contentGrid.SetBinding(IsVisibleProperty, new Binding(nameof(GrattageListViewModel.IsReady)));

            Grid mainCollapsibleView = new Grid
            {
                RowSpacing = 0
            };
            mainCollapsibleView.SetBinding(IsVisibleProperty, new Binding(nameof(GrattageListViewModel.IsLoaded)));

            mainCollapsibleView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainCollapsibleView.RowDefinitions.Add(new RowDefinition());

            #region CollapsibleControl

            CollapsibleControl collapsibleControl = new CollapsibleControl
            {
                ScrollableContent = GrattageListeView
            };

            collapsibleControl.SetValue(InputTransparentProperty, true);
            collapsibleControl.ExpendedContentIsHiddenChanged += CollapsibleControl_ExpendedContentIsHiddenChanged;

            StackLayout expandedContentLayout = new StackLayout
            {
                BackgroundColor = (Color)Application.Current.Resources["TormeliaGrattageColor"],
                Padding = new Thickness(17, 12)
            };

            expandedContentLayout.SetValue(StackLayout.SpacingProperty, 0d);

            #region Title Expand

            Label grattageTitleExpandLabel = new Label
            {
                FontSize = (double)Application.Current.Resources["FontSizeH7"],
                TextColor = Color.White,
                Text = TextResources.Jeux_Grattage_TitreExpand,
            };

            expandedContentLayout.Children.Add(grattageTitleExpandLabel);

            #endregion Title Expand

            Label grattageExpandedContentLabel = new Label
            {
                FontSize = (double)Application.Current.Resources["FontSizeH3"],
                FontFamily = (string)Application.Current.Resources["BoldFont"],
                TextColor = Color.White
            };
            grattageExpandedContentLabel.SetBinding(Label.TextProperty, new Binding(nameof(GrattageListViewModel.CountUnplayedCard)));
            expandedContentLayout.Children.Add(grattageExpandedContentLabel);

            Label grattageExpandedContentMessageLabel = new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                FontSize = (double)Application.Current.Resources["FontSizeBody2"],
                TextColor = Color.White,
                Text = TextResources.Jeux_Grattage_SousTitre
            };

            expandedContentLayout.Children.Add(grattageExpandedContentMessageLabel);

            collapsibleControl.ExpandedContent = new ContentView { Content = expandedContentLayout };

            mainCollapsibleView.Children.Add(collapsibleControl);

            #endregion CollapsibleControl

            RefreshView refreshView = new RefreshView();
            Grid.SetRow(refreshView, 1);

            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding(nameof(GrattageListViewModel.IsRefreshing)));
            refreshView.SetBinding(RefreshView.CommandProperty, new Binding(nameof(GrattageListViewModel.RefreshCommand), BindingMode.OneWay));

            Grid grattagePlayableLayout = new Grid
            {
                Margin = new Thickness(0, 133, 0, 0)
            };

            grattagePlayableLayout.SetBinding(IsVisibleProperty, new Binding(nameof(GrattageListViewModel.HasNoCard)));

            StackLayout emptyModeLayout = new StackLayout
            {
                Margin = new Thickness(40, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0
            };

            Label noCardTitleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = (string)Application.Current.Resources["SemiBoldFont"],
                FontSize = (double)Application.Current.Resources["FontSizeSubtitle1"],
                TextColor = Color.Black,
                Text = TextResources.Jeux_ListeGrattage_TitreZeroCarte
            };

            emptyModeLayout.Children.Add(noCardTitleLabel);

            Image emptyImage = new Image
            {
                Margin = new Thickness(0, 40),
                HeightRequest = 108,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.Fill,
                Source = "jeux_grattage_emptyMode"
            };

            emptyModeLayout.Children.Add(emptyImage);

            Label noCardDescriptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = (double)Application.Current.Resources["FontSizeCaption"],
                TextColor = Color.Black,
                Text = TextResources.Jeux_ListeGrattage_DescriptionZeroCarte
            };

            emptyModeLayout.Children.Add(noCardDescriptionLabel);

            grattagePlayableLayout.Children.Add(emptyModeLayout);

            Grid grattagePlayableContent = new Grid();
            grattagePlayableContent.Children.Add(grattagePlayableLayout);

            GrattageListeView.SetValue(BackgroundColorProperty, Color.Transparent);
            GrattageListeView.SelectionMode = SelectionMode.None;
            GrattageListeView.HasRefreshView = true;

            GrattageListeView.SetBinding(ItemsView.ItemsSourceProperty, new Binding(nameof(GrattageListViewModel.GroupingGameList)));
            GrattageListeView.ItemTemplate = new DataTemplate(new GameItemTemplateLoader { root = this }.LoadDataTemplate);

            grattagePlayableContent.Children.Add(GrattageListeView);
            refreshView.Content = grattagePlayableContent;
            mainCollapsibleView.Children.Add(refreshView);

            contentGrid.Children.Add(mainCollapsibleView);
            contentGrid.Children.Add(new ActivityIndicatorView());

            rootGrid.Children.Add(contentGrid);

            Content = rootGrid;
        }

        #endregion Methode
    }
}
