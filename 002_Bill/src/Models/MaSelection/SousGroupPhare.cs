using System.Collections.Generic;

namespace Bill.Business.Models.MaSelection
{
    /// <summary>
    /// Same behaviour as SousGroupMultiple; only the type differs.
    /// </summary>
    public class SousGroupPhare : SousGroupMultiple
    {
        public SousGroupPhare(string key, List<MaSelectionArticleBase> sousGroupArticles) : base(key, sousGroupArticles)
        {
        }
    }
}
