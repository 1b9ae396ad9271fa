/*
 * Declares the product details that product-info models share: photo lists, discount image URL,
 * label, numeric price and original price as text.
 */
using System.Collections.Generic;
using Bill.Business.Models.InfoProduit;

namespace Bill.Models.InfoProduit
{
    public interface IInfoProduitCommon
    {
         IList<ProductImage> GeneralPhotos { get; set; }

        IList<ProductImage> ProductPhotos { get; }

        IList<ProductImage> Pastilles { get;  }

        string DiscountImgURL { get; set; }

        string Libelle { get; set; }

        decimal Price { get; set; }

        string OriginPrice { get; set; }

    }
}
