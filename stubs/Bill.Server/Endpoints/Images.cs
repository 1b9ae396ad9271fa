// Stands in for the chain's backend: the images its data names ({BASE_URL}/Images/...), as plain placeholders.
using System.Text.RegularExpressions;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Every "{BASE_URL}/Images/name.png" written in the data files gets a route answering a placeholder PNG (no token), one
    /// colour per name, so the app's image views load something for each banner, product, sticker or logo.
    /// </summary>
    public class Images : IEndpointArea
    {
        private static readonly Regex ImageUrl = new Regex(@"\{BASE_URL\}/(Images/[A-Za-z0-9._-]+\.(?:png|jpg|jpeg))");

        public void Register(Routes routes)
        {
            var folder = Settings.FromEnvironment().DataFolder;
            if (!Directory.Exists(folder))
            {
                return;
            }
            var paths = Directory.GetFiles(folder, "*.json")
                .SelectMany(file => ImageUrl.Matches(File.ReadAllText(file)).Select(m => m.Groups[1].Value))
                .Distinct();
            foreach (var path in paths)
            {
                var hue = (int)((uint)path.Aggregate(17, (hash, c) => hash * 31 + c) % 360);
                routes.Add(path, call => Results.Bytes(Catalogue.Png(120, 90, Catalogue.Colour(hue)), "image/png"), needsToken: false);
            }
        }
    }
}
