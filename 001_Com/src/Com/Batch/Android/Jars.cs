/*
 * Declares C# binding interfaces for two Java callback interfaces, so managed classes can
 * implement them and be called from Java. Each Register attribute ties a member to a Java name and
 * JNI signature. It also names the invoker type and handler getter that the runtime uses to route
 * calls between the two sides.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Batch.Android.Json;

namespace Com.Batch.Android
{
	[global::Android.Runtime.Register ("com/batch/android/LoggerDelegate", "", "Com.Batch.Android.ILoggerDelegateInvoker")]
	public partial interface ILoggerDelegate : global::Android.Runtime.IJavaObject
	{
		/// <summary>
		/// The JNI signature takes two Strings and a Throwable and returns void (V), so it maps to
		/// two nullable strings and a nullable Throwable. The other four logging members share
		/// exactly this shape and differ only in their Java name and handler.
		/// </summary>
		[global::Android.Runtime.Register ("debug", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetDebug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Com.Batch.Android.ILoggerDelegateInvoker, Batch.Droid")]
		void Debug (string? p0, string? p1, global::Java.Lang.Throwable? p2);

		[global::Android.Runtime.Register ("error", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetError_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Com.Batch.Android.ILoggerDelegateInvoker, Batch.Droid")]
		void Error (string? p0, string? p1, global::Java.Lang.Throwable? p2);

		[global::Android.Runtime.Register ("info", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetInfo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Com.Batch.Android.ILoggerDelegateInvoker, Batch.Droid")]
		void Info (string? p0, string? p1, global::Java.Lang.Throwable? p2);

		[global::Android.Runtime.Register ("verbose", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetVerbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Com.Batch.Android.ILoggerDelegateInvoker, Batch.Droid")]
		void Verbose (string? p0, string? p1, global::Java.Lang.Throwable? p2);

		/// <summary>
		/// The signature string must keep matching the Java method warn, because the runtime binds
		/// the call to that Java name and signature.
		/// </summary>
		[global::Android.Runtime.Register ("warn", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetWarn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Com.Batch.Android.ILoggerDelegateInvoker, Batch.Droid")]
		void Warn (string? p0, string? p1, global::Java.Lang.Throwable? p2);
	}
	[global::Android.Runtime.Register ("com/batch/android/UserActionRunnable", "", "Com.Batch.Android.IUserActionRunnableInvoker")]
	public partial interface IUserActionRunnable : global::Android.Runtime.IJavaObject
	{
		/// <summary>
		/// The signature takes an Android Context, a String, the com.batch.android.json JSONObject
		/// rather than org.json's, and a UserActionSource, which appears in C# as
		/// IUserActionSource. Each parameter is declared nullable.
		/// </summary>
		[global::Android.Runtime.Register ("performAction", "(Landroid/content/Context;Ljava/lang/String;Lcom/batch/android/json/JSONObject;Lcom/batch/android/UserActionSource;)V", "GetPerformAction_Landroid_content_Context_Ljava_lang_String_Lcom_batch_android_json_JSONObject_Lcom_batch_android_UserActionSource_Handler:Com.Batch.Android.IUserActionRunnableInvoker, Batch.Droid")]
		void PerformAction (global::Android.Content.Context? p0, string? p1, global::Com.Batch.Android.Json.JSONObject? p2, global::Com.Batch.Android.IUserActionSource? p3);
	}
}
