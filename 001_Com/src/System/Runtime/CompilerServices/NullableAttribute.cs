/*
 * Declares an internal attribute that holds nullability flags as a byte array, usable once per
 * target and not inherited.
 */
using System;

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Class |
					AttributeTargets.Event |
					AttributeTargets.Field |
					AttributeTargets.GenericParameter |
					AttributeTargets.Parameter |
					AttributeTargets.Property |
					AttributeTargets.ReturnValue,
				 AllowMultiple = false,
				 Inherited = false)]
	internal sealed class NullableAttribute : Attribute
	{
		public readonly byte[] NullableFlags;

		public NullableAttribute(byte value)
		{
			// A single byte is wrapped in a one-element array, the same form the array constructor
			// stores.
			NullableFlags = new byte[] { value };
		}

		public NullableAttribute(byte[] value)
		{
			NullableFlags = value;
		}
	}
}
