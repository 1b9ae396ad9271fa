// Stand-in for Xamarin.Essentials.AppActions and AppAction (the home-screen shortcuts): the actions
// set are kept in appactions.json in FileSystem.AppDataDirectory (a phone keeps them across restarts),
// and given back by GetAsync for the host that shows them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class AppAction
    {
        public AppAction(string id, string title, string subtitle = null, string icon = null)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            Title = title ?? throw new ArgumentNullException(nameof(title));
            Subtitle = subtitle;
            Icon = icon;
        }

        public string Id { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string Icon { get; set; }
    }

    public static class AppActions
    {
        static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "appactions.json");

        public static Task<IEnumerable<AppAction>> GetAsync() => Task.FromResult<IEnumerable<AppAction>>(
            File.Exists(FilePath) ? JsonSerializer.Deserialize<List<AppAction>>(File.ReadAllText(FilePath)) : new List<AppAction>());

        public static Task SetAsync(IEnumerable<AppAction> actions)
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize((actions ?? throw new ArgumentNullException(nameof(actions))).ToList()));
            return Task.CompletedTask;
        }
    }
}
