// Stands in for the chain's backend: the store's catalogues (list, detail with pages, page images) and the remote-sale configuration.
using System.Globalization;
using System.IO.Compression;
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// Promotions/ListerProspectus (ProspectusListItemResponse: ListeProspectus of the catalogues running today),
    /// Promotions/DetailProspectus (payload IdProspectus, Vitesse -> ProspectusDetailsResponse: Titre, UrlPages, PeriodeValidite,
    /// NbPages, Hauteur, Largeur, Pages, Errata), Promotions/PageProspectus (a page image, PNG, no token: UrlPages with
    /// {0} the page number and {1} the quality) and Promotions/RecupererConfigurationExterne (both the first-generation
    /// names AFFICHER_LIENS_EXTERNE / URL_HOME_PROSPECTUS_EXTERNE and the new ones); the departments of the first generation:
    /// Promotions/RecupererUnivers and RecupererListeProduitParSousUnivers. Data/catalogues.json, products.json.
    /// </summary>
    public class Catalogue : IEndpointArea
    {
        private const string DataName = "catalogues";

        public void Register(Routes routes)
        {
            routes.Add("Promotions/ListerProspectus", List);
            routes.Add("Promotions/DetailProspectus", Detail);
            routes.Add("Promotions/PageProspectus", PageImage, needsToken: false);
            routes.Add("Promotions/RecupererConfigurationExterne", Configuration);
            routes.Add("Promotions/RecupererUnivers", Departments);
            routes.Add("Promotions/RecupererListeProduitParSousUnivers", DepartmentProducts);
        }

        /// <summary>
        /// The promoted departments (first generation, LISTE_UNIVERS): one per "Rayon" of the product file, each with one
        /// sub-department of its products: [{ID, NOM, URL_IMAGE, URL_IMAGE_ENTETE, SOUS_UNIVERS [{ID, NOM, NB_PRODUITS}]}].
        /// </summary>
        private static object Departments(Call call)
        {
            var list = new JsonArray();
            foreach (var (department, index) in Product.All(call).GroupBy(p => (string)p["Rayon"]).Select((g, i) => (g, i)))
            {
                var id = 100 + index;
                list.Add(new JsonObject
                {
                    ["ID"] = id,
                    ["NOM"] = department.Key,
                    ["URL_IMAGE"] = $"{call.Backend.Settings.BaseUrl}/Images/rayon-{id}.png",
                    ["URL_IMAGE_ENTETE"] = $"{call.Backend.Settings.BaseUrl}/Images/rayon-{id}-entete.png",
                    ["SOUS_UNIVERS"] = new JsonArray(new JsonObject
                    {
                        ["ID"] = id * 10 + 1,
                        ["NOM"] = $"{department.Key} : nos promotions",
                        ["NB_PRODUITS"] = $"{department.Count()} produit(s)"
                    })
                });
            }
            return list;
        }

        /// <summary>
        /// The products of a sub-department (DETAIL_SOUS_UNIVERS; payload ID_SOUS_UNIVERS, IdSousUnivers or Id):
        /// [{ID, DESIGNATION, URL_IMAGE, URL_STICKER, VALIDITE, PRIX, DATE_FIN_VALIDITE}].
        /// </summary>
        private static object DepartmentProducts(Call call)
        {
            var text = call.Arg("ID_SOUS_UNIVERS") ?? call.Arg("IdSousUnivers") ?? call.Arg("Id") ?? call.Arg("ID");
            long.TryParse(text, out var subId);
            var index = (int)(subId / 10) - 100;
            var department = Product.All(call).GroupBy(p => (string)p["Rayon"]).ElementAtOrDefault(index);
            var list = new JsonArray();
            foreach (var product in department ?? Enumerable.Empty<JsonObject>())
            {
                var catalogue = Showing(call, (long)product["Id"]);
                list.Add(new JsonObject
                {
                    ["ID"] = product["Id"]?.DeepClone(),
                    ["DESIGNATION"] = product["Designation"]?.DeepClone(),
                    ["URL_IMAGE"] = ((JsonArray)product["ImageProduits"])?.OfType<JsonObject>().Select(i => i["UrlProduit"]?.DeepClone()).FirstOrDefault(),
                    ["URL_STICKER"] = product["UrlSticker"]?.DeepClone(),
                    ["VALIDITE"] = (catalogue == null ? null : Period(catalogue)) ?? "Offre de la semaine",
                    ["PRIX"] = product["Prix"]?.DeepClone(),
                    ["DATE_FIN_VALIDITE"] = catalogue?["DateFin"]?.DeepClone() ?? AccountState.Date(DateTime.Today.AddDays(7))
                });
            }
            return list;
        }

        private static IEnumerable<JsonObject> Running(Call call)
        {
            var today = DateTime.Today;
            return ((JsonArray)AccountState.Data(call, DataName)["Prospectus"]).OfType<JsonObject>()
                .Where(p => (AccountState.DateOf(p["DateDebut"]) ?? DateTime.MinValue) <= today
                    && (AccountState.DateOf(p["DateFin"]) ?? DateTime.MaxValue) >= today);
        }

        /// <summary>The running catalogue whose pages show the product, if any.</summary>
        public static JsonObject Showing(Call call, long productId)
        {
            return Running(call).FirstOrDefault(p => ((JsonArray)p["Pages"])?.OfType<JsonObject>()
                .Any(page => ((JsonArray)page["Produits"])?.OfType<JsonObject>().Any(pr => (long?)pr["IdProduit"] == productId) == true) == true);
        }

        /// <summary>The validity text of a catalogue: "Du 8 au 31 décembre", "Du 28 novembre au 5 décembre".</summary>
        public static string Period(JsonObject catalogue)
        {
            var start = AccountState.DateOf(catalogue["DateDebut"]);
            var end = AccountState.DateOf(catalogue["DateFin"]);
            if (start == null || end == null)
            {
                return null;
            }
            var first = start.Value.Month == end.Value.Month && start.Value.Year == end.Value.Year
                ? start.Value.Day.ToString(CultureInfo.InvariantCulture)
                : start.Value.ToString("d MMMM", AccountState.French);
            return $"Du {first} au {end.Value.ToString("d MMMM", AccountState.French)}";
        }

        public static string CoverUrl(Call call, JsonObject catalogue)
        {
            return $"{call.Backend.Settings.BaseUrl}/Promotions/PageProspectus?id={catalogue["IdProspectus"]}&page=1&qualite=0";
        }

        private static object List(Call call)
        {
            var list = new JsonArray();
            foreach (var catalogue in Running(call))
            {
                list.Add(new JsonObject
                {
                    ["IdProspectus"] = catalogue["IdProspectus"]?.DeepClone(),
                    ["CodeProspectus"] = catalogue["CodeProspectus"]?.DeepClone(),
                    ["UrlCouverture"] = CoverUrl(call, catalogue),
                    ["PeriodeValidite"] = Period(catalogue),
                    ["Vitesse"] = catalogue["Vitesse"]?.DeepClone(),
                    ["Hauteur"] = catalogue["Hauteur"]?.DeepClone(),
                    ["Largeur"] = catalogue["Largeur"]?.DeepClone(),
                    ["Titre"] = catalogue["Titre"]?.DeepClone(),
                    ["DateFin"] = catalogue["DateFin"]?.DeepClone(),
                    ["EstECatalogue"] = catalogue["EstECatalogue"]?.DeepClone(),
                    ["UrlProspectus"] = catalogue["UrlProspectus"]?.DeepClone()
                });
            }
            return Envelope.Ok(new JsonObject { ["ListeProspectus"] = list });
        }

        /// <summary>Payload ProspectusDetailPayload {IdProspectus, Vitesse}.</summary>
        private static object Detail(Call call)
        {
            var id = call.Arg("IdProspectus");
            var catalogue = ((JsonArray)AccountState.Data(call, DataName)["Prospectus"]).OfType<JsonObject>()
                .FirstOrDefault(p => p["IdProspectus"]?.ToJsonString() == id);
            if (catalogue == null)
            {
                return AccountState.Refuse(2, "Ce catalogue n'est plus disponible.", "Catalogue", 404);
            }
            var pages = (JsonArray)catalogue["Pages"]?.DeepClone() ?? new JsonArray();
            var answer = new JsonObject
            {
                ["Titre"] = catalogue["Titre"]?.DeepClone(),
                ["UrlPages"] = $"{call.Backend.Settings.BaseUrl}/Promotions/PageProspectus?id={id}&page={{0}}&qualite={{1}}",
                ["PeriodeValidite"] = Period(catalogue),
                ["NbPages"] = pages.Count,
                ["Hauteur"] = catalogue["Hauteur"]?.DeepClone(),
                ["Largeur"] = catalogue["Largeur"]?.DeepClone(),
                ["Pages"] = pages
            };
            if (catalogue["Errata"] != null)
            {
                answer["Errata"] = catalogue["Errata"].DeepClone();
            }
            return Envelope.Ok(answer);
        }

        private static object Configuration(Call call)
        {
            var configuration = (JsonObject)AccountState.Data(call, DataName)["ConfigurationExterne"];
            return Envelope.Ok(new JsonObject
            {
                ["AfficherLiensExterne"] = configuration["AfficherLiensExterne"]?.DeepClone(),
                ["UrlHomeProspectusExterne"] = configuration["UrlHomeProspectusExterne"]?.DeepClone(),
                ["AFFICHER_LIENS_EXTERNE"] = configuration["AfficherLiensExterne"]?.DeepClone(),
                ["URL_HOME_PROSPECTUS_EXTERNE"] = configuration["UrlHomeProspectusExterne"]?.DeepClone()
            });
        }

        /// <summary>A plain page image (PNG, 100 x 140, one colour per catalogue page); larger with a higher quality.</summary>
        private static object PageImage(Call call)
        {
            int.TryParse(call.Query("id"), out var id);
            int.TryParse(call.Query("page"), out var page);
            int.TryParse(call.Query("qualite"), NumberStyles.Integer, CultureInfo.InvariantCulture, out var quality);
            var scale = Math.Clamp(quality, 0, 2) + 1;
            var hue = (id * 37 + page * 71) % 360;
            return Results.Bytes(Png(100 * scale, 140 * scale, Colour(hue)), "image/png");
        }

        internal static (byte R, byte G, byte B) Colour(int hue)
        {
            double h = hue / 60.0, x = 1 - Math.Abs(h % 2 - 1);
            (double r, double g, double b) = h switch { < 1 => (1.0, x, 0.3), < 2 => (x, 1.0, 0.3), < 3 => (0.3, 1.0, x), < 4 => (0.3, x, 1.0), < 5 => (x, 0.3, 1.0), _ => (1.0, 0.3, x) };
            return ((byte)(r * 230), (byte)(g * 230), (byte)(b * 230));
        }

        internal static byte[] Png(int width, int height, (byte R, byte G, byte B) colour)
        {
            var raw = new byte[(width * 3 + 1) * height];
            for (var y = 0; y < height; y++)
            {
                var row = y * (width * 3 + 1);
                for (var x = 0; x < width; x++)
                {
                    var border = x < 3 || y < 3 || x >= width - 3 || y >= height - 3;
                    raw[row + 1 + x * 3] = border ? (byte)40 : colour.R;
                    raw[row + 2 + x * 3] = border ? (byte)40 : colour.G;
                    raw[row + 3 + x * 3] = border ? (byte)40 : colour.B;
                }
            }
            using var compressed = new MemoryStream();
            using (var zlib = new ZLibStream(compressed, CompressionLevel.Fastest, leaveOpen: true))
            {
                zlib.Write(raw);
            }
            using var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8; // bit depth
            header[9] = 2; // truecolour
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            var length = new byte[4];
            WriteInt(length, 0, data.Length);
            png.Write(length);
            var typeAndData = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(typeAndData);
            var crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(typeAndData));
            png.Write(crc);
        }

        private static uint Crc32(byte[] data)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in data)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return ~crc;
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
