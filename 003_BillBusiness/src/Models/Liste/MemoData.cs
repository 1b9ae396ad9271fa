/*
 * Persisted shape of the memo state: the list, the entries awaiting deletion and the last edit
 * date, stored under DATE, LIST and REMOVED. The setters turn null into empty objects, so after
 * construction or JSON deserialization List and Removed are non-null, which RefreshAsync and
 * WriteAsync in ListeMemoManager rely on.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Bill.Business.Models.Liste
{
    public class MemoData
    {
        private ListeMemo? _list;
        private List<ExpMemo>? _removed;
        
        [JsonProperty("DATE")]
        public DateTime LastModifDate { get; set; }
        
        [JsonProperty("LIST")]
        public ListeMemo? List
        {
            get => _list;
            set
            {
                _list = value;

                if (_list == null)
                {
                    _list = new ListeMemo();
                }
            }
        }

        [JsonProperty("REMOVED")]
        public List<ExpMemo>? Removed
        {
            get { return _removed; }
            set
            {
                _removed = value;

                if (_removed == null)
                {
                    _removed = new List<ExpMemo>();
                }
            }
        }

        /// <summary>
        /// These defaults cover keys absent from the JSON, since deserialization starts from this
        /// constructor.
        /// </summary>
        public MemoData()
        {
            LastModifDate = ListeMemoManager.UnixOriginDate;
            List = new ListeMemo();
            Removed = new List<ExpMemo>();
        }
    }
}
