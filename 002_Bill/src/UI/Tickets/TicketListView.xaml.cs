/*
 * Builds the ticket list screen entirely in code and keeps one piece of it, the paperless-ticket
 * banner, in sync with the view model by hand. The constructor assembles three overlapping layers
 * in one root grid: an empty state, the content, and an activity indicator. The content holds the
 * banner, two filter pickers, and a flat and a grouped list in the same row, with the "IsGrouping"
 * binding choosing which one shows. Both lists get their cells from factory methods that read
 * shared converters and styles through resource lookups. Invoice rows inside a cell bind back to
 * the ticket cell and to the page, so commands resolve against the page's view model. The
 * constructor must run before the first BindingContext change, because that change writes to the
 * banner grid.
 */
using System;
using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;
using Bill.Controls;
using Bill.Controls.Form;
using Bill.Controls.Images;
using Bill.Converters;
using Bill.Data;
using Xamarin.Forms;
using Bill.Models.Tickets;
using FFImageLoading.Forms;
using System.Reactive.Linq;

namespace Bill.UI.Tickets
{
    [XamlFilePath("UI/Tickets/TicketListView.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketListView : TabContentView
    {
        /// <summary>
        /// Replaced on every BindingContext change by a hard cast, so any other context type throws
        /// InvalidCastException, and a null context makes the event subscription throw.
        /// </summary>
        private TicketListViewModel _ticketListViewModel;

        /// <summary>
        /// Set to this in InitializeComponent and used as the explicit Source of the banner tap
        /// binding, so "BindingContext.GoToMesPreferencesCommand" is read from the page itself.
        /// </summary>
        private TicketListView TicketListViewInstance;

        /// <summary>
        /// The banner grid, captured while the tree is built. Its visibility is set in code by
        /// UpdateTicketDematUI rather than through a binding.
        /// </summary>
        private Grid TicketTicketDemat;

        public TicketListView()
        {
            // Builds the whole visual tree and the page Resources. Cell templates and
            // OnBindingContextChanged both depend on what it creates.
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The view model's TicketDematVisibilityChanged event, not a bindable property, drives
            // the banner. That is why the page keeps a typed reference.
            _ticketListViewModel = (TicketListViewModel)BindingContext;
            _ticketListViewModel.TicketDematVisibilityChanged += TicketListViewModelTicketDematVisibilityChanged;

            // The event only reports later changes, so the banner is synced once here to reflect
            // the new view model's current value.
            UpdateTicketDematUI();
        }

        private void TicketListViewModelTicketDematVisibilityChanged(object sender, EventArgs e)
        {
            UpdateTicketDematUI();
        }

        /// <summary>
        /// Copies IsTicketDematBannerVisible onto the banner. It depends on both TicketTicketDemat
        /// (from InitializeComponent) and _ticketListViewModel (from OnBindingContextChanged) being
        /// set.
        /// </summary>
        private void UpdateTicketDematUI()
        {
            TicketTicketDemat.IsVisible = _ticketListViewModel.IsTicketDematBannerVisible;
        }

        #region TicketListView --------------------------------------------------------------------------------

        #region TicketListView - Constructor ------------------------------------------------------------------    

        #endregion

        #region TicketListView - Methods ----------------------------------------------------------------------

        /// <summary>
        /// The two converters are registered in the page's own Resources under the keys that
        /// FindResource and FindStaticResource look up when cells are created later. The root grid
        /// stacks emptyGrid (shown when NoData), contentGrid (shown when NoData is false) and the
        /// activity indicator in the same cell. Inside contentGrid, row 0 holds the banner, rows 1
        /// and 2 hold the date and concept pickers, and row 3 holds both lists, of which IsGrouping
        /// shows exactly one.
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
            groupedTicketListView.GroupHeaderTemplate = new DataTemplate(LoadGroupHeaderTemplate);
            groupedTicketListView.Footer = new StackLayout { HeightRequest = 10 };
            groupedTicketListView.ItemTemplate = new DataTemplate(CreateTicketOfGroupedCell);
            contentGrid.Children.Add(groupedTicketListView);

            var rootGrid = new Grid();
            rootGrid.Children.Add(emptyGrid);
            rootGrid.Children.Add(contentGrid);
            rootGrid.Children.Add(new ActivityIndicatorView());

            Content = rootGrid;
        }

        #endregion

        #endregion

        /// <summary>
        /// Cell for the flat list. It has four columns: a 30-wide icon, the concept taking the
        /// remaining width, then the amount and a chevron sized to content. Its rows are the header
        /// line, the date, the invoice rows and the separator.
        /// </summary>
        private object CreateTicketCell() {
            var cell = new ViewCell();

            var grid = new Grid {
                StyleId = "TicketCell",
                Padding = new Thickness(20d),
                RowSpacing = 0d,
                ColumnSpacing = 0d,
                BackgroundColor = Color.White
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30d) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Store icon bound to the ticket's TicketUrlConcept through the FFImageLoading
            // CachedImage source property.
            var storeImage = new global::Bill.Controls.Images.WebImage {
                WidthRequest = 30d,
                HeightRequest = 30d
            };
            storeImage.SetBinding(global::FFImageLoading.Forms.CachedImage.SourceProperty, new Binding("TicketUrlConcept"));
            grid.Children.Add(storeImage);

            var conceptLabel = new Label {
                Margin = new Thickness(10d, 0d),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontSize = (double)FindResource("FontSizeBody2"),
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1
            };
            Grid.SetColumn(conceptLabel, 1);
            conceptLabel.SetBinding(Label.TextProperty, new Binding("TicketConceptDisplay"));
            grid.Children.Add(conceptLabel);

            // Amount colour and font come from resources, so a missing key throws while the cell
            // is being created.
            var amountLabel = new Label {
                Margin = new Thickness(0d, 0d, 20d, 0d),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                FontSize = (double)FindResource("FontSizeBody1"),
                FontFamily = (string)FindResource("SemiBoldFont"),
                TextColor = (Color)FindResource("TormeliaPrimaryColor"),
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(amountLabel, 2);
            amountLabel.SetBinding(Label.TextProperty, new Binding("TicketAmount"));
            grid.Children.Add(amountLabel);

            var chevron = new Image {
                Margin = new Thickness(0d, 0d, 6d, 0d),
                WidthRequest = 7d,
                HeightRequest = 13d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("chevron_cta")
            };
            Grid.SetColumn(chevron, 3);
            grid.Children.Add(chevron);

            var dateLabel = new Label {
                FontSize = (double)FindResource("FontSizeBody2"),
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetRow(dateLabel, 1);
            // Spans the icon and concept columns, so the date starts under the icon rather than
            // under the concept text.
            Grid.SetColumnSpan(dateLabel, 2);
            dateLabel.SetBinding(Label.TextProperty, new Binding("TicketDateDisplay"));
            grid.Children.Add(dateLabel);

            var facturesLayout = new StackLayout {
                Margin = new Thickness(0d, 10d, 20d, 0d),
                Spacing = 10d,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetRow(facturesLayout, 2);
            Grid.SetColumnSpan(facturesLayout, 3);
            // Invoice rows come from the ticket's Factures collection. The list's count, passed
            // through the ListCountToBoolConverter resource, decides the whole block's visibility.
            facturesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Factures"));
            facturesLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Factures", converter: (IValueConverter)FindResource("ListCountToBoolConverter")));
            // Each invoice item is built by CreateFactureTemplate.
            BindableLayout.SetItemTemplate(facturesLayout, CreateFactureTemplate(cell));
            grid.Children.Add(facturesLayout);

            // The -20 left, right and bottom margins cancel the grid's 20 padding, so the line
            // reaches the cell edges and its bottom.
            var separator = new BoxView {
                Margin = new Thickness(-20d, 0d, -20d, -20d),
                HeightRequest = 1d,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = (Color)FindResource("TormeliaBackgroundColor")
            };
            Grid.SetRow(separator, 3);
            Grid.SetColumnSpan(separator, 3);
            // Hidden for the ticket flagged IsLast, so no line is drawn after the final entry.
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLast", converter: (IValueConverter)FindResource("BoolToReversedBoolConverter")));
            grid.Children.Add(separator);

            cell.View = grid;
            return cell;
        }

        /// <summary>
        /// Checks the page's Resources, then each VisualElement ancestor's, then falls back to
        /// Application.Current.Resources. A key found nowhere makes the final indexer throw. For
        /// example, "ListCountToBoolConverter" is found on the page in the first step.
        /// </summary>
        private object FindResource(string key) {
            for (Element element = this; element != null; element = element.Parent) {
                if (element is VisualElement visual && visual.Resources.TryGetValue(key, out object value)) {
                    return value;
                }
            }
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Group header cell, bound to a GroupingTicketList. It shows the concept image and store
        /// name, so the grouped tickets under it carry no icon of their own.
        /// </summary>
        private object LoadGroupHeaderTemplate()
        {
            var viewCell = new ViewCell
            {
                Height = 70.0
            };

            var container = new Grid
            {
                BackgroundColor = (Color)GetStaticResource("TormeliaBackgroundColor")
            };

            var grid = new Grid
            {
                Padding = new Thickness(20.0, 0.0, 26.0, 0.0),
                HeightRequest = 60.0,
                ColumnSpacing = 0.0,
                BackgroundColor = Color.White
            };
            // Image, name sized to its text, then a filler column that absorbs the rest of the
            // width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var webImage = new WebImage
            {
                WidthRequest = 30.0,
                HeightRequest = 30.0,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            webImage.SetBinding(CachedImage.SourceProperty, nameof(GroupingTicketList.ConceptImageUrl));
            grid.Children.Add(webImage);

            var label = new Label
            {
                Margin = new Thickness(10.0, 0.0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = (double)GetStaticResource("FontSizeBody1"),
                FontFamily = (string)GetStaticResource("SemiBoldFont"),
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1
            };
            Grid.SetColumn(label, 1);
            label.SetBinding(Label.TextProperty, nameof(GroupingTicketList.StoreName));
            grid.Children.Add(label);

            // Negative margins of -20 and -26 match the grid's left and right padding, so the
            // bottom line spans the full header width.
            var separator = new BoxView
            {
                Margin = new Thickness(-20.0, 0.0, -26.0, 0.0),
                HeightRequest = 1.0,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = (Color)GetStaticResource("TormeliaBackgroundColor")
            };
            Grid.SetColumnSpan(separator, 3);
            grid.Children.Add(separator);

            container.Children.Add(grid);
            viewCell.View = container;
            return viewCell;
        }

        /// <summary>
        /// Unlike FindResource, this checks only the page's own Resources before the application
        /// dictionary, with no walk up the parent chain.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Cell for the grouped list. The date takes a fixed 150 column, the amount fills the rest
        /// and the chevron follows. Row 1 holds the invoice rows, and the separator shares it,
        /// pinned to the bottom by VerticalOptions End and the -20 bottom margin.
        /// </summary>
        private ViewCell CreateTicketOfGroupedCell()
        {
            var grid = new Grid
            {
                StyleId = "TicketOfGroupedCell",
                Padding = new Thickness(20),
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.White,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(150) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var dateLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = (double)FindStaticResource("FontSizeBody2"),
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(dateLabel, 0);
            // Bindings use nameof on Ticket, so each item in a group is expected to be a Ticket.
            dateLabel.SetBinding(Label.TextProperty, nameof(Ticket.TicketDateDisplay));
            grid.Children.Add(dateLabel);

            var amountLabel = new Label
            {
                Margin = new Thickness(0, 0, 20, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                FontSize = (double)FindStaticResource("FontSizeBody1"),
                FontFamily = (string)FindStaticResource("SemiBoldFont"),
                TextColor = (Color)FindStaticResource("TormeliaPrimaryColor"),
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(amountLabel, 1);
            amountLabel.SetBinding(Label.TextProperty, nameof(Ticket.TicketAmount));
            grid.Children.Add(amountLabel);

            var chevron = new Image
            {
                Margin = new Thickness(0, 0, 6, 0),
                WidthRequest = 7,
                HeightRequest = 13,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("chevron_cta")
            };
            Grid.SetColumn(chevron, 2);
            grid.Children.Add(chevron);

            var facturesLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 20, 0),
                Spacing = 10,
                Orientation = StackOrientation.Vertical
            };
            Grid.SetRow(facturesLayout, 1);
            Grid.SetColumnSpan(facturesLayout, 2);
            facturesLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(Ticket.Factures));
            facturesLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(Ticket.Factures), converter: (IValueConverter)FindStaticResource("ListCountToBoolConverter")));
            // The grid is passed as the ticket cell here. Its BindingContext is inherited from the
            // ViewCell, so the template still reads BillCopyAvailable from the ticket.
            BindableLayout.SetItemTemplate(facturesLayout, CreateFactureTemplate(grid));
            grid.Children.Add(facturesLayout);

            var separator = new BoxView
            {
                Margin = new Thickness(-20, 0, -20, -20),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = (Color)FindStaticResource("TormeliaBackgroundColor")
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 3);
            separator.SetBinding(VisualElement.IsVisibleProperty,
                new Binding(nameof(Ticket.IsLast), converter: (IValueConverter)FindStaticResource("BoolToReversedBoolConverter")));
            grid.Children.Add(separator);

            return new ViewCell { View = grid };
        }

        /// <summary>
        /// Same lookup order as GetStaticResource: the page's Resources first, then the
        /// application's, throwing if neither has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Each generated row's BindingContext is one FactureSimple from the ticket's Factures.
        /// ticketCell supplies the owning ticket for the enabled state, and this supplies the page
        /// view model for the command.
        /// </summary>
        private DataTemplate CreateFactureTemplate(BindableObject ticketCell)
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(0),
                    VerticalOptions = LayoutOptions.Center
                };
                // Ties the row's enabled state to the owning ticket's BillCopyAvailable rather
                // than to anything on the invoice itself.
                grid.SetBinding(VisualElement.IsEnabledProperty,
                    new Binding("BindingContext.BillCopyAvailable", source: ticketCell));
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition());

                var tap = new TapGestureRecognizer();
                // Sourced from the page so the command is found on TicketListViewModel, not on the
                // FactureSimple bound to the row.
                tap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.RequestBillCopyCommand", source: this));
                // The "." path passes the tapped FactureSimple itself as the command parameter.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tap);

                var numberLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = (double)FindStaticResource("FontSizeCaption")
                };
                // The number is inserted into the format, so BillNumber 123 displays as "Facture
                // N°123".
                numberLabel.SetBinding(Label.TextProperty,
                    new Binding(nameof(FactureSimple.BillNumber), stringFormat: "Facture N°{0}"));
                grid.Children.Add(numberLabel);

                var amountLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = (double)FindStaticResource("FontSizeCaption")
                };
                Grid.SetColumn(amountLabel, 1);
                // The amount is shown as BillAmount's default string, without a format.
                amountLabel.SetBinding(Label.TextProperty, new Binding(nameof(FactureSimple.BillAmount)));
                grid.Children.Add(amountLabel);

                return grid;
            });
        }
    }
}
