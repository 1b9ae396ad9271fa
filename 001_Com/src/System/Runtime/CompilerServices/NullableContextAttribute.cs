/*
 * Declares an internal attribute that records one nullability flag byte for a class, delegate,
 * interface, method or struct, once per target and not inherited.
 */
using System;

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Class |
					AttributeTargets.Delegate |
					AttributeTargets.Interface |
					AttributeTargets.Method |
					AttributeTargets.Struct,
				 AllowMultiple = false,
				 Inherited = false)]
	internal sealed class NullableContextAttribute : Attribute
	{
		public readonly byte Flag;

		public NullableContextAttribute(byte value)
		{
			Flag = value;
		}
	}
}
