using System.Collections.Generic;

namespace Bill.Business.Models.MaSelection
{
    /// <summary>
    /// Same behaviour as SousGroupSingle; only the type differs.
    /// </summary>
    public class SousGroupPhare : SousGroupSingle
    {
        public SousGroupPhare(MaSelectionArticleBase article) : base(article)
        {
        }
    }
}
