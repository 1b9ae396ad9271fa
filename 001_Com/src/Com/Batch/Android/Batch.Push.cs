/*
 * Binds the Java class com/batch/android/Batch$Push: intent-extra key constants plus static
 * properties and methods, each forwarding one call to the Java static of the same name through
 * _members. Object arguments are sent as JNI handles, with null sent as a null reference, and are
 * kept alive in a finally block until Java returns. String arguments are copied into Java strings
 * whose local references are deleted afterwards. Results come back as wrappers or .NET strings
 * that take over the returned local reference. No state is held in .NET, so every property read
 * crosses JNI.
 */
using Android.App;
using Android.Net;
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;


namespace Com.Batch.Android {
	public sealed partial class Batch {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.Push']"
		/// <summary>
		/// <para>Batch Push API, used to handle push notifications.</para>
		/// </summary>
		/// <java-name>
		/// com/batch/android/Batch$Push
		/// </java-name>
		[global::Android.Runtime.Register ("com/batch/android/Batch$Push", DoNotGenerateAcw=true)]
		public sealed partial class Push : global::Java.Lang.Object {
			/// <summary>
			/// <para>Intent extra key alert of the push intent. Can be used to identify the text message in the Intent</para>
			/// </summary>
			/// <java-name>
			/// ALERT_KEY
			/// </java-name>
			[global::Android.Runtime.Register ("ALERT_KEY")]
			public const string AlertKey = (string) "msg";
			/// <summary>
			/// <para>Intent extra key body of the push intent. Can be used to identify the text ressource in the Intent</para>
			/// </summary>
			/// <java-name>
			/// BODY_KEY
			/// </java-name>
			[global::Android.Runtime.Register ("BODY_KEY")]
			public const string BodyKey = (string) "msg";
			/// <summary>
			/// <para>Intent extra Key for the Batch push payload in the open and push intent. Can be used to identify the Batch payload in the Intent</para>
			/// </summary>
			/// <java-name>
			/// PAYLOAD_KEY
			/// </java-name>
			[global::Android.Runtime.Register ("PAYLOAD_KEY")]
			public const string PayloadKey = (string) "batchPushPayload";
			/// <summary>
			/// <para>Intent extra key title of the push intent. Can be used to identify the text title in the Intent</para>
			/// </summary>
			/// <java-name>
			/// TITLE_KEY
			/// </java-name>
			[global::Android.Runtime.Register ("TITLE_KEY")]
			public const string TitleKey = (string) "title";

			/// <summary>
			/// JNI handle of Batch$Push from _members, for code that needs the raw class reference.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Points the base class at the Batch$Push member table.
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// ThresholdClass and ThresholdType both come from _members and mark the Java class
				// and managed type this binding stops at.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal wrapping constructor; every member in this class is static, so .NET code
			/// has no need to create instances.
			/// </summary>
			internal Push (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table keyed on "com/batch/android/Batch$Push". Each "name.signature" string
			/// below is looked up in it when its call runs.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch$Push", typeof (Push));

			/// <summary>
			/// Each read calls getChannelsManager again and wraps the result; a null Java result
			/// gives null.
			/// </summary>
			public static unsafe global::Com.Batch.Android.BatchNotificationChannelsManager? ChannelsManager {
				[global::Android.Runtime.Register ("getChannelsManager", "()Lcom/batch/android/BatchNotificationChannelsManager;", "")]
				get {
					// Signature with no parameters and an object result of type
					// BatchNotificationChannelsManager.
					const string __id = "getChannelsManager.()Lcom/batch/android/BatchNotificationChannelsManager;";
					try {
						JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
						// TransferLocalRef passes ownership of the returned local reference to the
						// wrapper.
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchNotificationChannelsManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Read-only and uncached; each read calls isManualDisplayModeActivated on the Java
			/// side.
			/// </summary>
			public static unsafe bool IsManualDisplayModeActivated {
				[global::Android.Runtime.Register ("isManualDisplayModeActivated", "()Z", "")]
				get {
					const string __id = "isManualDisplayModeActivated.()Z";
					try {
						bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
						return __rm;
					} finally {
					}
				}
			}

			/// <summary>
			/// Each read calls getLastKnownPushToken. GetString copies the Java string into .NET
			/// and frees the local reference, and a null Java result becomes null.
			/// </summary>
			public static unsafe global::System.String? LastKnownPushToken {
				[global::Android.Runtime.Register ("getLastKnownPushToken", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getLastKnownPushToken.()Ljava/lang/String;";
					try {
						JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <java-name>
			/// appendBatchData
			/// </java-name>
			[global::Android.Runtime.Register ("appendBatchData", "(Landroid/content/Intent;Landroid/content/Intent;)V", "")]
			public static unsafe void AppendBatchData (global::Android.Content.Intent? pushIntent, global::Android.Content.Intent? openIntent)
			{
				// Sends both intents as handles, with null as a null reference. The Java overload
				// is picked by the signature string, here two Intents.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((pushIntent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pushIntent).Handle);
					__args [1] = new JniArgumentValue ((openIntent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) openIntent).Handle);
					_members.StaticMethods.InvokeVoidMethod ("appendBatchData.(Landroid/content/Intent;Landroid/content/Intent;)V", __args);
				} finally {
					// Keeps both intent wrappers reachable until the Java call returns.
					global::System.GC.KeepAlive (pushIntent);
					global::System.GC.KeepAlive (openIntent);
				}
			}

			/// <java-name>
			/// appendBatchData
			/// </java-name>
			[global::Android.Runtime.Register ("appendBatchData", "(Landroid/os/Bundle;Landroid/content/Intent;)V", "")]
			public static unsafe void AppendBatchData (global::Android.OS.Bundle? pushIntentExtras, global::Android.Content.Intent? openIntent)
			{
				// Overload taking the push extras as a Bundle instead of the whole Intent. It
				// differs from the one above only in its signature string and first argument.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((pushIntentExtras == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pushIntentExtras).Handle);
					__args [1] = new JniArgumentValue ((openIntent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) openIntent).Handle);
					_members.StaticMethods.InvokeVoidMethod ("appendBatchData.(Landroid/os/Bundle;Landroid/content/Intent;)V", __args);
				} finally {
					global::System.GC.KeepAlive (pushIntentExtras);
					global::System.GC.KeepAlive (openIntent);
				}
			}

			/// <java-name>
			/// dismissNotifications
			/// </java-name>
			[global::Android.Runtime.Register ("dismissNotifications", "()V", "")]
			public static unsafe void DismissNotifications ()
			{
				// No arguments and no result, so the finally block has nothing to release.
				const string __id = "dismissNotifications.()V";
				try {
					_members.StaticMethods.InvokeVoidMethod (__id, null);
				} finally {
				}
			}

			/// <java-name>
			/// displayNotification
			/// </java-name>
			[global::Android.Runtime.Register ("displayNotification", "(Landroid/content/Context;Landroid/content/Intent;)V", "")]
			public static unsafe void DisplayNotification (global::Android.Content.Context? context, global::Android.Content.Intent? intent)
			{
				// Two-argument form of displayNotification, with context and intent sent as
				// handles.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					_members.StaticMethods.InvokeVoidMethod ("displayNotification.(Landroid/content/Context;Landroid/content/Intent;)V", __args);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (intent);
				}
			}

			/// <java-name>
			/// displayNotification
			/// </java-name>
			[global::Android.Runtime.Register ("displayNotification", "(Landroid/content/Context;Landroid/content/Intent;Z)V", "")]
			public static unsafe void DisplayNotification (global::Android.Content.Context? context, global::Android.Content.Intent? intent, bool bypassManualMode)
			{
				// Adds bypassManualMode, sent as a JNI boolean in the third slot.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					__args [2] = new JniArgumentValue (bypassManualMode);
					_members.StaticMethods.InvokeVoidMethod ("displayNotification.(Landroid/content/Context;Landroid/content/Intent;Z)V", __args);
				} finally {
					// bypassManualMode is a value type, so only the two wrappers need keeping
					// alive.
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (intent);
				}
			}

			/// <java-name>
			/// displayNotification
			/// </java-name>
			[global::Android.Runtime.Register ("displayNotification", "(Landroid/content/Context;Landroid/content/Intent;Lcom/batch/android/BatchNotificationInterceptor;)V", "")]
			public static unsafe void DisplayNotification (global::Android.Content.Context? context, global::Android.Content.Intent? intent, global::Com.Batch.Android.BatchNotificationInterceptor? interceptor)
			{
				// Adds a notification interceptor in the third slot; a null interceptor is sent as
				// a null reference.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					__args [2] = new JniArgumentValue ((interceptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) interceptor).Handle);
					_members.StaticMethods.InvokeVoidMethod ("displayNotification.(Landroid/content/Context;Landroid/content/Intent;Lcom/batch/android/BatchNotificationInterceptor;)V", __args);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (intent);
					global::System.GC.KeepAlive (interceptor);
				}
			}

			/// <java-name>
			/// displayNotification
			/// </java-name>
			[global::Android.Runtime.Register ("displayNotification", "(Landroid/content/Context;Landroid/content/Intent;Lcom/batch/android/BatchNotificationInterceptor;Z)V", "")]
			public static unsafe void DisplayNotification (global::Android.Content.Context? context, global::Android.Content.Intent? intent, global::Com.Batch.Android.BatchNotificationInterceptor? interceptor, bool bypassManualMode)
			{
				// All four displayNotification overloads reach Java only through their signature
				// strings. The order of __args must therefore match the signature exactly:
				// context, intent, interceptor, then the boolean.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					__args [2] = new JniArgumentValue ((interceptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) interceptor).Handle);
					// The boolean goes in the last slot, matching the trailing Z of the signature.
					__args [3] = new JniArgumentValue (bypassManualMode);
					_members.StaticMethods.InvokeVoidMethod ("displayNotification.(Landroid/content/Context;Landroid/content/Intent;Lcom/batch/android/BatchNotificationInterceptor;Z)V", __args);
				} finally {
					// Keeps the three object arguments alive until the call returns; the boolean
					// needs no such handling.
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (intent);
					global::System.GC.KeepAlive (interceptor);
				}
			}

			/// <java-name>
			/// getNotificationsType
			/// </java-name>
			[global::Android.Runtime.Register ("getNotificationsType", "(Landroid/content/Context;)Ljava/util/EnumSet;", "")]
			public static unsafe global::Java.Util.EnumSet? GetNotificationsType (global::Android.Content.Context? context)
			{
				// Returns the Java EnumSet wrapped as Java.Util.EnumSet. Its elements stay Java
				// objects and are not converted to a .NET collection.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("getNotificationsType.(Landroid/content/Context;)Ljava/util/EnumSet;", __args);
					return global::Java.Lang.Object.GetObject<global::Java.Util.EnumSet> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			/// <param name="intent">Push intent</param>
			/// <java-name>
			/// isBatchPush
			/// </java-name>
			[global::Android.Runtime.Register ("isBatchPush", "(Landroid/content/Intent;)Z", "")]
			public static unsafe bool IsBatchPush (global::Android.Content.Intent? intent)
			{
				// Sends the intent handle and returns the Java boolean unchanged; a null intent is
				// sent as a null reference.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					bool __rm = _members.StaticMethods.InvokeBooleanMethod ("isBatchPush.(Landroid/content/Intent;)Z", __args);
					return __rm;
				} finally {
					global::System.GC.KeepAlive (intent);
				}
			}

			/// <java-name>
			/// makePendingIntent
			/// </java-name>
			[global::Android.Runtime.Register ("makePendingIntent", "(Landroid/content/Context;Landroid/content/Intent;Landroid/os/Bundle;)Landroid/app/PendingIntent;", "")]
			public static unsafe global::Android.App.PendingIntent? MakePendingIntent (global::Android.Content.Context? context, global::Android.Content.Intent? intent, global::Android.OS.Bundle? pushIntentExtras)
			{
				// Three object arguments, each null-checked before its Handle is read. The
				// returned PendingIntent wrapper owns its local reference, and a null result gives
				// null.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					__args [2] = new JniArgumentValue ((pushIntentExtras == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pushIntentExtras).Handle);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("makePendingIntent.(Landroid/content/Context;Landroid/content/Intent;Landroid/os/Bundle;)Landroid/app/PendingIntent;", __args);
					return global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (intent);
					global::System.GC.KeepAlive (pushIntentExtras);
				}
			}

			/// <param name="context">the android context</param>
			/// <param name="deeplink">the deeplink we want to open</param>
			/// <param name="pushIntentExtras">the Bundle containing the Batch informations of the push intent.</param>
			/// <java-name>
			/// makePendingIntentForDeeplink
			/// </java-name>
			[global::Android.Runtime.Register ("makePendingIntentForDeeplink", "(Landroid/content/Context;Ljava/lang/String;Landroid/os/Bundle;)Landroid/app/PendingIntent;", "")]
			public static unsafe global::Android.App.PendingIntent? MakePendingIntentForDeeplink (global::Android.Content.Context? context, string? deeplink, global::Android.OS.Bundle? pushIntentExtras)
			{
				// The Java string is created before the try, so the finally can always delete it.
				// A null deeplink is sent as a null reference.
				var native_deeplink = JNIEnv.NewString (deeplink);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_deeplink);
					__args [2] = new JniArgumentValue ((pushIntentExtras == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pushIntentExtras).Handle);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("makePendingIntentForDeeplink.(Landroid/content/Context;Ljava/lang/String;Landroid/os/Bundle;)Landroid/app/PendingIntent;", __args);
					return global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the deeplink string's local reference whether the call succeeds or
					// throws, then keeps the two wrappers alive up to this point.
					JNIEnv.DeleteLocalRef (native_deeplink);
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (pushIntentExtras);
				}
			}

			/// <param name="context">Context</param>
			/// <param name="intent">Push intent</param>
			/// <java-name>
			/// onNotificationDisplayed
			/// </java-name>
			[global::Android.Runtime.Register ("onNotificationDisplayed", "(Landroid/content/Context;Landroid/content/Intent;)V", "")]
			public static unsafe void OnNotificationDisplayed (global::Android.Content.Context? context, global::Android.Content.Intent? intent)
			{
				// Passes the context and push intent on to the Java static
				// onNotificationDisplayed.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					_members.StaticMethods.InvokeVoidMethod ("onNotificationDisplayed.(Landroid/content/Context;Landroid/content/Intent;)V", __args);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (intent);
				}
			}

			/// <summary>
			/// Binds this method to the Java static refreshRegistration with signature ()V.
			/// </summary>
			[global::Android.Runtime.Register ("refreshRegistration", "()V", "")]
			public static unsafe void RefreshRegistration ()
			{
				// Calls with no arguments, so there is nothing to release afterwards.
				const string __id = "refreshRegistration.()V";
				try {
					_members.StaticMethods.InvokeVoidMethod (__id, null);
				} finally {
				}
			}

			/// <java-name>
			/// requestNotificationPermission
			/// </java-name>
			[global::Android.Runtime.Register ("requestNotificationPermission", "(Landroid/content/Context;)V", "")]
			public static unsafe void RequestNotificationPermission (global::Android.Content.Context? context)
			{
				// Forwards the context to the Java requestNotificationPermission; no result comes
				// back to .NET.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					_members.StaticMethods.InvokeVoidMethod ("requestNotificationPermission.(Landroid/content/Context;)V", __args);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			/// <java-name>
			/// setAdditionalIntentFlags
			/// </java-name>
			[global::Android.Runtime.Register ("setAdditionalIntentFlags", "(Ljava/lang/Integer;)V", "")]
			public static unsafe void SetAdditionalIntentFlags (global::Java.Lang.Integer? flags)
			{
				// Takes a boxed Java.Lang.Integer rather than an int, matching the Java signature
				// (Ljava/lang/Integer;)V. Callers can therefore pass null, which is sent as a null
				// reference.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((flags == null) ? IntPtr.Zero : ((global::Java.Lang.Object) flags).Handle);
					_members.StaticMethods.InvokeVoidMethod ("setAdditionalIntentFlags.(Ljava/lang/Integer;)V", __args);
				} finally {
					global::System.GC.KeepAlive (flags);
				}
			}

			/// <summary>
			/// Obsolete, so callers get a compiler warning, yet the call is still forwarded to the
			/// Java setGCMSenderId.
			/// </summary>
			[global::System.Obsolete ("deprecated")]
			[global::Android.Runtime.Register ("setGCMSenderId", "(Ljava/lang/String;)V", "")]
			public static unsafe void SetGCMSenderId (string? gcmSenderId)
			{
				// Created before the try so that the finally can delete it.
				var native_gcmSenderId = JNIEnv.NewString (gcmSenderId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_gcmSenderId);
					_members.StaticMethods.InvokeVoidMethod ("setGCMSenderId.(Ljava/lang/String;)V", __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_gcmSenderId);
				}
			}

			/// <java-name>
			/// setLargeIcon
			/// </java-name>
			[global::Android.Runtime.Register ("setLargeIcon", "(Landroid/graphics/Bitmap;)V", "")]
			public static unsafe void SetLargeIcon (global::Android.Graphics.Bitmap? largeIcon)
			{
				// Passes the bitmap handle; a null bitmap is sent as a null reference.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((largeIcon == null) ? IntPtr.Zero : ((global::Java.Lang.Object) largeIcon).Handle);
					_members.StaticMethods.InvokeVoidMethod ("setLargeIcon.(Landroid/graphics/Bitmap;)V", __args);
				} finally {
					global::System.GC.KeepAlive (largeIcon);
				}
			}

			/// <java-name>
			/// setManualDisplay
			/// </java-name>
			[global::Android.Runtime.Register ("setManualDisplay", "(Z)V", "")]
			public static unsafe void SetManualDisplay (bool manualDisplay)
			{
				// The flag is passed straight through as a JNI boolean.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (manualDisplay);
				_members.StaticMethods.InvokeVoidMethod ("setManualDisplay.(Z)V", __args);
			}

			/// <java-name>
			/// setNotificationInterceptor
			/// </java-name>
			[global::Android.Runtime.Register ("setNotificationInterceptor", "(Lcom/batch/android/BatchNotificationInterceptor;)V", "")]
			public static unsafe void SetNotificationInterceptor (global::Com.Batch.Android.BatchNotificationInterceptor? interceptor)
			{
				// Passes the interceptor handle, or null, to setNotificationInterceptor. An
				// interceptor not derived from Java.Lang.Object throws InvalidCastException at the
				// cast.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((interceptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) interceptor).Handle);
					_members.StaticMethods.InvokeVoidMethod ("setNotificationInterceptor.(Lcom/batch/android/BatchNotificationInterceptor;)V", __args);
				} finally {
					global::System.GC.KeepAlive (interceptor);
				}
			}

			/// <java-name>
			/// setNotificationsColor
			/// </java-name>
			[global::Android.Runtime.Register ("setNotificationsColor", "(I)V", "")]
			public static unsafe void SetNotificationsColor (int argbColor)
			{
				// argbColor is passed unchanged as a JNI int. A value with the top bit set does
				// not fit in a positive int: 0xFFFF0000 must be cast unchecked and arrives as
				// -65536.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (argbColor);
				_members.StaticMethods.InvokeVoidMethod ("setNotificationsColor.(I)V", __args);
			}

			/// <java-name>
			/// setNotificationsType
			/// </java-name>
			[global::Android.Runtime.Register ("setNotificationsType", "(Ljava/util/EnumSet;)V", "")]
			public static unsafe void SetNotificationsType (global::Java.Util.EnumSet? types)
			{
				// Takes a Java EnumSet wrapper, not a .NET collection; a null set is sent as a
				// null reference.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((types == null) ? IntPtr.Zero : ((global::Java.Lang.Object) types).Handle);
					_members.StaticMethods.InvokeVoidMethod ("setNotificationsType.(Ljava/util/EnumSet;)V", __args);
				} finally {
					global::System.GC.KeepAlive (types);
				}
			}

			/// <java-name>
			/// setSmallIconResourceId
			/// </java-name>
			[global::Android.Runtime.Register ("setSmallIconResourceId", "(I)V", "")]
			public static unsafe void SetSmallIconResourceId (int resourceId)
			{
				// The resource ID is passed through unchanged as a JNI int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (resourceId);
				_members.StaticMethods.InvokeVoidMethod ("setSmallIconResourceId.(I)V", __args);
			}

			/// <java-name>
			/// setSound
			/// </java-name>
			[global::Android.Runtime.Register ("setSound", "(Landroid/net/Uri;)V", "")]
			public static unsafe void SetSound (global::Android.Net.Uri? uri)
			{
				// Passes the Android Uri handle; a null Uri is sent as a null reference.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
					_members.StaticMethods.InvokeVoidMethod ("setSound.(Landroid/net/Uri;)V", __args);
				} finally {
					global::System.GC.KeepAlive (uri);
				}
			}

			/// <param name="context">Context</param>
			/// <param name="intent">Push intent</param>
			/// <java-name>
			/// shouldDisplayPush
			/// </java-name>
			[global::Android.Runtime.Register ("shouldDisplayPush", "(Landroid/content/Context;Landroid/content/Intent;)Z", "")]
			public static unsafe bool ShouldDisplayPush (global::Android.Content.Context? context, global::Android.Content.Intent? intent)
			{
				// Returns the Java boolean from shouldDisplayPush unchanged.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					bool __rm = _members.StaticMethods.InvokeBooleanMethod ("shouldDisplayPush.(Landroid/content/Context;Landroid/content/Intent;)Z", __args);
					return __rm;
				} finally {
					// Keeps both wrappers alive until the result is in hand.
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (intent);
				}
			}
		}
	}
}
