using Android.Runtime;

namespace Com.Batch.Android {

/// <java-name>com/batch/android/BatchDeeplinkInterceptor</java-name>
[global::Android.Runtime.Register ("com/batch/android/BatchDeeplinkInterceptor", "", "Com.Batch.Android.IBatchDeeplinkInterceptorInvoker")]
public interface IBatchDeeplinkInterceptor : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

	/// <summary>
	/// <para>Called to produce a new intent for a deeplink.</para>
	/// </summary>
	/// <param name="p0">the context</param>
	/// <param name="p1">the deeplink</param>
	/// <returns>an intent for the deeplink</returns>
	[Register ("getIntent", "(Landroid/content/Context;Ljava/lang/String;)Landroid/content/Intent;", "GetGetIntent_Landroid_content_Context_Ljava_lang_String_Handler:Com.Batch.Android.IBatchDeeplinkInterceptorInvoker, Batch.Droid")]
	global::Android.Content.Intent GetIntent (global::Android.Content.Context p0, string p1);
}

}
