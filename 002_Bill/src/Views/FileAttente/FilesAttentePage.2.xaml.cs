namespace Bill.Views.FileAttente
{
    using Bill.Controls.Images;
    using Bill.Controls.Navigation;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;

    [XamlFilePath("Views/FileAttente/FilesAttentePage.xaml")]
    public partial class FilesAttenteView : ContentPageBase
    {
        #region Private methods

        private sealed partial class TicketTemplateLoader
        {
            /// <summary>
            /// Builds one ticket row from code, a cell for each call; the returned Grid's
            /// BindingContext is the ticket item, so every relative path below resolves against
            /// that item.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var ticketRootContainer = new Grid();
                ticketRootContainer.StyleId = "TicketRootContainer";
                ticketRootContainer.HeightRequest = 60d;
                ticketRootContainer.Style = GetResource<Style>("GridCellStyle");
                ticketRootContainer.SetBinding(VisualElement.BackgroundColorProperty, new Binding("TimingStatusColor"));

                // An implicit style scoped to this row makes every label inside it white unless it
                // sets its own colour, which the count labels do.
                var labelStyle = new Style(typeof(Label));
                labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
                ticketRootContainer.Resources.Add(labelStyle);

                var openTicketGesture = new TapGestureRecognizer();
                // The command lives on the page's view model, not on the ticket, so the binding
                // climbs to the enclosing FilesAttenteView and reads its BindingContext; the
                // ticket itself is passed as the parameter.
                openTicketGesture.SetBinding(
                    TapGestureRecognizer.CommandProperty,
                    new Binding(
                        "BindingContext.OpenTicketCommand",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(FilesAttenteView))));
                openTicketGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                ticketRootContainer.GestureRecognizers.Add(openTicketGesture);

                var rayonImage = new ImageExtended
                {
                    WidthRequest = 24d,
                    HeightRequest = 24d,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                };
                rayonImage.SetValue(ImageExtended.TintColorProperty, Color.White);
                rayonImage.SetBinding(Image.SourceProperty, new Binding("FileAttente.RayonIllustration"));
                ticketRootContainer.Children.Add(rayonImage);

                var titleLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    Spacing = 2d,
                };
                // Columns 0 to 4 hold icon, title, count, status and arrow; the column definitions
                // are expected to come from GridCellStyle, since none are set here.
                Grid.SetColumn(titleLayout, 1);

                var nameLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.End,
                    FontSize = GetResource<double>("FontSizeH7"),
                    FontFamily = GetResource<string>("SemiBoldFont"),
                    TextColor = Color.White,
                    LineBreakMode = LineBreakMode.TailTruncation,
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("FileAttente.Name"));
                titleLayout.Children.Add(nameLabel);

                var numberLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Start,
                    FontSize = GetResource<double>("FontSizeBody2"),
                };
                // A Number of 12, for example, shows as "Ticket n°12".
                numberLabel.SetBinding(Label.TextProperty, new Binding("Number", stringFormat: "Ticket n°{0}"));
                titleLayout.Children.Add(numberLabel);
                ticketRootContainer.Children.Add(titleLayout);

                // A 28 by 28 box with a corner radius of 14, half its size, draws a full circle
                // behind the count.
                var countBackground = new BoxView
                {
                    Margin = new Thickness(0d, 0d, 6d, 0d),
                    WidthRequest = 28d,
                    HeightRequest = 28d,
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.White,
                    CornerRadius = new CornerRadius(14d),
                };
                Grid.SetColumn(countBackground, 2);
                ticketRootContainer.Children.Add(countBackground);

                var peopleCountLabel = new Label
                {
                    Margin = new Thickness(0d, 0d, 6d, 0d),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = GetResource<double>("FontSizeH7"),
                    FontFamily = GetResource<string>("BoldFont"),
                };
                Grid.SetColumn(peopleCountLabel, 2);
                // The count text takes the row's timing colour so it reads as a cut-out on the
                // white circle; binding to the container keeps it in step when TimingStatusColor
                // changes.
                peopleCountLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(VisualElement.BackgroundColor), source: ticketRootContainer));
                peopleCountLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPeopleCountDisplayed"));
                peopleCountLabel.SetBinding(Label.TextProperty, new Binding("PeopleCount"));
                ticketRootContainer.Children.Add(peopleCountLabel);

                // The extra bottom margin lifts the dots, which sit low in the glyph box, towards
                // the centre of the circle.
                var hiddenCountLabel = new Label
                {
                    Margin = new Thickness(0d, 0d, 6d, 10d),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = GetResource<double>("FontSizeH7"),
                    FontFamily = GetResource<string>("BoldFont"),
                };
                Grid.SetColumn(hiddenCountLabel, 2);
                hiddenCountLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(VisualElement.BackgroundColor), source: ticketRootContainer));
                // Shown exactly when the real count is hidden, so the two labels share column 2
                // and only one is visible at a time.
                hiddenCountLabel.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding("IsPeopleCountDisplayed", converter: GetResource<IValueConverter>("BoolToReversedBoolConverter")));
                hiddenCountLabel.Text = "...";
                ticketRootContainer.Children.Add(hiddenCountLabel);

                var statusLabel = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = GetResource<double>("FontSizeCaption"),
                    FontFamily = GetResource<string>("BoldFont"),
                };
                Grid.SetColumn(statusLabel, 3);
                statusLabel.SetBinding(Label.TextProperty, new Binding("StatusText"));
                ticketRootContainer.Children.Add(statusLabel);

                var arrowImage = new ImageExtended
                {
                    Margin = new Thickness(0d, 0d, 20d, 0d),
                    HeightRequest = 15d,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                };
                Grid.SetColumn(arrowImage, 4);
                arrowImage.SetValue(ImageExtended.TintColorProperty, Color.White);
                arrowImage.Source = "commun_icone_arrow";
                ticketRootContainer.Children.Add(arrowImage);

                return ticketRootContainer;
            }

            /// <summary>
            /// Throws if the key is missing from the application resources, or if the stored value
            /// is not of type T, so each key used here must exist with that type when the template
            /// loads.
            /// </summary>
            private static T GetResource<T>(string key)
            {
                return (T)Application.Current.Resources[key];
            }
        }

        #endregion
    }
}
