/*
 * Lets managed code call objects from the com.batch.android Java library through C# interfaces,
 * and lets Java call back into managed implementations of those interfaces. Each Invoker wraps an
 * existing Java handle: it first checks the handle against the Java interface, then keeps a global
 * reference to the object's runtime class, and looks up each Java method ID on that class the
 * first time the method is called. The static n_ methods go the other way: they turn incoming JNI
 * handles into managed objects and forward the call, and each is wrapped once into a cached
 * delegate. The listener implementor turns the two fetch callbacks into .NET event handlers, and
 * the ErrorPolicy class exposes the constants of a Java enum and its valueOf and values methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='AdsIdentifierProvider']"
    [global::Android.Runtime.Register ("com/batch/android/AdsIdentifierProvider", DoNotGenerateAcw=true)]
    internal class IAdsIdentifierProviderInvoker : global::Java.Lang.Object, global::Com.Batch.Android.IAdsIdentifierProvider {

        /// <summary>
        /// Holds the JNI class name and the managed type for this wrapper. java_class_ref,
        /// JniPeerMembers and ThresholdType all read from this one static instance, so every
        /// invoker of this type shares it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/AdsIdentifierProvider", typeof (IAdsIdentifierProviderInvoker));

        /// <summary>
        /// A global reference to the runtime class of the wrapped Java object, which may be a
        /// concrete class rather than the interface itself. It is set in the constructor and
        /// released in Dispose, and every method ID in this class is looked up against it.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// The JNI class of the interface itself. Validate uses it to check that a handle
        /// implements the interface before the handle is wrapped.
        /// </summary>
        static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            // Returns the per-instance class reference, not the interface class, so member lookups
            // made through the base class resolve against the object's actual class.
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Goes through the runtime's object lookup with the given ownership, so the caller chooses
        /// whether the wrapper takes over the handle or leaves it alone.
        /// </summary>
        public static global::Com.Batch.Android.IAdsIdentifierProvider GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IAdsIdentifierProvider> (handle, transfer);
        }

        /// <summary>
        /// Runs inside the base-constructor call, so a handle of the wrong Java type throws
        /// InvalidCastException before any wrapper state exists. The message names the object's
        /// real Java class, read from the handle, together with the expected interface name.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.AdsIdentifierProvider"));
            return handle;
        }

        /// <summary>
        /// Deletes the global class reference before the base disposal releases the object handle.
        /// Setting the field back to zero means a second Dispose finds nothing to delete.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// GetObjectClass returns a local reference that is only valid in the current JNI frame. It
        /// is promoted to a global reference so the method-ID lookups on later calls can still use
        /// it, and then the local reference is freed so it does not use up a slot in the local
        /// reference table.
        /// </summary>
        public IAdsIdentifierProviderInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Holds the delegate that JNI calls for checkAvailability. It starts as null and is filled
        /// on the first request.
        /// </summary>
        static Delegate cb_checkAvailability;
#pragma warning disable 0169
        /// <summary>
        /// Builds the native-callable delegate around n_CheckAvailability only once, and returns
        /// the cached delegate on every later call.
        /// </summary>
        static Delegate GetCheckAvailabilityHandler ()
        {
            if (cb_checkAvailability == null)
                cb_checkAvailability = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CheckAvailability);
            return cb_checkAvailability;
        }

        /// <summary>
        /// The entry point for calls coming from Java. The this handle is resolved with
        /// DoNotTransfer because the reference belongs to the calling JNI frame, and the call is
        /// then forwarded to the managed implementation.
        /// </summary>
        static void n_CheckAvailability (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Batch.Android.IAdsIdentifierProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IAdsIdentifierProvider> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.CheckAvailability ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the method ID per instance. A value of zero means it has not been looked up yet.
        /// </summary>
        IntPtr id_checkAvailability;
        /// <summary>
        /// The "()V" signature means the Java method takes no arguments and returns nothing, so no
        /// argument array is built.
        /// </summary>
        public unsafe void CheckAvailability ()
        {
            if (id_checkAvailability == IntPtr.Zero)
                id_checkAvailability = JNIEnv.GetMethodID (class_ref, "checkAvailability", "()V");
            JNIEnv.CallVoidMethod (  ((global::Java.Lang.Object) this).Handle, id_checkAvailability);
        }

        static Delegate cb_getAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_;
#pragma warning disable 0169
        static Delegate GetGetAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_Handler ()
        {
            // The delegate is built once and reused. The cast selects a marshalling shape of env,
            // this and one object reference, returning void.
            if (cb_getAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_ == null)
                cb_getAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GetAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_);
            return cb_getAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_;
        }

        static void n_GetAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Batch.Android.IAdsIdentifierProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IAdsIdentifierProvider> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // The listener handle is wrapped without taking ownership. A Java null handle gives a
            // null listener, which is then passed on to the managed implementation unchanged.
            global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener p0 = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.GetAdsIdentifier (p0);
        }
#pragma warning restore 0169

        IntPtr id_getAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_;
        public unsafe void GetAdsIdentifier (global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener p0)
        {
            // The signature string names the nested Java interface with the $ separator, which is
            // how JNI names an inner type.
            if (id_getAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_ == IntPtr.Zero)
                id_getAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_ = JNIEnv.GetMethodID (class_ref, "getAdsIdentifier", "(Lcom/batch/android/AdsIdentifierProvider$AdsIdentifierListener;)V");
            // One stack-allocated argument slot, valid only for this call.
            JValue* __args = stackalloc JValue [1];
            // A null listener is sent to Java as a null reference (IntPtr.Zero). Otherwise the
            // wrapper's existing handle is passed, and ownership does not change.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (  ((global::Java.Lang.Object) this).Handle, id_getAdsIdentifier_Lcom_batch_android_AdsIdentifierProvider_AdsIdentifierListener_, __args);
        }

    }
}
namespace Com.Batch.Android
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='BatchAttributesFetchListener']"
    [global::Android.Runtime.Register ("com/batch/android/BatchAttributesFetchListener", DoNotGenerateAcw=true)]
    internal class IBatchAttributesFetchListenerInvoker : global::Java.Lang.Object, global::Com.Batch.Android.IBatchAttributesFetchListener {

        /// <summary>
        /// This is the same wrapper pattern as the ads-identifier invoker, here for the attributes
        /// fetch listener. This static member set serves every instance.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchAttributesFetchListener", typeof (IBatchAttributesFetchListenerInvoker));

        /// <summary>
        /// A per-instance global reference to the listener object's runtime class. Dispose releases
        /// it.
        /// </summary>
        IntPtr class_ref;

        static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        public static global::Com.Batch.Android.IBatchAttributesFetchListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IBatchAttributesFetchListener> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // A handle whose Java object does not implement
            // com.batch.android.BatchAttributesFetchListener is rejected here, before the base
            // constructor runs.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.BatchAttributesFetchListener"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // The class reference is released once, and the field is then zeroed so that calling
            // Dispose again does no harm.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IBatchAttributesFetchListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // Turns the local class reference from GetObjectClass into a global one and frees the
            // local reference straight away.
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate cb_onError;
#pragma warning disable 0169
        /// <summary>
        /// Creates the onError delegate on first request and then returns the cached instance.
        /// </summary>
        static Delegate GetOnErrorHandler ()
        {
            if (cb_onError == null)
                cb_onError = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnError);
            return cb_onError;
        }

        /// <summary>
        /// Called from Java when the fetch fails. It resolves the managed peer without taking the
        /// reference and calls its OnError.
        /// </summary>
        static void n_OnError (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Batch.Android.IBatchAttributesFetchListener __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IBatchAttributesFetchListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.OnError ();
        }
#pragma warning restore 0169

        IntPtr id_onError;
        public unsafe void OnError ()
        {
            if (id_onError == IntPtr.Zero)
                id_onError = JNIEnv.GetMethodID (class_ref, "onError", "()V");
            JNIEnv.CallVoidMethod (  ((global::Java.Lang.Object) this).Handle, id_onError);
        }

        static Delegate cb_onSuccess_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetOnSuccess_Ljava_util_Map_Handler ()
        {
            // The cached delegate uses the one-object-argument void shape that matches
            // onSuccess(Map).
            if (cb_onSuccess_Ljava_util_Map_ == null)
                cb_onSuccess_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Ljava_util_Map_);
            return cb_onSuccess_Ljava_util_Map_;
        }

        static void n_OnSuccess_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Batch.Android.IBatchAttributesFetchListener __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IBatchAttributesFetchListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // Wraps the incoming Java Map as a managed dictionary of string keys and
            // BatchUserAttribute values, without taking ownership of the map's handle.
            global::System.Collections.Generic.IDictionary<string, global::Com.Batch.Android.BatchUserAttribute> p0 = global::Android.Runtime.JavaDictionary<string, global::Com.Batch.Android.BatchUserAttribute>.FromJniHandle (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.OnSuccess (p0);
        }
#pragma warning restore 0169

        IntPtr id_onSuccess_Ljava_util_Map_;
        public unsafe void OnSuccess (global::System.Collections.Generic.IDictionary<string, global::Com.Batch.Android.BatchUserAttribute> p0)
        {
            if (id_onSuccess_Ljava_util_Map_ == IntPtr.Zero)
                id_onSuccess_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "onSuccess", "(Ljava/util/Map;)V");
            // Converts the managed dictionary into a Java Map and returns a new local reference,
            // which is deleted once the call returns.
            IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, global::Com.Batch.Android.BatchUserAttribute>.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            // The Java listener receives the converted map. The local reference is released only
            // after this call, because Java needs it to still be valid while it runs.
            JNIEnv.CallVoidMethod (  ((global::Java.Lang.Object) this).Handle, id_onSuccess_Ljava_util_Map_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
        }

    }
}
namespace Com.Batch.Android
{

    /// <summary>
    /// Carries the attribute dictionary from a successful fetch to event subscribers, passing it on
    /// exactly as OnSuccess received it.
    /// </summary>
    public class OnFetchSuccessEventArgs : global::System.EventArgs {

        /// <summary>
        /// Only stores the reference; the dictionary is not copied or checked, so it may be null.
        /// </summary>
        public OnFetchSuccessEventArgs (global::System.Collections.Generic.IDictionary<string, global::Com.Batch.Android.BatchUserAttribute> p0)
        {
            this.p0 = p0;
        }

        global::System.Collections.Generic.IDictionary<string, global::Com.Batch.Android.BatchUserAttribute> p0;
        public global::System.Collections.Generic.IDictionary<string, global::Com.Batch.Android.BatchUserAttribute> P0 {
            get { return p0; }
        }
    }

    /// <summary>
    /// A Java-visible object whose managed side turns the two listener callbacks into .NET events.
    /// It is registered under its own Java class name so that Java can hold it and call it as a
    /// BatchAttributesFetchListener.
    /// </summary>
    [global::Android.Runtime.Register ("mono/com/batch/android/BatchAttributesFetchListenerImplementor")]
    internal sealed class IBatchAttributesFetchListenerImplementor : global::Java.Lang.Object, global::Com.Batch.Android.IBatchAttributesFetchListener {

        /// <summary>
        /// The object passed as the sender argument to every handler this instance raises.
        /// </summary>
        object sender;

        /// <summary>
        /// StartCreateInstance supplies the handle of a new Java instance of the registered class,
        /// with the wrapper taking over the local reference. FinishCreateInstance then completes
        /// construction with the no-argument "()V" constructor once the managed object is bound to
        /// that handle.
        /// </summary>
        public IBatchAttributesFetchListenerImplementor (object sender)
            : base (
                global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/batch/android/BatchAttributesFetchListenerImplementor", "()V"),
                JniHandleOwnership.TransferLocalRef)
        {
            global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
            this.sender = sender;
        }

        /// <summary>
        /// Handlers for a failed fetch. Because this is a public delegate field, several handlers
        /// can be combined, and removing all of them leaves it null.
        /// </summary>
        public EventHandler OnErrorHandler;

        public void OnError ()
        {
            // Copying the delegate to a local first means a handler removed by another thread
            // between the null check and the call cannot cause a call on null.
            var __h = OnErrorHandler;
            // With no handler attached, the Java callback is simply ignored.
            if (__h != null)
                __h (sender, new global::System.EventArgs ());
        }

        /// <summary>
        /// Handlers for a successful fetch. Each one receives the attribute dictionary wrapped in
        /// OnFetchSuccessEventArgs.
        /// </summary>
        public EventHandler<global::Com.Batch.Android.OnFetchSuccessEventArgs> OnSuccessHandler;

        public void OnSuccess (global::System.Collections.Generic.IDictionary<string, global::Com.Batch.Android.BatchUserAttribute> p0)
        {
            // The same snapshot-then-check pattern as OnError. A new event-args object is built
            // for each callback.
            var __h = OnSuccessHandler;
            if (__h != null)
                __h (sender, new global::Com.Batch.Android.OnFetchSuccessEventArgs (p0));
        }
        /// <summary>
        /// Returns true only when both handler fields are null. A null argument throws
        /// NullReferenceException, because the fields are read without a check.
        /// </summary>
        internal static bool __IsEmpty (IBatchAttributesFetchListenerImplementor value)
        {
            return value.OnErrorHandler == null && value.OnSuccessHandler == null;
        }
    }
}
namespace Com.Batch.Android
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='BatchDeeplinkInterceptor']"
    [global::Android.Runtime.Register ("com/batch/android/BatchDeeplinkInterceptor", DoNotGenerateAcw=true)]
    internal class IBatchDeeplinkInterceptorInvoker : global::Java.Lang.Object, global::Com.Batch.Android.IBatchDeeplinkInterceptor {

        /// <summary>
        /// The static member set for the deeplink interceptor wrapper, keyed by the Java interface
        /// name.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchDeeplinkInterceptor", typeof (IBatchDeeplinkInterceptorInvoker));

        /// <summary>
        /// A global reference to the wrapped object's runtime class. It is set in the constructor
        /// and deleted in Dispose.
        /// </summary>
        IntPtr class_ref;

        static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        public static global::Com.Batch.Android.IBatchDeeplinkInterceptor GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IBatchDeeplinkInterceptor> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // Refuses any handle that does not implement
            // com.batch.android.BatchDeeplinkInterceptor, and reports the handle's actual class
            // name in the exception.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.BatchDeeplinkInterceptor"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // Releases the global class reference before the base class drops the object handle,
            // and guards against releasing it twice.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IBatchDeeplinkInterceptorInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // The class reference must outlive this constructor's JNI frame, so it is made global
            // and the temporary local reference is freed.
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate cb_getIntent_Landroid_content_Context_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetGetIntent_Landroid_content_Context_Ljava_lang_String_Handler ()
        {
            // The cast picks a shape that takes two object references and returns an object
            // reference, to match getIntent(Context, String) returning an Intent.
            if (cb_getIntent_Landroid_content_Context_Ljava_lang_String_ == null)
                cb_getIntent_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetIntent_Landroid_content_Context_Ljava_lang_String_);
            return cb_getIntent_Landroid_content_Context_Ljava_lang_String_;
        }

        static IntPtr n_GetIntent_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Batch.Android.IBatchDeeplinkInterceptor __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IBatchDeeplinkInterceptor> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // The Context handle is wrapped without ownership. The string handle is copied into a
            // managed string, so nothing here has to be freed afterwards.
            global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            // The Intent returned by the managed implementation is turned into a new local JNI
            // reference, which is handed back to Java as the method's result.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetIntent (p0, p1));
            return __ret;
        }
#pragma warning restore 0169

        IntPtr id_getIntent_Landroid_content_Context_Ljava_lang_String_;
        /// <summary>
        /// Calls the Java getIntent with a context and a string and wraps the returned Intent as a
        /// managed object.
        /// </summary>
        public unsafe global::Android.Content.Intent GetIntent (global::Android.Content.Context p0, string p1)
        {
            if (id_getIntent_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
                id_getIntent_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getIntent", "(Landroid/content/Context;Ljava/lang/String;)Landroid/content/Intent;");
            // Creates a Java string as a local reference. It is deleted once the call has
            // returned.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [2];
            // A null context is passed to Java as a null reference.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (native_p1);
            // The returned local reference is handed to the wrapper with TransferLocalRef, so the
            // wrapper takes ownership of it and this method does not free it.
            global::Android.Content.Intent __ret = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (JNIEnv.CallObjectMethod (  ((global::Java.Lang.Object) this).Handle, id_getIntent_Landroid_content_Context_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            // The argument string is freed after the result has been wrapped, and the wrapped
            // result is then returned.
            JNIEnv.DeleteLocalRef (native_p1);
            return __ret;
        }

    }
}
namespace Com.Batch.Android
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.batch.android']/interface[@name='BatchEventDispatcher']"
    [global::Android.Runtime.Register ("com/batch/android/BatchEventDispatcher", DoNotGenerateAcw=true)]
    internal class IBatchEventDispatcherInvoker : global::Java.Lang.Object, global::Com.Batch.Android.IBatchEventDispatcher {

        /// <summary>
        /// The static member set for the event dispatcher wrapper, keyed by the Java interface
        /// name.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchEventDispatcher", typeof (IBatchEventDispatcherInvoker));

        /// <summary>
        /// A per-instance global reference to the dispatcher object's class, used for its method-ID
        /// lookup.
        /// </summary>
        IntPtr class_ref;

        static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        public static global::Com.Batch.Android.IBatchEventDispatcher GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IBatchEventDispatcher> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // Confirms that the handle implements com.batch.android.BatchEventDispatcher. If not,
            // it throws InvalidCastException before the wrapper is built.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.BatchEventDispatcher"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // Frees the class reference once and zeroes it, then lets the base class release the
            // object.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IBatchEventDispatcherInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // Turns the local class reference into a global one and frees the local reference
            // right away.
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate cb_dispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_;
#pragma warning disable 0169
        static Delegate GetDispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_Handler ()
        {
            // The cached delegate takes two object arguments and returns void, to match
            // dispatchEvent(Type, Payload).
            if (cb_dispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_ == null)
                cb_dispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_DispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_);
            return cb_dispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_;
        }

        static void n_DispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Batch.Android.IBatchEventDispatcher __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IBatchEventDispatcher> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // Both the event type, which is a Java enum constant, and the payload are wrapped
            // without ownership, because Java keeps the references for the length of the call.
            global::Com.Batch.Android.Batch.EventDispatcher.Type p0 = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.Type> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            global::Com.Batch.Android.Batch.EventDispatcher.IPayload p1 = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Batch.EventDispatcher.IPayload> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.DispatchEvent (p0, p1);
        }
#pragma warning restore 0169

        IntPtr id_dispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_;
        public unsafe void DispatchEvent (global::Com.Batch.Android.Batch.EventDispatcher.Type p0, global::Com.Batch.Android.Batch.EventDispatcher.IPayload p1)
        {
            // The signature uses the nested names Batch$EventDispatcher$Type and
            // Batch$EventDispatcher$Payload, which must match the Java declarations exactly or the
            // lookup fails.
            if (id_dispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_ == IntPtr.Zero)
                id_dispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_ = JNIEnv.GetMethodID (class_ref, "dispatchEvent", "(Lcom/batch/android/Batch$EventDispatcher$Type;Lcom/batch/android/Batch$EventDispatcher$Payload;)V");
            // Two argument slots on the stack, in the same order as the Java parameters: type
            // first, then payload.
            JValue* __args = stackalloc JValue [2];
            // Either argument may be null, and is then passed to Java as a null reference.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod (  ((global::Java.Lang.Object) this).Handle, id_dispatchEvent_Lcom_batch_android_Batch_EventDispatcher_Type_Lcom_batch_android_Batch_EventDispatcher_Payload_, __args);
        }

    }
}
namespace Com.Batch.Android
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchOptOutResultListener.ErrorPolicy']"
    [global::Android.Runtime.Register ("com/batch/android/BatchOptOutResultListener$ErrorPolicy", DoNotGenerateAcw=true)]
    public sealed class BatchOptOutResultListenerErrorPolicy : global::Java.Lang.Enum {

        /// <summary>
        /// Holds the JNI class of the nested Java enum. The static field reads, the static method
        /// calls and class_ref all go through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchOptOutResultListener$ErrorPolicy", typeof (BatchOptOutResultListenerErrorPolicy));

        /// <summary>
        /// Each get reads the Java static field CANCEL again and wraps it. The key is written as
        /// the field name, a dot, and the field's JNI type.
        /// </summary>
        [global::Android.Runtime.Register ("CANCEL")]
        public static global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy Cancel {
            get {
                var __v = _members.StaticFields.GetObjectValue ("CANCEL.Lcom/batch/android/BatchOptOutResultListener$ErrorPolicy;");
                // The local reference returned by the field read is handed to the wrapper with
                // TransferLocalRef, so the wrapper owns it from then on.
                return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Reads the IGNORE constant in the same way as Cancel. There is no caching on the managed
        /// side; each access goes to Java.
        /// </summary>
        [global::Android.Runtime.Register ("IGNORE")]
        public static global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy Ignore {
            get {
                var __v = _members.StaticFields.GetObjectValue ("IGNORE.Lcom/batch/android/BatchOptOutResultListener$ErrorPolicy;");
                return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Unlike the invokers, this class reference is static and is the enum class itself,
        /// because the enum is a concrete final Java type.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Internal, so new instances can only be made by wrapping handles that already exist in
        /// Java; enum constants are never created from managed code.
        /// </summary>
        internal BatchOptOutResultListenerErrorPolicy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchOptOutResultListener.ErrorPolicy']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/batch/android/BatchOptOutResultListener$ErrorPolicy;", "")]
        public static unsafe global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy ValueOf (string name)
        {
            // Converts the name into a local Java string. The finally block deletes it whether
            // valueOf returns or throws.
            IntPtr native_name = JNIEnv.NewString (name);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_name);
                // Calls the enum's static valueOf. Java's valueOf throws IllegalArgumentException
                // for a name that matches no constant, and that error reaches the caller after the
                // finally block has run.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/batch/android/BatchOptOutResultListener$ErrorPolicy;", __args);
                return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_name);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchOptOutResultListener.ErrorPolicy']/method[@name='values' and count(parameter)=0]"
        [global::Android.Runtime.Register ("values", "()[Lcom/batch/android/BatchOptOutResultListener$ErrorPolicy;", "")]
        public static unsafe global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy[] Values ()
        {
            // The values method takes no parameters, so the argument pointer is null.
            var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/batch/android/BatchOptOutResultListener$ErrorPolicy;", null);
            // Copies the Java array into a managed array of wrappers of the enum type, and takes
            // ownership of the array's local reference.
            return (global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Batch.Android.BatchOptOutResultListenerErrorPolicy));
        }
    }
}
