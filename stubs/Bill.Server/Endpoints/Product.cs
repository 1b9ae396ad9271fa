// Stands in for the chain's backend: products (scan by EAN, promotion product sheet), "my selection" and the market.
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server.Endpoints
{
    /// <summary>
    /// InfosProduit/Scanner (ScanPayload {Code, Type, AddOn, OrigineConsultation} -> ScanDataResponse {Type, Objet}:
    /// "INFOS_PRODUIT" with the InfoProduitDetails of the product, else "MESSAGE" with the text to show),
    /// Promotions/DetailProduit (IdProduit -> InfoProduitProspectus), MaSelection/Recuperer (MaSelectionInfo) and
    /// Marche/Recuperer (MarcheResponse); Scan/Scanner is the first-generation scan. Data/products.json, selection.json, market.json, catalogues.json.
    /// </summary>
    public class Product : IEndpointArea
    {
        /// <summary>The fields of InfoProduitBase / InfoProduitDetails as the product file holds them.</summary>
        private static readonly string[] DetailFields =
        {
            "ImageProduits", "UrlSticker", "Designation", "Prix", "PrixBarre", "InfoOmnibus", "PrixUniteMesure", "LibelleUniteMesure", "Ean", "Audio", "Video"
        };

        public void Register(Routes routes)
        {
            routes.Add("InfosProduit/Scanner", Scan);
            routes.Add("Scan/Scanner", FirstGenerationScan);
            routes.Add("Promotions/DetailProduit", Detail);
            routes.Add("MaSelection/Recuperer", Selection);
            routes.Add("Marche/Recuperer", call => Envelope.Ok(new JsonObject { ["Offres"] = AccountState.Data(call, "market")["Offres"]?.DeepClone() }));
        }

        public static IEnumerable<JsonObject> All(Call call)
        {
            return ((JsonArray)AccountState.Data(call, "products")["Produits"]).OfType<JsonObject>();
        }

        public static JsonObject ById(Call call, long id)
        {
            return All(call).FirstOrDefault(p => (long?)p["Id"] == id);
        }

        /// <summary>
        /// The product of a scanned code: EAN-13 as it is, EAN-8 / UPC-A / UPC-E compared on their digits padded to 13.
        /// </summary>
        public static JsonObject ByEan(Call call, string code)
        {
            code = new string((code ?? string.Empty).Where(char.IsDigit).ToArray());
            if (code.Length == 0)
            {
                return null;
            }
            var padded = code.PadLeft(13, '0');
            return All(call).FirstOrDefault(p => (string)p["Ean"] == code || ((string)p["Ean"])?.PadLeft(13, '0') == padded);
        }

        private static object Scan(Call call)
        {
            var code = call.Arg("Code");
            var product = ByEan(call, code);
            if (product == null)
            {
                return Envelope.Ok(new JsonObject
                {
                    ["Type"] = "MESSAGE",
                    ["Objet"] = $"Le produit {code} n'est pas référencé dans votre magasin."
                });
            }
            var details = new JsonObject();
            foreach (var field in DetailFields)
            {
                if (product[field] != null)
                {
                    details[field] = product[field].DeepClone();
                }
            }
            return Envelope.Ok(new JsonObject { ["Type"] = "INFOS_PRODUIT", ["Objet"] = details });
        }

        /// <summary>
        /// The first-generation scan (payload CODE, TYPE, ADD_ON, ORIGINE_CONSULTATION; answer wrapped with the CRC):
        /// DATA {TYPE, OBJET} with the product under its first-generation names (EAN, DESIGNATION, PRIX_NUMERIQUE ...).
        /// </summary>
        private static object FirstGenerationScan(Call call)
        {
            var code = call.Arg("CODE") ?? call.Arg("Code");
            var product = ByEan(call, code);
            if (product == null)
            {
                return Envelope.Ok(new JsonObject { ["TYPE"] = "MESSAGE", ["OBJET"] = $"Le produit {code} n'est pas référencé dans votre magasin." });
            }
            var images = new JsonArray();
            foreach (var image in ((JsonArray)product["ImageProduits"])?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                images.Add(new JsonObject { ["URL_PRODUIT"] = image["UrlProduit"]?.DeepClone(), ["TYPE_IMAGE"] = image["TypeImage"]?.DeepClone() });
            }
            var details = new JsonObject
            {
                ["EAN"] = product["Ean"]?.DeepClone(),
                ["DESIGNATION"] = product["Designation"]?.DeepClone(),
                ["PRIX_NUMERIQUE"] = product["Prix"]?.DeepClone(),
                ["PRIX_BARRE"] = (decimal?)product["PrixBarre"] is decimal crossed ? AccountState.Euros(crossed) : null,
                ["URL_STICKER"] = product["UrlSticker"]?.DeepClone(),
                ["IMAGE_PRODUITS"] = images
            };
            if (product["Audio"] is JsonObject audio)
            {
                details["AUDIO"] = new JsonObject
                {
                    ["AVEC_EXTRAIT"] = audio["AvecExtrait"]?.DeepClone(),
                    ["PISTES"] = new JsonArray(((JsonArray)audio["Pistes"]).OfType<JsonObject>().Select(t => (JsonNode)new JsonObject
                    {
                        ["TITRE"] = t["Titre"]?.DeepClone(),
                        ["DISQUE"] = t["Disque"]?.DeepClone(),
                        ["URL_EXTRAIT"] = t["UrlExtrait"]?.DeepClone()
                    }).ToArray())
                };
            }
            if (product["Video"] is JsonObject video)
            {
                details["VIDEO"] = new JsonObject
                {
                    ["RESUME"] = video["Resume"]?.DeepClone(),
                    ["AVEC_EXTRAIT"] = video["AvecExtrait"]?.DeepClone(),
                    ["URL_EXTRAIT"] = video["UrlExtrait"]?.DeepClone()
                };
            }
            return Envelope.Ok(new JsonObject { ["TYPE"] = "INFOS_PRODUIT", ["OBJET"] = details });
        }

        /// <summary>Payload InfoProduitPayload {IdProduit, OrigineConsultation}; the catalogue that shows the product gives its name and dates.</summary>
        private static object Detail(Call call)
        {
            var product = long.TryParse(call.Arg("IdProduit"), out var id) ? ById(call, id) : null;
            if (product == null)
            {
                return AccountState.Refuse(2, "Ce produit n'est plus en promotion.", "Produit introuvable", 404);
            }
            var answer = (JsonObject)product.DeepClone();
            foreach (var own in new[] { "Id", "Rayon", "Ean", "Audio", "Video" })
            {
                answer.Remove(own);
            }
            var catalogue = Catalogue.Showing(call, id);
            if (catalogue != null)
            {
                answer["NomProspectus"] = catalogue["Titre"]?.DeepClone();
                answer["CodeProspectus"] = catalogue["CodeProspectus"]?.DeepClone();
                answer["PeriodeValidite"] = Catalogue.Period(catalogue);
                answer["DateFinValidite"] = catalogue["DateFin"]?.DeepClone();
                answer["DateFin"] = catalogue["DateFin"]?.DeepClone();
                answer["UrlImageProspectus"] = Catalogue.CoverUrl(call, catalogue);
            }
            else
            {
                var end = AccountState.Date(DateTime.Today.AddDays(7));
                answer["PeriodeValidite"] = "Offre de la semaine";
                answer["DateFinValidite"] = end;
                answer["DateFin"] = end;
            }
            return Envelope.Ok(answer);
        }

        /// <summary>MaSelectionInfo: ARTICLES_PROMO {ARTICLES} and PRODUITS_PHARES {Titre, ListeProduitPhare, ADuContenu}.</summary>
        private static object Selection(Call call)
        {
            var data = AccountState.Data(call, "selection");
            var promo = new JsonArray();
            foreach (var entry in ((JsonArray)data["Promo"]).OfType<JsonObject>())
            {
                var article = Article(call, entry);
                if (article != null)
                {
                    promo.Add(article);
                }
            }
            var phares = new JsonArray();
            foreach (var entry in ((JsonArray)data["Phares"]["Articles"]).OfType<JsonObject>())
            {
                var article = Article(call, entry);
                if (article != null)
                {
                    phares.Add(article);
                }
            }
            return Envelope.Ok(new JsonObject
            {
                ["ARTICLES_PROMO"] = new JsonObject { ["ARTICLES"] = promo },
                ["PRODUITS_PHARES"] = new JsonObject
                {
                    ["Titre"] = data["Phares"]["Titre"]?.DeepClone(),
                    ["ListeProduitPhare"] = phares,
                    ["ADuContenu"] = phares.Count > 0
                }
            });
        }

        /// <summary>An article of "my selection": the entry's own fields plus the product's EAN, name, price, photo and sticker.</summary>
        private static JsonObject Article(Call call, JsonObject entry)
        {
            var product = ById(call, (long)entry["Produit"]);
            if (product == null)
            {
                return null;
            }
            var article = new JsonObject
            {
                ["EAN"] = product["Ean"]?.DeepClone(),
                ["DESIGNATION"] = product["Designation"]?.DeepClone(),
                ["PRIX_NUMERIQUE"] = product["Prix"]?.DeepClone(),
                ["LST_STICKERS"] = product["UrlSticker"] == null ? new JsonArray() : new JsonArray(product["UrlSticker"].DeepClone()),
                ["URL_PHOTO"] = ((JsonArray)product["ImageProduits"])?.OfType<JsonObject>().Select(i => i["UrlProduit"]?.DeepClone()).FirstOrDefault()
            };
            foreach (var field in entry.Where(f => f.Key != "Produit"))
            {
                article[field.Key] = field.Value?.DeepClone();
            }
            return article;
        }
    }
}
