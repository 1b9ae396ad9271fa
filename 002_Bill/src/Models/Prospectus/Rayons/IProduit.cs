/*
 * Product in a catalogue section with a fixed Id, designation, image, sticker, validity and price,
 * plus a settable expiry date, image URLs and memo flag.
 */
using System;

namespace Bill.Models.Prospectus.Rayons
{
    public interface IProduit
    {
        long Id { get; }
        string Designation { get; }
        string Image { get; }
        string Sticker { get; }
        string Validite { get; }
        decimal Price { get; }
        DateTime CatalogExpirationDate { get; set; }
        string UrlImage { get; set; }
        string UrlSticker { get; set; }
        bool AddedToMemo { get; set; }
    }
}
