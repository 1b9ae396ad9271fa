/*
 * Code-behind for a tab page whose layout is declared in its paired XAML; the class adds no logic
 * of its own beyond building that layout when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using Bill.Controls.Navigation;
using Bill.UI.Components;
using Bill.Controls.Animation;

using Bill.UI.Controls.Magasin;
using Bill.UI.Views.Salle;
using Bill.UI.Layouts;

using GMap = Xamarin.Forms.GoogleMaps.Map;
using Bill.UI.Views.Salle.Components;
using Bill.Architecture;
using Bill.Models.API;
using Bill.Services.Api;
using Bill.Models.User;
using Bill.Services.Api.Request;
using Bill.UI.Alert;
using Bill.Services.Authentication;
using Bill.Services.Api.Storages;
using Bill.UI.Customisation;
using Bill.Models.Composite;
using Bill.UI.Controls.Magasin.Components;
using Bill.Controls.Navigation.FlyingMenu.Components;
using Bill.UI.Controls.Magasin.Components.Home;


namespace Bill.UI.Magasin
{
    public partial class MagasinView : TabContentView
    {
        public MagasinView()
        {
            // Builds the controls declared in the paired XAML file; fields for named elements are
            // set only by this call, so any setup that uses them must come after it.
            InitializeComponent ();
        }
    }
}
