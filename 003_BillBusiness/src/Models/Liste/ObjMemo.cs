/*
 * Memo contents: its name, external id, last modification date and entries. The entries are held
 * in a BlockingCollection, so every assignment to Expressions, including one made from JSON,
 * copies the items into a new collection.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class ObjMemo
    {
        /// <summary>
        /// Stays null after the parameterless constructor until Expressions is assigned, so the
        /// getter can return null.
        /// </summary>
        private BlockingCollection<ExpMemo> _expressions;

        [JsonProperty("dModifDateHeure")]
        public string DateDerniereModif { get; set; }

        [JsonProperty("tIdMemoExt")]
        public string IdExt { get; set; }

        [JsonProperty("sNom")]
        public string Nom { get; set; }

        /// <summary>
        /// The argument is never read; this constructor only starts the memo with an empty
        /// collection.
        /// </summary>
        public ObjMemo(bool secureCase) //to avoid deserialization
        {
            _expressions = new BlockingCollection<ExpMemo>();
        }

        //must be provided to deserialize empty lists
        public ObjMemo()
        {
        }

        [JsonProperty("lstExp")]
        public IEnumerable<ExpMemo> Expressions
        {
            get { return _expressions; }
            set
            {
                // A new collection replaces the old one rather than clearing it, so later changes
                // to the source sequence do not reach this memo. The value must not be null,
                // because foreach over null throws.
                _expressions = new BlockingCollection<ExpMemo>();

                foreach (ExpMemo expression in value)
                {
                    _expressions.Add(expression);
                }
            }
        }
    }
}
