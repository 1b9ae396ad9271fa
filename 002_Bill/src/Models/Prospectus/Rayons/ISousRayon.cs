/*
 * Sub-section exposing its products, a product count typed as string and a cancellable async
 * fetch.
 */
using System.Threading.Tasks;
using System.Threading;

namespace Bill.Models.Prospectus.Rayons
{
    public interface ISousRayon
    {
        long Id { get; }
        string Nom { get; }
        string NbProduits { get; }

        IProduit[] Produits { get; }

        Task FetchSousUniversAsync(CancellationToken cancellationToken, bool forceServerData = false);
    }
}
