/*
 * Wraps the Java class com/batch/android/BatchPushData, which is marked obsolete here. An instance
 * is built from an Android Context and an Intent and offers three string getters and three boolean
 * checks. Each property works in two directions. The getter calls the Java method virtually
 * through _members. A static n_ callback and a lazily cached delegate let Java reach a C# subclass
 * override. The Register attribute on each getter names the handler method that returns that
 * delegate, so the getter and its handler are linked only by that string. Everything depends on
 * the static _members table bound to the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android;

// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushData']"
[Obsolete ("This class is obsoleted in this android platform")]
[global::Android.Runtime.Register ("com/batch/android/BatchPushData", DoNotGenerateAcw=true)]
public partial class BatchPushData : global::Java.Lang.Object {

	/// <summary>
	/// JNI class handle for this type; the new modifier hides the one inherited from
	/// Java.Lang.Object.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// The base class's JNI helpers use this table, so calls resolve against BatchPushData.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Java class handle from the same table as ThresholdType, keeping the two consistent.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// The invoke helpers compare the object's runtime type with this value; for a C# subclass they
	/// call this Java class's method directly, so an override that calls base does not loop back
	/// into itself.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java object; transfer tells whether this wrapper owns javaReference.
	/// </summary>
	protected BatchPushData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushData']/constructor[@name='BatchPushData' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.Intent']]"
	[Register (".ctor", "(Landroid/content/Context;Landroid/content/Intent;)V", "")]
	public unsafe BatchPushData (global::Android.Content.Context? context, global::Android.Content.Intent? intent) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// If Java began construction and the handle is already set, no second Java object may be
		// created.
		if (Handle != IntPtr.Zero)
			return;

		try {
			// Two argument slots in the order of the JNI signature: Context first, then Intent.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null context is passed to Java as a null reference instead of failing here; the
			// Java constructor decides what happens next.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// The intent is passed by raw handle in the same way as the context.
			__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
			// Passing the runtime type means a C# subclass creates an instance of its own Java
			// counterpart class.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/content/Intent;)V", ((object) this).GetType (), __args);
			// The handle must be stored before FinishCreateInstance runs the Java constructor on
			// it.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// FinishCreateInstance receives the same signature and arguments as
			// StartCreateInstance.
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/content/Intent;)V", this, __args);
		} finally {
			// KeepAlive keeps both wrappers reachable until Java has used their raw handles in
			// __args; without it the collector could finalize one while its handle is still in
			// use.
			global::System.GC.KeepAlive (context);
			global::System.GC.KeepAlive (intent);
		}
	}

	/// <summary>
	/// Holds the callback delegate in a static field so it is not collected while Java keeps a
	/// pointer to it.
	/// </summary>
	static Delegate? cb_getBigPictureURL;
#pragma warning disable 0169
	/// <summary>
	/// Named by the Register attribute on BigPictureURL; it creates the delegate on first request
	/// and returns the cached one after that.
	/// </summary>
	static Delegate GetGetBigPictureURLHandler ()
	{
		if (cb_getBigPictureURL == null)
			cb_getBigPictureURL = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBigPictureURL);
		return cb_getBigPictureURL;
	}

	/// <summary>
	/// Java calls this when a C# subclass overrides BigPictureURL. It finds the managed wrapper for
	/// native__this without taking ownership and reads the property.
	/// </summary>
	static IntPtr n_GetBigPictureURL (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The virtual property reaches the subclass override; the result goes back to Java as a
		// new string reference.
		return JNIEnv.NewString (__this.BigPictureURL);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushData']/method[@name='getBigPictureURL' and count(parameter)=0]"
	public virtual unsafe string? BigPictureURL {
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
		[Register ("getBigPictureURL", "()Ljava/lang/String;", "GetGetBigPictureURLHandler")]
		get {
			const string __id = "getBigPictureURL.()Ljava/lang/String;";
			// Dispatched according to ThresholdType, so an override that calls base reaches the
			// Java getBigPictureURL.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetString converts the returned local reference to a C# string and frees it; a null
			// Java string gives null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Static cache for the getCustomLargeIconURL callback delegate, kept alive for the same reason
	/// as cb_getBigPictureURL.
	/// </summary>
	static Delegate? cb_getCustomLargeIconURL;
#pragma warning disable 0169
	/// <summary>
	/// Returns the delegate named by CustomLargeIconURL's Register attribute, creating it on first
	/// use.
	/// </summary>
	static Delegate GetGetCustomLargeIconURLHandler ()
	{
		if (cb_getCustomLargeIconURL == null)
			cb_getCustomLargeIconURL = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCustomLargeIconURL);
		return cb_getCustomLargeIconURL;
	}

	/// <summary>
	/// Callback for a C# override of CustomLargeIconURL; it mirrors n_GetBigPictureURL.
	/// </summary>
	static IntPtr n_GetCustomLargeIconURL (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.CustomLargeIconURL);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushData']/method[@name='getCustomLargeIconURL' and count(parameter)=0]"
	public virtual unsafe string? CustomLargeIconURL {
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
		[Register ("getCustomLargeIconURL", "()Ljava/lang/String;", "GetGetCustomLargeIconURLHandler")]
		get {
			const string __id = "getCustomLargeIconURL.()Ljava/lang/String;";
			// Same call-and-convert steps as BigPictureURL, for getCustomLargeIconURL.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Static cache for the getDeeplink callback delegate.
	/// </summary>
	static Delegate? cb_getDeeplink;
#pragma warning disable 0169
	/// <summary>
	/// Returns the delegate named by Deeplink's Register attribute, creating it on first use.
	/// </summary>
	static Delegate GetGetDeeplinkHandler ()
	{
		if (cb_getDeeplink == null)
			cb_getDeeplink = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeeplink);
		return cb_getDeeplink;
	}

	/// <summary>
	/// Callback for a C# override of Deeplink; it mirrors n_GetBigPictureURL.
	/// </summary>
	static IntPtr n_GetDeeplink (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.Deeplink);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushData']/method[@name='getDeeplink' and count(parameter)=0]"
	public virtual unsafe string? Deeplink {
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
		[Register ("getDeeplink", "()Ljava/lang/String;", "GetGetDeeplinkHandler")]
		get {
			const string __id = "getDeeplink.()Ljava/lang/String;";
			// Same call-and-convert steps as BigPictureURL, for getDeeplink.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Static cache for the hasBigPicture callback delegate.
	/// </summary>
	static Delegate? cb_hasBigPicture;
#pragma warning disable 0169
	/// <summary>
	/// Returns the delegate named by HasBigPicture's Register attribute, creating it on first use.
	/// </summary>
	static Delegate GetHasBigPictureHandler ()
	{
		if (cb_hasBigPicture == null)
			cb_hasBigPicture = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasBigPicture);
		return cb_hasBigPicture;
	}

	/// <summary>
	/// Boolean version of the callback: the value goes back to Java directly, with no string or
	/// reference to create.
	/// </summary>
	static bool n_HasBigPicture (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.HasBigPicture;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushData']/method[@name='hasBigPicture' and count(parameter)=0]"
	public virtual unsafe bool HasBigPicture {
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
		[Register ("hasBigPicture", "()Z", "GetHasBigPictureHandler")]
		get {
			const string __id = "hasBigPicture.()Z";
			// A boolean JNI call leaves no local reference behind, so the result is returned as it
			// is.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}
	}

	/// <summary>
	/// Static cache for the hasCustomLargeIcon callback delegate.
	/// </summary>
	static Delegate? cb_hasCustomLargeIcon;
#pragma warning disable 0169
	/// <summary>
	/// Returns the delegate named by HasCustomLargeIcon's Register attribute, creating it on first
	/// use.
	/// </summary>
	static Delegate GetHasCustomLargeIconHandler ()
	{
		if (cb_hasCustomLargeIcon == null)
			cb_hasCustomLargeIcon = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasCustomLargeIcon);
		return cb_hasCustomLargeIcon;
	}

	/// <summary>
	/// Callback for a C# override of HasCustomLargeIcon; it mirrors n_HasBigPicture.
	/// </summary>
	static bool n_HasCustomLargeIcon (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.HasCustomLargeIcon;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushData']/method[@name='hasCustomLargeIcon' and count(parameter)=0]"
	public virtual unsafe bool HasCustomLargeIcon {
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
		[Register ("hasCustomLargeIcon", "()Z", "GetHasCustomLargeIconHandler")]
		get {
			const string __id = "hasCustomLargeIcon.()Z";
			// Same boolean call as HasBigPicture, for hasCustomLargeIcon.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}
	}

	/// <summary>
	/// Static cache for the hasDeeplink callback delegate.
	/// </summary>
	static Delegate? cb_hasDeeplink;
#pragma warning disable 0169
	/// <summary>
	/// Returns the delegate named by HasDeeplink's Register attribute, creating it on first use.
	/// </summary>
	static Delegate GetHasDeeplinkHandler ()
	{
		if (cb_hasDeeplink == null)
			cb_hasDeeplink = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasDeeplink);
		return cb_hasDeeplink;
	}

	/// <summary>
	/// Callback for a C# override of HasDeeplink; it mirrors n_HasBigPicture.
	/// </summary>
	static bool n_HasDeeplink (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.HasDeeplink;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushData']/method[@name='hasDeeplink' and count(parameter)=0]"
	public virtual unsafe bool HasDeeplink {
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
		[Register ("hasDeeplink", "()Z", "GetHasDeeplinkHandler")]
		get {
			const string __id = "hasDeeplink.()Z";
			// Same boolean call as HasBigPicture, for hasDeeplink.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}
	}

	/// <summary>
	/// Binds the Java class name to this type; every getter, callback and constructor above depends
	/// on it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchPushData", typeof (BatchPushData));
}
