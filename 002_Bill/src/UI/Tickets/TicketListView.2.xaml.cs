using Bill.Controls;
using Bill.Controls.Form;
using Bill.Controls.Images;
using Bill.Controls.Navigation;
using Bill.Converters;
using Bill.Data;
using Xamarin.Forms;

namespace Bill.UI.Tickets
{
    public partial class TicketListView : TabContentView
    {
        #region TicketListView --------------------------------------------------------------------------------

        #region TicketListView - Constructor ------------------------------------------------------------------    

        public TicketListView()
        {
            InitializeComponent();
        }
        #endregion

        #region TicketListView - Methods ----------------------------------------------------------------------

        /// <summary>
        /// Builds the whole page in code: empty state, content and activity indicator share one
        /// cell; NoData shows exactly one of the first two, and the indicator is added last so it
        /// draws on top.
        /// </summary>
        private void InitializeComponent()
        {
            var listCountToBoolConverter = new ListCountToBoolConverter();
            var boolToReversedBoolConverter = new BoolToReversedBoolConverter();
            var resources = new ResourceDictionary();
            resources.Add("ListCountToBoolConverter", listCountToBoolConverter);
            resources.Add("BoolToReversedBoolConverter", boolToReversedBoolConverter);

            TicketListViewInstance = this;
            this.Resources = resources;
            this.Title = TextResources.Ticket_Liste_TitreVue;
            HasBackButton = true;

            var appResources = Application.Current.Resources;

            // Empty state
            var emptyGrid = new Grid
            {
                Padding = new Thickness(16, 20),
                RowSpacing = 10,
                BackgroundColor = Color.FromHex("#FFA300")
            };
            emptyGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("NoData"));
            emptyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            emptyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            emptyGrid.RowDefinitions.Add(new RowDefinition());

            var emptyTitleLabel = new Label
            {
                FontFamily = (string)appResources["BoldFont"],
                FontSize = (double)appResources["FontSizeH3"],
                TextColor = Color.White,
                Text = TextResources.Commun_PopUp_Oups
            };
            emptyGrid.Children.Add(emptyTitleLabel);

            var emptyDescriptionLabel = new Label
            {
                FontSize = (double)appResources["FontSizeSubtitle1"],
                TextColor = Color.White,
                Text = TextResources.Ticket_Empty_Description
            };
            Grid.SetRow(emptyDescriptionLabel, 1);
            emptyGrid.Children.Add(emptyDescriptionLabel);

            var emptyImage = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("ticket_liste_emptyMode.jpg")
            };
            Grid.SetRow(emptyImage, 2);
            emptyGrid.Children.Add(emptyImage);

            // Content
            var contentGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            contentGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("NoData", converter: boolToReversedBoolConverter));

            // Paperless ticket banner
            var ticketDematGrid = new Grid
            {
                Padding = new Thickness(0, 20),
                HeightRequest = 56,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.FromHex("#0066CC")
            };
            TicketTicketDemat = ticketDematGrid;
            ticketDematGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(117) });
            ticketDematGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ticketDematGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

            var preferencesTap = new TapGestureRecognizer();
            preferencesTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.GoToMesPreferencesCommand", source: TicketListViewInstance));
            ticketDematGrid.GestureRecognizers.Add(preferencesTap);

            var bannerFrame = new Frame
            {
                Padding = new Thickness(0),
                WidthRequest = 56,
                HeightRequest = 56,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                HasShadow = false,
                CornerRadius = 28,
                Content = new Image
                {
                    WidthRequest = 36,
                    HeightRequest = 36,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Source = ImageSource.FromFile("ticketDemat_bandeau")
                }
            };
            ticketDematGrid.Children.Add(bannerFrame);

            var bannerLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = (double)appResources["FontSizeBody2"],
                TextColor = Color.White,
                Text = TextResources.Ticket_Liste_OpterTicketDemat
            };
            Grid.SetColumn(bannerLabel, 1);
            ticketDematGrid.Children.Add(bannerLabel);

            var chevronImage = new ImageExtended
            {
                Margin = new Thickness(10, 0, 0, 0),
                WidthRequest = 21,
                HeightRequest = 21,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("chevron_cta")
            };
            chevronImage.SetValue(ImageExtended.TintColorProperty, Color.White);
            Grid.SetColumn(chevronImage, 2);
            ticketDematGrid.Children.Add(chevronImage);

            contentGrid.Children.Add(ticketDematGrid);

            // Date filter
            var dateFilterPicker = new FormSelectionPicker
            {
                Margin = new Thickness(10, 15, 10, 10)
            };
            Grid.SetRow(dateFilterPicker, 1);
            dateFilterPicker.SetBinding(FormSelectionPicker.SelectedItemProperty, new Binding("SelectedFilterByDate"));
            dateFilterPicker.MinCharacterLargeAmountMode = 0;
            dateFilterPicker.IsMandatory = true;
            dateFilterPicker.SetValue(FormSelectionPicker.MarginFrameProperty, new Thickness(0, 0, 20, 0));
            dateFilterPicker.SetBinding(VisualElement.IsVisibleProperty, new Binding("NoConnectionNoData", converter: boolToReversedBoolConverter));
            dateFilterPicker.SetBinding(FormSelectionPicker.ItemsProperty, new Binding("FiltersByDateConcept"));
            contentGrid.Children.Add(dateFilterPicker);

            // Concept filter
            var conceptFilterPicker = new FormSelectionPicker
            {
                Margin = new Thickness(10, 0, 10, 10)
            };
            Grid.SetRow(conceptFilterPicker, 2);
            conceptFilterPicker.SetValue(FormSelectionPicker.MarginFrameProperty, new Thickness(40, 0, 20, 0));
            conceptFilterPicker.SetBinding(FormSelectionPicker.SelectedItemProperty, new Binding("SelectedFilterByConcept", BindingMode.TwoWay));
            conceptFilterPicker.MinCharacterLargeAmountMode = 0;
            conceptFilterPicker.IsMandatory = true;
            conceptFilterPicker.SetBinding(FormSelectionPicker.SelectedImageProperty, new Binding("SelectedImage"));
            conceptFilterPicker.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsConceptFilterVisible"));
            conceptFilterPicker.SetBinding(FormSelectionPicker.ItemsProperty, new Binding("FiltersByConcept"));
            contentGrid.Children.Add(conceptFilterPicker);

            // Flat ticket list
            var ticketListView = new ListView
            {
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true
            };
            Grid.SetRow(ticketListView, 3);
            ticketListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedTicket", BindingMode.TwoWay));
            ticketListView.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshCommand"));
            ticketListView.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
            ticketListView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsGrouping", converter: boolToReversedBoolConverter));
            ticketListView.SetBinding(ListView.ItemsSourceProperty, new Binding("StoreTicketList"));
            ticketListView.Footer = new StackLayout { HeightRequest = 10 };
            ticketListView.ItemTemplate = new DataTemplate(CreateTicketCell);
            contentGrid.Children.Add(ticketListView);

            // Grouped ticket list
            var groupedTicketListView = new ListView
            {
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                IsGroupingEnabled = true,
                IsPullToRefreshEnabled = true
            };
            Grid.SetRow(groupedTicketListView, 3);
            groupedTicketListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedTicket", BindingMode.TwoWay));
            groupedTicketListView.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshCommand"));
            groupedTicketListView.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
            groupedTicketListView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsGrouping"));
            groupedTicketListView.SetBinding(ListView.ItemsSourceProperty, new Binding("StoreGroupedTicketList"));
            groupedTicketListView.GroupHeaderTemplate = new DataTemplate(CreateGroupHeaderCell);
            groupedTicketListView.Footer = new StackLayout { HeightRequest = 10 };
            groupedTicketListView.ItemTemplate = new DataTemplate(CreateGroupedTicketCell);
            contentGrid.Children.Add(groupedTicketListView);

            var rootGrid = new Grid();
            rootGrid.Children.Add(emptyGrid);
            rootGrid.Children.Add(contentGrid);
            rootGrid.Children.Add(new ActivityIndicatorView());

            Content = rootGrid;
        }

        #endregion

        #endregion
    }
}
