/*
 * Lets managed code call the debug, error, info, verbose and warn methods of a Java object that
 * implements com/batch/android/LoggerDelegate, and lets Java call the same five methods on a
 * managed ILoggerDelegate. The constructor first checks that the handle really is such an
 * instance, then keeps a global reference to the object's runtime class. Each outgoing call looks
 * up its JNI method ID on that class the first time, turns the two strings into JNI local
 * references, makes the call and deletes those references. Incoming calls go through one cached
 * static delegate per method, which unwraps the JNI handles before dispatching, and Dispose
 * releases the class reference before the base disposal.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android {

	/// <summary>
	/// The Java interface name here must match the one passed to _members and Validate, so that
	/// handles are resolved against the same class. DoNotGenerateAcw keeps the Android build from
	/// emitting a Java wrapper class for this type, because it only wraps existing Java objects.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/batch/android/LoggerDelegate", DoNotGenerateAcw=true)]
	internal class ILoggerDelegateInvoker : Java.Lang.Object, global::Com.Batch.Android.ILoggerDelegate {

		/// <summary>
		/// Holds the peer-member table for the Java interface and is shared by all instances.
		/// java_class_ref reads the interface's class handle from it, and Validate tests incoming
		/// handles against that handle.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/LoggerDelegate", typeof (ILoggerDelegateInvoker));
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Holds a global reference to the concrete runtime class of the wrapped object, which can
		/// be an implementing class rather than the interface itself. Method IDs are looked up on
		/// it, and it is IntPtr.Zero once Dispose has run.
		/// </summary>
		IntPtr class_ref;
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The new modifier hides the base GetObject, so callers get the result typed as
		/// ILoggerDelegate, and transfer decides who owns the handle afterwards.
		/// </summary>
		public static new ILoggerDelegate? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ILoggerDelegate> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a wrong handle is rejected before any peer
		/// state exists. The exception message names the object's actual Java class next to the
		/// expected interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.LoggerDelegate"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The reference is cleared after it is deleted, so a second Dispose skips the delete
			// instead of freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ILoggerDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns only a local reference, which lasts for the current JNI
			// frame. It is promoted to a global reference so it stays usable for later calls, and
			// the local one is deleted so the local reference table does not keep growing.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// A single static delegate is shared by all instances and stays null until the handler
		/// getter is first called.
		/// </summary>
		static Delegate? cb_debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first call and returns the same instance from then on. The
		/// cast fixes the native shape: two pointers (the JNI environment and this), three object
		/// references, and a void return.
		/// </summary>
		static Delegate GetDebug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler ()
		{
			if (cb_debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == null)
				cb_debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_);
			return cb_debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		}

		/// <summary>
		/// This is the path Java takes into a managed implementation. All handles are borrowed from
		/// the Java caller, so DoNotTransfer leaves their ownership with Java. A null Java string
		/// arrives as a null managed string, because the ! operator only silences the nullable
		/// warning and checks nothing.
		/// </summary>
		static void n_Debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Batch.Android.ILoggerDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.ILoggerDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Throwable? p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			__this.Debug (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// The method ID is cached per instance because it depends on class_ref, and IntPtr.Zero
		/// means it has not been looked up yet.
		/// </summary>
		IntPtr id_debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		public unsafe void Debug (string? p0, string? p1, global::Java.Lang.Throwable? p2)
		{
			if (id_debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "debug", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The three JValue slots follow the order of the signature. The Throwable goes in
			// directly from its existing peer, so only the two new string references need deleting
			// after the call.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (Handle, id_debug_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, __args);
			// The string references created above are freed here, after CallVoidMethod returns, so
			// each call releases what it allocated.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// The error callback uses the same lazy caching and marshalling as debug.
		/// </summary>
		static Delegate? cb_error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetError_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler ()
		{
			if (cb_error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == null)
				cb_error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_);
			return cb_error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		}

		/// <summary>
		/// The Java caller keeps ownership of all three arguments, and the managed peer's Error
		/// receives them in the same order.
		/// </summary>
		static void n_Error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Batch.Android.ILoggerDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.ILoggerDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Throwable? p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			__this.Error (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		public unsafe void Error (string? p0, string? p1, global::Java.Lang.Throwable? p2)
		{
			// The lookup uses the Java name "error" with the same three-argument void signature as
			// debug.
			if (id_error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "error", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The arguments are laid out exactly as in Debug: the two strings turned into local
			// references, then the Throwable passed as is.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (Handle, id_error_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// This delegate handles info calls coming from Java into a managed implementation.
		/// </summary>
		static Delegate? cb_info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetInfo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler ()
		{
			if (cb_info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == null)
				cb_info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_);
			return cb_info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		}

		static void n_Info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Batch.Android.ILoggerDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.ILoggerDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Throwable? p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// The call reaches whichever managed object is registered as the peer of native__this.
			__this.Info (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		/// <summary>
		/// Info follows the Debug pattern, so only the Java method name used in the lookup differs.
		/// </summary>
		public unsafe void Info (string? p0, string? p1, global::Java.Lang.Throwable? p2)
		{
			if (id_info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "info", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (Handle, id_info_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// This delegate handles verbose calls; like the others, it is built once and reused.
		/// </summary>
		static Delegate? cb_verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetVerbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler ()
		{
			if (cb_verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == null)
				cb_verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_);
			return cb_verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		}

		static void n_Verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Batch.Android.ILoggerDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.ILoggerDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Throwable? p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			__this.Verbose (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		/// <summary>
		/// Verbose marshals its arguments the same way, and the method ID is filled in only once
		/// for each instance.
		/// </summary>
		public unsafe void Verbose (string? p0, string? p1, global::Java.Lang.Throwable? p2)
		{
			if (id_verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "verbose", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (Handle, id_verbose_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// This delegate handles warn calls, the last of the five logging methods carried in each
		/// direction.
		/// </summary>
		static Delegate? cb_warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetWarn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler ()
		{
			if (cb_warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == null)
				cb_warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_);
			return cb_warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		}

		static void n_Warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Batch.Android.ILoggerDelegate __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.ILoggerDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Throwable? p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// The call goes through the interface, so whatever Warn the managed peer implements is
			// the one that runs.
			__this.Warn (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_;
		/// <summary>
		/// Warn resolves "warn" on the runtime class and then frees both string references after
		/// the call, just as the other four do.
		/// </summary>
		public unsafe void Warn (string? p0, string? p1, global::Java.Lang.Throwable? p2)
		{
			if (id_warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "warn", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (Handle, id_warn_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

	}
}
