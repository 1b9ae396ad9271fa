/*
 * One entry of a memo list as exchanged with the server, whose JSON attribute names map the
 * server's field keys onto these properties. Besides the plain fields, each entry carries an
 * ExpMemoMetadata object stored as a JSON string in ExpressionMetadata. SetMetadata writes that
 * string and GetMetadata reads it back, so the metadata travels inside the single sComplement
 * field.
 */
using System;

using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class ExpMemo : IListeMemoEntry
    {
        #region Server properties
        [JsonProperty("iIdExp")]
        public long ServerId { get; set; } //Reference Id on server

        [JsonProperty("iOrdre")]
        public int Ordre { get; set; } //Order of the item in the list

        [JsonProperty("dModifSrv")]
        public string DateModifServer { get; set; } //Last modification date on server

        [JsonProperty("ndModifCli")]
        public string DateModifClient { get; set; } //Last modification date on client
        #endregion

        #region local properties
        [JsonProperty("sExpOrig")]
        public string ExpressionOrigine { get; set; }

        [JsonProperty("sExpRec")]
        public string ExpressionRecherche { get; set; }

        [JsonProperty("sExpComp")]
        public string ExpressionComplement { get; set; }

        [JsonProperty("sComplement")]
        public string ExpressionMetadata { get; set; }

        [JsonProperty("sEAN")]
        public string Ean { get; set; }

        [JsonProperty("sIdProduit")]
        public string IdProduit { get; set; }

        [JsonProperty("fValide")]
        public bool IsMarked { get; set; }

        [JsonProperty("fSupprime")]
        public bool EstSupprime { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Two entries are equal when both are ExpMemo instances with the same origin expression,
        /// marked flag and EAN. Server id, order, dates, search text, complement text and deletion
        /// flag are ignored, so entries that differ only in those compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ExpMemo expMemo = obj as ExpMemo;
            return expMemo != null
                && ExpressionOrigine == expMemo.ExpressionOrigine
                && IsMarked == expMemo.IsMarked
                && Ean == expMemo.Ean;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal void SetMetadata(ExpMemoMetadata payload)
        {
            // Serializes the whole payload with default settings while honoring the ignore rules
            // declared on ExpMemoMetadata, so its null optional fields are left out of the stored
            // string.
            ExpressionMetadata = Newtonsoft.Json.JsonConvert.SerializeObject(payload);
        }

        public ExpMemoMetadata GetMetadata()
        {
            // Null or empty metadata yields null without any attempt to parse.
            if (String.IsNullOrEmpty(ExpressionMetadata))
            {
                return null;
            }

            // Any deserialization failure, such as text that is not valid JSON, also yields null,
            // so callers see the same null for missing and unreadable metadata.
            try
            {
                return JsonConvert.DeserializeObject<ExpMemoMetadata>(ExpressionMetadata);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
