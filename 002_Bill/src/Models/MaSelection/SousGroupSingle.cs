/*
 * Sub-group holding one article, whose key comes from GetSousGroupKey for that article.
 */
namespace Bill.Business.Models.MaSelection
{
    public class SousGroupSingle : SousGroupBase
    {
        public MaSelectionArticleBase Item { get; set; }

        public SousGroupSingle(MaSelectionArticleBase article)
        {
            Key = GetSousGroupKey(article);
            Item = article;
        }
    }
}
