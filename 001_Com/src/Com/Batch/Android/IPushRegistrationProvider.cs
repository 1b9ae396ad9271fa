/*
 * Exposes a Java interface to .NET as a bound interface. The type's Register attribute ties it to
 * its Java type name and to an invoker class. Each member's attribute gives the Java method name,
 * its JNI signature and the handler used when a Java implementation's method is called. Warning
 * 1591, about missing XML doc comments, is turned off.
 */
#pragma warning disable 1591

namespace Com.Batch.Android {

		[global::Android.Runtime.Register ("com/batch/android/PushRegistrationProvider", "", "Com.Batch.Android.IPushRegistrationProviderInvoker")]
	public partial interface IPushRegistrationProvider : global::Android.Runtime.IJavaObject {
	
		global::Com.Batch.Android.IAdsIdentifierProvider AdsIdentifierProvider {
			// The getter binds to Java getAdsIdentifierProvider, which takes no arguments and
			// returns a com/batch/android/AdsIdentifierProvider.
			[global::Android.Runtime.Register ("getAdsIdentifierProvider", "()Lcom/batch/android/AdsIdentifierProvider;", "GetGetAdsIdentifierProviderHandler:Com.Batch.Android.IPushRegistrationProviderInvoker, Batch.Droid")] get;
		}

		string Registration {
			[global::Android.Runtime.Register ("getRegistration", "()Ljava/lang/String;", "GetGetRegistrationHandler:Com.Batch.Android.IPushRegistrationProviderInvoker, Batch.Droid")] get;
		}

		string SenderID {
			[global::Android.Runtime.Register ("getSenderID", "()Ljava/lang/String;", "GetGetSenderIDHandler:Com.Batch.Android.IPushRegistrationProviderInvoker, Batch.Droid")] get;
		}

		string Shortname {
			[global::Android.Runtime.Register ("getShortname", "()Ljava/lang/String;", "GetGetShortnameHandler:Com.Batch.Android.IPushRegistrationProviderInvoker, Batch.Droid")] get;
		}

		/// <summary>
		/// The signature ()V means no arguments and no return value, so the check hands nothing
		/// back as a value.
		/// </summary>
		[global::Android.Runtime.Register ("checkLibraryAvailability", "()V", "GetCheckLibraryAvailabilityHandler:Com.Batch.Android.IPushRegistrationProviderInvoker, Batch.Droid")]
		void CheckLibraryAvailability ();

		[global::Android.Runtime.Register ("checkServiceAvailability", "()V", "GetCheckServiceAvailabilityHandler:Com.Batch.Android.IPushRegistrationProviderInvoker, Batch.Droid")]
		void CheckServiceAvailability ();
	}
}
