using Android.Runtime;

namespace Com.Batch.Android {

/// <summary>
/// <para>Implementation of this interface will be in charge of fetching the ADS identifier of the user</para>
/// </summary>
[global::Android.Runtime.Register ("com/batch/android/AdsIdentifierProvider", "", "Com.Batch.Android.IAdsIdentifierProviderInvoker")]
public interface IAdsIdentifierProvider : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// <para>Called before actually querying the ADS identifier. Used to check whether the provider is available in this app or not</para>
	/// </summary>
	[Register ("checkAvailability", "()V", "GetCheckAvailabilityHandler:Com.Batch.Android.IAdsIdentifierProviderInvoker, Batch.Droid")]
	void CheckAvailability ();

	/// <summary>
	/// <para>Called to get the ADS identifier</para>
	/// </summary>
	/// <param name="p0">The listener to notify of errors or successes</param>
	[Register ("getAdsIdentifier", "(Lcom/batch/android/AdsIdentifierProvider$AdsIdentifierListener;)V", "GetGetAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_Handler:Com.Batch.Android.IAdsIdentifierProviderInvoker, Batch.Droid")]
	void GetAdsIdentifier (global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener p0);
}

}
