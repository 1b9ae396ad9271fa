using System.Collections.Generic;
using System.Reflection;
using Bill.Controls;
using Bill.Controls.Navigation;
using Bill.Data;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml.Internals;

namespace Bill.UI.FileAttente
{
    public partial class FilesAttenteView
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent()
        {
            if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled && global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery{AssemblyName = typeof(FilesAttenteView).GetTypeInfo().Assembly.GetName(), ResourcePath = "UI/FileAttente/FilesAttenteView.xaml", Instance = this})) { __InitComponentRuntime (); return; } if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider (GetType ()) != null) { __InitComponentRuntime (); return; }
            var titleData = TextResources.File_Liste_TitreVue;
            var titleTicketsData = TextResources.File_Liste_SectionTickets;
            var titleFilesAttenteData = TextResources.File_Liste_SectionFiles;
            var titleOtherRayonsData = TextResources.File_Liste_AutresRayons;

            var __nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, __nameScope);
            __nameScope.RegisterName ("FilesAttenteViewInstance", this);
            if (this.StyleId == null)
                this.StyleId = "FilesAttenteViewInstance";

            var node_refreshview = new RefreshView();
            var node_scrollview = new ScrollView();
            var node_grid = new Grid();
            FilesAttenteViewInstance = this;
            SetValue (TitleProperty, titleData);
            SetBinding (SubTitleProperty, new Binding ("MagasinName"));
            SetValue (HasBackButtonProperty, true);
            node_refreshview.SetBinding (RefreshView.IsRefreshingProperty, new Binding ("IsRefreshing"));
            node_refreshview.SetBinding (RefreshView.CommandProperty, new Binding ("RefreshCommand"));
            node_scrollview.BackgroundColor = (Color)FindStaticResource ("TormeliaBackgroundColor", node_scrollview, node_refreshview, this);

            var grid_cell_style = new Style (typeof (Grid));
            grid_cell_style.Setters.Add (new Setter {Property = Grid.RowSpacingProperty, Value = 0d});
            grid_cell_style.Setters.Add (new Setter {Property = Grid.ColumnSpacingProperty, Value = 0d});
            grid_cell_style.Setters.Add (new Setter {Property = Grid.ColumnDefinitionsProperty,
                Value = new ColumnDefinitionCollection {
                    new ColumnDefinition {Width = new GridLength (62)},
                    new ColumnDefinition (),
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = new GridLength (82)},
                    new ColumnDefinition {Width = new GridLength (38)},
                }});
            node_scrollview.Resources.Add ("GridCellStyle", grid_cell_style);

            node_grid.RowSpacing = 0;
            node_grid.RowDefinitions.Add (new RowDefinition {Height = GridLength.Auto});
            node_grid.RowDefinitions.Add (new RowDefinition {Height = GridLength.Auto});
            node_grid.RowDefinitions.Add (new RowDefinition {Height = GridLength.Auto});
            node_grid.RowDefinitions.Add (new RowDefinition {Height = GridLength.Auto});
            node_grid.RowDefinitions.Add (new RowDefinition {Height = GridLength.Auto});
            node_grid.RowDefinitions.Add (new RowDefinition ());

            var grid_1 = new Grid {Margin = new Thickness(0, 10, 0, 1), Padding = new Thickness(20, 0, 0, 0), HeightRequest = 60, BackgroundColor = Color.White};
            grid_1.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasTickets"));
            var label_1 = new Label {VerticalTextAlignment = TextAlignment.Center};
            label_1.FontSize = (double)FindStaticResource ("FontSizeH7", label_1, grid_1, node_grid, node_scrollview, node_refreshview, this);
            label_1.FontFamily = (string)FindStaticResource ("SemiBoldFont", label_1, grid_1, node_grid, node_scrollview, node_refreshview, this);
            label_1.Text = titleTicketsData;
            grid_1.Children.Add (label_1);
            node_grid.Children.Add (grid_1);

            var stacklayout_1 = new StackLayout {Margin = new Thickness(0, 0, 0, 10), Spacing = 1};
            Grid.SetRow (stacklayout_1, 1);
            stacklayout_1.SetBinding (BindableLayout.ItemsSourceProperty, new Binding ("TicketsList"));
            stacklayout_1.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasTickets"));
            var datatemplate_10 = new DataTemplate ();
            ((IDataTemplate)datatemplate_10).LoadTemplate = new TicketTemplateLoader {parentValues = new object[] {datatemplate_10, stacklayout_1, node_grid, node_scrollview, node_refreshview, this}, root = this}.LoadDataTemplate;
            BindableLayout.SetItemTemplate (stacklayout_1, datatemplate_10);
            node_grid.Children.Add (stacklayout_1);

            var grid_2 = new Grid {Margin = new Thickness(0, 0, 0, 1), Padding = new Thickness(20, 0, 0, 0), HeightRequest = 60, BackgroundColor = Color.White};
            Grid.SetRow (grid_2, 2);
            grid_2.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasFilesAttente"));
            var label_2 = new Label {VerticalTextAlignment = TextAlignment.Center};
            label_2.FontSize = (double)FindStaticResource ("FontSizeH7", label_2, grid_2, node_grid, node_scrollview, node_refreshview, this);
            label_2.FontFamily = (string)FindStaticResource ("SemiBoldFont", label_2, grid_2, node_grid, node_scrollview, node_refreshview, this);
            label_2.Text = titleFilesAttenteData;
            grid_2.Children.Add (label_2);
            node_grid.Children.Add (grid_2);

            var stacklayout_2 = new StackLayout {Margin = new Thickness(0, 0, 0, 10), Spacing = 1};
            Grid.SetRow (stacklayout_2, 3);
            stacklayout_2.SetBinding (BindableLayout.ItemsSourceProperty, new Binding ("FilesAttenteList"));
            stacklayout_2.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasFilesAttente"));
            var datatemplate_11 = new DataTemplate ();
            ((IDataTemplate)datatemplate_11).LoadTemplate = new FileAttenteTemplateLoader {parentValues = new object[] {datatemplate_11, stacklayout_2, node_grid, node_scrollview, node_refreshview, this}, root = this}.LoadDataTemplate;
            BindableLayout.SetItemTemplate (stacklayout_2, datatemplate_11);
            node_grid.Children.Add (stacklayout_2);

            var grid_3 = new Grid {Margin = new Thickness(0, 0, 0, 1), Padding = new Thickness(20, 0, 0, 0), HeightRequest = 60, BackgroundColor = Color.White};
            Grid.SetRow (grid_3, 4);
            grid_3.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasOtherRayons"));
            var label_3 = new Label {VerticalTextAlignment = TextAlignment.Center};
            label_3.FontSize = (double)FindStaticResource ("FontSizeH7", label_3, grid_3, node_grid, node_scrollview, node_refreshview, this);
            label_3.FontFamily = (string)FindStaticResource ("SemiBoldFont", label_3, grid_3, node_grid, node_scrollview, node_refreshview, this);
            label_3.Text = titleOtherRayonsData;
            grid_3.Children.Add (label_3);
            node_grid.Children.Add (grid_3);

            var stacklayout_3 = new StackLayout {Margin = new Thickness(0, 0, 0, 10), Spacing = 1};
            Grid.SetRow (stacklayout_3, 5);
            stacklayout_3.SetBinding (BindableLayout.ItemsSourceProperty, new Binding ("OtherRayonsList"));
            stacklayout_3.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasOtherRayons"));
            var datatrigger_1 = new DataTrigger (typeof (StackLayout)) {Binding = new Binding ("OtherRayonsList.Count"), Value = "0"};
            datatrigger_1.Setters.Add (new Setter {Property = VisualElement.IsVisibleProperty, Value = false});
            stacklayout_3.Triggers.Add (datatrigger_1);
            var datatemplate_12 = new DataTemplate ();
            ((IDataTemplate)datatemplate_12).LoadTemplate = new OtherRayonTemplateLoader {parentValues = new object[] {datatemplate_12, stacklayout_3, node_grid, node_scrollview, node_refreshview, this}, root = this}.LoadDataTemplate;
            BindableLayout.SetItemTemplate (stacklayout_3, datatemplate_12);
            node_grid.Children.Add (stacklayout_3);

            var loadingView = new ActivityIndicatorView ();
            Grid.SetRowSpan (loadingView, 6);
            node_grid.Children.Add (loadingView);
            node_scrollview.Content = node_grid;
            node_refreshview.Content = node_scrollview;
            this.Content = node_refreshview;
        }

        /// <summary>
        /// Looks up a resource by walking the given elements in order, nearest first, then the
        /// application resources; callers pass the element itself first so local resources win over
        /// ancestors.
        /// </summary>
        private static object FindStaticResource (string key, params VisualElement[] parents)
        {
            foreach (var parent in parents)
            {
                if (parent.Resources.TryGetValue (key, out var value))
                    return value;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue (key, out var appValue))
                return appValue;
            // A missing key fails here rather than returning null, because callers cast the result
            // immediately.
            throw new KeyNotFoundException ($"StaticResource not found for key {key}");
        }
    }
}
