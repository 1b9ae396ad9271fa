/*
 * Wraps a Java-side JSON array object so .NET code can build, read, change and print it through
 * JNI. Each public method packs its arguments into a stack-allocated JniArgumentValue buffer,
 * calls the Java method named by a fixed name-plus-signature string through the shared _members
 * table, and converts the returned handle into a .NET string or managed peer. Every virtual method
 * has a matching static n_ callback and a lazily created cached delegate, reached through the
 * handler named in its Register attribute, so Java can call into a managed subclass that overrides
 * it. Local references created here are deleted in finally blocks, and GC.KeepAlive holds
 * passed-in peers until each JNI call has returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
	
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android.Json {
	/// <summary>
	/// Binds this managed class to the Java class named in the attribute; DoNotGenerateAcw=true
	/// means no Java callable wrapper is produced for this class itself, because the Java class it
	/// binds already exists on the Java side.
	/// </summary>
	[global::Android.Runtime.Register ("com/batch/android/json/JSONArray", DoNotGenerateAcw=true)]
	public class JSONArray : global::Java.Lang.Object {
		/// <summary>
		/// Shared by every instance: holds the Java class reference and caches the constructor and
		/// method IDs looked up by the __id strings below, so the class name here must match the
		/// one in the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/json/JSONArray", typeof (JSONArray));

		/// <summary>
		/// Raw JNI handle of the Java class, read from _members each time; internal, so it is
		/// reachable from code in this assembly but not from outside it.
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
		/// Used when a Java object already exists and the runtime needs a managed peer around its
		/// handle; transfer says whether this peer takes over the passed reference or leaves it
		/// with the caller.
		/// </summary>
		protected JSONArray (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// ()V is the JNI signature of the parameterless Java constructor: no arguments, void
		/// result.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe JSONArray () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A handle already set means the Java object came first, for example when Java
			// constructed an instance of a managed subclass and the runtime is now activating its
			// peer, so creating a second Java object here is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The runtime type, not JSONArray, is passed so that a managed subclass gets an
			// instance of its own Java class; Start and Finish together create the Java object and
			// run its constructor, with null meaning no arguments.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// SetHandle takes over the local reference returned by StartCreateInstance and keeps
			// its own reference, so the peer stays tied to the Java object after this
			// constructor's JNI frame ends.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// One argument of the Java tokener type, void result; a null readFrom is sent to Java as a
		/// zero handle, and what the Java constructor does with that is decided on the Java side.
		/// </summary>
		[Register (".ctor", "(Lcom/batch/android/json/JSONTokener;)V", "")]
		public unsafe JSONArray (global::Com.Batch.Android.Json.JSONTokener? readFrom) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lcom/batch/android/json/JSONTokener;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// The argument buffer lives on the stack only for this call and needs no freeing;
				// the method is unsafe because of this pointer.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The handle is borrowed from the readFrom peer rather than copied into a new
				// reference, so readFrom has to stay reachable until the Java constructor returns.
				__args [0] = new JniArgumentValue (readFrom == null ? IntPtr.Zero : ((global::Java.Lang.Object) readFrom).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// After reading Handle the method no longer touches readFrom, so without this call
				// the collector could reclaim it and release its handle while Java is still using
				// it.
				GC.KeepAlive (readFrom);
			}
		}

		/// <summary>
		/// Takes any Java object; the JNI parameter type is java.lang.Object, so nothing on the
		/// managed side narrows what may be passed, and a null array becomes a zero handle.
		/// </summary>
		[Register (".ctor", "(Ljava/lang/Object;)V", "")]
		public unsafe JSONArray (global::Java.Lang.Object? array) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/Object;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Same borrowing rule as the tokener constructor: the handle of array is used
				// directly and array is kept alive in finally.
				__args [0] = new JniArgumentValue (array == null ? IntPtr.Zero : ((global::Java.Lang.Object) array).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				GC.KeepAlive (array);
			}
		}

		/// <summary>
		/// Builds the array from JSON text, so the .NET string is first copied into a new Java
		/// string for the call.
		/// </summary>
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe JSONArray (string? json) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/String;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// NewString returns a local reference owned by this constructor (a zero handle when
			// json is null); it is deleted in finally even if the Java constructor throws, so
			// failed parses do not leave local references behind.
			IntPtr native_json = JNIEnv.NewString (json);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_json);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_json);
			}
		}

		/// <summary>
		/// The .NET ICollection stands in for the java.util.Collection parameter of the Java
		/// constructor, so it has to be turned into a Java collection first.
		/// </summary>
		[Register (".ctor", "(Ljava/util/Collection;)V", "")]
		public unsafe JSONArray (global::System.Collections.ICollection? copyFrom) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/util/Collection;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// ToLocalJniHandle converts copyFrom into a Java collection and returns a local
			// reference that this constructor owns and must delete.
			IntPtr native_copyFrom = global::Android.Runtime.JavaCollection.ToLocalJniHandle (copyFrom);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_copyFrom);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Two separate cleanups: the Java collection reference made above is freed, and
				// copyFrom itself is kept reachable until the Java call is over.
				JNIEnv.DeleteLocalRef (native_copyFrom);
				GC.KeepAlive (copyFrom);
			}
		}
	
		/// <summary>
		/// The third Register argument names the connector method further down; the runtime uses it
		/// only when a managed subclass overrides Get, to obtain the delegate that Java calls into.
		/// </summary>
		[Register ("get", "(I)Ljava/lang/Object;", "GetGet_IHandler")]
		public unsafe virtual global::Java.Lang.Object? Get (int index)
		{
			// __id joins the Java method name and its JNI signature and is the key _members uses
			// to find and cache the method ID; (I)Ljava/lang/Object; means one int in, one object
			// out.
			const string __id = "get.(I)Ljava/lang/Object;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			// When this is exactly a JSONArray the Java method is called virtually; for a managed
			// subclass it is called non-virtually, so an override that calls base.Get reaches the
			// Java code instead of looping back through n_Get_I.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef lets GetObject release the returned local reference; a zero handle
			// gives null, and a Java object that already has a managed peer gets that peer back
			// rather than a second wrapper.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	
		/// <summary>
		/// Caches the delegate for n_Get_I after its first creation; as a static field it also
		/// keeps that delegate reachable for as long as Java may call through it.
		/// </summary>
		static Delegate? cb_get_I;
#pragma warning disable 0169
		/// <summary>
		/// Called from nowhere in C#: the runtime finds it by the name written in the Register
		/// attribute above Get, and CreateDelegate wraps n_Get_I with the runtime's handling for
		/// calls that arrive from Java.
		/// </summary>
		static Delegate GetGet_IHandler ()
		{
			if (cb_get_I == null)
				cb_get_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Get_I);
			return cb_get_I;
		}
	
		/// <summary>
		/// Runs when Java calls get on an object whose peer is a managed subclass; jnienv and
		/// native__this belong to the JNI caller, hence DoNotTransfer, and the virtual Get then
		/// dispatches to the override.
		/// </summary>
		static IntPtr n_Get_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The result goes back to Java as a new local reference, which JNI frees when this
			// native call returns; a null result becomes a zero handle.
			return JNIEnv.ToLocalJniHandle (__this.Get (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (I)Z: int index in, JNI boolean out; a primitive result comes straight back from the
		/// invoke call with no reference to release, unlike the object getters.
		/// </summary>
		[Register ("getBoolean", "(I)Z", "GetGetBoolean_IHandler")]
		public unsafe virtual bool GetBoolean (int index)
		{
			const string __id = "getBoolean.(I)Z";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}
	
		/// <summary>
		/// Same caching pattern as cb_get_I, for the boolean getter's callback.
		/// </summary>
		static Delegate? cb_getBoolean_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in GetBoolean's Register attribute; the cast to _JniMarshal_PPI_Z fixes
		/// the native shape as two pointers and an int in, a boolean out.
		/// </summary>
		static Delegate GetGetBoolean_IHandler ()
		{
			if (cb_getBoolean_I == null)
				cb_getBoolean_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_GetBoolean_I);
			return cb_getBoolean_I;
		}
	
		/// <summary>
		/// Looks up the managed peer and forwards to the possibly overridden GetBoolean; the bool
		/// is returned to Java as is.
		/// </summary>
		static bool n_GetBoolean_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetBoolean (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (I)D: D is the JNI code for double, so InvokeVirtualDoubleMethod is the matching call.
		/// </summary>
		[Register ("getDouble", "(I)D", "GetGetDouble_IHandler")]
		public unsafe virtual double GetDouble (int index)
		{
			const string __id = "getDouble.(I)D";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_getDouble_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetDouble overrides; the delegate is built once and kept in
		/// cb_getDouble_I.
		/// </summary>
		static Delegate GetGetDouble_IHandler ()
		{
			if (cb_getDouble_I == null)
				cb_getDouble_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_D) n_GetDouble_I);
			return cb_getDouble_I;
		}
	
		/// <summary>
		/// Java-to-managed path for getDouble on a subclass peer; the double result needs no
		/// conversion.
		/// </summary>
		static double n_GetDouble_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetDouble (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (I)I: a plain 32-bit int comes back, so no handle conversion follows the call.
		/// </summary>
		[Register ("getInt", "(I)I", "GetGetInt_IHandler")]
		public unsafe virtual int GetInt (int index)
		{
			const string __id = "getInt.(I)I";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_getInt_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetInt; the marshal type PPI_I describes env and this pointers, an int
		/// argument and an int result.
		/// </summary>
		static Delegate GetGetInt_IHandler ()
		{
			if (cb_getInt_I == null)
				cb_getInt_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_GetInt_I);
			return cb_getInt_I;
		}
	
		/// <summary>
		/// Forwards Java's getInt to the managed override through the peer found for native__this.
		/// </summary>
		static int n_GetInt_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetInt (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Returns a nested array as a managed JSONArray; GetObject picks or creates a peer of that
		/// type for the returned handle and releases the local reference.
		/// </summary>
		[Register ("getJSONArray", "(I)Lcom/batch/android/json/JSONArray;", "GetGetJSONArray_IHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray GetJSONArray (int index)
		{
			const string __id = "getJSONArray.(I)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_getJSONArray_I;
#pragma warning disable 0169
		static Delegate GetGetJSONArray_IHandler ()
		{
			if (cb_getJSONArray_I == null)
				cb_getJSONArray_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetJSONArray_I);
			return cb_getJSONArray_I;
		}
	
		/// <summary>
		/// The JSONArray returned by the managed override is turned back into a local reference for
		/// Java.
		/// </summary>
		static IntPtr n_GetJSONArray_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetJSONArray (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Same pattern as GetJSONArray but for the Java object type, declared in the signature as
		/// com/batch/android/json/JSONObject.
		/// </summary>
		[Register ("getJSONObject", "(I)Lcom/batch/android/json/JSONObject;", "GetGetJSONObject_IHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONObject GetJSONObject (int index)
		{
			const string __id = "getJSONObject.(I)Lcom/batch/android/json/JSONObject;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_getJSONObject_I;
#pragma warning disable 0169
		static Delegate GetGetJSONObject_IHandler ()
		{
			if (cb_getJSONObject_I == null)
				cb_getJSONObject_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetJSONObject_I);
			return cb_getJSONObject_I;
		}
	
		/// <summary>
		/// Converts the managed JSONObject from the override into a JNI local reference for the
		/// Java caller.
		/// </summary>
		static IntPtr n_GetJSONObject_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetJSONObject (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// J is JNI long (64 bits), so the whole range of a C# long passes through without
		/// narrowing.
		/// </summary>
		[Register ("getLong", "(I)J", "GetGetLong_IHandler")]
		public unsafe virtual long GetLong (int index)
		{
			const string __id = "getLong.(I)J";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_getLong_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetLong; PPI_J is the marshal shape with an int in and a 64-bit result.
		/// </summary>
		static Delegate GetGetLong_IHandler ()
		{
			if (cb_getLong_I == null)
				cb_getLong_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_J) n_GetLong_I);
			return cb_getLong_I;
		}
	
		/// <summary>
		/// Forwards getLong from Java to the managed override.
		/// </summary>
		static long n_GetLong_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetLong (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Object result again, but read as text: the string getters convert the handle themselves
		/// instead of going through GetObject.
		/// </summary>
		[Register ("getString", "(I)Ljava/lang/String;", "GetGetString_IHandler")]
		public unsafe virtual string? GetString (int index)
		{
			const string __id = "getString.(I)Ljava/lang/String;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// JNIEnv.GetString copies the Java string into a .NET string and, under
			// TransferLocalRef, deletes the local reference; a null Java result gives a null
			// string.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	
		static Delegate? cb_getString_I;
#pragma warning disable 0169
		static Delegate GetGetString_IHandler ()
		{
			if (cb_getString_I == null)
				cb_getString_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetString_I);
			return cb_getString_I;
		}
	
		/// <summary>
		/// Strings go back to Java as fresh Java strings from NewString rather than through
		/// ToLocalJniHandle, matching the declared String return type; a null managed result
		/// becomes a zero handle.
		/// </summary>
		static IntPtr n_GetString_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.GetString (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (I)Z like getBoolean, but a separate Java method with its own method ID and callback.
		/// </summary>
		[Register ("isNull", "(I)Z", "GetIsNull_IHandler")]
		public unsafe virtual bool IsNull (int index)
		{
			const string __id = "isNull.(I)Z";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_isNull_I;
#pragma warning disable 0169
		static Delegate GetIsNull_IHandler ()
		{
			if (cb_isNull_I == null)
				cb_isNull_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_IsNull_I);
			return cb_isNull_I;
		}
	
		/// <summary>
		/// Forwards isNull from Java to the managed override.
		/// </summary>
		static bool n_IsNull_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsNull (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// One String in, one String out; the only method here whose argument is text.
		/// </summary>
		[Register ("join", "(Ljava/lang/String;)Ljava/lang/String;", "GetJoin_Ljava_lang_String_Handler")]
		public unsafe virtual string? Join (string? separator)
		{
			const string __id = "join.(Ljava/lang/String;)Ljava/lang/String;";
			// The separator is copied into a Java string owned by this method and freed in
			// finally.
			IntPtr native_separator = JNIEnv.NewString (separator);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_separator);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The return inside try is evaluated before finally runs, so the result string is
				// copied out before the separator reference is deleted.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_separator);
			}
		}
	
		static Delegate? cb_join_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetJoin_Ljava_lang_String_Handler ()
		{
			if (cb_join_Ljava_lang_String_ == null)
				cb_join_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Join_Ljava_lang_String_);
			return cb_join_Ljava_lang_String_;
		}
	
		/// <summary>
		/// The incoming separator handle belongs to the Java caller, so it is read with
		/// DoNotTransfer and not deleted here; only the newly created result string is handed back.
		/// </summary>
		static IntPtr n_Join_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_separator)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? separator = JNIEnv.GetString (native_separator, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.Join (separator));
			return __ret;
		}
#pragma warning restore 0169
	
		[Register ("length", "()I", "GetLengthHandler")]
		public unsafe virtual int Length ()
		{
			const string __id = "length.()I";
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
	
		static Delegate? cb_length;
#pragma warning disable 0169
		static Delegate GetLengthHandler ()
		{
			if (cb_length == null)
				cb_length = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Length);
			return cb_length;
		}
	
		/// <summary>
		/// Forwards length() from Java to the managed override; there is no index argument to
		/// translate.
		/// </summary>
		static int n_Length (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Length ();
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Same signature shape as Get, (I)Ljava/lang/Object;, but a distinct Java method with its
		/// own __id and cached callback.
		/// </summary>
		[Register ("opt", "(I)Ljava/lang/Object;", "GetOpt_IHandler")]
		public unsafe virtual global::Java.Lang.Object? Opt (int index)
		{
			const string __id = "opt.(I)Ljava/lang/Object;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	
		static Delegate? cb_opt_I;
#pragma warning disable 0169
		static Delegate GetOpt_IHandler ()
		{
			if (cb_opt_I == null)
				cb_opt_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Opt_I);
			return cb_opt_I;
		}
	
		/// <summary>
		/// Forwards opt to the override and returns its object result as a local reference.
		/// </summary>
		static IntPtr n_Opt_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Opt (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// One of two optBoolean overloads; Java tells them apart by signature, (I)Z here and (IZ)Z
		/// below, and each has its own callback, so overriding one in a subclass does not redirect
		/// the other.
		/// </summary>
		[Register ("optBoolean", "(I)Z", "GetOptBoolean_IHandler")]
		public unsafe virtual bool OptBoolean (int index)
		{
			const string __id = "optBoolean.(I)Z";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_optBoolean_I;
#pragma warning disable 0169
		static Delegate GetOptBoolean_IHandler ()
		{
			if (cb_optBoolean_I == null)
				cb_optBoolean_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_OptBoolean_I);
			return cb_optBoolean_I;
		}
	
		static bool n_OptBoolean_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OptBoolean (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// The two-argument overload: index and fallback both go to Java, and the boolean result is
		/// returned unchanged.
		/// </summary>
		[Register ("optBoolean", "(IZ)Z", "GetOptBoolean_IZHandler")]
		public unsafe virtual bool OptBoolean (int index, bool fallback)
		{
			const string __id = "optBoolean.(IZ)Z";
			// Arguments are placed in signature order, index in slot 0 and fallback in slot 1;
			// swapping them would not match (IZ)Z.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue (fallback);
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_optBoolean_IZ;
#pragma warning disable 0169
		static Delegate GetOptBoolean_IZHandler ()
		{
			if (cb_optBoolean_IZ == null)
				cb_optBoolean_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_Z) n_OptBoolean_IZ);
			return cb_optBoolean_IZ;
		}
	
		/// <summary>
		/// Both JNI arguments arrive as plain values and are forwarded unchanged to the managed
		/// overload.
		/// </summary>
		static bool n_OptBoolean_IZ (IntPtr jnienv, IntPtr native__this, int index, bool fallback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OptBoolean (index, fallback);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Single-argument optDouble; (I)D, no fallback sent.
		/// </summary>
		[Register ("optDouble", "(I)D", "GetOptDouble_IHandler")]
		public unsafe virtual double OptDouble (int index)
		{
			const string __id = "optDouble.(I)D";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_optDouble_I;
#pragma warning disable 0169
		static Delegate GetOptDouble_IHandler ()
		{
			if (cb_optDouble_I == null)
				cb_optDouble_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_D) n_OptDouble_I);
			return cb_optDouble_I;
		}
	
		static double n_OptDouble_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OptDouble (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (ID)D: int index then double fallback, for example OptDouble(3, 0.5) packs 3 into slot 0
		/// and 0.5 into slot 1.
		/// </summary>
		[Register ("optDouble", "(ID)D", "GetOptDouble_IDHandler")]
		public unsafe virtual double OptDouble (int index, double fallback)
		{
			const string __id = "optDouble.(ID)D";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue (fallback);
			var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_optDouble_ID;
#pragma warning disable 0169
		static Delegate GetOptDouble_IDHandler ()
		{
			if (cb_optDouble_ID == null)
				cb_optDouble_ID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPID_D) n_OptDouble_ID);
			return cb_optDouble_ID;
		}
	
		/// <summary>
		/// Forwards both values from Java to the two-argument override.
		/// </summary>
		static double n_OptDouble_ID (IntPtr jnienv, IntPtr native__this, int index, double fallback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OptDouble (index, fallback);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Single-argument optInt, signature (I)I.
		/// </summary>
		[Register ("optInt", "(I)I", "GetOptInt_IHandler")]
		public unsafe virtual int OptInt (int index)
		{
			const string __id = "optInt.(I)I";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_optInt_I;
#pragma warning disable 0169
		static Delegate GetOptInt_IHandler ()
		{
			if (cb_optInt_I == null)
				cb_optInt_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_OptInt_I);
			return cb_optInt_I;
		}
	
		static int n_OptInt_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OptInt (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (II)I: both parameters are ints, so only their position tells them apart; OptInt(2, -1)
		/// sends index 2 and fallback -1, in that order.
		/// </summary>
		[Register ("optInt", "(II)I", "GetOptInt_IIHandler")]
		public unsafe virtual int OptInt (int index, int fallback)
		{
			const string __id = "optInt.(II)I";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue (fallback);
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_optInt_II;
#pragma warning disable 0169
		static Delegate GetOptInt_IIHandler ()
		{
			if (cb_optInt_II == null)
				cb_optInt_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_I) n_OptInt_II);
			return cb_optInt_II;
		}
	
		/// <summary>
		/// Forwards the index and fallback from Java to the managed overload.
		/// </summary>
		static int n_OptInt_II (IntPtr jnienv, IntPtr native__this, int index, int fallback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OptInt (index, fallback);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Returns the element as a JSONArray peer through GetObject, like GetJSONArray, but calls
		/// the Java method optJSONArray.
		/// </summary>
		[Register ("optJSONArray", "(I)Lcom/batch/android/json/JSONArray;", "GetOptJSONArray_IHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray OptJSONArray (int index)
		{
			const string __id = "optJSONArray.(I)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_optJSONArray_I;
#pragma warning disable 0169
		static Delegate GetOptJSONArray_IHandler ()
		{
			if (cb_optJSONArray_I == null)
				cb_optJSONArray_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_OptJSONArray_I);
			return cb_optJSONArray_I;
		}
	
		/// <summary>
		/// Converts the managed result of the override back into a JNI local reference.
		/// </summary>
		static IntPtr n_OptJSONArray_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.OptJSONArray (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Object-typed counterpart of OptJSONArray, returning a JSONObject peer.
		/// </summary>
		[Register ("optJSONObject", "(I)Lcom/batch/android/json/JSONObject;", "GetOptJSONObject_IHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONObject OptJSONObject (int index)
		{
			const string __id = "optJSONObject.(I)Lcom/batch/android/json/JSONObject;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_optJSONObject_I;
#pragma warning disable 0169
		static Delegate GetOptJSONObject_IHandler ()
		{
			if (cb_optJSONObject_I == null)
				cb_optJSONObject_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_OptJSONObject_I);
			return cb_optJSONObject_I;
		}
	
		/// <summary>
		/// Forwards optJSONObject from Java to the override.
		/// </summary>
		static IntPtr n_OptJSONObject_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.OptJSONObject (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Single-argument optLong, (I)J, 64-bit result.
		/// </summary>
		[Register ("optLong", "(I)J", "GetOptLong_IHandler")]
		public unsafe virtual long OptLong (int index)
		{
			const string __id = "optLong.(I)J";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_optLong_I;
#pragma warning disable 0169
		static Delegate GetOptLong_IHandler ()
		{
			if (cb_optLong_I == null)
				cb_optLong_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_J) n_OptLong_I);
			return cb_optLong_I;
		}
	
		static long n_OptLong_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OptLong (index);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (IJ)J: int index then long fallback; JniArgumentValue keeps the full 64-bit fallback.
		/// </summary>
		[Register ("optLong", "(IJ)J", "GetOptLong_IJHandler")]
		public unsafe virtual long OptLong (int index, long fallback)
		{
			const string __id = "optLong.(IJ)J";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue (fallback);
			var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __args);
			return __rm;
		}
	
		static Delegate? cb_optLong_IJ;
#pragma warning disable 0169
		static Delegate GetOptLong_IJHandler ()
		{
			if (cb_optLong_IJ == null)
				cb_optLong_IJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIJ_J) n_OptLong_IJ);
			return cb_optLong_IJ;
		}
	
		/// <summary>
		/// Forwards both arguments from Java to the managed overload.
		/// </summary>
		static long n_OptLong_IJ (IntPtr jnienv, IntPtr native__this, int index, long fallback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.OptLong (index, fallback);
		}
#pragma warning restore 0169
	
		/// <summary>
		/// String result is copied into .NET and its local reference released, as in GetString.
		/// </summary>
		[Register ("optString", "(I)Ljava/lang/String;", "GetOptString_IHandler")]
		public unsafe virtual string? OptString (int index)
		{
			const string __id = "optString.(I)Ljava/lang/String;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	
		static Delegate? cb_optString_I;
#pragma warning disable 0169
		static Delegate GetOptString_IHandler ()
		{
			if (cb_optString_I == null)
				cb_optString_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_OptString_I);
			return cb_optString_I;
		}
	
		/// <summary>
		/// Returns the override's string to Java as a new Java string.
		/// </summary>
		static IntPtr n_OptString_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.OptString (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Two-argument optString: int index and a String fallback, string result.
		/// </summary>
		[Register ("optString", "(ILjava/lang/String;)Ljava/lang/String;", "GetOptString_ILjava_lang_String_Handler")]
		public unsafe virtual string? OptString (int index, string? fallback)
		{
			const string __id = "optString.(ILjava/lang/String;)Ljava/lang/String;";
			// A null fallback gives a zero handle from NewString; either way the reference is
			// released in finally after the result has been read.
			IntPtr native_fallback = JNIEnv.NewString (fallback);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue (index);
				__args [1] = new JniArgumentValue (native_fallback);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_fallback);
			}
		}
	
		static Delegate? cb_optString_ILjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOptString_ILjava_lang_String_Handler ()
		{
			if (cb_optString_ILjava_lang_String_ == null)
				cb_optString_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_OptString_ILjava_lang_String_);
			return cb_optString_ILjava_lang_String_;
		}
	
		/// <summary>
		/// The fallback handle is owned by Java and read with DoNotTransfer; only the returned
		/// string is newly created here.
		/// </summary>
		static IntPtr n_OptString_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int index, IntPtr native_fallback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? fallback = JNIEnv.GetString (native_fallback, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.OptString (index, fallback));
			return __ret;
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Put overloads that take only a value use signatures with one parameter; overloads with
		/// an int first parameter take an index and then a value, so Put(int value) and Put(int
		/// index, int value) reach different Java methods.
		/// </summary>
		[Register ("put", "(Z)Lcom/batch/android/json/JSONArray;", "GetPut_ZHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray Put (bool value)
		{
			const string __id = "put.(Z)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The call's result is wrapped as a JSONArray; if Java returns an object that already
			// has a managed peer, that peer is returned.
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_put_Z;
#pragma warning disable 0169
		static Delegate GetPut_ZHandler ()
		{
			if (cb_put_Z == null)
				cb_put_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_Put_Z);
			return cb_put_Z;
		}
	
		static IntPtr n_Put_Z (IntPtr jnienv, IntPtr native__this, bool value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Put (value));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (D) overload: a double value with no index.
		/// </summary>
		[Register ("put", "(D)Lcom/batch/android/json/JSONArray;", "GetPut_DHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray Put (double value)
		{
			const string __id = "put.(D)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_put_D;
#pragma warning disable 0169
		static Delegate GetPut_DHandler ()
		{
			if (cb_put_D == null)
				cb_put_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_L) n_Put_D);
			return cb_put_D;
		}
	
		/// <summary>
		/// Forwards put(D) from Java to the managed override and returns its JSONArray as a local
		/// reference.
		/// </summary>
		static IntPtr n_Put_D (IntPtr jnienv, IntPtr native__this, double value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Put (value));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// C# overload resolution chooses by static type: Put(5) comes here as put(I), Put(5L) goes
		/// to put(J) and Put(5.0) to put(D), so the Java method used follows the argument's
		/// declared C# type.
		/// </summary>
		[Register ("put", "(I)Lcom/batch/android/json/JSONArray;", "GetPut_IHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray Put (int value)
		{
			const string __id = "put.(I)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_put_I;
#pragma warning disable 0169
		static Delegate GetPut_IHandler ()
		{
			if (cb_put_I == null)
				cb_put_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Put_I);
			return cb_put_I;
		}
	
		/// <summary>
		/// Here the single int is the value, not an index, matching put(I).
		/// </summary>
		static IntPtr n_Put_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Put (value));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (IZ): index first, boolean value second.
		/// </summary>
		[Register ("put", "(IZ)Lcom/batch/android/json/JSONArray;", "GetPut_IZHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray Put (int index, bool value)
		{
			const string __id = "put.(IZ)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue (value);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_put_IZ;
#pragma warning disable 0169
		static Delegate GetPut_IZHandler ()
		{
			if (cb_put_IZ == null)
				cb_put_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_L) n_Put_IZ);
			return cb_put_IZ;
		}
	
		/// <summary>
		/// Forwards the index and boolean from Java to the managed overload.
		/// </summary>
		static IntPtr n_Put_IZ (IntPtr jnienv, IntPtr native__this, int index, bool value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Put (index, value));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (ID): index first, double value second.
		/// </summary>
		[Register ("put", "(ID)Lcom/batch/android/json/JSONArray;", "GetPut_IDHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray Put (int index, double value)
		{
			const string __id = "put.(ID)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue (value);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_put_ID;
#pragma warning disable 0169
		static Delegate GetPut_IDHandler ()
		{
			if (cb_put_ID == null)
				cb_put_ID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPID_L) n_Put_ID);
			return cb_put_ID;
		}
	
		/// <summary>
		/// Forwards put(ID) to the override.
		/// </summary>
		static IntPtr n_Put_ID (IntPtr jnienv, IntPtr native__this, int index, double value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Put (index, value));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (II): both ints, so order carries the meaning; Put(0, 7) sends index 0 and value 7,
		/// while Put(7) would call put(I) instead.
		/// </summary>
		[Register ("put", "(II)Lcom/batch/android/json/JSONArray;", "GetPut_IIHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray Put (int index, int value)
		{
			const string __id = "put.(II)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue (value);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_put_II;
#pragma warning disable 0169
		static Delegate GetPut_IIHandler ()
		{
			if (cb_put_II == null)
				cb_put_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_Put_II);
			return cb_put_II;
		}
	
		/// <summary>
		/// Forwards both ints in the same order Java passed them.
		/// </summary>
		static IntPtr n_Put_II (IntPtr jnienv, IntPtr native__this, int index, int value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Put (index, value));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Unlike the primitive overloads, the result is declared nullable; the value's handle is
		/// borrowed, a null value is sent as a zero handle, and value is kept alive in finally.
		/// </summary>
		[Register ("put", "(ILjava/lang/Object;)Lcom/batch/android/json/JSONArray;", "GetPut_ILjava_lang_Object_Handler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray? Put (int index, global::Java.Lang.Object? value)
		{
			const string __id = "put.(ILjava/lang/Object;)Lcom/batch/android/json/JSONArray;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue (index);
				__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (value);
			}
		}
	
		static Delegate? cb_put_ILjava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetPut_ILjava_lang_Object_Handler ()
		{
			if (cb_put_ILjava_lang_Object_ == null)
				cb_put_ILjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_Put_ILjava_lang_Object_);
			return cb_put_ILjava_lang_Object_;
		}
	
		/// <summary>
		/// The value handle belongs to the JNI caller, so GetObject wraps it with DoNotTransfer; a
		/// zero handle becomes a null value for the managed overload.
		/// </summary>
		static IntPtr n_Put_ILjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, int index, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Put (index, value));
			return __ret;
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (IJ): index then a 64-bit value.
		/// </summary>
		[Register ("put", "(IJ)Lcom/batch/android/json/JSONArray;", "GetPut_IJHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray Put (int index, long value)
		{
			const string __id = "put.(IJ)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new JniArgumentValue (index);
			__args [1] = new JniArgumentValue (value);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_put_IJ;
#pragma warning disable 0169
		static Delegate GetPut_IJHandler ()
		{
			if (cb_put_IJ == null)
				cb_put_IJ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIJ_L) n_Put_IJ);
			return cb_put_IJ;
		}
	
		/// <summary>
		/// Forwards put(IJ) from Java to the override.
		/// </summary>
		static IntPtr n_Put_IJ (IntPtr jnienv, IntPtr native__this, int index, long value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Put (index, value));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Object value without an index; same borrowing and KeepAlive rules as the indexed object
		/// overload.
		/// </summary>
		[Register ("put", "(Ljava/lang/Object;)Lcom/batch/android/json/JSONArray;", "GetPut_Ljava_lang_Object_Handler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray? Put (global::Java.Lang.Object? value)
		{
			const string __id = "put.(Ljava/lang/Object;)Lcom/batch/android/json/JSONArray;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (value);
			}
		}
	
		static Delegate? cb_put_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetPut_Ljava_lang_Object_Handler ()
		{
			if (cb_put_Ljava_lang_Object_ == null)
				cb_put_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Put_Ljava_lang_Object_);
			return cb_put_Ljava_lang_Object_;
		}
	
		/// <summary>
		/// Wraps the incoming value handle without taking it over, then returns the override's
		/// result as a local reference.
		/// </summary>
		static IntPtr n_Put_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Put (value));
			return __ret;
		}
#pragma warning restore 0169
	
		/// <summary>
		/// (J): a 64-bit value with no index.
		/// </summary>
		[Register ("put", "(J)Lcom/batch/android/json/JSONArray;", "GetPut_JHandler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONArray Put (long value)
		{
			const string __id = "put.(J)Lcom/batch/android/json/JSONArray;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (value);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	
		static Delegate? cb_put_J;
#pragma warning disable 0169
		static Delegate GetPut_JHandler ()
		{
			if (cb_put_J == null)
				cb_put_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_Put_J);
			return cb_put_J;
		}
	
		/// <summary>
		/// Forwards put(J) from Java to the override.
		/// </summary>
		static IntPtr n_Put_J (IntPtr jnienv, IntPtr native__this, long value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Put (value));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Returns whatever Java hands back as a plain Java.Lang.Object peer, or null for a zero
		/// handle; callers needing a specific type must convert it.
		/// </summary>
		[Register ("remove", "(I)Ljava/lang/Object;", "GetRemove_IHandler")]
		public unsafe virtual global::Java.Lang.Object? Remove (int index)
		{
			const string __id = "remove.(I)Ljava/lang/Object;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (index);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	
		static Delegate? cb_remove_I;
#pragma warning disable 0169
		static Delegate GetRemove_IHandler ()
		{
			if (cb_remove_I == null)
				cb_remove_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Remove_I);
			return cb_remove_I;
		}
	
		/// <summary>
		/// Forwards remove from Java to the override and returns its object as a local reference.
		/// </summary>
		static IntPtr n_Remove_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Remove (index));
		}
#pragma warning restore 0169
	
		/// <summary>
		/// names is another JSONArray passed by its handle; a null names becomes a zero handle, and
		/// names is kept alive until the call returns.
		/// </summary>
		[Register ("toJSONObject", "(Lcom/batch/android/json/JSONArray;)Lcom/batch/android/json/JSONObject;", "GetToJSONObject_Lcom_batch_android_json_JSONArray_Handler")]
		public unsafe virtual global::Com.Batch.Android.Json.JSONObject? ToJSONObject (global::Com.Batch.Android.Json.JSONArray? names)
		{
			const string __id = "toJSONObject.(Lcom/batch/android/json/JSONArray;)Lcom/batch/android/json/JSONObject;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (names == null ? IntPtr.Zero : ((global::Java.Lang.Object) names).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (names);
			}
		}
	
		static Delegate? cb_toJSONObject_Lcom_batch_android_json_JSONArray_;
#pragma warning disable 0169
		static Delegate GetToJSONObject_Lcom_batch_android_json_JSONArray_Handler ()
		{
			if (cb_toJSONObject_Lcom_batch_android_json_JSONArray_ == null)
				cb_toJSONObject_Lcom_batch_android_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToJSONObject_Lcom_batch_android_json_JSONArray_);
			return cb_toJSONObject_Lcom_batch_android_json_JSONArray_;
		}
	
		/// <summary>
		/// names arrives as a JSONArray handle owned by Java and is wrapped without taking it over
		/// before the managed override runs.
		/// </summary>
		static IntPtr n_ToJSONObject_Lcom_batch_android_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_names)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var names = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (native_names, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ToJSONObject (names));
			return __ret;
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Overload beside the inherited parameterless ToString; indentSpaces goes to Java
		/// unchanged as a JNI int, and the Java string result is copied and its local reference
		/// freed.
		/// </summary>
		[Register ("toString", "(I)Ljava/lang/String;", "GetToString_IHandler")]
		public unsafe virtual string? ToString (int indentSpaces)
		{
			const string __id = "toString.(I)Ljava/lang/String;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (indentSpaces);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	
		static Delegate? cb_toString_I;
#pragma warning disable 0169
		static Delegate GetToString_IHandler ()
		{
			if (cb_toString_I == null)
				cb_toString_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_ToString_I);
			return cb_toString_I;
		}
	
		/// <summary>
		/// Forwards toString(int) from Java to the managed override and returns its text as a new
		/// Java string.
		/// </summary>
		static IntPtr n_ToString_I (IntPtr jnienv, IntPtr native__this, int indentSpaces)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONArray> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.ToString (indentSpaces));
		}
#pragma warning restore 0169
	
	}
}
