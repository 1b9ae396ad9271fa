/*
 * Lets managed code read, create and serialize a Java push payload object through JNI. Each
 * property getter or method calls the Java method of the same name through the shared `_members`
 * table. The table is keyed by a "name.signature" string, and the wrapper takes ownership of any
 * returned local reference while turning it into a managed value. Each overridable member also has
 * a lazily cached static delegate and a static `n_` callback, found through the handler name in
 * its `Register` attribute. When Java calls that method, the callback resolves the managed peer,
 * reads the virtual member so managed overrides take effect, and turns the result back into a JNI
 * handle. Static factories build a payload from a Bundle or Intent, and the nested exception type
 * wraps the Java parsing exception.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android {
	/// <summary>
	/// Maps this type to the Java class by its JNI name. Setting DoNotGenerateAcw to true means no
	/// Java callable wrapper is emitted, because the Java class already exists and this type only
	/// mirrors it.
	/// </summary>
	[global::Android.Runtime.Register ("com/batch/android/BatchPushPayload", DoNotGenerateAcw=true)]
	public class BatchPushPayload : global::Java.Lang.Object, global::Com.Batch.Android.IPushUserActionSource, global::Com.Batch.Android.IUserActionSource {
		/// <summary>
		/// Per-class cache of the Java class reference and the method IDs. Every call below passes
		/// a "name.signature" key to it, and that key must match the Java method exactly, or the
		/// lookup fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchPushPayload", typeof (BatchPushPayload));

		/// <summary>
		/// Raw jclass handle of the Java class, read from the same member table.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java instance; transfer states whether the
		/// wrapper takes over the JNI reference. No public constructor exists, so instances come
		/// from Java or from the static factories.
		/// </summary>
		protected BatchPushPayload (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached callback delegate for getActions, created on the first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_getActions;
#pragma warning disable 0169
		/// <summary>
		/// Located by the name given in the getter's Register attribute. The null check means the
		/// wrapper delegate is built once and then returned on every later call.
		/// </summary>
		static Delegate GetGetActionsHandler ()
		{
			if (cb_getActions == null)
				cb_getActions = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetActions));
			return cb_getActions;
		}

		/// <summary>
		/// Entry point when Java calls getActions on an object with a managed peer. DoNotTransfer
		/// is used because the incoming reference still belongs to the caller. The virtual Actions
		/// property is read so an override applies, and the result is returned as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GetActions (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaList<global::Com.Batch.Android.BatchNotificationAction>.ToLocalJniHandle (__this.Actions);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getActions and wraps the returned java.util.List as a JavaList.
		/// TransferLocalRef hands the returned local reference to the wrapper, so it is not deleted
		/// separately here.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Batch.Android.BatchNotificationAction> Actions {
			[Register ("getActions", "()Ljava/util/List;", "GetGetActionsHandler")]
			get {
				const string __id = "getActions.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<global::Com.Batch.Android.BatchNotificationAction>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for getChannel; same lazy pattern as the Actions handler.
		/// </summary>
		static Delegate cb_getChannel;
#pragma warning disable 0169
		static Delegate GetGetChannelHandler ()
		{
			if (cb_getChannel == null)
				cb_getChannel = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetChannel));
			return cb_getChannel;
		}

		/// <summary>
		/// Converts the managed Channel string into a new Java string local reference for the Java
		/// caller.
		/// </summary>
		static IntPtr n_GetChannel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Channel);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the Java string result and converts it to a managed string. TransferLocalRef lets
		/// the conversion release the local reference it received.
		/// </summary>
		public virtual unsafe string Channel {
			[Register ("getChannel", "()Ljava/lang/String;", "GetGetChannelHandler")]
			get {
				const string __id = "getChannel.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback delegate for getDeeplink, built on first use.
		/// </summary>
		static Delegate cb_getDeeplink;
#pragma warning disable 0169
		static Delegate GetGetDeeplinkHandler ()
		{
			if (cb_getDeeplink == null)
				cb_getDeeplink = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetDeeplink));
			return cb_getDeeplink;
		}

		/// <summary>
		/// Java-side entry for getDeeplink; returns a new Java string made from the managed
		/// property.
		/// </summary>
		static IntPtr n_GetDeeplink (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Deeplink);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same string marshalling as Channel, applied to the Java getDeeplink method.
		/// </summary>
		public virtual unsafe string Deeplink {
			[Register ("getDeeplink", "()Ljava/lang/String;", "GetGetDeeplinkHandler")]
			get {
				const string __id = "getDeeplink.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback delegate for getGroup, built on first use.
		/// </summary>
		static Delegate cb_getGroup;
#pragma warning disable 0169
		static Delegate GetGetGroupHandler ()
		{
			if (cb_getGroup == null)
				cb_getGroup = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetGroup));
			return cb_getGroup;
		}

		/// <summary>
		/// Java-side entry for getGroup; returns a new Java string made from the managed property.
		/// </summary>
		static IntPtr n_GetGroup (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Group);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same string marshalling as Channel, applied to the Java getGroup method.
		/// </summary>
		public virtual unsafe string Group {
			[Register ("getGroup", "()Ljava/lang/String;", "GetGetGroupHandler")]
			get {
				const string __id = "getGroup.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate of the boolean-returning marshal shape (the Z in the signature), used by
		/// the hasBigPicture callback.
		/// </summary>
		static Delegate cb_hasBigPicture;
#pragma warning disable 0169
		static Delegate GetHasBigPictureHandler ()
		{
			if (cb_hasBigPicture == null)
				cb_hasBigPicture = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_HasBigPicture));
			return cb_hasBigPicture;
		}

		/// <summary>
		/// Returns the managed value directly, because a Java boolean needs no handle conversion.
		/// </summary>
		static bool n_HasBigPicture (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasBigPicture;
		}
#pragma warning restore 0169

		/// <summary>
		/// The boolean call returns a plain value, so unlike the object getters no reference has to
		/// be released.
		/// </summary>
		public virtual unsafe bool HasBigPicture {
			[Register ("hasBigPicture", "()Z", "GetHasBigPictureHandler")]
			get {
				const string __id = "hasBigPicture.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Callback delegate for hasCustomLargeIcon, built on first use.
		/// </summary>
		static Delegate cb_hasCustomLargeIcon;
#pragma warning disable 0169
		static Delegate GetHasCustomLargeIconHandler ()
		{
			if (cb_hasCustomLargeIcon == null)
				cb_hasCustomLargeIcon = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_HasCustomLargeIcon));
			return cb_hasCustomLargeIcon;
		}

		/// <summary>
		/// Java-side entry for hasCustomLargeIcon; reads the virtual property on the managed peer.
		/// </summary>
		static bool n_HasCustomLargeIcon (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasCustomLargeIcon;
		}
#pragma warning restore 0169

		/// <summary>
		/// Direct boolean call to the Java hasCustomLargeIcon method.
		/// </summary>
		public virtual unsafe bool HasCustomLargeIcon {
			[Register ("hasCustomLargeIcon", "()Z", "GetHasCustomLargeIconHandler")]
			get {
				const string __id = "hasCustomLargeIcon.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Callback delegate for hasDeeplink, built on first use.
		/// </summary>
		static Delegate cb_hasDeeplink;
#pragma warning disable 0169
		static Delegate GetHasDeeplinkHandler ()
		{
			if (cb_hasDeeplink == null)
				cb_hasDeeplink = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_HasDeeplink));
			return cb_hasDeeplink;
		}

		/// <summary>
		/// Java-side entry for hasDeeplink; reads the virtual property on the managed peer.
		/// </summary>
		static bool n_HasDeeplink (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasDeeplink;
		}
#pragma warning restore 0169

		/// <summary>
		/// Direct boolean call to the Java hasDeeplink method.
		/// </summary>
		public virtual unsafe bool HasDeeplink {
			[Register ("hasDeeplink", "()Z", "GetHasDeeplinkHandler")]
			get {
				const string __id = "hasDeeplink.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Callback delegate for hasLandingMessage, built on first use.
		/// </summary>
		static Delegate cb_hasLandingMessage;
#pragma warning disable 0169
		static Delegate GetHasLandingMessageHandler ()
		{
			if (cb_hasLandingMessage == null)
				cb_hasLandingMessage = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_HasLandingMessage));
			return cb_hasLandingMessage;
		}

		/// <summary>
		/// Java-side entry for hasLandingMessage; reads the virtual property on the managed peer.
		/// </summary>
		static bool n_HasLandingMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasLandingMessage;
		}
#pragma warning restore 0169

		/// <summary>
		/// Direct boolean call to the Java hasLandingMessage method.
		/// </summary>
		public virtual unsafe bool HasLandingMessage {
			[Register ("hasLandingMessage", "()Z", "GetHasLandingMessageHandler")]
			get {
				const string __id = "hasLandingMessage.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Callback delegate for isGroupSummary, built on first use.
		/// </summary>
		static Delegate cb_isGroupSummary;
#pragma warning disable 0169
		static Delegate GetIsGroupSummaryHandler ()
		{
			if (cb_isGroupSummary == null)
				cb_isGroupSummary = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsGroupSummary));
			return cb_isGroupSummary;
		}

		/// <summary>
		/// Java-side entry for isGroupSummary; reads the virtual property on the managed peer.
		/// </summary>
		static bool n_IsGroupSummary (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsGroupSummary;
		}
#pragma warning restore 0169

		/// <summary>
		/// Direct boolean call to the Java isGroupSummary method.
		/// </summary>
		public virtual unsafe bool IsGroupSummary {
			[Register ("isGroupSummary", "()Z", "GetIsGroupSummaryHandler")]
			get {
				const string __id = "isGroupSummary.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Callback delegate for getLandingMessage, built on first use.
		/// </summary>
		static Delegate cb_getLandingMessage;
#pragma warning disable 0169
		static Delegate GetGetLandingMessageHandler ()
		{
			if (cb_getLandingMessage == null)
				cb_getLandingMessage = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetLandingMessage));
			return cb_getLandingMessage;
		}

		/// <summary>
		/// Turns the managed message object back into a new local JNI reference; a null property
		/// becomes a zero handle, which Java sees as null.
		/// </summary>
		static IntPtr n_GetLandingMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LandingMessage);
		}
#pragma warning restore 0169

		/// <summary>
		/// Wraps the returned Java object as a managed peer and takes ownership of the local
		/// reference. If Java returns null, the handle is zero and GetObject yields null.
		/// </summary>
		public virtual unsafe global::Com.Batch.Android.BatchMessage LandingMessage {
			[Register ("getLandingMessage", "()Lcom/batch/android/BatchMessage;", "GetGetLandingMessageHandler")]
			get {
				const string __id = "getLandingMessage.()Lcom/batch/android/BatchMessage;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getPriority;
		/// <summary>
		/// Marked obsolete like the property it serves, so its use of the obsolete Priority inside
		/// this obsolete context raises no warning.
		/// </summary>
		[global::System.Obsolete]
#pragma warning disable 0169
		static Delegate GetGetPriorityHandler ()
		{
			if (cb_getPriority == null)
				cb_getPriority = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetPriority));
			return cb_getPriority;
		}

		/// <summary>
		/// Obsolete for the same reason as its handler factory: it reads the obsolete Priority
		/// property.
		/// </summary>
		[global::System.Obsolete]
		static int n_GetPriority (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Priority;
		}
#pragma warning restore 0169

		/// <summary>
		/// Deprecated on the Java side and flagged obsolete here. The getter still makes a plain
		/// int call through the member table.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		public virtual unsafe int Priority {
			[Register ("getPriority", "()I", "GetGetPriorityHandler")]
			get {
				const string __id = "getPriority.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Callback delegate for getPushBundle, built on first use.
		/// </summary>
		static Delegate cb_getPushBundle;
#pragma warning disable 0169
		static Delegate GetGetPushBundleHandler ()
		{
			if (cb_getPushBundle == null)
				cb_getPushBundle = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPushBundle));
			return cb_getPushBundle;
		}

		/// <summary>
		/// Returns the managed Bundle as a new local reference for the Java caller, or a zero
		/// handle for null.
		/// </summary>
		static IntPtr n_GetPushBundle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.PushBundle);
		}
#pragma warning restore 0169

		/// <summary>
		/// Wraps the Java Bundle returned by getPushBundle as a managed Bundle peer, taking
		/// ownership of the local reference.
		/// </summary>
		public virtual unsafe global::Android.OS.Bundle PushBundle {
			[Register ("getPushBundle", "()Landroid/os/Bundle;", "GetGetPushBundleHandler")]
			get {
				const string __id = "getPushBundle.()Landroid/os/Bundle;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback delegate for getBigPictureURL, whose marshal shape takes one object argument
		/// and returns an object.
		/// </summary>
		static Delegate cb_getBigPictureURL_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetBigPictureURL_Landroid_content_Context_Handler ()
		{
			if (cb_getBigPictureURL_Landroid_content_Context_ == null)
				cb_getBigPictureURL_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetBigPictureURL_Landroid_content_Context_));
			return cb_getBigPictureURL_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps both the receiver and the incoming Context without taking ownership, then returns
		/// the managed result as a new Java string.
		/// </summary>
		static IntPtr n_GetBigPictureURL_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetBigPictureURL (context));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the Context as a single stack-allocated JNI argument, with null sent as a zero
		/// handle. GC.KeepAlive keeps the Context wrapper reachable until the Java call returns, so
		/// its handle stays valid for the whole call.
		/// </summary>
		[Register ("getBigPictureURL", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetBigPictureURL_Landroid_content_Context_Handler")]
		public virtual unsafe string GetBigPictureURL (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* __o = stackalloc JniArgumentValue [1];
				__o [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				const string __id = "getBigPictureURL.(Landroid/content/Context;)Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __o);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive ((context));
			}
		}

		/// <summary>
		/// Callback delegate for getCustomLargeIconURL, the same shape as the big-picture one.
		/// </summary>
		static Delegate cb_getCustomLargeIconURL_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetCustomLargeIconURL_Landroid_content_Context_Handler ()
		{
			if (cb_getCustomLargeIconURL_Landroid_content_Context_ == null)
				cb_getCustomLargeIconURL_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetCustomLargeIconURL_Landroid_content_Context_));
			return cb_getCustomLargeIconURL_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-side entry that marshals the Context argument and returns the managed URL as a Java
		/// string.
		/// </summary>
		static IntPtr n_GetCustomLargeIconURL_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.GetCustomLargeIconURL (context));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same argument marshalling and KeepAlive pattern as GetBigPictureURL, targeting
		/// getCustomLargeIconURL.
		/// </summary>
		[Register ("getCustomLargeIconURL", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetCustomLargeIconURL_Landroid_content_Context_Handler")]
		public virtual unsafe string GetCustomLargeIconURL (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* __o = stackalloc JniArgumentValue [1];
				__o [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				const string __id = "getCustomLargeIconURL.(Landroid/content/Context;)Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __o);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive ((context));
			}
		}

		/// <summary>
		/// Static factory with an empty handler name, so no Java callback exists and the method
		/// cannot be overridden. It calls the Java static method and wraps the returned payload,
		/// yielding null for a zero handle.
		/// </summary>
		[Register ("payloadFromBundle", "(Landroid/os/Bundle;)Lcom/batch/android/BatchPushPayload;", "")]
		public static unsafe global::Com.Batch.Android.BatchPushPayload PayloadFromBundle (global::Android.OS.Bundle bundle)
		{
			try {
				JniArgumentValue* __o = stackalloc JniArgumentValue [1];
				__o [0] = new JniArgumentValue ((bundle == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bundle).Handle);
				const string __id = "payloadFromBundle.(Landroid/os/Bundle;)Lcom/batch/android/BatchPushPayload;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __o);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive ((bundle));
			}
		}

		/// <summary>
		/// Static factory that reads a payload from receiver extras; the Bundle is marshalled and
		/// kept alive exactly as in PayloadFromBundle.
		/// </summary>
		[Register ("payloadFromReceiverExtras", "(Landroid/os/Bundle;)Lcom/batch/android/BatchPushPayload;", "")]
		public static unsafe global::Com.Batch.Android.BatchPushPayload PayloadFromReceiverExtras (global::Android.OS.Bundle extras)
		{
			try {
				JniArgumentValue* __o = stackalloc JniArgumentValue [1];
				__o [0] = new JniArgumentValue ((extras == null) ? IntPtr.Zero : ((global::Java.Lang.Object) extras).Handle);
				const string __id = "payloadFromReceiverExtras.(Landroid/os/Bundle;)Lcom/batch/android/BatchPushPayload;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __o);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive ((extras));
			}
		}

		/// <summary>
		/// Static factory that reads a payload from a receiver Intent; the Intent is held alive
		/// until the Java call returns.
		/// </summary>
		[Register ("payloadFromReceiverIntent", "(Landroid/content/Intent;)Lcom/batch/android/BatchPushPayload;", "")]
		public static unsafe global::Com.Batch.Android.BatchPushPayload PayloadFromReceiverIntent (global::Android.Content.Intent intent)
		{
			try {
				JniArgumentValue* __o = stackalloc JniArgumentValue [1];
				__o [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				const string __id = "payloadFromReceiverIntent.(Landroid/content/Intent;)Lcom/batch/android/BatchPushPayload;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __o);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive ((intent));
			}
		}

		/// <summary>
		/// Callback delegate for writeToBundle, of the void shape with one object argument.
		/// </summary>
		static Delegate cb_writeToBundle_Landroid_os_Bundle_;
#pragma warning disable 0169
		static Delegate GetWriteToBundle_Landroid_os_Bundle_Handler ()
		{
			if (cb_writeToBundle_Landroid_os_Bundle_ == null)
				cb_writeToBundle_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_WriteToBundle_Landroid_os_Bundle_));
			return cb_writeToBundle_Landroid_os_Bundle_;
		}

		/// <summary>
		/// Java-side entry: wraps the Bundle argument without taking ownership and passes it to the
		/// virtual method, which writes into the caller's Bundle.
		/// </summary>
		static void n_WriteToBundle_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bundle)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Bundle bundle = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_bundle, JniHandleOwnership.DoNotTransfer);
			__this.WriteToBundle (bundle);
		}
#pragma warning restore 0169

		/// <summary>
		/// Void call with one argument; the Bundle is supplied by the caller and filled in place,
		/// so there is no return value to convert.
		/// </summary>
		[Register ("writeToBundle", "(Landroid/os/Bundle;)V", "GetWriteToBundle_Landroid_os_Bundle_Handler")]
		public virtual unsafe void WriteToBundle (global::Android.OS.Bundle bundle)
		{
			try {
				JniArgumentValue* __o = stackalloc JniArgumentValue [1];
				__o [0] = new JniArgumentValue ((bundle == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bundle).Handle);
				const string __id = "writeToBundle.(Landroid/os/Bundle;)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __o);
			} finally {
				GC.KeepAlive ((bundle));
			}
		}

		/// <summary>
		/// Callback delegate for writeToIntentExtras, built on first use.
		/// </summary>
		static Delegate cb_writeToIntentExtras_Landroid_content_Intent_;
#pragma warning disable 0169
		static Delegate GetWriteToIntentExtras_Landroid_content_Intent_Handler ()
		{
			if (cb_writeToIntentExtras_Landroid_content_Intent_ == null)
				cb_writeToIntentExtras_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_WriteToIntentExtras_Landroid_content_Intent_));
			return cb_writeToIntentExtras_Landroid_content_Intent_;
		}

		/// <summary>
		/// Java-side entry: wraps the Intent argument without taking ownership and calls the
		/// virtual method.
		/// </summary>
		static void n_WriteToIntentExtras_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent)
		{
			global::Com.Batch.Android.BatchPushPayload __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushPayload> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			__this.WriteToIntentExtras (intent);
		}
#pragma warning restore 0169

		/// <summary>
		/// Writes the payload into the given Intent's extras through the Java method. The Intent is
		/// kept alive for the duration of the call.
		/// </summary>
		[Register ("writeToIntentExtras", "(Landroid/content/Intent;)V", "GetWriteToIntentExtras_Landroid_content_Intent_Handler")]
		public virtual unsafe void WriteToIntentExtras (global::Android.Content.Intent intent)
		{
			try {
				JniArgumentValue* __o = stackalloc JniArgumentValue [1];
				__o [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				const string __id = "writeToIntentExtras.(Landroid/content/Intent;)V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __o);
			} finally {
				GC.KeepAlive ((intent));
			}
		}

		/// <summary>
		/// Wraps the Java nested exception class; the "$" in the JNI name marks a nested class. It
		/// derives from Java.Lang.Exception, so it can be thrown and caught as a Java throwable.
		/// </summary>
		[global::Android.Runtime.Register ("com/batch/android/BatchPushPayload$ParsingException", DoNotGenerateAcw=true)]
		public class ParsingException : global::Java.Lang.Exception {
			/// <summary>
			/// Member table of the nested class, separate from the outer type's table because
			/// method IDs are per class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchPushPayload$ParsingException", typeof (ParsingException));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java exception instance; transfer decides who owns the reference.
			/// </summary>
			protected ParsingException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// The base call with a zero handle creates no Java object yet. If Handle is already
			/// set, the Java object came first and construction stops there. Otherwise
			/// StartCreateInstance allocates the Java object for the actual runtime type, and
			/// SetHandle registers the peer before FinishCreateInstance runs the Java constructor.
			/// </summary>
			[Register (".ctor", "()V", "")]
			public unsafe ParsingException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "()V";

				if (Handle != IntPtr.Zero)
					return;

				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			[Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe ParsingException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Key for the one-string Java constructor, in the same start/set/finish order as
				// the parameterless constructor.
				const string __id = "(Ljava/lang/String;)V";

				if (Handle != IntPtr.Zero)
					return;

				// Creates a Java string local reference for the message. It is deleted in finally
				// whether or not construction succeeds, so it never outlives this call.
				IntPtr native_message = JNIEnv.NewString (message);
				try {
					JniArgumentValue* __o = stackalloc JniArgumentValue [1];
					__o [0] = new JniArgumentValue (native_message);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __o);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __o);
				} finally {
					JNIEnv.DeleteLocalRef (native_message);
				}
			}

			/// <summary>
			/// Constructor that takes a message and a cause. Both are marshalled into a two-slot
			/// argument array before the same creation steps.
			/// </summary>
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
			public unsafe ParsingException (string message, global::Java.Lang.Throwable cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(Ljava/lang/String;Ljava/lang/Throwable;)V";

				if (Handle != IntPtr.Zero)
					return;

				IntPtr native_message = JNIEnv.NewString (message);
				try {
					JniArgumentValue* __o = stackalloc JniArgumentValue [2];
					__o [0] = new JniArgumentValue (native_message);
					// A null cause is sent as a zero handle, which Java receives as null.
					__o [1] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : cause.Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __o);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __o);
				} finally {
					JNIEnv.DeleteLocalRef (native_message);
					// Keeps the cause wrapper reachable until the Java constructor has used its
					// handle.
					GC.KeepAlive ((cause));
				}
			}
		}
	}
}


#pragma warning restore 0169
