using Android.Runtime;

namespace Com.Batch.Android {

/// <java-name>com/batch/android/BatchEventDispatcher</java-name>
[global::Android.Runtime.Register ("com/batch/android/BatchEventDispatcher", "", "Com.Batch.Android.IBatchEventDispatcherInvoker")]
public interface IBatchEventDispatcher : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// <para>Dispatch an event to the user code.</para>
	/// </summary>
	/// <param name="p0">The event type.</param>
	/// <param name="p1">The event's payload.</param>
	[Register ("dispatchEvent", "(Lcom/batch/android/Batch$EventDispatcher$Type;Lcom/batch/android/Batch$EventDispatcher$Payload;)V", "GetDispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_Handler:Com.Batch.Android.IBatchEventDispatcherInvoker, Batch.Droid")]
	void DispatchEvent (global::Com.Batch.Android.Batch.EventDispatcher.Type p0, global::Com.Batch.Android.Batch.EventDispatcher.IPayload p1);
}

}
