/*
 * Shows a queue tab whose per-rayon list is drawn by a template built in code rather than in XAML.
 * The constructor loads the XAML first, then attaches that template to OtherRayonsLayout. Each
 * item in that layout then gets its own grid row showing a RayonFileAttente's illustration, name
 * and status text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Business.Models.FileAttente;

namespace Bill.UI.FileAttente
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilesAttenteView : Bill.Controls.Navigation.TabContentView
    {
        /// <summary>
        /// Title shown on this view's tab.
        /// </summary>
        public override string TabName => "Files d'attente";

        public FilesAttenteView()
        {
            // Builds the compiled XAML, setting this tab's Content to the refreshable sections' Grid.
            InitializeComponent();
            // Must come after InitializeComponent, because OtherRayonsLayout is only assigned
            // while the XAML loads.
            BindableLayout.SetItemTemplate(OtherRayonsLayout, LoadDataTemplate());
        }

        // custom view datatemplate for list of rayons

        private DataTemplate LoadDataTemplate()
        {
            // The factory runs once per item, so each item gets fresh controls whose bindings
            // resolve against that item's RayonFileAttente.
            return new DataTemplate(() =>
            {
                // GridCellStyle is read from this view's own Resources. The indexer throws if the
                // key is absent, and the cast fails if the value is not a Style.
                Grid layout = new Grid
                {
                    Style = (Style)Resources["GridCellStyle"],
                    BackgroundColor = Color.White,
                    HeightRequest = 60,
                    Resources = new ResourceDictionary
                    {
                        new Style(typeof(Label))
                        {
                            // An implicit style scoped to this grid, so every label in the row
                            // defaults to black text.
                            Setters =
                            {
                                new Setter
                                {
                                    Property = Label.TextColorProperty,
                                    Value = Color.Black
                                }
                            }
                        }
                    }
                };

                Image rayonIcon = new Image
                {
                    WidthRequest = 24,
                    HeightRequest = 24,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                rayonIcon.SetBinding(Image.SourceProperty, nameof(RayonFileAttente.RayonIllustration));
                layout.Children.Add(rayonIcon);

                Label rayonName = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = (double)Application.Current.Resources["FontSizeSubtitle1"],
                    FontFamily = (string)Application.Current.Resources["SemiBoldFont"],
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // The name sits in column 1, the icon stays in the default column 0, and the
                // status text goes in column 3.
                Grid.SetColumn(rayonName, 1);
                rayonName.SetBinding(Label.TextProperty, nameof(RayonFileAttente.Name));
                layout.Children.Add(rayonName);

                Label peopleCount = new Label
                {
                    LineHeight = (double)Application.Current.Resources["LineHeightLarge"],
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = (double)Application.Current.Resources["FontSizeCaption"],
                };
                Grid.SetColumn(peopleCount, 3);
                peopleCount.SetBinding(Label.TextProperty, nameof(RayonFileAttente.StatusText));
                layout.Children.Add(peopleCount);

                return layout;
            });
        }
    }
}
