/*
 * Listener told when the list is synchronized and when suggestions arrive for a searched
 * expression.
 */
using System.Collections.Generic;

namespace Bill.Business.Models.Liste
{
	public interface IListeMemoListener
	{
		void ListSynchronized();
		void SuggestionsReceived(string searchedExpression, IEnumerable<string> suggestions);
  }
}
