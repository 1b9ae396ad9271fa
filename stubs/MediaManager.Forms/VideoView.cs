// Stand-in for Plugin.MediaManager.Forms.VideoView of the Plugin.MediaManager.Forms package: the
// surface a video plays on. Nothing is drawn here, so it is an empty view the page lays out.
using Xamarin.Forms;

namespace Plugin.MediaManager.Forms
{
    public class VideoView : View
    {
    }
}
