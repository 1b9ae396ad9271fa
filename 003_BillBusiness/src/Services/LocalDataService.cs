/*
 * Loads JSON bundled as embedded resources of this assembly, choosing the file by the active
 * configuration name, and deserializes it with Json.NET. Both methods read the whole resource into
 * a string first.
 */
using Bill.Business.Core;
using Bill.Business.Models.Magasin;
using Bill.Business.Models.Resources;
using Newtonsoft.Json;
using System.IO;
using System.Reflection;

namespace Bill.Business.Services
{
    public class LocalDataService
    {
        /// <summary>
        /// Reads the bundled checksum of the store list for the active configuration, under the
        /// same naming rule as the store list.
        /// </summary>
        public CrcLocal GetCRCs()
        {
            var assembly = typeof(LocalDataService).GetTypeInfo().Assembly;
            // GetManifestResourceStream returns null when no resource matches the name, and the
            // StreamReader constructor then throws ArgumentNullException.
            Stream stream = assembly.GetManifestResourceStream($"Bill.Business.Resources.crc.{ConfigurationSettings.CurrentConfig}.json");
            string jsonText = "";
            using (var reader = new StreamReader(stream))
            {
                jsonText = reader.ReadToEnd();
            }
            return JsonConvert.DeserializeObject<CrcLocal>(jsonText);
        }

        public MagasinSearchResultResponse GetMagasins()
        {
            var assembly = typeof(LocalDataService).GetTypeInfo().Assembly;
            // Name example: with a configuration value Prod, the resource read is
            // Bill.Business.Resources.magasins.Prod.json.
            Stream stream = assembly.GetManifestResourceStream($"Bill.Business.Resources.magasins.{ConfigurationSettings.CurrentConfig}.json");
            string jsonText = "";
            using (var reader = new StreamReader(stream))
            {
                jsonText = reader.ReadToEnd();
            }
            return JsonConvert.DeserializeObject<MagasinSearchResultResponse>(jsonText);
        }
    }
}
