/*
 * Popup page that starts video playback the first time it gets a real size, and disposes the media
 * control when it disappears.
 */
using Bill.Controls.Media;
using Bill.Controls.Navigation;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Bill.Views.InfoProduit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoProduitVideoPlayerPopupPage : PopupPageBase
    {
        #region Constructor

        public InfoProduitVideoPlayerPopupPage()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// OnSizeAllocated can run many times, but playback is triggered only on the first call
        /// with positive width and height.
        /// </summary>
        private bool _videoStarted;

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (!_videoStarted && width > 0 && height > 0)
            {
                _videoStarted = true;
                MediaVideoControl.PlayCommand.Execute(null);
            }

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The control is disposed on every disappearance, and _videoStarted is never reset, so
            // the same instance does not autoplay again.
            MediaVideoControl.Dispose();
        }
    }
}
