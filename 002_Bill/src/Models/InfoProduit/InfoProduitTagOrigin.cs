/*
 * Origin of a product-info tag; values are implicit from zero, so Unknown is the default.
 */
namespace Bill.Business.Models.InfoProduit
{
    public enum InfoProduitTagOrigin
    {
        Unknown,
        Prospectus,
        Promotions,
        Selection,
        Scan,
        MemoFromPromotion,
        MemoFromScan
    }
}
