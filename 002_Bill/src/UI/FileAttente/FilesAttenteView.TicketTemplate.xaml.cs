/*
 * Builds the item template for queue tickets and handles taps on the activity profile picker. Each
 * template instance creates seven views, each bound to a property of the ticket it displays, and
 * stacks them in a fixed order. The tap handler stores the chosen profile on the people queue that
 * is currently selected.
 */
using Bill.Colors;
using Bill.Configuration;
using Bill.Constants;
using Bill.Controls.Navigation;
using Bill.Extensions;
using Bill.InverseValueConverters;
using Bill.Languages;
using Bill.Models;
using Bill.Models.FileAttente;
using Bill.Navigation;
using Bill.Pos;
using Bill.Pos.Device;
using Bill.Tools.Base;
using Bill.Tools.Behaviors;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace Bill.UI.FileAttente
{
    public partial class FilesAttenteView : TabContentView
    {
        void profileButton_OnItemTapped(object sender, ItemTextConvertible e)
        {
            // Taps whose tag is not a RayonProfileActivity, including a null tag, are ignored and
            // leave the selected profile unchanged.
            if (e.Tag is RayonProfileActivity profile)
            {
                _selectedPeopleQueue.SelectedActivityProfile = profile;
            }
        }

        DataTemplate CreateTicketTemplate()
        {
            // The factory runs once for each displayed item, so every ticket gets its own views,
            // and the bindings resolve against that item's binding context.
            return new DataTemplate(() =>
            {
                var timingStatus = new BoxView();
                timingStatus.SetBinding(BoxView.ColorProperty, nameof(TicketFileAttente.TimingStatusColor));

                var rayonIllustration = new Image();
                // The dotted path reads through the ticket's FileAttente property, so the image
                // shows nothing while that property is null.
                rayonIllustration.SetBinding(Image.SourceProperty, "FileAttente.RayonIllustration");

                var rayonName = new Label();
                rayonName.SetBinding(Label.TextProperty, "FileAttente.Name");

                var number = new Label();
                number.SetBinding(Label.TextProperty, nameof(TicketFileAttente.Number));

                var peopleIcon = new Image();
                // The icon and the count share one visibility flag, so they always appear or hide
                // together.
                peopleIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(TicketFileAttente.IsPeopleCountDisplayed));

                var peopleCount = new Label();
                peopleCount.SetBinding(VisualElement.IsVisibleProperty, nameof(TicketFileAttente.IsPeopleCountDisplayed));
                peopleCount.SetBinding(Label.TextProperty, nameof(TicketFileAttente.PeopleCount));

                var status = new Label();
                status.SetBinding(Label.TextProperty, nameof(TicketFileAttente.StatusText));

                // A StackLayout is vertical by default, so the order of the children here is their
                // top-to-bottom order on screen.
                return new StackLayout
                {
                    Children =
                    {
                        timingStatus,
                        rayonIllustration,
                        rayonName,
                        number,
                        peopleIcon,
                        peopleCount,
                        status
                    }
                };
            });
        }
    }
}
