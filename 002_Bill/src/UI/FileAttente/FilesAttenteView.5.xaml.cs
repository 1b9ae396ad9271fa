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
            // A tap whose Tag is not an activity profile leaves the current selection unchanged.
            if (e.Tag is RayonProfileActivity profile)
            {
                _selectedPeopleQueue.SelectedActivityProfile = profile;
            }
        }
    }
}
