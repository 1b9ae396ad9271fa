using Android.Runtime;

namespace Com.Batch.Android {

/// <java-name>com/batch/android/AdsIdentifierProvider$AdsIdentifierListener</java-name>
[global::Android.Runtime.Register ("com/batch/android/AdsIdentifierProvider$AdsIdentifierListener", "", "Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListenerInvoker")]
public interface IAdsIdentifierProviderAdsIdentifierListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// <para>Callback to return when the provider is not able to fetch an ADS identifier</para>
	/// </summary>
	/// <param name="p0">The exception describing the problem</param>
	[Register ("onError", "(Ljava/lang/Exception;)V", "GetOnError_Ljava_lang_Exception_Handler:Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListenerInvoker, Batch.Droid")]
	void OnError (global::Java.Lang.Exception p0);

	/// <summary>
	/// <para>Callback to return an ADS identifier when it was successfully fetched</para>
	/// </summary>
	/// <param name="p0">The ADS identifier we got</param>
	/// <param name="p1">Whether the user opted out of ads or not</param>
	[Register ("onSuccess", "(Ljava/lang/String;Z)V", "GetOnSuccess_Ljava_lang_String_ZHandler:Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListenerInvoker, Batch.Droid")]
	void OnSuccess (string p0, bool p1);
}

}
