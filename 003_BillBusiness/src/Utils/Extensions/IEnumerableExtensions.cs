/*
 * Reports whether a sequence has no elements by negating Any; a null sequence throws.
 */
using System.Collections.Generic;
using System.Linq;

namespace Bill.Business.Utils.Extensions
{
	public static class IEnumerableExtensions
	{
		public static bool IsEmpty<T>(this IEnumerable<T> list)
		{
			return !list.Any();
		}
	}
}
