/*
 * Page code-behind that loads its XAML layout and flags short screens through a computed property.
 */
using Bill.Business.Models.Notifications;
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.Notifications;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Notifications
{
    public partial class NotificationCenterView : ContentPageBase
    {
        /// <summary>
        /// Strict comparison: a height of 699 yields true, 700 yields false.
        /// </summary>
        public bool IsLowResolutionMode => App.ScreenHeight < 700;

        public NotificationCenterView()
        {
            InitializeComponent();
        }
    }
}
