using Android.Runtime;

namespace Com.Batch.Android {

/// <java-name>com/batch/android/BatchTagCollectionsFetchListener</java-name>
[global::Android.Runtime.Register ("com/batch/android/BatchTagCollectionsFetchListener", "", "Com.Batch.Android.IBatchTagCollectionsFetchListenerInvoker")]
public interface IBatchTagCollectionsFetchListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// <para>Called when data cannot be fetched.</para>
	/// </summary>
	[Register ("onError", "()V", "GetOnErrorHandler:Com.Batch.Android.IBatchTagCollectionsFetchListenerInvoker, Batch.Droid")]
	void OnError ();

	/// <summary>
	/// <para>Called when tag collections were successfully fetched.</para>
	/// </summary>
	/// <param name="p0">The tags that were modified</param>
	[Register ("onSuccess", "(Ljava/util/Map;)V", "GetOnSuccess_Ljava_util_Map_Handler:Com.Batch.Android.IBatchTagCollectionsFetchListenerInvoker, Batch.Droid")]
	void OnSuccess (System.Collections.Generic.IDictionary<string, System.Collections.Generic.ICollection<string>> p0);
}

}
