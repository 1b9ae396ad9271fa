/*
 * Top-level section with its images and an array of sub-sections.
 */
namespace Bill.Models.Prospectus.Rayons
{
    public interface IRayon
    {
        long Id { get; }
        string Nom { get; }
        string UrlImage { get;  }
        string UrlHeaderImage { get; }

        ISousRayon[] SousUnivers { get; }
    }
}
