using Bill.Business.Exceptions;
using Bill.Business.Extensions;
using Bill.Business.Messages;
using Bill.Business.Models.FileAttente;
using Bill.Business.Models.Referential;
using Bill.Business.Resources.Controls;
using Bill.Business.Resources.Views;
using Bill.Business.ViewModels.FileAttente;
using Bill.Controls.Navigation;
using Bill.Controls.Scanners;
using Bill.Controls.Security;
using Bill.Helpers;
using Bill.ViewModelCore.Enums;
using Bill.ViewModels.FileAttente;
using Bill.Views.Header;
using Bill.Views.Popup;
using Bill.Views.Report;
using Bill.Views.Security;
using GalaSoft.MvvmLight.Messaging;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.FileAttente
{
    public partial class FilesAttenteView : ContentPageBase
    {
        private DataTemplate CreateTicketTemplate()
        {
            // The factory runs once per rendered ticket, giving each ticket its own views. No view
            // may be shared between calls.
            return new DataTemplate(() =>
            {
                // Narrow strip coloured by how long the wait is taking.
                var statusIndicator = new BoxView { WidthRequest = 6 };
                statusIndicator.SetBinding(BoxView.ColorProperty, nameof(TicketFileAttente.TimingStatusColor));

                var rayonIllustration = new Image { WidthRequest = 48, HeightRequest = 48 };
                // String path through FileAttente. Unlike the nameof bindings it is not checked at
                // compile time, so renaming either property breaks it silently.
                rayonIllustration.SetBinding(Image.SourceProperty, "FileAttente.RayonIllustration");

                var rayonNameLabel = new Label();
                rayonNameLabel.SetBinding(Label.TextProperty, "FileAttente.Name");

                var numberLabel = new Label { FontAttributes = FontAttributes.Bold };
                numberLabel.SetBinding(Label.TextProperty, nameof(TicketFileAttente.Number));

                // Shares the count's visibility binding, so the divider never shows without a
                // party size beside it.
                var peopleCountSeparator = new BoxView { WidthRequest = 1 };
                peopleCountSeparator.SetBinding(VisualElement.IsVisibleProperty, nameof(TicketFileAttente.IsPeopleCountDisplayed));

                var peopleCountLabel = new Label();
                peopleCountLabel.SetBinding(Label.TextProperty, nameof(TicketFileAttente.PeopleCount));
                peopleCountLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(TicketFileAttente.IsPeopleCountDisplayed));

                var statusLabel = new Label();
                statusLabel.SetBinding(Label.TextProperty, nameof(TicketFileAttente.StatusText));

                var details = new StackLayout
                {
                    Children =
                    {
                        rayonNameLabel,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { numberLabel, peopleCountSeparator, peopleCountLabel }
                        },
                        statusLabel
                    }
                };

                // Child order sets the left-to-right layout: strip, picture, then the text column.
                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { statusIndicator, rayonIllustration, details }
                };
            });
        }
    }
}
