/*
 * Switches the Android soft keyboard to resize the window while the chat page is on screen, then
 * puts the earlier mode back when the page goes away. OnAppearing saves the current mode in a
 * field before changing it, and OnDisappearing restores the mode from that field.
 */
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using AndroidConf = Xamarin.Forms.PlatformConfiguration.Android;

namespace Bill.UI.Magasin.ChatClient
{
    public partial class ChatClientView : ContentPageBase
    {
        #region Privates members

        private WindowSoftInputModeAdjust _initalInputMode;

        #endregion

        #region Constructors

        public ChatClientView()
        {
            InitializeComponent();
        }

        #endregion

        #region Appearing

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This read has to come before the change below. If the order were swapped, the saved
            // value would already be Resize and leaving the page would restore nothing.
            _initalInputMode = Xamarin.Forms.Application.Current.On<AndroidConf>().GetWindowSoftInputModeAdjust();
            Xamarin.Forms.Application.Current.On<AndroidConf>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
        }

        #endregion

        #region Disappearing

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Restores the mode saved in OnAppearing. If this ran without an earlier OnAppearing,
            // the field would still hold the enum's default value.
            Xamarin.Forms.Application.Current.On<AndroidConf>().UseWindowSoftInputModeAdjust(_initalInputMode);
        }

        #endregion
    }
}
