/*
 * Screen-origin names kept as string constants so that all callers share one spelling.
 */
namespace Bill.Business.Models.Liste
{
	public static class ListMemoScreenOrigins
	{
		/// <summary>
		/// These values mix spaced, accented text with plain words, and changing one changes the
		/// exact string used.
		/// </summary>
		public const string Market = "Le marché";
		public const string Promotion = "Catalogue";
		public const string ECatalogue = "CatalogueWeb";
		public const string MaSelection = "Ma sélection";
		public const string ScanInfoProduct = "Info produit";
		public const string MyCoupons = "Bon";
		public const string MesRecettes = "MesRecettes";
	}
}
