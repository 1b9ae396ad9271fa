/*
 * Wraps three Java classes so managed code can call them and subclass them: two abstract listeners
 * whose virtual methods carry SDK events, and an Activity with one static Java field. Each wrapper
 * keeps a static JniPeerMembers table built from its Java class name, and every method call and
 * field access goes through that table by name and JNI signature. Calls run both ways. A managed
 * call to a virtual method invokes the Java method through InstanceMethods. A Java call on a
 * managed subclass enters through a static n_ method, which finds the managed object and makes the
 * same virtual call so the override runs. Each n_ method is reached through the Get…Handler named
 * in that method's Register attribute, which builds the delegate once and caches it in a static
 * field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace CO.Brarerio.Sdk
{
	/// <summary>
	/// <para>A listener interface to intercept events triggered by BrareRio semi-automatic-calls.</para>
	/// </summary>
	/// <java-name>
	/// co/brarerio/sdk/TormeNexListener
	/// </java-name>
	[global::Android.Runtime.Register ("co/brarerio/sdk/TormeNexListener", DoNotGenerateAcw=true)]
	public abstract class TormeNexListener : global::Java.Lang.Object {
		/// <summary>
		/// Returns the shared static table, so every call on any instance resolves against the Java
		/// class named when _members was built.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Handle of the Java class this wrapper is bound to. Together with ThresholdType,
		/// InstanceMethods uses it to tell a plain wrapper from a managed subclass when choosing
		/// virtual or non-virtual dispatch.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass. Both come from _members, so they always
		/// describe the same Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Hides the inherited class_ref with this type's own Java class handle, for use inside the
		/// assembly.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer says whether this wrapper takes over
		/// the reference or leaves it with the caller. The Invoker subclass builds on this
		/// constructor.
		/// </summary>
		protected TormeNexListener (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Created once per type, pairing the Java class name with this managed type. The name is
		/// the same string as in the Register attribute above.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("co/brarerio/sdk/TormeNexListener", typeof (TormeNexListener));

		// Constructors
		/// <java-name>
		/// <init>
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TormeNexListener ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If Java created the object first and the runtime is now building its managed peer,
			// the handle is already set, and creating a second Java object would orphan the first.
			if (Handle != IntPtr.Zero)
				return;


			// Passes GetType() rather than this class. A managed subclass therefore gets a Java
			// object of its own registered Java class, which can route callbacks to its overrides.
			var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Takes ownership of the new local reference. The handle must be set before the Java
			// constructor runs, because that constructor may already call overridden methods on
			// this object.
			SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor on the object now bound to this wrapper.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of onCaptchaCancelled. It stays null until
		/// the runtime first asks for the handler.
		/// </summary>
		static Delegate? cb_onCaptchaCancelled;
		static Delegate GetOnCaptchaCancelledHandler ()
		{
			// Built on first request and kept. Later registrations reuse the same delegate, and
			// the static field keeps it reachable while native code holds a pointer to it.
			if (cb_onCaptchaCancelled == null)
				cb_onCaptchaCancelled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnCaptchaCancelled);
			return cb_onCaptchaCancelled;
		}

		/// <summary>
		/// Entered when Java calls onCaptchaCancelled on a managed subclass. It finds the managed
		/// object for native__this without taking ownership of that borrowed reference, then calls
		/// the virtual method so the override receives the event.
		/// </summary>
		static void n_OnCaptchaCancelled (IntPtr jnienv, IntPtr native__this)
		{
			global::CO.Brarerio.Sdk.TormeNexListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCaptchaCancelled ();
		}

		/// <summary>
		/// <para>Called when the user cancels the CAPTCHA by back navigation.</para>
		/// </summary>
		/// <java-name>
		/// onCaptchaCancelled
		/// </java-name>
		[global::Android.Runtime.Register ("onCaptchaCancelled", "()V", "GetOnCaptchaCancelledHandler")]
		public virtual unsafe void OnCaptchaCancelled ()
		{
			// InvokeVirtualVoidMethod compares this object's type with ThresholdType. A plain
			// wrapper gets a virtual Java call. A managed subclass calling base gets a non-virtual
			// call to the Java method, so control does not loop back into the override.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onCaptchaCancelled.()V", this, null);
		}

		/// <summary>
		/// Same lazy-cache pattern as onCaptchaCancelled, for the dismiss event.
		/// </summary>
		static Delegate? cb_onCaptchaDismissed;
		static Delegate GetOnCaptchaDismissedHandler ()
		{
			if (cb_onCaptchaDismissed == null)
				cb_onCaptchaDismissed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnCaptchaDismissed);
			return cb_onCaptchaDismissed;
		}

		static void n_OnCaptchaDismissed (IntPtr jnienv, IntPtr native__this)
		{
			// Borrowed reference again: DoNotTransfer leaves deletion to the JNI caller.
			global::CO.Brarerio.Sdk.TormeNexListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCaptchaDismissed ();
		}

		/// <summary>
		/// <para>Called when the user dismisses the captcha.</para>
		/// </summary>
		/// <java-name>
		/// onCaptchaDismissed
		/// </java-name>
		[global::Android.Runtime.Register ("onCaptchaDismissed", "()V", "GetOnCaptchaDismissedHandler")]
		public virtual unsafe void OnCaptchaDismissed ()
		{
			// With no arguments, null is passed instead of an argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onCaptchaDismissed.()V", this, null);
		}

		/// <summary>
		/// Cache for the loaded event's handler, filled on first request.
		/// </summary>
		static Delegate? cb_onCaptchaLoaded;
		static Delegate GetOnCaptchaLoadedHandler ()
		{
			if (cb_onCaptchaLoaded == null)
				cb_onCaptchaLoaded = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnCaptchaLoaded);
			return cb_onCaptchaLoaded;
		}

		static void n_OnCaptchaLoaded (IntPtr jnienv, IntPtr native__this)
		{
			global::CO.Brarerio.Sdk.TormeNexListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCaptchaLoaded ();
		}

		/// <summary>
		/// <para>Called when the captcha has loaded.</para>
		/// </summary>
		/// <java-name>
		/// onCaptchaLoaded
		/// </java-name>
		[global::Android.Runtime.Register ("onCaptchaLoaded", "()V", "GetOnCaptchaLoadedHandler")]
		public virtual unsafe void OnCaptchaLoaded ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onCaptchaLoaded.()V", this, null);
		}

		/// <summary>
		/// Cache for the success event's handler. The delegate shape PP_V means env and this
		/// pointers, no arguments, void result.
		/// </summary>
		static Delegate? cb_onCaptchaSuccess;
		static Delegate GetOnCaptchaSuccessHandler ()
		{
			if (cb_onCaptchaSuccess == null)
				cb_onCaptchaSuccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnCaptchaSuccess);
			return cb_onCaptchaSuccess;
		}

		static void n_OnCaptchaSuccess (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the managed peer that owns this Java object; the result is not disposed
			// here because it is not a new wrapper owned by this call.
			global::CO.Brarerio.Sdk.TormeNexListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCaptchaSuccess ();
		}

		/// <summary>
		/// <para>Called when the user solve the captcha.</para>
		/// </summary>
		/// <java-name>
		/// onCaptchaSuccess
		/// </java-name>
		[global::Android.Runtime.Register ("onCaptchaSuccess", "()V", "GetOnCaptchaSuccessHandler")]
		public virtual unsafe void OnCaptchaSuccess ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onCaptchaSuccess.()V", this, null);
		}

		/// <summary>
		/// Cache for the two-argument callback. Its delegate shape PPIL_V takes an int and one
		/// reference after the env and this pointers, matching (ILjava/lang/String;)V.
		/// </summary>
		static Delegate? cb_onBrareRioResponse_ILjava_lang_String_;
		static Delegate GetOnBrareRioResponse_ILjava_lang_String_Handler ()
		{
			if (cb_onBrareRioResponse_ILjava_lang_String_ == null)
				cb_onBrareRioResponse_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnBrareRioResponse_ILjava_lang_String_);
			return cb_onBrareRioResponse_ILjava_lang_String_;
		}

		/// <summary>
		/// The int arrives by value; the string arrives as a JNI reference that the Java caller
		/// still owns.
		/// </summary>
		static void n_OnBrareRioResponse_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::CO.Brarerio.Sdk.TormeNexListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a managed string without releasing native_p1, which
			// stays valid for the whole callback.
			string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnBrareRioResponse (p0, p1);
		}

		/// <summary>
		/// <para>Notify the response HTTP code from BrareRio's servers.</para>
		/// </summary>
		/// <java-name>
		/// onBrareRioResponse
		/// </java-name>
		[global::Android.Runtime.Register ("onBrareRioResponse", "(ILjava/lang/String;)V", "GetOnBrareRioResponse_ILjava_lang_String_Handler")]
		public virtual unsafe void OnBrareRioResponse (int p0, string p1)
		{
			// Makes a local JNI reference to a Java copy of p1. This method owns it and must
			// delete it.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Arguments sit on the stack in JNI order, the int code first and then the string
				// reference, and last only as long as this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onBrareRioResponse.(ILjava/lang/String;)V", this, __args);
			} finally {
				// Deletes the local reference in finally, so it is released even if the Java
				// method throws. Otherwise repeated calls on one thread would keep adding entries
				// to the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cache for the hang-on request handler. Shape PPI_V means one int argument.
		/// </summary>
		static Delegate? cb_onHangOnRequest_I;
		static Delegate GetOnHangOnRequest_IHandler ()
		{
			if (cb_onHangOnRequest_I == null)
				cb_onHangOnRequest_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnHangOnRequest_I);
			return cb_onHangOnRequest_I;
		}

		/// <summary>
		/// The single int needs no conversion or cleanup, unlike the string callback.
		/// </summary>
		static void n_OnHangOnRequest_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::CO.Brarerio.Sdk.TormeNexListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnHangOnRequest (p0);
		}

		/// <java-name>
		/// onHangOnRequest
		/// </java-name>
		[global::Android.Runtime.Register ("onHangOnRequest", "(I)V", "GetOnHangOnRequest_IHandler")]
		public virtual unsafe void OnHangOnRequest (int p0)
		{
			// One by-value int, so no reference is created and nothing needs freeing afterwards.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onHangOnRequest.(I)V", this, __args);
		}

		static Delegate? cb_willDisplayCaptcha;
		static Delegate GetWillDisplayCaptchaHandler ()
		{
			if (cb_willDisplayCaptcha == null)
				cb_willDisplayCaptcha = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_WillDisplayCaptcha);
			return cb_willDisplayCaptcha;
		}

		static void n_WillDisplayCaptcha (IntPtr jnienv, IntPtr native__this)
		{
			global::CO.Brarerio.Sdk.TormeNexListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.WillDisplayCaptcha ();
		}

		/// <summary>
		/// <para>Called when the captcha is about to be displayed.</para>
		/// </summary>
		/// <java-name>
		/// willDisplayCaptcha
		/// </java-name>
		[global::Android.Runtime.Register ("willDisplayCaptcha", "()V", "GetWillDisplayCaptchaHandler")]
		public virtual unsafe void WillDisplayCaptcha ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("willDisplayCaptcha.()V", this, null);
		}
	}

	/// <java-name>
	/// co/brarerio/sdk/TormeNexListener
	/// </java-name>
	[global::Android.Runtime.Register ("co/brarerio/sdk/TormeNexListener", DoNotGenerateAcw=true)]
	internal class TormeNexListenerInvoker : TormeNexListener {

		/// <summary>
		/// The Invoker reuses its base's Java class name but keeps its own table, whose managed
		/// type is the Invoker itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Same Java class as the abstract base, but registered against the concrete Invoker type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("co/brarerio/sdk/TormeNexListener", typeof (TormeNexListenerInvoker));

		/// <summary>
		/// The only constructor. An Invoker never creates a Java object; it only wraps a handle it
		/// is given.
		/// </summary>
		public TormeNexListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}

namespace CO.Brarerio.Sdk
{
	/// <summary>
	/// <para>A listener interface to intercept events triggered by BrareRio full-manual-calls.</para>
	/// </summary>
	/// <java-name>
	/// co/brarerio/sdk/TormeNexManualIntegrationListener
	/// </java-name>
	[global::Android.Runtime.Register ("co/brarerio/sdk/TormeNexManualIntegrationListener", DoNotGenerateAcw=true)]
	public abstract class TormeNexManualIntegrationListener : global::Java.Lang.Object {
		/// <summary>
		/// Returns this type's own table, separate from TormeNexListener's, bound to the
		/// manual-integration Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Handle-wrapping constructor, used when Java hands an existing object to managed code.
		/// </summary>
		protected TormeNexManualIntegrationListener (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Keyed to co/brarerio/sdk/TormeNexManualIntegrationListener, the same string as the
		/// Register attribute.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("co/brarerio/sdk/TormeNexManualIntegrationListener", typeof (TormeNexManualIntegrationListener));

		// Constructors
		/// <java-name>
		/// <init>
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TormeNexManualIntegrationListener ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when Java already built the object and the runtime is attaching this
			// managed peer.
			if (Handle != IntPtr.Zero)
				return;


			// The same creation order as in TormeNexListener applies: the handle is set before the
			// Java constructor finishes.
			var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The parameter is a boxed java.lang.Integer, so the delegate takes a reference (L), not
		/// an int, and the value can be null.
		/// </summary>
		static Delegate? cb_onComplete_Ljava_lang_Integer_;
		static Delegate GetOnComplete_Ljava_lang_Integer_Handler ()
		{
			if (cb_onComplete_Ljava_lang_Integer_ == null)
				cb_onComplete_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnComplete_Ljava_lang_Integer_);
			return cb_onComplete_Ljava_lang_Integer_;
		}

		static void n_OnComplete_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Looks up the managed peer for native__this without taking ownership.
			global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Integer reference without taking ownership. The declared type is nullable.
			global::Java.Lang.Integer? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnComplete (p0);
		}

		/// <java-name>
		/// onComplete
		/// </java-name>
		[global::Android.Runtime.Register ("onComplete", "(Ljava/lang/Integer;)V", "GetOnComplete_Ljava_lang_Integer_Handler")]
		public virtual unsafe void OnComplete (global::Java.Lang.Integer? p0)
		{
			// No reference is created here, so the finally block only keeps p0 alive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Integer goes to Java as a null reference. Otherwise the wrapper's
				// existing handle is passed, with no new reference made.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onComplete.(Ljava/lang/Integer;)V", this, __args);
			} finally {
				// Keeps p0 reachable until the Java call returns, so a collection cannot release
				// its handle while Java is still reading it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for the dismiss handler of this listener, separate from TormeNexListener's.
		/// </summary>
		static Delegate? cb_onDismiss;
		static Delegate GetOnDismissHandler ()
		{
			if (cb_onDismiss == null)
				cb_onDismiss = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnDismiss);
			return cb_onDismiss;
		}

		static void n_OnDismiss (IntPtr jnienv, IntPtr native__this)
		{
			global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnDismiss ();
		}

		/// <java-name>
		/// onDismiss
		/// </java-name>
		[global::Android.Runtime.Register ("onDismiss", "()V", "GetOnDismissHandler")]
		public virtual unsafe void OnDismiss ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onDismiss.()V", this, null);
		}

		/// <summary>
		/// Two reference arguments, Integer then String, hence the PPLL_V delegate shape.
		/// </summary>
		static Delegate? cb_onError_Ljava_lang_Integer_Ljava_lang_String_;
		static Delegate GetOnError_Ljava_lang_Integer_Ljava_lang_String_Handler ()
		{
			if (cb_onError_Ljava_lang_Integer_Ljava_lang_String_ == null)
				cb_onError_Ljava_lang_Integer_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnError_Ljava_lang_Integer_Ljava_lang_String_);
			return cb_onError_Ljava_lang_Integer_Ljava_lang_String_;
		}

		static void n_OnError_Ljava_lang_Integer_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Both arguments are borrowed: the Integer is wrapped and the string copied, and
			// neither is deleted here.
			global::Java.Lang.Integer? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0, p1);
		}

		/// <java-name>
		/// onError
		/// </java-name>
		[global::Android.Runtime.Register ("onError", "(Ljava/lang/Integer;Ljava/lang/String;)V", "GetOnError_Ljava_lang_Integer_Ljava_lang_String_Handler")]
		public virtual unsafe void OnError (global::Java.Lang.Integer? p0, string p1)
		{
			// Only the string needs a new local reference. The Integer reuses its wrapper's
			// handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Same null handling as OnComplete: a null p0 becomes a null Java reference.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onError.(Ljava/lang/Integer;Ljava/lang/String;)V", this, __args);
			} finally {
				// Deletes the string reference this method created.
				JNIEnv.DeleteLocalRef (native_p1);
				// p0's handle belongs to its wrapper, so it is kept alive rather than deleted.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for the in-progress handler, which takes one Integer reference.
		/// </summary>
		static Delegate? cb_onRequestInProgress_Ljava_lang_Integer_;
		static Delegate GetOnRequestInProgress_Ljava_lang_Integer_Handler ()
		{
			if (cb_onRequestInProgress_Ljava_lang_Integer_ == null)
				cb_onRequestInProgress_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRequestInProgress_Ljava_lang_Integer_);
			return cb_onRequestInProgress_Ljava_lang_Integer_;
		}

		static void n_OnRequestInProgress_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Integer? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRequestInProgress (p0);
		}

		/// <java-name>
		/// onRequestInProgress
		/// </java-name>
		[global::Android.Runtime.Register ("onRequestInProgress", "(Ljava/lang/Integer;)V", "GetOnRequestInProgress_Ljava_lang_Integer_Handler")]
		public virtual unsafe void OnRequestInProgress (global::Java.Lang.Integer? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes a null reference or the existing handle, as in OnComplete.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onRequestInProgress.(Ljava/lang/Integer;)V", this, __args);
			} finally {
				// Holds p0 until the Java call has finished.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Separate from TormeNexListener's field of the same name, because each class registers
		/// willDisplayCaptcha against its own Java class.
		/// </summary>
		static Delegate? cb_willDisplayCaptcha;
		static Delegate GetWillDisplayCaptchaHandler ()
		{
			if (cb_willDisplayCaptcha == null)
				cb_willDisplayCaptcha = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_WillDisplayCaptcha);
			return cb_willDisplayCaptcha;
		}

		static void n_WillDisplayCaptcha (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up this class's managed peer, not a TormeNexListener, because the registration
			// belongs to this Java class.
			global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.WillDisplayCaptcha ();
		}

		/// <java-name>
		/// willDisplayCaptcha
		/// </java-name>
		[global::Android.Runtime.Register ("willDisplayCaptcha", "()V", "GetWillDisplayCaptchaHandler")]
		public virtual unsafe void WillDisplayCaptcha ()
		{
			// Same threshold rule as the other virtual methods: non-virtual when a managed
			// subclass calls base.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("willDisplayCaptcha.()V", this, null);
		}
	}

	/// <java-name>
	/// co/brarerio/sdk/TormeNexManualIntegrationListener
	/// </java-name>
	[global::Android.Runtime.Register ("co/brarerio/sdk/TormeNexManualIntegrationListener", DoNotGenerateAcw=true)]
	internal class TormeNexManualIntegrationListenerInvoker : TormeNexManualIntegrationListener {

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("co/brarerio/sdk/TormeNexManualIntegrationListener", typeof (TormeNexManualIntegrationListenerInvoker));

		public TormeNexManualIntegrationListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}

namespace CO.Brarerio.Sdk.Internal
{
	/// <java-name>
	/// co/brarerio/sdk/internal/CaptchaActivity
	/// </java-name>
	[global::Android.Runtime.Register ("co/brarerio/sdk/internal/CaptchaActivity", DoNotGenerateAcw=true)]
	public class CaptchaActivity : global::Android.App.Activity {
		/// <summary>
		/// Maps the static Java field d of type java.lang.Boolean. Each get or set goes straight to
		/// Java; nothing is cached on the managed side.
		/// </summary>
		[global::Android.Runtime.Register ("d")]
		public static unsafe global::Java.Lang.Boolean? D {
			get {
				const string __id = "d.Ljava/lang/Boolean;";
				// Static field read by name and signature through _members.StaticFields.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// The read returns a new local reference, which GetObject takes over with
				// TransferLocalRef. A null field gives a null result.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "d.Ljava/lang/Boolean;";
				// Converts value to a temporary local reference for the JNI write.
				IntPtr __v = JNIEnv.ToLocalJniHandle (value);
				try {
					// Wraps the raw handle as a JniObjectReference for the static field setter.
					_members.StaticFields.SetValue (__id, new JniObjectReference (__v));
				} finally {
					// The Java field now holds its own reference to the object, so the temporary
					// local one is deleted in finally, even if the write throws.
					JNIEnv.DeleteLocalRef (__v);
				}
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.IntPtr ThresholdClass {
			// Class handle for co/brarerio/sdk/internal/CaptchaActivity, read from _members.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java activity object; transfer sets who owns the reference.
		/// </summary>
		protected CaptchaActivity (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// One table serves both the static field d and the constructor below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("co/brarerio/sdk/internal/CaptchaActivity", typeof (CaptchaActivity));

		// Constructors
		/// <java-name>
		/// <init>
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CaptchaActivity ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If Java created the object first, as Android does for activities it launches, the
			// handle is already set and no new Java object is made.
			if (Handle != IntPtr.Zero)
				return;


			// Creates the Java object for GetType(), so a managed subclass gets an instance of its
			// own registered Java class.
			var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
