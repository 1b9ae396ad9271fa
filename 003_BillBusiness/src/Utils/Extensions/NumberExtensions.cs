/*
 * Treats two doubles as equal when they differ by less than 0.01.
 */
using System;

namespace Bill.Business.Utils.Extensions
{
	public static class NumberExtensions
	{
		public static bool IsAlmost(this double left, double right)
		{
			return Math.Abs(left - right) < 0.01;
		}
	}
}
