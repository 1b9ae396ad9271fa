using FFImageLoading.Forms;

using Rg.Plugins.Popup.Services;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls.Media
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MediaVideoControl : MediaControl
    {
        /// <summary>
        /// Gets the MediaProgressionBar.
        /// </summary>
        public override ProgressBar MediaProgressionBar
        {
            get
            {
                return MediaProgressionBarInstance;
            }
        }

        /// <summary>
        /// Gets the MediaType.
        /// </summary>
        public override Plugin.MediaManager.Abstractions.Enums.MediaFileType MediaType => Plugin.MediaManager.Abstractions.Enums.MediaFileType.Video;

        /// <summary>
        /// Gets the VideoView.
        /// </summary>
        public override Plugin.MediaManager.Forms.VideoView VideoView
        {
            get
            {
                // Returns the view declared in the XAML rather than a new one, so every caller
                // drives the single on-screen player.
                return VideoViewInstance;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaVideoControl"/> class.
        /// </summary>
        public MediaVideoControl() : base()
        {
            // Creates VideoViewInstance and MediaProgressionBarInstance; until it runs, the
            // MediaProgressionBar and VideoView overrides return null.
            this.InitializeComponent();
        }
    }
}
