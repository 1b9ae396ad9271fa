/*
 * Loads per-configuration JSON data embedded in the assembly. Both methods build the resource name
 * from a fixed prefix plus ConfigurationSettings.CurrentConfig, read the whole stream as text,
 * then deserialize it with Newtonsoft.Json.
 */
using Bill.Core;
using Bill.Models.Magasin;
using Bill.Models.Resources;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;

namespace Bill.Services
{
    public class LocalDataService
    {
        public LocalDataService()
        {
        }

        public CrcLocal GetCRCs()
        {
            var assembly = typeof(LocalDataService).GetTypeInfo().Assembly;
            // If CurrentConfig were "Dev", the name would be "Bill.Data.crc.Dev.json", which must
            // match the embedded resource name exactly.
            Stream stream = assembly.GetManifestResourceStream("Bill.Data.crc." + ConfigurationSettings.CurrentConfig + ".json");
            string text = "";
            using (var reader = new System.IO.StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CrcLocal>(text);
        }

        public List<MagasinSearchResult> GetMagasins()
        {
            var assembly = typeof(LocalDataService).GetTypeInfo().Assembly;
            // Same naming scheme as GetCRCs, with the "magasins" prefix.
            Stream stream = assembly.GetManifestResourceStream("Bill.Data.magasins." + ConfigurationSettings.CurrentConfig + ".json");
            string text = "";
            using (var reader = new System.IO.StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<MagasinSearchResult>>(text);
        }
    }
}
