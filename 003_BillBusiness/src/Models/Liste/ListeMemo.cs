using System.Collections.Concurrent;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    /// <summary>
    /// Request and response envelope for syncing a list: token, caller time, list id and content.
    /// </summary>
    public class ListeMemo
    {
        [JsonProperty("sToken")]
        public string Token { get; set; }

        [JsonProperty("dDateHeureAppelant")]
        public string DateLocale { get; set; }

        [JsonProperty("objIdMemo")]
        public ObjIdMemo Id { get; set; }

        [JsonProperty("objMemo")]
        public ObjMemo Memo { get; set; }

        /// <summary>
        /// The flag only picks this overload and is passed on to ObjMemo; the result has an empty
        /// entry collection.
        /// </summary>
        public ListeMemo(bool secureInitate) //to avoid deserialization
        {
            Memo = new ObjMemo(secureInitate);
        }

        //must be provided to deserialize empty lists
        public ListeMemo()
        {
        }

        //used to generate default lists

        /*
         * List<ExpMemo> expressions = list of listEntries
         * string nom = list name will default to '' if empty string is passed
         * string dateDerniereModif = last modification date of the list
         */
        public ListeMemo(IEnumerable<ExpMemo> expressions, string nom = "", string dateDerniereModif = "")
        {
            // The entries are copied here, and the Expressions setter copies them a second time.
            BlockingCollection<ExpMemo> collection = new BlockingCollection<ExpMemo>();

            foreach (var item in expressions)
            {
                collection.Add(item);
            }

            // Id and Token stay null; the list exists only locally until it is synced.
            Memo = new ObjMemo
            {
                Expressions = collection,
                Nom = nom,
                DateDerniereModif = dateDerniereModif
            };
        }
    }
}
