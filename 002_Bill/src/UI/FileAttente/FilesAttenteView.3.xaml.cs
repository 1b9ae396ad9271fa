using Bill.Controls.Navigation;
using Xamarin.Forms;


namespace Bill.UI.FileAttente
{
    public partial class FilesAttenteView : TabContentView
    {
        public FilesAttenteView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Using nameof keeps binding paths in step with renamed view-model properties.
        /// </summary>
        private void InitializeComponent()
        {
            var magasinLabel = new Label();
            magasinLabel.SetBinding(Label.TextProperty, nameof(FilesAttenteViewModel.MagasinName));

            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(FilesAttenteViewModel.IsRefreshing));
            refreshView.SetBinding(RefreshView.CommandProperty, nameof(FilesAttenteViewModel.RefreshCommand));

            var ticketsSection = CreateSection(nameof(FilesAttenteViewModel.HasTickets), nameof(FilesAttenteViewModel.TicketsList));
            var filesAttenteSection = CreateSection(nameof(FilesAttenteViewModel.HasFilesAttente), nameof(FilesAttenteViewModel.FilesAttenteList));
            var otherRayonsSection = CreateSection(nameof(FilesAttenteViewModel.HasOtherRayons), nameof(FilesAttenteViewModel.OtherRayonsList));

            refreshView.Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children = { ticketsSection, filesAttenteSection, otherRayonsSection }
                }
            };

            Content = new StackLayout
            {
                Children = { magasinLabel, refreshView }
            };
        }

        /// <summary>
        /// Both paths resolve against the inherited BindingContext, and the section shows only
        /// while the flag property is true.
        /// </summary>
        private static View CreateSection(string visibilityPath, string itemsPath)
        {
            var section = new StackLayout();
            section.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);

            var itemsLayout = new StackLayout();
            itemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, itemsPath);
            itemsLayout.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);

            section.Children.Add(itemsLayout);
            return section;
        }
    }
}
