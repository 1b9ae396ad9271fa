/*
 * Base for the sub-groups held by a Group, carrying the key that places articles together.
 */
namespace Bill.Business.Models.MaSelection
{
    public class SousGroupBase
    {
        public string Key { get; set; }

        /// <summary>
        /// Promotion articles share a key per first and second order, e.g. 2 and 5 give "2_5";
        /// ArticlePhare uses its photo id; others get null.
        /// </summary>
        internal static string GetSousGroupKey(MaSelectionArticleBase article)
        {
            if (article is ArticlePromo promo)
            {
                return $"{promo.Order1}_{promo.Order2}";
            }
            else if (article is ArticlePhare phare)
            {
                return $"{phare.IdPhoto}";
            }
            return null;
        }
    }
}
