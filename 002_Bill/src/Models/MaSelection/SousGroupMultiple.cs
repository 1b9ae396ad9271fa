/*
 * Sub-group holding several articles under a key chosen by the caller, copied into an observable
 * collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Bill.Business.Models.MaSelection
{
    public class SousGroupMultiple : SousGroupBase
    {
        public ObservableCollection<MaSelectionArticleBase> Items { get; set; }

        /// <summary>
        /// Unlike SousGroupSingle, the key is passed in rather than computed; a null list makes the
        /// collection constructor throw.
        /// </summary>
        public SousGroupMultiple(string key, List<MaSelectionArticleBase> sousGroupArticles)
        {
            this.Key = key;
            this.Items = new ObservableCollection<MaSelectionArticleBase>(sousGroupArticles);
        }
    }
}
