/*
 * Exposes the Java class com/batch/android/json/JSONTokener to managed code as a thin binding
 * wrapper that forwards every call to Java. Each public method builds a stack array of JNI
 * arguments and invokes the Java method through the shared _members table, looking it up by a
 * "name.signature" key. Strings cross the boundary as temporary local references, which are
 * deleted afterwards. For each virtual method, a static Get…Handler lazily creates and caches a
 * delegate to an n_ callback. When Java calls that method on a managed subclass, the callback
 * dispatches to the C# override. A Java instance must exist, through the string constructor or the
 * handle constructor, before any instance method is called.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android.Json {

/// <summary>
/// DoNotGenerateAcw=true stops an Android callable wrapper from being generated for this type,
/// since it binds a Java class that already exists.
/// </summary>
[global::Android.Runtime.Register ("com/batch/android/json/JSONTokener", DoNotGenerateAcw=true)]
public class JSONTokener : global::Java.Lang.Object {
	/// <summary>
	/// Shared by every member below, this binds the Java class name to this managed type and
	/// resolves method IDs from the __id strings.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/json/JSONTokener", typeof (JSONTokener));

	/// <summary>
	/// Handle of the Java class object, taken from the peer type that _members has resolved.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Reports the same class handle as class_ref to the Java.Lang.Object base.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Reports the managed type that _members was created with to the base class, pairing with
	/// ThresholdClass.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Used by the runtime to wrap a Java object that already exists; transfer says whether this
	/// wrapper takes over the given reference or leaves it with the caller.
	/// </summary>
	protected JSONTokener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <summary>
	/// Creates a new Java tokener over the given text, passing the actual runtime type so that a
	/// managed subclass gets its own Java peer.
	/// </summary>
	[Register (".ctor", "(Ljava/lang/String;)V", "")]
	public unsafe JSONTokener (string @in) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "(Ljava/lang/String;)V";

		// A non-zero Handle means a Java peer is already bound, so returning here avoids creating
		// a second Java object.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;

		IntPtr native__in = JNIEnv.NewString (@in);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native__in);
			// StartCreateInstance allocates the Java object, and FinishCreateInstance then runs
			// the constructor with the same arguments; SetHandle binds this wrapper to the new
			// object between the two calls.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		} finally {
			// The temporary Java string was only needed for the constructor call, and it is
			// released even if construction throws.
			JNIEnv.DeleteLocalRef (native__in);
		}
	}

	/// <summary>
	/// Cached delegate for the Java-to-managed Back callback; it stays null until the runtime first
	/// asks for the handler.
	/// </summary>
	static Delegate cb_back;
	static Delegate GetBackHandler ()
	{
		if (cb_back == null)
			cb_back = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_V (n_Back));
		return cb_back;
	}

	/// <summary>
	/// Entry point for Java. DoNotTransfer borrows the caller's this reference without taking
	/// ownership, and the call goes through the virtual Back so that any override runs.
	/// </summary>
	static void n_Back (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.Back ();
	}

	/// <summary>
	/// Passes null as the argument array because the Java signature ()V takes no parameters.
	/// </summary>
	[Register ("back", "()V", "GetBackHandler")]
	public virtual unsafe void Back ()
	{
		const string __id = "back.()V";
		_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
	}

	/// <summary>
	/// This method is static, so it has no handler or n_ callback and cannot be overridden. The
	/// char becomes the single JNI argument, and the Java int result is returned unchanged.
	/// </summary>
	[Register ("dehexchar", "(C)I", "")]
	public static unsafe int Dehexchar (char hex)
	{
		const string __id = "dehexchar.(C)I";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (hex);
		var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
		return __rm;
	}

	static Delegate cb_more;
	static Delegate GetMoreHandler ()
	{
		if (cb_more == null)
			cb_more = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_More));
		return cb_more;
	}

	/// <summary>
	/// Returns the boolean from the possibly overridden More directly to Java.
	/// </summary>
	static bool n_More (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.More ();
	}

	[Register ("more", "()Z", "GetMoreHandler")]
	public virtual unsafe bool More ()
	{
		// The key pairs the Java method name with its JNI signature; Java reports the answer as a
		// boolean.
		const string __id = "more.()Z";
		var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		return __rm;
	}

	static Delegate cb_next;
	static Delegate GetNextHandler ()
	{
		if (cb_next == null)
			cb_next = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_C (n_Next));
		return cb_next;
	}

	static char n_Next (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.Next ();
	}

	/// <summary>
	/// The overloads of next have distinct JNI signatures ()C, (C)C and (I)Ljava/lang/String;, so
	/// each needs its own cache field and handler name.
	/// </summary>
	[Register ("next", "()C", "GetNextHandler")]
	public virtual unsafe char Next ()
	{
		const string __id = "next.()C";
		var __rm = _members.InstanceMethods.InvokeVirtualCharMethod (__id, this, null);
		return __rm;
	}

	static Delegate cb_next_C;
	static Delegate GetNext_CHandler ()
	{
		if (cb_next_C == null)
			cb_next_C = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPC_C (n_Next_C));
		return cb_next_C;
	}

	static char n_Next_C (IntPtr jnienv, IntPtr native__this, char c)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.Next (c);
	}

	/// <summary>
	/// Passes c as the one JNI char argument and returns the char that Java produces.
	/// </summary>
	[Register ("next", "(C)C", "GetNext_CHandler")]
	public virtual unsafe char Next (char c)
	{
		const string __id = "next.(C)C";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (c);
		var __rm = _members.InstanceMethods.InvokeVirtualCharMethod (__id, this, __args);
		return __rm;
	}

	static Delegate cb_next_I;
	static Delegate GetNext_IHandler ()
	{
		if (cb_next_I == null)
			cb_next_I = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPI_L (n_Next_I));
		return cb_next_I;
	}

	/// <summary>
	/// The managed string result is turned into a new Java string local reference, which becomes
	/// the value returned to Java.
	/// </summary>
	static IntPtr n_Next_I (IntPtr jnienv, IntPtr native__this, int length)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.NewString (__this.Next (length));
	}

	/// <summary>
	/// The object reference from Java is converted to a managed string, and TransferLocalRef lets
	/// GetString release that local reference.
	/// </summary>
	[Register ("next", "(I)Ljava/lang/String;", "GetNext_IHandler")]
	public virtual unsafe string Next (int length)
	{
		const string __id = "next.(I)Ljava/lang/String;";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (length);
		var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	static Delegate cb_nextClean;
	static Delegate GetNextCleanHandler ()
	{
		if (cb_nextClean == null)
			cb_nextClean = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_C (n_NextClean));
		return cb_nextClean;
	}

	/// <summary>
	/// Forwards to the overridable NextClean and hands its char result back to Java.
	/// </summary>
	static char n_NextClean (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.NextClean ();
	}

	[Register ("nextClean", "()C", "GetNextCleanHandler")]
	public virtual unsafe char NextClean ()
	{
		const string __id = "nextClean.()C";
		var __rm = _members.InstanceMethods.InvokeVirtualCharMethod (__id, this, null);
		return __rm;
	}

	static Delegate cb_nextString_C;
	static Delegate GetNextString_CHandler ()
	{
		if (cb_nextString_C == null)
			cb_nextString_C = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPC_L (n_NextString_C));
		return cb_nextString_C;
	}

	static IntPtr n_NextString_C (IntPtr jnienv, IntPtr native__this, char quote)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.NewString (__this.NextString (quote));
	}

	/// <summary>
	/// The quote character travels as a JNI char, and the Java string result is converted and its
	/// local reference released, as in Next(int).
	/// </summary>
	[Register ("nextString", "(C)Ljava/lang/String;", "GetNextString_CHandler")]
	public virtual unsafe string NextString (char quote)
	{
		const string __id = "nextString.(C)Ljava/lang/String;";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (quote);
		var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	static Delegate cb_nextTo_C;
	static Delegate GetNextTo_CHandler ()
	{
		if (cb_nextTo_C == null)
			cb_nextTo_C = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPC_L (n_NextTo_C));
		return cb_nextTo_C;
	}

	static IntPtr n_NextTo_C (IntPtr jnienv, IntPtr native__this, char excluded)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.NewString (__this.NextTo (excluded));
	}

	/// <summary>
	/// This overload takes a single char, while the overload below takes a string of characters.
	/// The two are told apart by their signatures.
	/// </summary>
	[Register ("nextTo", "(C)Ljava/lang/String;", "GetNextTo_CHandler")]
	public virtual unsafe string NextTo (char excluded)
	{
		const string __id = "nextTo.(C)Ljava/lang/String;";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (excluded);
		var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	static Delegate cb_nextTo_Ljava_lang_String_;
	static Delegate GetNextTo_Ljava_lang_String_Handler ()
	{
		if (cb_nextTo_Ljava_lang_String_ == null)
			cb_nextTo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_NextTo_Ljava_lang_String_));
		return cb_nextTo_Ljava_lang_String_;
	}

	/// <summary>
	/// The incoming string reference belongs to the Java caller, so it is read with DoNotTransfer
	/// and not released here.
	/// </summary>
	static IntPtr n_NextTo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_excluded)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var excluded = JNIEnv.GetString (native_excluded, JniHandleOwnership.DoNotTransfer);
		IntPtr __ret = JNIEnv.NewString (__this.NextTo (excluded));
		return __ret;
	}

	/// <summary>
	/// Creates a temporary Java string for excluded and deletes it in finally, even when the call
	/// or the result conversion throws.
	/// </summary>
	[Register ("nextTo", "(Ljava/lang/String;)Ljava/lang/String;", "GetNextTo_Ljava_lang_String_Handler")]
	public virtual unsafe string NextTo (string excluded)
	{
		const string __id = "nextTo.(Ljava/lang/String;)Ljava/lang/String;";
		IntPtr native_excluded = JNIEnv.NewString (excluded);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_excluded);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_excluded);
		}
	}

	static Delegate cb_nextValue;
	static Delegate GetNextValueHandler ()
	{
		if (cb_nextValue == null)
			cb_nextValue = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_NextValue));
		return cb_nextValue;
	}

	/// <summary>
	/// ToLocalJniHandle gives Java a local reference to the object returned by the possibly
	/// overridden NextValue.
	/// </summary>
	static IntPtr n_NextValue (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.NextValue ());
	}

	/// <summary>
	/// Returns a general Java.Lang.Object, and the caller must check what kind of value it is.
	/// </summary>
	[Register ("nextValue", "()Ljava/lang/Object;", "GetNextValueHandler")]
	public virtual unsafe global::Java.Lang.Object NextValue ()
	{
		const string __id = "nextValue.()Ljava/lang/Object;";
		var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
		// Wraps the returned reference as a Java.Lang.Object, taking ownership of the local
		// reference.
		return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	static Delegate cb_skipPast_Ljava_lang_String_;
	static Delegate GetSkipPast_Ljava_lang_String_Handler ()
	{
		if (cb_skipPast_Ljava_lang_String_ == null)
			cb_skipPast_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_SkipPast_Ljava_lang_String_));
		return cb_skipPast_Ljava_lang_String_;
	}

	/// <summary>
	/// Converts the borrowed thru string and passes it to the overridable SkipPast; nothing is
	/// returned to Java.
	/// </summary>
	static void n_SkipPast_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_thru)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var thru = JNIEnv.GetString (native_thru, JniHandleOwnership.DoNotTransfer);
		__this.SkipPast (thru);
	}

	/// <summary>
	/// The argument string is released in finally, and the Java method's void result produces no
	/// value.
	/// </summary>
	[Register ("skipPast", "(Ljava/lang/String;)V", "GetSkipPast_Ljava_lang_String_Handler")]
	public virtual unsafe void SkipPast (string thru)
	{
		const string __id = "skipPast.(Ljava/lang/String;)V";
		IntPtr native_thru = JNIEnv.NewString (thru);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_thru);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_thru);
		}
	}

	static Delegate cb_skipTo_C;
	static Delegate GetSkipTo_CHandler ()
	{
		if (cb_skipTo_C == null)
			cb_skipTo_C = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPC_C (n_SkipTo_C));
		return cb_skipTo_C;
	}

	/// <summary>
	/// Returns to Java the char produced by the possibly overridden SkipTo.
	/// </summary>
	static char n_SkipTo_C (IntPtr jnienv, IntPtr native__this, char to)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.SkipTo (to);
	}

	/// <summary>
	/// Sends the target char as the one argument and returns the char that Java reports.
	/// </summary>
	[Register ("skipTo", "(C)C", "GetSkipTo_CHandler")]
	public virtual unsafe char SkipTo (char to)
	{
		const string __id = "skipTo.(C)C";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (to);
		var __rm = _members.InstanceMethods.InvokeVirtualCharMethod (__id, this, __args);
		return __rm;
	}

	static Delegate cb_syntaxError_Ljava_lang_String_;
	static Delegate GetSyntaxError_Ljava_lang_String_Handler ()
	{
		if (cb_syntaxError_Ljava_lang_String_ == null)
			cb_syntaxError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_SyntaxError_Ljava_lang_String_));
		return cb_syntaxError_Ljava_lang_String_;
	}

	/// <summary>
	/// The message argument is borrowed from Java, and the resulting exception wrapper goes back to
	/// Java as a new local reference.
	/// </summary>
	static IntPtr n_SyntaxError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONTokener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
		IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SyntaxError (message));
		return __ret;
	}

	/// <summary>
	/// The shown code only wraps and returns the JSONException reference and never throws it, so a
	/// caller that wants to fail has to throw the result.
	/// </summary>
	[Register ("syntaxError", "(Ljava/lang/String;)Lcom/batch/android/json/JSONException;", "GetSyntaxError_Ljava_lang_String_Handler")]
	public virtual unsafe global::Com.Batch.Android.Json.JSONException SyntaxError (string message)
	{
		const string __id = "syntaxError.(Ljava/lang/String;)Lcom/batch/android/json/JSONException;";
		IntPtr native_message = JNIEnv.NewString (message);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_message);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef hands the returned reference to the new JSONException wrapper. The
			// finally block then frees only the temporary message string.
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONException> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_message);
		}
	}
}

}
