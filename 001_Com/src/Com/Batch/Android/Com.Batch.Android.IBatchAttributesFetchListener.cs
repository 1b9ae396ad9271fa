using Android.Runtime;

namespace Com.Batch.Android {

/// <java-name>com/batch/android/BatchAttributesFetchListener</java-name>
[global::Android.Runtime.Register ("com/batch/android/BatchAttributesFetchListener", "", "Com.Batch.Android.IBatchAttributesFetchListenerInvoker")]
public interface IBatchAttributesFetchListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// <para>Called when data cannot be fetched.</para>
	/// </summary>
	[Register ("onError", "()V", "GetOnErrorHandler:Com.Batch.Android.IBatchAttributesFetchListenerInvoker, Batch.Droid")]
	void OnError ();

	/// <summary>
	/// <para>Called when user attributes were successfully fetched.</para>
	/// </summary>
	/// <param name="p0">The attributes that were modified</param>
	[Register ("onSuccess", "(Ljava/util/Map;)V", "GetOnSuccess_Ljava_util_Map_Handler:Com.Batch.Android.IBatchAttributesFetchListenerInvoker, Batch.Droid")]
	void OnSuccess (System.Collections.Generic.IDictionary<string, global::Com.Batch.Android.BatchUserAttribute> p0);
}

}
