/*
 * Takes over Banner unchanged under a market-specific type name.
 */
using Bill.Models.Home;

namespace Bill.Business.Models.Marche
{
    public class Conseil : Banner
    {
        public Conseil() { }
    }
}
