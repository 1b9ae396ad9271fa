/*
 * Registers the com/batch/android package with the runtime type manager, so that Java class names
 * in it resolve to managed types on demand. The name table is built on first lookup and cached in
 * a static field. Lookup resolves a Java name and then loads the managed type by name.
 */
using System;
using System.Diagnostics;
using System.Runtime.Versioning;

namespace System.Runtime.Versioning {
	/// <summary>
	/// Because of the NEVER condition, uses of this attribute are left out of metadata unless that
	/// symbol is defined.
	/// </summary>
	[System.Diagnostics.ConditionalAttribute ("NEVER")]
	[System.AttributeUsage (System.AttributeTargets.Assembly | System.AttributeTargets.Module | System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Constructor | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface, AllowMultiple=true, Inherited=false)]
	internal sealed class SupportedOSPlatformAttribute : Attribute {
		public SupportedOSPlatformAttribute (string platformName) {}
	}
}

namespace Java.Interop {

	class __TypeRegistrations {

		static string [] package_com_batch_android_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string [] {
							"com/batch/android",
					},
					new Converter<string, Type> [] {
							lookup_com_batch_android_package,
					});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var t   = TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java name with no table entry returns null without calling Type.GetType.
			if (t == null)
				return null;
			return Type.GetType (t);
		}

		static Type lookup_com_batch_android_package (string klass)
		{
			if (package_com_batch_android_mappings == null) {
				// Each entry holds the Java name and the managed name, split by a colon. For
				// example, the nested Java class written BatchOptOutResultListener$ErrorPolicy
				// maps to a managed name that has the dollar sign removed.
				package_com_batch_android_mappings = new string[]{
					"com/batch/android/BatchOptOutResultListener$ErrorPolicy:Com.Batch.Android.BatchOptOutResultListenerErrorPolicy",
				};
			}
			return Lookup (package_com_batch_android_mappings, klass);
		}
	}
}
