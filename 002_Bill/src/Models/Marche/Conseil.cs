using Bill.Models.Home;

namespace Bill.Models.Marche
{
    /// <summary>
    /// Adds nothing to Banner; only the type differs.
    /// </summary>
    public class Conseil : Banner
    {
        public Conseil() { }
    }
}
