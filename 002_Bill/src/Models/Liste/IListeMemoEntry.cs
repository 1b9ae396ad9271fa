/*
 * Memo list entry contract with expressions, a server id, a product id, a mark flag and an order;
 * ExpressionComplement and IdProduit are read-only.
 */
namespace Bill.Business.Models.Liste
{
	public interface IListeMemoEntry
	{
		string ExpressionOrigine { get; set; }

		string ExpressionRecherche { get; set; }

        string ExpressionComplement { get; }

        long ServerId { get; set; }

		string IdProduit { get; }

		bool IsMarked { get; set; }

		int Ordre { get; set; }
	}
}
