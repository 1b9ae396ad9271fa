/*
 * Binds the top-level Java class com/batch/android/Batch and its nested Java classes Actions,
 * Debug, EventDispatcher (with its Payload interface and Type enum) and Inbox. Static members
 * forward one call each to the Java static of the same name through their class's _members table.
 * Object arguments are sent as JNI handles kept alive until Java returns, and strings are copied
 * into Java strings deleted afterwards. IPayloadInvoker wraps Java payload objects for .NET and
 * routes Java calls to managed implementations. Type reads its constants from Java static fields
 * on each access.
 */
using Com.Batch.Android.Json;
using System;
using System.Linq;
using System.Text;
using Android.Runtime;
using Java.Interop;


namespace Com.Batch.Android {
	/// <java-name>
	/// com/batch/android/Batch
	/// </java-name>
	[global::Android.Runtime.Register ("com/batch/android/Batch", DoNotGenerateAcw=true)]
	public sealed partial class Batch : global::Java.Lang.Object {
		/// <java-name>
		/// ACTION_REGISTRATION_IDENTIFIER_OBTAINED
		/// </java-name>
		[global::Android.Runtime.Register ("ACTION_REGISTRATION_IDENTIFIER_OBTAINED")]
		public const string ActionRegistrationIdentifierObtained = (string) "com.batch.android.intent.action.push.REGISTRATION_IDENTIFIER_OBTAINED";
		/// <summary>
		/// <para>Suffix string to append to yourapppakage.permission to define the batch broadcast permission name.</para>
		/// </summary>
		/// <java-name>
		/// BROADCAST_PERMISSION_SUFFIX
		/// </java-name>
		[global::Android.Runtime.Register ("BROADCAST_PERMISSION_SUFFIX")]
		public const string BroadcastPermissionSuffix = (string) ".batch.permission.INTERNAL_BROADCAST";
		/// <summary>
		/// <para>The placement used when calling <c>Messaging#show``</c> in automatic mode.</para>
		/// </summary>
		/// <java-name>
		/// DEFAULT_PLACEMENT
		/// </java-name>
		[global::Android.Runtime.Register ("DEFAULT_PLACEMENT")]
		public const string DefaultPlacement = (string) "DEFAULT";
		/// <summary>
		/// <para>Key for the push registration identifier in the intent of action <c>ACTION_REGISTRATION_IDENTIFIER_OBTAINED</c> .</para>
		/// </summary>
		/// <java-name>
		/// EXTRA_REGISTRATION_IDENTIFIER
		/// </java-name>
		[global::Android.Runtime.Register ("EXTRA_REGISTRATION_IDENTIFIER")]
		public const string ExtraRegistrationIdentifier = (string) "registration_id";
		/// <summary>
		/// <para>Key for the provider name mentioned when registering to the push notification service.</para>
		/// </summary>
		/// <java-name>
		/// EXTRA_REGISTRATION_PROVIDER_NAME
		/// </java-name>
		[global::Android.Runtime.Register ("EXTRA_REGISTRATION_PROVIDER_NAME")]
		public const string ExtraRegistrationProviderName = (string) "provider_name";
		/// <summary>
		/// <para>Key for the sender id mentioned when registering to the push notification service.</para>
		/// </summary>
		/// <java-name>
		/// EXTRA_REGISTRATION_SENDER_ID
		/// </java-name>
		[global::Android.Runtime.Register ("EXTRA_REGISTRATION_SENDER_ID")]
		public const string ExtraRegistrationSenderId = (string) "sender_id";
		/// <java-name>
		/// NOTIFICATION_TAG
		/// </java-name>
		[global::Android.Runtime.Register ("NOTIFICATION_TAG")]
		public const string NotificationTag = (string) "batch";

		/// <summary>
		/// JNI handle of com/batch/android/Batch, read from _members.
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
			// Supplies the base class with the Batch member table.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// The threshold class and type come from the same table and mark where this binding
			// stops in the hierarchy.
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
		/// Internal wrapping constructor; Batch is used through its static members.
		/// </summary>
		internal Batch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table for com/batch/android/Batch; each nested class below has its own.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch", typeof (Batch));

		/// <summary>
		/// Each read calls getAPIKey and copies the Java string into .NET, freeing the returned
		/// local reference.
		/// </summary>
		public static unsafe global::System.String APIKey {
			[global::Android.Runtime.Register ("getAPIKey", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getAPIKey.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Obsolete, but every read is still forwarded to isRunningInDevMode.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		public static unsafe bool IsRunningInDevMode {
			[global::Android.Runtime.Register ("isRunningInDevMode", "()Z", "")]
			get {
				const string __id = "isRunningInDevMode.()Z";
				try {
					bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Each read calls getLoggerLevel and wraps the returned LoggerLevel; this class has no
		/// setter for it.
		/// </summary>
		public static unsafe global::Com.Batch.Android.LoggerLevel LoggerLevel {
			[global::Android.Runtime.Register ("getLoggerLevel", "()Lcom/batch/android/LoggerLevel;", "")]
			get {
				const string __id = "getLoggerLevel.()Lcom/batch/android/LoggerLevel;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.LoggerLevel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Each read calls getSessionID and copies the resulting string into .NET.
		/// </summary>
		public static unsafe global::System.String SessionID {
			[global::Android.Runtime.Register ("getSessionID", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getSessionID.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Obsolete; every read still calls getUserProfile and wraps the result.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		public static unsafe global::Com.Batch.Android.BatchUserProfile UserProfile {
			[global::Android.Runtime.Register ("getUserProfile", "()Lcom/batch/android/BatchUserProfile;", "")]
			get {
				const string __id = "getUserProfile.()Lcom/batch/android/BatchUserProfile;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchUserProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// <para>Copy batch extras added to the from Intent into the to one.</para>
		/// </summary>
		/// <param name="from">the intent with the extras</param>
		/// <param name="to">the destination</param>
		/// <java-name>
		/// copyBatchExtras
		/// </java-name>
		[global::Android.Runtime.Register ("copyBatchExtras", "(Landroid/content/Intent;Landroid/content/Intent;)V", "")]
		public static unsafe void CopyBatchExtras (global::Android.Content.Intent? from, global::Android.Content.Intent? to)
		{
			// Both intents are sent as handles, with null as a null reference. The Java overload
			// is picked by the (Intent;Intent) signature.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((from == null) ? IntPtr.Zero : ((global::Java.Lang.Object) from).Handle);
				__args [1] = new JniArgumentValue ((to == null) ? IntPtr.Zero : ((global::Java.Lang.Object) to).Handle);
				_members.StaticMethods.InvokeVoidMethod ("copyBatchExtras.(Landroid/content/Intent;Landroid/content/Intent;)V", __args);
			} finally {
				// Keeps both intents alive until copyBatchExtras has returned.
				global::System.GC.KeepAlive (from);
				global::System.GC.KeepAlive (to);
			}
		}

		/// <summary>
		/// <para>Copy batch extras added to the from&lt;Bundle into the to one.</para>
		/// </summary>
		/// <param name="from">the bundle with the extras</param>
		/// <param name="to">the destination</param>
		/// <java-name>
		/// copyBatchExtras
		/// </java-name>
		[global::Android.Runtime.Register ("copyBatchExtras", "(Landroid/os/Bundle;Landroid/os/Bundle;)V", "")]
		public static unsafe void CopyBatchExtras (global::Android.OS.Bundle? from, global::Android.OS.Bundle? to)
		{
			// Bundle overload of copyBatchExtras. It shares the Java name with the Intent form and
			// differs only in its signature string.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((from == null) ? IntPtr.Zero : ((global::Java.Lang.Object) from).Handle);
				__args [1] = new JniArgumentValue ((to == null) ? IntPtr.Zero : ((global::Java.Lang.Object) to).Handle);
				_members.StaticMethods.InvokeVoidMethod ("copyBatchExtras.(Landroid/os/Bundle;Landroid/os/Bundle;)V", __args);
			} finally {
				global::System.GC.KeepAlive (from);
				global::System.GC.KeepAlive (to);
			}
		}

		/// <param name="context">context</param>
		/// <java-name>
		/// getBroadcastPermissionName
		/// </java-name>
		[global::Android.Runtime.Register ("getBroadcastPermissionName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe global::System.String? GetBroadcastPermissionName (global::Android.Content.Context? context)
		{
			// Copies the Java string result into .NET; a null Java result becomes null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("getBroadcastPermissionName.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <param name="context">The application Context</param>
		/// <java-name>
		/// isOptedOut
		/// </java-name>
		[global::Android.Runtime.Register ("isOptedOut", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsOptedOut (global::Android.Content.Context? context)
		{
			// Returns Java's isOptedOut answer unchanged.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				bool __rm = _members.StaticMethods.InvokeBooleanMethod ("isOptedOut.(Landroid/content/Context;)Z", __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <java-name>
		/// onCreate
		/// </java-name>
		[global::Android.Runtime.Register ("onCreate", "(Landroid/app/Activity;)V", "")]
		public static unsafe void OnCreate (global::Android.App.Activity? activity)
		{
			// Forwards the activity to the Java onCreate; the activity wrapper stays alive until
			// the call returns.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.StaticMethods.InvokeVoidMethod ("onCreate.(Landroid/app/Activity;)V", __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		/// <java-name>
		/// onDestroy
		/// </java-name>
		[global::Android.Runtime.Register ("onDestroy", "(Landroid/app/Activity;)V", "")]
		public static unsafe void OnDestroy (global::Android.App.Activity? activity)
		{
			// Forwards the activity to the Java onDestroy.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.StaticMethods.InvokeVoidMethod ("onDestroy.(Landroid/app/Activity;)V", __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		/// <java-name>
		/// onNewIntent
		/// </java-name>
		[global::Android.Runtime.Register ("onNewIntent", "(Landroid/app/Activity;Landroid/content/Intent;)V", "")]
		public static unsafe void OnNewIntent (global::Android.App.Activity? activity, global::Android.Content.Intent? intent)
		{
			// Sends both the activity and the new intent to onNewIntent in one call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				_members.StaticMethods.InvokeVoidMethod ("onNewIntent.(Landroid/app/Activity;Landroid/content/Intent;)V", __args);
			} finally {
				global::System.GC.KeepAlive (activity);
				global::System.GC.KeepAlive (intent);
			}
		}

		/// <java-name>
		/// onServiceCreate
		/// </java-name>
		[global::Android.Runtime.Register ("onServiceCreate", "(Landroid/content/Context;Z)V", "")]
		public static unsafe void OnServiceCreate (global::Android.Content.Context? context, bool userActivity)
		{
			// userActivity is passed as a JNI boolean after the context handle.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (userActivity);
				_members.StaticMethods.InvokeVoidMethod ("onServiceCreate.(Landroid/content/Context;Z)V", __args);
			} finally {
				// Only the context needs keeping alive; the bool is a plain value.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <java-name>
		/// onServiceDestroy
		/// </java-name>
		[global::Android.Runtime.Register ("onServiceDestroy", "(Landroid/content/Context;)V", "")]
		public static unsafe void OnServiceDestroy (global::Android.Content.Context? context)
		{
			// Forwards the context to onServiceDestroy.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.StaticMethods.InvokeVoidMethod ("onServiceDestroy.(Landroid/content/Context;)V", __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <java-name>
		/// onStart
		/// </java-name>
		[global::Android.Runtime.Register ("onStart", "(Landroid/app/Activity;)V", "")]
		public static unsafe void OnStart (global::Android.App.Activity? activity)
		{
			// Forwards the activity to the Java onStart.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.StaticMethods.InvokeVoidMethod ("onStart.(Landroid/app/Activity;)V", __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		/// <java-name>
		/// onStop
		/// </java-name>
		[global::Android.Runtime.Register ("onStop", "(Landroid/app/Activity;)V", "")]
		public static unsafe void OnStop (global::Android.App.Activity? activity)
		{
			// Forwards the activity to the Java onStop.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.StaticMethods.InvokeVoidMethod ("onStop.(Landroid/app/Activity;)V", __args);
			} finally {
				global::System.GC.KeepAlive (activity);
			}
		}

		/// <java-name>
		/// optIn
		/// </java-name>
		[global::Android.Runtime.Register ("optIn", "(Landroid/content/Context;)V", "")]
		public static unsafe void OptIn (global::Android.Content.Context? context)
		{
			// Forwards the context to optIn.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.StaticMethods.InvokeVoidMethod ("optIn.(Landroid/content/Context;)V", __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// <para>Opt-out of Batch. The devices will not be tracked until you call the <c><see cref="M:com.batch.android.Batch.optIn(android.content.Context)" /></c> method.</para>
		/// </summary>
		/// <java-name>
		/// optOut
		/// </java-name>
		[global::Android.Runtime.Register ("optOut", "(Landroid/content/Context;)V", "")]
		public static unsafe void OptOut (global::Android.Content.Context? context)
		{
			// Single-argument optOut; the overload below adds a result listener.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.StaticMethods.InvokeVoidMethod ("optOut.(Landroid/content/Context;)V", __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// <para>Same operation as for without listener, you can use it to be notified when Batch has stopped tracking and Messaging has been closed, if needed.</para>
		/// </summary>
		/// <java-name>
		/// optOut
		/// </java-name>
		[global::Android.Runtime.Register ("optOut", "(Landroid/content/Context;Lcom/batch/android/BatchOptOutResultListener;)V", "")]
		public static unsafe void OptOut (global::Android.Content.Context? context, global::Com.Batch.Android.IBatchOptOutResultListener? listener)
		{
			// Listener form of optOut. A null listener is sent as a null reference, and the
			// listener wrapper is kept alive only for the duration of this call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod ("optOut.(Landroid/content/Context;Lcom/batch/android/BatchOptOutResultListener;)V", __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <param name="context">The application Context</param>
		/// <java-name>
		/// optOutAndWipeData
		/// </java-name>
		[global::Android.Runtime.Register ("optOutAndWipeData", "(Landroid/content/Context;)V", "")]
		public static unsafe void OptOutAndWipeData (global::Android.Content.Context? context)
		{
			// Single-argument optOutAndWipeData.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.StaticMethods.InvokeVoidMethod ("optOutAndWipeData.(Landroid/content/Context;)V", __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <param name="context">The application Context</param>
		/// <param name="listener">A listener to be notified when the operation is complete.</param>
		/// <java-name>
		/// optOutAndWipeData
		/// </java-name>
		[global::Android.Runtime.Register ("optOutAndWipeData", "(Landroid/content/Context;Lcom/batch/android/BatchOptOutResultListener;)V", "")]
		public static unsafe void OptOutAndWipeData (global::Android.Content.Context? context, global::Com.Batch.Android.IBatchOptOutResultListener? listener)
		{
			// Listener form of optOutAndWipeData, picked by the signature that includes
			// BatchOptOutResultListener.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod ("optOutAndWipeData.(Landroid/content/Context;Lcom/batch/android/BatchOptOutResultListener;)V", __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <java-name>
		/// setConfig
		/// </java-name>
		[global::Android.Runtime.Register ("setConfig", "(Lcom/batch/android/Config;)V", "")]
		public static unsafe void SetConfig (global::Com.Batch.Android.Config? config)
		{
			// Sends the Config handle to setConfig; a null config is sent as a null reference.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				_members.StaticMethods.InvokeVoidMethod ("setConfig.(Lcom/batch/android/Config;)V", __args);
			} finally {
				global::System.GC.KeepAlive (config);
			}
		}

		/// <java-name>
		/// setFindMyInstallationEnabled
		/// </java-name>
		[global::Android.Runtime.Register ("setFindMyInstallationEnabled", "(Z)V", "")]
		public static unsafe void SetFindMyInstallationEnabled (bool enabled)
		{
			// The flag goes across as a JNI boolean; no getter is bound here.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (enabled);
			_members.StaticMethods.InvokeVoidMethod ("setFindMyInstallationEnabled.(Z)V", __args);
		}

		/// <summary>
		/// Obsolete; still forwards to shouldAutoRegisterForPush and returns its result.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("shouldAutoRegisterForPush", "()Z", "")]
		public static unsafe bool ShouldAutoRegisterForPush ()
		{
			const string __id = "shouldAutoRegisterForPush.()Z";
			try {
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			} finally {
			}
		}

		/// <java-name>
		/// shouldUseAdvancedDeviceInformation
		/// </java-name>
		[global::Android.Runtime.Register ("shouldUseAdvancedDeviceInformation", "()Z", "")]
		public static unsafe bool ShouldUseAdvancedDeviceInformation ()
		{
			// No-argument query that returns the Java boolean unchanged.
			const string __id = "shouldUseAdvancedDeviceInformation.()Z";
			try {
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			} finally {
			}
		}

		/// <java-name>
		/// shouldUseAdvertisingID
		/// </java-name>
		[global::Android.Runtime.Register ("shouldUseAdvertisingID", "()Z", "")]
		public static unsafe bool ShouldUseAdvertisingID ()
		{
			// Same no-argument pattern, for shouldUseAdvertisingID.
			const string __id = "shouldUseAdvertisingID.()Z";
			try {
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Obsolete query that is still forwarded to shouldUseGoogleInstanceID.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("shouldUseGoogleInstanceID", "()Z", "")]
		public static unsafe bool ShouldUseGoogleInstanceID ()
		{
			const string __id = "shouldUseGoogleInstanceID.()Z";
			try {
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.Actions']"
		/// <summary>
		/// <para>Actions manager.</para>
		/// </summary>
		/// <java-name>
		/// com/batch/android/Batch$Actions
		/// </java-name>
		[global::Android.Runtime.Register ("com/batch/android/Batch$Actions", DoNotGenerateAcw=true)]
		public sealed partial class Actions : global::Java.Lang.Object {

			/// <summary>
			/// JNI handle of Batch$Actions from its own member table.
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
				// Supplies the Actions member table to the base class.
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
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
			/// Internal wrapping constructor; Actions exposes static members.
			/// </summary>
			internal Actions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table keyed on "com/batch/android/Batch$Actions".
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch$Actions", typeof (Actions));

			/// <summary>
			/// <para>Add a drawable alias, which can be used as a text image in custom content.</para>
			/// </summary>
			/// <java-name>
			/// addDrawableAlias
			/// </java-name>
			[global::Android.Runtime.Register ("addDrawableAlias", "(Ljava/lang/String;I)V", "")]
			public static unsafe void AddDrawableAlias (string alias, int drawableID)
			{
				// The alias is copied into a Java string before the try; the finally deletes it
				// even if the call throws.
				var native_alias = JNIEnv.NewString (alias);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_alias);
					// drawableID is sent unchanged as a JNI int.
					__args [1] = new JniArgumentValue (drawableID);
					_members.StaticMethods.InvokeVoidMethod ("addDrawableAlias.(Ljava/lang/String;I)V", __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_alias);
				}
			}

			/// <param name="context">An android context.</param>
			/// <param name="actionIdentifier">The action unique identifier.</param>
			/// <param name="arguments">JSON Object to pass.</param>
			/// <summary>
			/// <para>Perform the UserAction previously registered with the <c>Actions#register(Context, UserAction)</c> for the specified identifier with the arguments.</para>
			/// </summary>
			/// <java-name>
			/// performAction
			/// </java-name>
			[global::Android.Runtime.Register ("performAction", "(Landroid/content/Context;Ljava/lang/String;Lcom/batch/android/json/JSONObject;)Z", "")]
			public static unsafe bool PerformAction (global::Android.Content.Context? context, string actionIdentifier, global::Com.Batch.Android.Json.JSONObject? arguments)
			{
				// Copies actionIdentifier into a Java string; the method returns the Java boolean
				// from performAction.
				var native_actionIdentifier = JNIEnv.NewString (actionIdentifier);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_actionIdentifier);
					// arguments exposes Handle directly; null is sent as a null reference.
					__args [2] = new JniArgumentValue ((arguments == null) ? IntPtr.Zero : arguments.Handle);
					bool __rm = _members.StaticMethods.InvokeBooleanMethod ("performAction.(Landroid/content/Context;Ljava/lang/String;Lcom/batch/android/json/JSONObject;)Z", __args);
					return __rm;
				} finally {
					// Deletes the identifier string first, then keeps the two wrappers alive up to
					// this point.
					JNIEnv.DeleteLocalRef (native_actionIdentifier);
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (arguments);
				}
			}

			/// <summary>
			/// <para>Register an action handler for the specified identifier. You can later use this handler when sending a payload containing the identifier as the actionIdentifier in the message data. Batch will handle the display of these actions to the user and call the handler when needed.</para>
			/// </summary>
			/// <java-name>
			/// register
			/// </java-name>
			[global::Android.Runtime.Register ("register", "(Lcom/batch/android/UserAction;)V", "")]
			public static unsafe void Register (global::Com.Batch.Android.UserAction? userAction)
			{
				// Sends the UserAction handle, or null, to register.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// UserAction exposes Handle directly, without the Java.Lang.Object cast that
					// the interface arguments need.
					__args [0] = new JniArgumentValue ((userAction == null) ? IntPtr.Zero : userAction.Handle);
					_members.StaticMethods.InvokeVoidMethod ("register.(Lcom/batch/android/UserAction;)V", __args);
				} finally {
					global::System.GC.KeepAlive (userAction);
				}
			}

			/// <java-name>
			/// setDeeplinkInterceptor
			/// </java-name>
			[global::Android.Runtime.Register ("setDeeplinkInterceptor", "(Lcom/batch/android/BatchDeeplinkInterceptor;)V", "")]
			public static unsafe void SetDeeplinkInterceptor (global::Com.Batch.Android.IBatchDeeplinkInterceptor? interceptor)
			{
				// The interface is cast to Java.Lang.Object to reach its Handle. An implementation
				// not derived from Java.Lang.Object throws InvalidCastException before the call.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((interceptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) interceptor).Handle);
					_members.StaticMethods.InvokeVoidMethod ("setDeeplinkInterceptor.(Lcom/batch/android/BatchDeeplinkInterceptor;)V", __args);
				} finally {
					global::System.GC.KeepAlive (interceptor);
				}
			}

			/// <summary>
			/// <para>Remove a previously registered action for the given identifier. </para>
			/// </summary>
			/// <java-name>
			/// unregister
			/// </java-name>
			[global::Android.Runtime.Register ("unregister", "(Ljava/lang/String;)V", "")]
			public static unsafe void Unregister (string identifier)
			{
				// The identifier is copied into a Java string and deleted in the finally.
				var native_identifier = JNIEnv.NewString (identifier);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_identifier);
					_members.StaticMethods.InvokeVoidMethod ("unregister.(Ljava/lang/String;)V", __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_identifier);
				}
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.Debug']"
		/// <summary>
		/// <para>Helper for debug activity launch.</para>
		/// </summary>
		/// <java-name>
		/// com/batch/android/Batch$Debug
		/// </java-name>
		[global::Android.Runtime.Register ("com/batch/android/Batch$Debug", DoNotGenerateAcw=true)]
		public sealed partial class Debug : global::Java.Lang.Object {

			/// <summary>
			/// JNI handle of Batch$Debug from its own member table.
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
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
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
			/// Internal wrapping constructor.
			/// </summary>
			internal Debug (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table keyed on "com/batch/android/Batch$Debug".
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch$Debug", typeof (Debug));

			/// <java-name>
			/// startDebugActivity
			/// </java-name>
			[global::Android.Runtime.Register ("startDebugActivity", "(Landroid/content/Context;)V", "")]
			public static unsafe void StartDebugActivity (global::Android.Content.Context? context)
			{
				// Forwards the context to startDebugActivity; the wrapper is kept alive until the
				// call returns.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					_members.StaticMethods.InvokeVoidMethod ("startDebugActivity.(Landroid/content/Context;)V", __args);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.EventDispatcher']"
		/// <summary>
		/// <para>Dispatcher for Batch life cycle and interaction events.</para>
		/// </summary>
		/// <java-name>
		/// com/batch/android/Batch$EventDispatcher
		/// </java-name>
		[global::Android.Runtime.Register ("com/batch/android/Batch$EventDispatcher", DoNotGenerateAcw=true)]
		public sealed partial class EventDispatcher : global::Java.Lang.Object {

			/// <summary>
			/// JNI handle of Batch$EventDispatcher.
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
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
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
			/// Internal wrapping constructor.
			/// </summary>
			internal EventDispatcher (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for Batch$EventDispatcher; the nested Payload and Type have their own.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch$EventDispatcher", typeof (EventDispatcher));


			/// <java-name>
			/// addDispatcher
			/// </java-name>
			[global::Android.Runtime.Register ("addDispatcher", "(Lcom/batch/android/BatchEventDispatcher;)V", "")]
			public static unsafe void AddDispatcher (global::Com.Batch.Android.IBatchEventDispatcher? dispatcher)
			{
				// Sends the dispatcher handle to addDispatcher. The cast throws
				// InvalidCastException for implementations not derived from Java.Lang.Object.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((dispatcher == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dispatcher).Handle);
					_members.StaticMethods.InvokeVoidMethod ("addDispatcher.(Lcom/batch/android/BatchEventDispatcher;)V", __args);
				} finally {
					global::System.GC.KeepAlive (dispatcher);
				}
			}

			/// <java-name>
			/// removeDispatcher
			/// </java-name>
			[global::Android.Runtime.Register ("removeDispatcher", "(Lcom/batch/android/BatchEventDispatcher;)Z", "")]
			public static unsafe bool RemoveDispatcher (global::Com.Batch.Android.IBatchEventDispatcher? dispatcher)
			{
				// Returns the Java boolean from removeDispatcher unchanged; Java identifies the
				// dispatcher only by its handle.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((dispatcher == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dispatcher).Handle);
					bool __rm = _members.StaticMethods.InvokeBooleanMethod ("removeDispatcher.(Lcom/batch/android/BatchEventDispatcher;)Z", __args);
					return __rm;
				} finally {
					global::System.GC.KeepAlive (dispatcher);
				}
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.EventDispatcher.Payload']"
			/// <summary>
			/// <para>Interface for life cycle and interaction events payload</para>
			/// </summary>
			[global::Android.Runtime.Register ("com/batch/android/Batch$EventDispatcher$Payload", DoNotGenerateAcw=true)]
			internal partial class IPayloadInvoker : global::Java.Lang.Object, IPayload {
				/// <summary>
				/// Global reference to the wrapped payload's runtime class. All seven method IDs
				/// below are resolved against it.
				/// </summary>
				IntPtr class_ref;

				/// <summary>
				/// Handle of the Payload interface, used only by Validate.
				/// </summary>
				static IntPtr java_class_ref {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override IntPtr ThresholdClass {
					// Reports the object's own class as the threshold class.
					get { return class_ref; }
				}

				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Converts a raw handle to IPayload and reuses an existing managed peer when one
				/// is present.
				/// </summary>
				public static global::Com.Batch.Android.Batch.EventDispatcher.IPayload? GetObject (IntPtr handle, JniHandleOwnership transfer)
				{
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (handle, transfer);
				}

				/// <summary>
				/// Runs before the base constructor. It throws InvalidCastException, naming both
				/// classes, if the object does not implement Payload.
				/// </summary>
				static IntPtr Validate (IntPtr handle)
				{
					if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
						throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.Batch.EventDispatcher.Payload"));
					return handle;
				}

				/// <summary>
				/// Deletes the global class reference once and clears the field before the base
				/// dispose.
				/// </summary>
				protected override void Dispose (bool disposing)
				{
					if (this.class_ref != IntPtr.Zero)
						JNIEnv.DeleteGlobalRef (this.class_ref);
					this.class_ref = IntPtr.Zero;
					base.Dispose (disposing);
				}

				/// <summary>
				/// Promotes a local class reference to a global one and frees the local one, so
				/// class_ref stays valid for this invoker's lifetime.
				/// </summary>
				public IPayloadInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
				{
					IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
					this.class_ref = JNIEnv.NewGlobalRef (local_ref);
					JNIEnv.DeleteLocalRef (local_ref);
				}

				/// <summary>
				/// Delegate cache for getDeeplink, filled on the first connector call.
				/// </summary>
				static Delegate? cb_getDeeplink;
#pragma warning disable 0169
				/// <summary>
				/// Connector named in the Register attribute of IPayload.Deeplink.
				/// </summary>
				static Delegate GetGetDeeplinkHandler ()
				{
					if (cb_getDeeplink == null)
						cb_getDeeplink = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeeplink);
					return cb_getDeeplink;
				}

				/// <summary>
				/// Java-to-managed entry for getDeeplink: it returns the managed string as a new
				/// Java string local reference.
				/// </summary>
				static IntPtr n_GetDeeplink (IntPtr jnienv, IntPtr native__this)
				{
					global::Com.Batch.Android.Batch.EventDispatcher.IPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					return JNIEnv.NewString (__this.Deeplink);
				}
#pragma warning restore 0169

				/// <summary>
				/// Method ID cached on first read; zero means it is not yet resolved.
				/// </summary>
				IntPtr id_getDeeplink;
				public string? Deeplink {
					get {
						if (id_getDeeplink == IntPtr.Zero)
							id_getDeeplink = JNIEnv.GetMethodID (class_ref, "getDeeplink", "()Ljava/lang/String;");
						// Calls getDeeplink on every read; GetString copies the result and
						// releases the local reference.
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDeeplink), JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Delegate cache for isPositiveAction.
				/// </summary>
				static Delegate? cb_isPositiveAction;
#pragma warning disable 0169
				static Delegate GetIsPositiveActionHandler ()
				{
					if (cb_isPositiveAction == null)
						cb_isPositiveAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsPositiveAction);
					return cb_isPositiveAction;
				}

				/// <summary>
				/// Returns the managed property value as the JNI boolean.
				/// </summary>
				static bool n_IsPositiveAction (IntPtr jnienv, IntPtr native__this)
				{
					global::Com.Batch.Android.Batch.EventDispatcher.IPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					return __this.IsPositiveAction;
				}
#pragma warning restore 0169

				IntPtr id_isPositiveAction;
				public bool IsPositiveAction {
					get {
						if (id_isPositiveAction == IntPtr.Zero)
							id_isPositiveAction = JNIEnv.GetMethodID (class_ref, "isPositiveAction", "()Z");
						// Each read calls isPositiveAction on the Java object.
						return JNIEnv.CallBooleanMethod  (Handle, id_isPositiveAction);
					}
				}

				/// <summary>
				/// Delegate cache for getMessagingPayload.
				/// </summary>
				static Delegate? cb_getMessagingPayload;
#pragma warning disable 0169
				static Delegate GetGetMessagingPayloadHandler ()
				{
					if (cb_getMessagingPayload == null)
						cb_getMessagingPayload = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMessagingPayload);
					return cb_getMessagingPayload;
				}

				/// <summary>
				/// Returns the managed BatchMessage as a new local reference, or IntPtr.Zero for
				/// null.
				/// </summary>
				static IntPtr n_GetMessagingPayload (IntPtr jnienv, IntPtr native__this)
				{
					global::Com.Batch.Android.Batch.EventDispatcher.IPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					return JNIEnv.ToLocalJniHandle (__this.MessagingPayload);
				}
#pragma warning restore 0169

				IntPtr id_getMessagingPayload;
				public global::Com.Batch.Android.BatchMessage? MessagingPayload {
					get {
						if (id_getMessagingPayload == IntPtr.Zero)
							id_getMessagingPayload = JNIEnv.GetMethodID (class_ref, "getMessagingPayload", "()Lcom/batch/android/BatchMessage;");
						// Wraps the returned message with TransferLocalRef; the result is null
						// when Java returns null.
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchMessage> (JNIEnv.CallObjectMethod (Handle, id_getMessagingPayload), JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Delegate cache for getPushPayload.
				/// </summary>
				static Delegate? cb_getPushPayload;
#pragma warning disable 0169
				static Delegate GetGetPushPayloadHandler ()
				{
					if (cb_getPushPayload == null)
						cb_getPushPayload = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPushPayload);
					return cb_getPushPayload;
				}

				static IntPtr n_GetPushPayload (IntPtr jnienv, IntPtr native__this)
				{
					global::Com.Batch.Android.Batch.EventDispatcher.IPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					// Same conversion as the messaging payload, for BatchPushPayload.
					return JNIEnv.ToLocalJniHandle (__this.PushPayload);
				}
#pragma warning restore 0169

				IntPtr id_getPushPayload;
				public global::Com.Batch.Android.BatchPushPayload? PushPayload {
					get {
						if (id_getPushPayload == IntPtr.Zero)
							id_getPushPayload = JNIEnv.GetMethodID (class_ref, "getPushPayload", "()Lcom/batch/android/BatchPushPayload;");
						// Calls getPushPayload on each read and wraps the result.
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (JNIEnv.CallObjectMethod (Handle, id_getPushPayload), JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Delegate cache for getTrackingId.
				/// </summary>
				static Delegate? cb_getTrackingId;
#pragma warning disable 0169
				static Delegate GetGetTrackingIdHandler ()
				{
					if (cb_getTrackingId == null)
						cb_getTrackingId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTrackingId);
					return cb_getTrackingId;
				}

				static IntPtr n_GetTrackingId (IntPtr jnienv, IntPtr native__this)
				{
					global::Com.Batch.Android.Batch.EventDispatcher.IPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					// Converts the managed tracking ID into a Java string local reference.
					return JNIEnv.NewString (__this.TrackingId);
				}
#pragma warning restore 0169

				IntPtr id_getTrackingId;
				public string? TrackingId {
					get {
						if (id_getTrackingId == IntPtr.Zero)
							id_getTrackingId = JNIEnv.GetMethodID (class_ref, "getTrackingId", "()Ljava/lang/String;");
						// Calls getTrackingId on each read and copies the result into .NET.
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTrackingId), JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Delegate cache for getWebViewAnalyticsID.
				/// </summary>
				static Delegate? cb_getWebViewAnalyticsID;
#pragma warning disable 0169
				static Delegate GetGetWebViewAnalyticsIDHandler ()
				{
					if (cb_getWebViewAnalyticsID == null)
						cb_getWebViewAnalyticsID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetWebViewAnalyticsID);
					return cb_getWebViewAnalyticsID;
				}

				static IntPtr n_GetWebViewAnalyticsID (IntPtr jnienv, IntPtr native__this)
				{
					global::Com.Batch.Android.Batch.EventDispatcher.IPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					// Converts the managed value into a Java string for the caller.
					return JNIEnv.NewString (__this.WebViewAnalyticsID);
				}
#pragma warning restore 0169

				IntPtr id_getWebViewAnalyticsID;
				public string? WebViewAnalyticsID {
					get {
						if (id_getWebViewAnalyticsID == IntPtr.Zero)
							id_getWebViewAnalyticsID = JNIEnv.GetMethodID (class_ref, "getWebViewAnalyticsID", "()Ljava/lang/String;");
						// Calls getWebViewAnalyticsID on each read and copies the result.
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getWebViewAnalyticsID), JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Delegate cache for getCustomValue, the only payload callback that takes a
				/// parameter.
				/// </summary>
				static Delegate? cb_getCustomValue_Ljava_lang_String_;
#pragma warning disable 0169
				static Delegate GetGetCustomValue_Ljava_lang_String_Handler ()
				{
					if (cb_getCustomValue_Ljava_lang_String_ == null)
						cb_getCustomValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCustomValue_Ljava_lang_String_);
					return cb_getCustomValue_Ljava_lang_String_;
				}

				/// <summary>
				/// Copies the Java key into .NET without releasing the caller's reference, asks the
				/// managed implementation, and returns its answer as a new Java string.
				/// </summary>
				static IntPtr n_GetCustomValue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Com.Batch.Android.Batch.EventDispatcher.IPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::System.String? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
					IntPtr __ret = JNIEnv.NewString (__this.GetCustomValue (p0));
					return __ret;
				}
#pragma warning restore 0169

				IntPtr id_getCustomValue_Ljava_lang_String_;
				public unsafe string? GetCustomValue (string? p0)
				{
					// The method ID is resolved once against class_ref, with the
					// (Ljava/lang/String;)Ljava/lang/String; signature.
					if (id_getCustomValue_Ljava_lang_String_ == IntPtr.Zero)
						id_getCustomValue_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getCustomValue", "(Ljava/lang/String;)Ljava/lang/String;");
					// Java string for the key, held as a local reference.
					IntPtr native_p0 = JNIEnv.NewString (p0);
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// Converts and releases the result before the key string is deleted below.
					string? __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getCustomValue_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					// Frees the key's local reference once the result has been copied.
					JNIEnv.DeleteLocalRef (native_p0);
					return __ret;
				}

				/// <summary>
				/// Member table for the Payload interface.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/Batch$EventDispatcher$Payload", typeof (IPayloadInvoker));
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.EventDispatcher.Type']"
			/// <summary>
			/// <para>The different event types</para>
			/// </summary>
			/// <java-name>
			/// com/batch/android/Batch$EventDispatcher$Type
			/// </java-name>
			[global::Android.Runtime.Register ("com/batch/android/Batch$EventDispatcher$Type", DoNotGenerateAcw=true)]
			public sealed partial class Type : global::Java.Lang.Enum {

				/// <summary>
				/// Enum constant read from the Java static field MESSAGING_AUTO_CLOSE. Each access
				/// fetches the field again and wraps the reference it gets.
				/// </summary>
				[global::Android.Runtime.Register ("MESSAGING_AUTO_CLOSE")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? MessagingAutoClose {
					get {
						const string __id = "MESSAGING_AUTO_CLOSE.Lcom/batch/android/Batch$EventDispatcher$Type;";
						// GetObjectValue returns a new local reference, which the wrapper takes
						// over with TransferLocalRef.
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// Same field read, for MESSAGING_CLICK.
				/// </summary>
				[global::Android.Runtime.Register ("MESSAGING_CLICK")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? MessagingClick {
					get {
						const string __id = "MESSAGING_CLICK.Lcom/batch/android/Batch$EventDispatcher$Type;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// MESSAGING_CLOSE, fetched the same way on every access.
				/// </summary>
				[global::Android.Runtime.Register ("MESSAGING_CLOSE")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? MessagingClose {
					get {
						const string __id = "MESSAGING_CLOSE.Lcom/batch/android/Batch$EventDispatcher$Type;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// MESSAGING_CLOSE_ERROR, fetched the same way.
				/// </summary>
				[global::Android.Runtime.Register ("MESSAGING_CLOSE_ERROR")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? MessagingCloseError {
					get {
						const string __id = "MESSAGING_CLOSE_ERROR.Lcom/batch/android/Batch$EventDispatcher$Type;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// MESSAGING_SHOW, fetched the same way.
				/// </summary>
				[global::Android.Runtime.Register ("MESSAGING_SHOW")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? MessagingShow {
					get {
						const string __id = "MESSAGING_SHOW.Lcom/batch/android/Batch$EventDispatcher$Type;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// MESSAGING_WEBVIEW_CLICK, fetched the same way.
				/// </summary>
				[global::Android.Runtime.Register ("MESSAGING_WEBVIEW_CLICK")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? MessagingWebviewClick {
					get {
						const string __id = "MESSAGING_WEBVIEW_CLICK.Lcom/batch/android/Batch$EventDispatcher$Type;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// NOTIFICATION_DISMISS, fetched the same way.
				/// </summary>
				[global::Android.Runtime.Register ("NOTIFICATION_DISMISS")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? NotificationDismiss {
					get {
						const string __id = "NOTIFICATION_DISMISS.Lcom/batch/android/Batch$EventDispatcher$Type;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// NOTIFICATION_DISPLAY, fetched the same way.
				/// </summary>
				[global::Android.Runtime.Register ("NOTIFICATION_DISPLAY")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? NotificationDisplay {
					get {
						const string __id = "NOTIFICATION_DISPLAY.Lcom/batch/android/Batch$EventDispatcher$Type;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// NOTIFICATION_OPEN; all nine constants in this class are read this way.
				/// </summary>
				[global::Android.Runtime.Register ("NOTIFICATION_OPEN")]
				public static global::Com.Batch.Android.Batch.EventDispatcher.Type? NotificationOpen {
					get {
						const string __id = "NOTIFICATION_OPEN.Lcom/batch/android/Batch$EventDispatcher$Type;";
						var __v = _members.StaticFields.GetObjectValue (__id);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}

				/// <summary>
				/// JNI handle of the Type enum class.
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
					get { return _members; }
				}

				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override IntPtr ThresholdClass {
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
				/// Internal wrapping constructor; instances come from the static fields, ValueOf or
				/// Values.
				/// </summary>
				internal Type (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				/// <summary>
				/// Member table keyed on "com/batch/android/Batch$EventDispatcher$Type". It serves
				/// both the static field reads and the instance calls.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/Batch$EventDispatcher$Type", typeof (Type));

				/// <summary>
				/// Instance property answered by the Java isMessagingEvent of this constant.
				/// </summary>
				public unsafe bool IsMessagingEvent {
					// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.EventDispatcher.Type']/method[@name='isMessagingEvent' and count(parameter)=0]"
					[global::Android.Runtime.Register ("isMessagingEvent", "()Z", "")]
					get {
						const string __id = "isMessagingEvent.()Z";
						try {
							// InvokeAbstractBooleanMethod always dispatches virtually on the Java
							// object, so a constant that overrides the method in Java gets its own
							// answer.
							bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
							return __rm;
						} finally {
						}
					}
				}

				/// <summary>
				/// Same as IsMessagingEvent, for isNotificationEvent.
				/// </summary>
				public unsafe bool IsNotificationEvent {
					// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.EventDispatcher.Type']/method[@name='isNotificationEvent' and count(parameter)=0]"
					[global::Android.Runtime.Register ("isNotificationEvent", "()Z", "")]
					get {
						const string __id = "isNotificationEvent.()Z";
						try {
							// Also dispatched virtually on the Java constant.
							bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
							return __rm;
						} finally {
						}
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.EventDispatcher.Type']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/batch/android/Batch$EventDispatcher$Type;", "")]
				public static unsafe global::Com.Batch.Android.Batch.EventDispatcher.Type? ValueOf (string? name)
				{
					// The name is copied into a Java string before the try and deleted in the
					// finally.
					IntPtr native_name = JNIEnv.NewString (name);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_name);
						// Java's enum valueOf throws IllegalArgumentException for a name that
						// matches no constant and NullPointerException for null. Either one
						// surfaces in .NET as a Java exception.
						JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/batch/android/Batch$EventDispatcher$Type;", __args);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						JNIEnv.DeleteLocalRef (native_name);
					}
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.EventDispatcher.Type']/method[@name='values' and count(parameter)=0]"
				[global::Android.Runtime.Register ("values", "()[Lcom/batch/android/Batch$EventDispatcher$Type;", "")]
				public static unsafe global::Com.Batch.Android.Batch.EventDispatcher.Type?[]? Values ()
				{
					// No try/finally, because there are no arguments to release.
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/batch/android/Batch$EventDispatcher$Type;", null);
					// GetArray converts the Java array into a .NET array of Type wrappers and
					// takes over the array's local reference; the cast gives the result its
					// declared element type.
					return (global::Com.Batch.Android.Batch.EventDispatcher.Type?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Batch.Android.Batch.EventDispatcher.Type));
				}
			}

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.EventDispatcher.Payload']"
			/// <summary>
			/// <para>Interface for life cycle and interaction events payload</para>
			/// </summary>
			[global::Android.Runtime.Register ("com/batch/android/Batch$EventDispatcher$Payload", "", "Com.Batch.Android.Batch/EventDispatcher/IPayloadInvoker")]
			public partial interface IPayload : IJavaObject, global::Java.Interop.IJavaPeerable {
				/// <summary>
				/// Connected to GetGetDeeplinkHandler on IPayloadInvoker, so a managed
				/// implementation answers Java getDeeplink calls.
				/// </summary>
				string? Deeplink {
					// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.EventDispatcher.Payload']/method[@name='getDeeplink' and count(parameter)=0]"
					[global::Android.Runtime.Register ("getDeeplink", "()Ljava/lang/String;", "GetGetDeeplinkHandler:Com.Batch.Android.Batch/EventDispatcher/IPayloadInvoker, Batch.Droid")]
					get;
				}

				/// <summary>
				/// Bound to isPositiveAction through GetIsPositiveActionHandler.
				/// </summary>
				bool IsPositiveAction {
					// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.EventDispatcher.Payload']/method[@name='isPositiveAction' and count(parameter)=0]"
					[global::Android.Runtime.Register ("isPositiveAction", "()Z", "GetIsPositiveActionHandler:Com.Batch.Android.Batch/EventDispatcher/IPayloadInvoker, Batch.Droid")]
					get;
				}

				/// <summary>
				/// Bound to getMessagingPayload; a null value is sent to Java as a null reference.
				/// </summary>
				global::Com.Batch.Android.BatchMessage? MessagingPayload {
					// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.EventDispatcher.Payload']/method[@name='getMessagingPayload' and count(parameter)=0]"
					[global::Android.Runtime.Register ("getMessagingPayload", "()Lcom/batch/android/BatchMessage;", "GetGetMessagingPayloadHandler:Com.Batch.Android.Batch/EventDispatcher/IPayloadInvoker, Batch.Droid")]
					get;
				}

				/// <summary>
				/// Bound to getPushPayload through GetGetPushPayloadHandler.
				/// </summary>
				global::Com.Batch.Android.BatchPushPayload? PushPayload {
					// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.EventDispatcher.Payload']/method[@name='getPushPayload' and count(parameter)=0]"
					[global::Android.Runtime.Register ("getPushPayload", "()Lcom/batch/android/BatchPushPayload;", "GetGetPushPayloadHandler:Com.Batch.Android.Batch/EventDispatcher/IPayloadInvoker, Batch.Droid")]
					get;
				}

				/// <summary>
				/// Bound to getTrackingId through GetGetTrackingIdHandler.
				/// </summary>
				string? TrackingId {
					// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.EventDispatcher.Payload']/method[@name='getTrackingId' and count(parameter)=0]"
					[global::Android.Runtime.Register ("getTrackingId", "()Ljava/lang/String;", "GetGetTrackingIdHandler:Com.Batch.Android.Batch/EventDispatcher/IPayloadInvoker, Batch.Droid")]
					get;
				}

				/// <summary>
				/// Bound to getWebViewAnalyticsID through GetGetWebViewAnalyticsIDHandler.
				/// </summary>
				string? WebViewAnalyticsID {
					// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.EventDispatcher.Payload']/method[@name='getWebViewAnalyticsID' and count(parameter)=0]"
					[global::Android.Runtime.Register ("getWebViewAnalyticsID", "()Ljava/lang/String;", "GetGetWebViewAnalyticsIDHandler:Com.Batch.Android.Batch/EventDispatcher/IPayloadInvoker, Batch.Droid")]
					get;
				}

				// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/interface[@name='Batch.EventDispatcher.Payload']/method[@name='getCustomValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[global::Android.Runtime.Register ("getCustomValue", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetCustomValue_Ljava_lang_String_Handler:Com.Batch.Android.Batch/EventDispatcher/IPayloadInvoker, Batch.Droid")]
				string? GetCustomValue (string? p0);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.Inbox']"
		/// <summary>
		/// <para>Batch Inbox, which acts as a storage for "unread" messages. Users can fetch messages, and/or delete them from the local storage.</para>
		/// </summary>
		/// <java-name>
		/// com/batch/android/Batch$Inbox
		/// </java-name>
		[global::Android.Runtime.Register ("com/batch/android/Batch$Inbox", DoNotGenerateAcw=true)]
		public sealed partial class Inbox : global::Java.Lang.Object {

			/// <summary>
			/// JNI handle of Batch$Inbox from its own member table.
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
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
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
			/// Internal wrapping constructor.
			/// </summary>
			internal Inbox (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for Batch$Inbox; the three GetFetcher overloads are told apart by their
			/// signature strings in it.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch$Inbox", typeof (Inbox));

			/// <java-name>
			/// getFetcher
			/// </java-name>
			[global::Android.Runtime.Register ("getFetcher", "(Landroid/content/Context;)Lcom/batch/android/BatchInboxFetcher;", "")]
			public static unsafe global::Com.Batch.Android.BatchInboxFetcher? GetFetcher (global::Android.Content.Context? context)
			{
				// Context-only form of getFetcher; it wraps the returned BatchInboxFetcher, or
				// returns null.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("getFetcher.(Landroid/content/Context;)Lcom/batch/android/BatchInboxFetcher;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInboxFetcher> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			/// <java-name>
			/// getFetcher
			/// </java-name>
			[global::Android.Runtime.Register ("getFetcher", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/batch/android/BatchInboxFetcher;", "")]
			public static unsafe global::Com.Batch.Android.BatchInboxFetcher? GetFetcher (global::Android.Content.Context? context, string? userIdentifier, string? authenticationKey)
			{
				// Both strings are copied into Java strings before the try, so the finally deletes
				// both whether or not the call succeeds. Null strings are sent as null references.
				var native_userIdentifier = JNIEnv.NewString (userIdentifier);
				var native_authenticationKey = JNIEnv.NewString (authenticationKey);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_userIdentifier);
					__args [2] = new JniArgumentValue (native_authenticationKey);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("getFetcher.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/batch/android/BatchInboxFetcher;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInboxFetcher> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the two string references, then keeps the context alive up to this
					// point.
					JNIEnv.DeleteLocalRef (native_userIdentifier);
					JNIEnv.DeleteLocalRef (native_authenticationKey);
					global::System.GC.KeepAlive (context);
				}
			}

			/// <java-name>
			/// getFetcher
			/// </java-name>
			[global::System.Obsolete ("deprecated")]
			[global::Android.Runtime.Register ("getFetcher", "(Ljava/lang/String;Ljava/lang/String;)Lcom/batch/android/BatchInboxFetcher;", "")]
			public static unsafe global::Com.Batch.Android.BatchInboxFetcher? GetFetcher (string? userIdentifier, string? authenticationKey)
			{
				// Obsolete form without a context; the same two strings are marshaled and deleted.
				var native_userIdentifier = JNIEnv.NewString (userIdentifier);
				var native_authenticationKey = JNIEnv.NewString (authenticationKey);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_userIdentifier);
					__args [1] = new JniArgumentValue (native_authenticationKey);
					// The signature has only two String parameters, so this overload reaches a
					// different Java method than the three-argument form.
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("getFetcher.(Ljava/lang/String;Ljava/lang/String;)Lcom/batch/android/BatchInboxFetcher;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInboxFetcher> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_userIdentifier);
					JNIEnv.DeleteLocalRef (native_authenticationKey);
				}
			}
		}
	}
}
