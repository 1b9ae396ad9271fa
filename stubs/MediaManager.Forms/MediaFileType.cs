// Stand-in for Plugin.MediaManager.Abstractions.Enums.MediaFileType of the Plugin.MediaManager
// package: the kind of media a player plays.
namespace Plugin.MediaManager.Abstractions.Enums
{
    public enum MediaFileType
    {
        Other,
        Audio,
        Video,
    }
}
