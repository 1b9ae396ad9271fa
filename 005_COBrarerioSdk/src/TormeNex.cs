/*
 * Exposes the Java class co/brarerio/sdk/TormeNex, its nested Builder and its BackBehaviour enum
 * to managed Android code, with each member forwarded over JNI. Managed use starts at
 * TormeNex.With, which passes an Application and two strings to Java's static with method and
 * wraps the Builder it returns. Each Builder method turns its arguments into JNI values, calls the
 * Java method by name and signature, and releases its temporary local references in a finally
 * block. It then wraps the Java result. Every Java type here keeps its own static JniPeerMembers,
 * which caches class and method lookups. Each Builder member also has a static n_ method and a
 * handler getter, which carry calls the other way when a managed subclass overrides that member.
 */
using System;
using Android.App;
using Android.Runtime;
using Java.Interop;
using Dictionary = System.Collections.Generic.IDictionary<string, string>;

namespace CO.Brarerio.Sdk
{
    /// <summary>
    /// DoNotGenerateAcw=true makes this type bind to an existing Java class instead of producing a
    /// new Java wrapper class. The registered name must match the Java class exactly, or the
    /// lookups made through _members fail when they are first used.
    /// </summary>
    [global::Android.Runtime.Register("co/brarerio/sdk/TormeNex", DoNotGenerateAcw=true)]
    public class TormeNex : global::Java.Lang.Object
	{
		/// <summary>
		/// Holds the Java class co/brarerio/sdk/TormeNex and caches the method IDs found through
		/// the "name.signature" keys used below. It is shared by every TormeNex instance and by the
		/// static With call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("co/brarerio/sdk/TormeNex", typeof(TormeNex));

		/// <summary>
		/// Exposes the Java class reference held by _members as a raw handle. That reference
		/// belongs to _members, so code reading it must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java TormeNex that already exists when it
		/// reaches managed code. transfer states whether this wrapper takes over the given
		/// reference and later releases it, or only borrows it.
		/// </summary>
		protected TormeNex(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java TormeNex through its no-argument constructor "()V" and binds it to
		/// this managed object. The base call starts with no handle so the Java object can be
		/// created below.
		/// </summary>
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe TormeNex() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already present when the runtime is building this managed peer for a
			// Java object that exists. Returning early keeps a second Java instance from being
			// created for it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				 // GetType() is passed rather than typeof(TormeNex) so that a managed subclass
				 // creates an instance of its own generated Java type, which keeps its overrides
				 // reachable from Java.
				 JniObjectReference o = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null) ;
				// StartCreateInstance yields a local reference. TransferLocalRef lets SetHandle
				// replace it with the object's own lasting reference and drop the local one.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// When GetType() is a managed subclass, the Java constructor body runs in this
				// second step, after the handle is bound. Calls from that constructor back into
				// overridden methods then find this managed peer already in place.
				JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

        
        /// <summary>
        /// Static entry point: passes the Application and two strings to Java's static with method
        /// and returns the Builder Java creates. For example, With(app, "a", null) sends a new Java
        /// string for p1 and a null reference for p2, because NewString turns a null C# string into
        /// IntPtr.Zero.
        /// </summary>
        [global::Android.Runtime.Register("with", "(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;)Lco/brarerio/sdk/TormeNex$Builder;", "")]
        public static unsafe global::CO.Brarerio.Sdk.TormeNex.Builder With(global::Android.App.Application? p0, string? p1, string? p2)
        {
            // Both strings become local references owned by this method. The finally deletes them
            // whether the Java call returns normally or throws, and deleting IntPtr.Zero for a
            // null string does nothing.
            IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString(p1);
            IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewString(p2);
            try {
            	// The three JNI argument slots live on this stack frame only for the call. Their
            	// order must follow the signature: Application, then String, then String.
            	JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                // A null Application reaches Java as a null reference. Otherwise the Application's
                // existing handle is only borrowed, which is why p0 is kept alive in finally
                // rather than deleted.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue (native_p1);
                __args [2] = new JniArgumentValue (native_p2);
            	// The key is the Java method name, a dot, then its JNI signature, and _members
            	// finds and caches the static method ID by this text. A change to the Java
            	// method's parameters must be made both here and in the Register attribute, or the
            	// lookup fails.
            	JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("with.(Landroid/app/Application;Ljava/lang/String;Ljava/lang/String;)Lco/brarerio/sdk/TormeNex$Builder;", __args);
                // GetObject takes over the returned local reference through TransferLocalRef and
                // releases it once the managed Builder holds its own. If Java returns null, the
                // method returns null.
                return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(__result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p1);
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p2);
                // Keeps the managed Application, and so its Java reference, alive until Java has
                // finished with the borrowed handle.
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Managed view of Java's TormeNex$Builder. Most of its configuration methods return a
        /// Builder that wraps whatever object Java returns, so chained calls follow Java's own
        /// return values.
        /// </summary>
        [global::Android.Runtime.Register("co/brarerio/sdk/TormeNex$Builder", DoNotGenerateAcw=true)]
        public class Builder : global::Java.Lang.Object
        {
            /// <summary>
            /// Inside Builder this field hides the outer TormeNex._members, so every lookup below
            /// resolves against the Java class co/brarerio/sdk/TormeNex$Builder. If a member is
            /// moved between the two classes but keeps using the wrong _members, its method or
            /// field lookup fails at run time.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("co/brarerio/sdk/TormeNex$Builder", typeof(Builder));

            /// <summary>
            /// Each field caches the delegate for one Java-visible Builder method. The matching
            /// Get...Handler fills it the first time the runtime asks for it, and later requests
            /// reuse it. A field stays null while no managed subclass has needed that native
            /// method.
            /// </summary>
            static Delegate? cb_getCookie;
            static Delegate? cb_setCookie_Ljava_lang_String_;
            static Delegate? cb_getCookieWithAttributes;
            static Delegate? cb_addBrareRioHeaders_Ljava_util_Map_;
            static Delegate? cb_agent_Ljava_lang_String_;
            static Delegate? cb_b_Ljava_lang_String_;
            static Delegate? cb_backBehaviour_Lco_brarerio_sdk_TormeNex_BackBehaviour_;
            static Delegate? cb_bypassAcceptHeader_Ljava_lang_Boolean_;
            /// <summary>
            /// The two handleResponse overloads need separate delegates because their JNI
            /// signatures differ. One takes a leading Integer, and the other starts at the Map.
            /// </summary>
            static Delegate? cb_handleResponse_Ljava_lang_Integer_Ljava_util_Map_ILjava_lang_String_;
            static Delegate? cb_handleResponse_Ljava_util_Map_ILjava_lang_String_;
            static Delegate? cb_handleTouchEvent_Landroid_view_MotionEvent_;
            static Delegate? cb_isBypassingAcceptHeader;
            static Delegate? cb_listener_Lco_brarerio_sdk_TormeNexListener_;
            static Delegate? cb_logEvent_ILjava_lang_String_Ljava_lang_String_;
            static Delegate? cb_logTouchDownEvent_FF;
            static Delegate? cb_logTouchMoveEvent_FF;
            static Delegate? cb_logTouchUpEvent_FF;
            static Delegate? cb_manualListener_Lco_brarerio_sdk_TormeNexManualIntegrationListener_;
            static Delegate? cb_verifyResponse_Ljava_lang_String_Ljava_util_Map_I;

            /// <summary>
            /// Refers to the Java class TormeNex$Builder, not the outer TormeNex, because Builder's
            /// _members is the one in scope here.
            /// </summary>
            internal static IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                // Gives base-class code the Builder's lookup table, so calls made through this
                // property resolve against TormeNex$Builder.
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                // ThresholdClass and ThresholdType, like the outer class's pair, identify the
                // Builder binding, so managed subclasses of Builder are told apart from plain
                // wrappers.
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Builder's only constructor wraps an existing Java handle. Instances therefore come
            /// from Java, as returned by With and the chaining methods, and a managed subclass must
            /// chain to this constructor.
            /// </summary>
            protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Named in the Register attribute on Cookie's getter. The runtime calls it when a
            /// managed subclass overrides Cookie, and binds the returned delegate as that
            /// subclass's native body for getCookie.
            /// </summary>
            static Delegate GetGetCookieHandler()
            {
                // Builds the delegate once and reuses it afterwards.
                // JNINativeWrapper.CreateDelegate wraps n_GetCookie so that calls from Java pass
                // through the runtime's exception handling for managed code.
                if (cb_getCookie == null)
                    cb_getCookie = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCookie));
                return cb_getCookie;
            }

            /// <summary>
            /// Java's getCookie on a managed subclass lands here. DoNotTransfer leaves the incoming
            /// this reference owned by the JNI frame while the managed peer is looked up.
            /// </summary>
            static IntPtr n_GetCookie(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The property value becomes a new Java string for the caller, or a null reference
                // when the property is null.
                return global::Android.Runtime.JNIEnv.NewString(__this.Cookie);
            }

            static Delegate GetSetCookie_Ljava_lang_String_Handler()
            {
                if (cb_setCookie_Ljava_lang_String_ == null)
                    cb_setCookie_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetCookie_Ljava_lang_String_));
                return cb_setCookie_Ljava_lang_String_;
            }

            /// <summary>
            /// Java's setCookie on a managed subclass lands here. The Java string is copied into a
            /// C# string without taking its reference, and is then assigned through the virtual
            /// setter so any override runs.
            /// </summary>
            static void n_SetCookie_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                __this.Cookie = p0;
            }

            /// <summary>
            /// Every read and write crosses to Java's getCookie and setCookie, and nothing is
            /// stored on the managed side. Each get therefore builds a new C# string from the
            /// current Java value.
            /// </summary>
            public virtual unsafe string Cookie {
                [global::Android.Runtime.Register("getCookie", "()Ljava/lang/String;", "GetGetCookieHandler")]
                get {
                    // Virtual invocation against the Builder class. For an instance of a managed
                    // subclass, the call is made nonvirtually, so an override that reads
                    // base.Cookie reaches the Java getter instead of calling itself again.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("getCookie.()Ljava/lang/String;", this, null);
                    // GetString copies the Java string into a C# string and, with
                    // TransferLocalRef, deletes the local reference. A null Java result comes back
                    // as null.
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                [global::Android.Runtime.Register("setCookie", "(Ljava/lang/String;)V", "GetSetCookie_Ljava_lang_String_Handler")]
                set {
                    // A null value makes NewString return IntPtr.Zero, so Java's setCookie
                    // receives null.
                    IntPtr native_value = global::Android.Runtime.JNIEnv.NewString(value);
                    try
                    {
                        JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                        __args[0] = new JniArgumentValue(native_value);
                        _members.InstanceMethods.InvokeVirtualVoidMethod("setCookie.(Ljava/lang/String;)V", this, __args);
                    }
                    finally
                    {
                        // Released in finally, so an exception thrown by setCookie does not leave
                        // the string reference behind.
                        global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// Only a getter handler exists here, since Java exposes getCookieWithAttributes with
            /// no setter. A subclass can therefore override only the read.
            /// </summary>
            static Delegate GetGetCookieWithAttributesHandler()
            {
                if (cb_getCookieWithAttributes == null)
                    cb_getCookieWithAttributes = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCookieWithAttributes));
                return cb_getCookieWithAttributes;
            }

            /// <summary>
            /// Copies the overriding property's C# string into a new Java string for the Java
            /// caller, or sends a null reference when the property is null.
            /// </summary>
            static IntPtr n_GetCookieWithAttributes(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.NewString(__this.CookieWithAttributes);
            }

            /// <summary>
            /// Read-only, unlike Cookie. Each access asks Java again, and the result is not cached.
            /// </summary>
            public virtual unsafe string CookieWithAttributes {
                [global::Android.Runtime.Register("getCookieWithAttributes", "()Ljava/lang/String;", "GetGetCookieWithAttributesHandler")]
                get {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("getCookieWithAttributes.()Ljava/lang/String;", this, null);
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Supplies the native body for addBrareRioHeaders when a managed subclass overrides
            /// AddBrareRioHeaders. The delegate type must match the n_ method: two IntPtr and one
            /// reference in, one reference out.
            /// </summary>
            static Delegate GetAddBrareRioHeaders_Ljava_util_Map_Handler()
            {
                if (cb_addBrareRioHeaders_Ljava_util_Map_ == null)
                    cb_addBrareRioHeaders_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_AddBrareRioHeaders_Ljava_util_Map_));
                return cb_addBrareRioHeaders_Ljava_util_Map_;
            }

            /// <summary>
            /// Java passes a java.util.Map, which FromJniHandle wraps without owning. The
            /// override's dictionary is then turned back into a Java Map reference for the caller.
            /// </summary>
            static IntPtr n_AddBrareRioHeaders_Ljava_util_Map_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle(__this.AddBrareRioHeaders(p0));
            }

            /// <summary>
            /// Hands a string-to-string map to Java's addBrareRioHeaders and returns the Map that
            /// Java gives back, as a managed dictionary. For example, a C# dictionary with one
            /// entry reaches Java as a Map with one entry, and a null p0 reaches Java as null.
            /// </summary>
            [global::Android.Runtime.Register("addBrareRioHeaders", "(Ljava/util/Map;)Ljava/util/Map;", "GetAddBrareRioHeaders_Ljava_util_Map_Handler")]
            public virtual unsafe Dictionary AddBrareRioHeaders(Dictionary? p0)
            {
                // ToLocalJniHandle yields a local reference to a Java map. The map is either
                // filled from p0 or, when p0 already wraps a Java map, is that same map. Deleting
                // the reference in finally releases only the reference, not anything the caller
                // holds.
                IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle(p0);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_p0);
                    JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("addBrareRioHeaders.(Ljava/util/Map;)Ljava/util/Map;", this, __args);
                    // The returned dictionary takes over Java's result through TransferLocalRef. A
                    // null Java result yields null.
                    return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(__result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
                    // When p0 wraps a Java map, keeping it alive stops its reference from being
                    // released while Java is still reading it.
                    GC.KeepAlive(p0);
                }
            }

            /// <summary>
            /// Supplies the native body for Java's agent when a managed subclass overrides Agent.
            /// </summary>
            static Delegate GetAgent_Ljava_lang_String_Handler()
            {
                if (cb_agent_Ljava_lang_String_ == null)
                    cb_agent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_Agent_Ljava_lang_String_));
                return cb_agent_Ljava_lang_String_;
            }

            /// <summary>
            /// Passes the Java string in as a C# string, then returns the Builder that the override
            /// chose as a new local reference to its Java object, or null.
            /// </summary>
            static IntPtr n_Agent_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Agent(p0));
            }

            /// <summary>
            /// Passes one string to Java's agent and returns the Builder that Java returns. With a
            /// null p0, Java receives null.
            /// </summary>
            [global::Android.Runtime.Register("agent", "(Ljava/lang/String;)Lco/brarerio/sdk/TormeNex$Builder;", "GetAgent_Ljava_lang_String_Handler")]
            public virtual unsafe global::CO.Brarerio.Sdk.TormeNex.Builder Agent(string? p0)
            {
                IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString(p0);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_p0);
                    JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("agent.(Ljava/lang/String;)Lco/brarerio/sdk/TormeNex$Builder;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Supplies the native body for Java's b when a managed subclass overrides B.
            /// </summary>
            static Delegate GetB_Ljava_lang_String_Handler()
            {
                if (cb_b_Ljava_lang_String_ == null)
                    cb_b_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_B_Ljava_lang_String_));
                return cb_b_Ljava_lang_String_;
            }

            /// <summary>
            /// Although B is protected in managed code, Java can still reach an override through
            /// this method. It converts the string and returns the override's Builder to Java.
            /// </summary>
            static IntPtr n_B_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.B(p0));
            }

            /// <summary>
            /// Protected on the managed side, so only this class and its subclasses can call it. It
            /// forwards one string to Java's b and wraps the returned Builder.
            /// </summary>
            [global::Android.Runtime.Register("b", "(Ljava/lang/String;)Lco/brarerio/sdk/TormeNex$Builder;", "GetB_Ljava_lang_String_Handler")]
            protected virtual unsafe global::CO.Brarerio.Sdk.TormeNex.Builder B(string? p0)
            {
                IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString(p0);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_p0);
                    JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("b.(Ljava/lang/String;)Lco/brarerio/sdk/TormeNex$Builder;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Supplies the native body for backBehaviour when a subclass overrides BackBehaviour.
            /// </summary>
            static Delegate GetBackBehaviour_Lco_brarerio_sdk_TormeNex_BackBehaviour_Handler()
            {
                if (cb_backBehaviour_Lco_brarerio_sdk_TormeNex_BackBehaviour_ == null)
                    cb_backBehaviour_Lco_brarerio_sdk_TormeNex_BackBehaviour_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_BackBehaviour_Lco_brarerio_sdk_TormeNex_BackBehaviour_));
                return cb_backBehaviour_Lco_brarerio_sdk_TormeNex_BackBehaviour_;
            }

            /// <summary>
            /// GetObject produces a managed BackBehaviour for the Java enum constant passed in, or
            /// null for a null reference, without taking its reference.
            /// </summary>
            static IntPtr n_BackBehaviour_Lco_brarerio_sdk_TormeNex_BackBehaviour_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.BackBehaviour>(native_p0, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.BackBehaviour(p0));
            }

            /// <summary>
            /// Takes one of the enum's constants, such as TormeNex.BackBehaviour.GoBack, and passes
            /// its handle to Java's backBehaviour. The Builder that Java returns is wrapped and
            /// returned.
            /// </summary>
            [global::Android.Runtime.Register("backBehaviour", "(Lco/brarerio/sdk/TormeNex$BackBehaviour;)Lco/brarerio/sdk/TormeNex$Builder;", "GetBackBehaviour_Lco_brarerio_sdk_TormeNex_BackBehaviour_Handler")]
            public virtual unsafe global::CO.Brarerio.Sdk.TormeNex.Builder BackBehaviour(global::CO.Brarerio.Sdk.TormeNex.BackBehaviour? p0)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // The handle is borrowed from the managed wrapper rather than created here, so
                    // nothing is deleted afterwards, and a null p0 reaches Java as null.
                    __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("backBehaviour.(Lco/brarerio/sdk/TormeNex$BackBehaviour;)Lco/brarerio/sdk/TormeNex$Builder;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Holds the enum wrapper alive until Java returns, so its reference is not
                    // released during the call.
                    GC.KeepAlive(p0);
                }
            }

            /// <summary>
            /// Supplies the native body for bypassAcceptHeader when a subclass overrides
            /// BypassAcceptHeader.
            /// </summary>
            static Delegate GetBypassAcceptHeader_Ljava_lang_Boolean_Handler()
            {
                if (cb_bypassAcceptHeader_Ljava_lang_Boolean_ == null)
                    cb_bypassAcceptHeader_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_BypassAcceptHeader_Ljava_lang_Boolean_));
                return cb_bypassAcceptHeader_Ljava_lang_Boolean_;
            }

            /// <summary>
            /// The Java Boolean comes in as a Java.Lang.Boolean wrapper, or null, rather than as a
            /// bool.
            /// </summary>
            static IntPtr n_BypassAcceptHeader_Ljava_lang_Boolean_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(native_p0, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.BypassAcceptHeader(p0));
            }

            /// <summary>
            /// Takes a boxed java.lang.Boolean to match the signature's Ljava/lang/Boolean;. A null
            /// p0 is therefore passed to Java as null, as a third case apart from true and false.
            /// </summary>
            [global::Android.Runtime.Register("bypassAcceptHeader", "(Ljava/lang/Boolean;)Lco/brarerio/sdk/TormeNex$Builder;", "GetBypassAcceptHeader_Ljava_lang_Boolean_Handler")]
            public virtual unsafe global::CO.Brarerio.Sdk.TormeNex.Builder BypassAcceptHeader(global::Java.Lang.Boolean? p0)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("bypassAcceptHeader.(Ljava/lang/Boolean;)Lco/brarerio/sdk/TormeNex$Builder;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    GC.KeepAlive(p0);
                }
            }

            /// <summary>
            /// Supplies the native body for the four-argument handleResponse. The delegate type
            /// must follow n_'s parameters: two IntPtr, two references, an int, then a reference.
            /// </summary>
            static Delegate GetHandleResponse_Ljava_lang_Integer_Ljava_util_Map_ILjava_lang_String_Handler()
            {
                if (cb_handleResponse_Ljava_lang_Integer_Ljava_util_Map_ILjava_lang_String_ == null)
                    cb_handleResponse_Ljava_lang_Integer_Ljava_util_Map_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLLIL_V(n_HandleResponse_Ljava_lang_Integer_Ljava_util_Map_ILjava_lang_String_));
                return cb_handleResponse_Ljava_lang_Integer_Ljava_util_Map_ILjava_lang_String_;
            }

            /// <summary>
            /// The int arrives as a plain value. The Integer, Map and String arrive as references,
            /// which are wrapped without taking ownership before the virtual overload is called.
            /// </summary>
            static void n_HandleResponse_Ljava_lang_Integer_Ljava_util_Map_ILjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, IntPtr native_p3)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(native_p0, JniHandleOwnership.DoNotTransfer);
                var p1 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(native_p1, JniHandleOwnership.DoNotTransfer);
                var p3 = global::Android.Runtime.JNIEnv.GetString(native_p3, JniHandleOwnership.DoNotTransfer);
                __this.HandleResponse(p0, p1, p2, p3);
            }

            /// <summary>
            /// Calls Java's handleResponse with arguments in signature order: Integer, Map, int,
            /// String. The int is copied by value and needs no cleanup, while the map and string
            /// references made here are released in finally.
            /// </summary>
            [global::Android.Runtime.Register("handleResponse", "(Ljava/lang/Integer;Ljava/util/Map;ILjava/lang/String;)V", "GetHandleResponse_Ljava_lang_Integer_Ljava_util_Map_ILjava_lang_String_Handler")]
            public virtual unsafe void HandleResponse(global::Java.Lang.Integer? p0, Dictionary? p1, int p2, string? p3)
            {
                IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle(p1);
                IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewString(p3);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[4];
                    // Integer is a boxed Java object, so a null p0 becomes a null reference,
                    // unlike p2, which is always a number.
                    __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    __args[1] = new JniArgumentValue(native_p1);
                    __args[2] = new JniArgumentValue(p2);
                    __args[3] = new JniArgumentValue(native_p3);
                    // Void call: any exception thrown by Java surfaces from this line after the
                    // finally block has run.
                    _members.InstanceMethods.InvokeVirtualVoidMethod("handleResponse.(Ljava/lang/Integer;Ljava/util/Map;ILjava/lang/String;)V", this, __args);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p1);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p3);
                    // Both managed wrappers lend their handles to the call, so both are kept alive
                    // until Java returns.
                    GC.KeepAlive(p0);
                    GC.KeepAlive(p1);
                }
            }

            /// <summary>
            /// Supplies the native body for the three-argument handleResponse, which is a separate
            /// Java method from the Integer overload.
            /// </summary>
            static Delegate GetHandleResponse_Ljava_util_Map_ILjava_lang_String_Handler()
            {
                if (cb_handleResponse_Ljava_util_Map_ILjava_lang_String_ == null)
                    cb_handleResponse_Ljava_util_Map_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLIL_V(n_HandleResponse_Ljava_util_Map_ILjava_lang_String_));
                return cb_handleResponse_Ljava_util_Map_ILjava_lang_String_;
            }

            /// <summary>
            /// Wraps the incoming Map and String without owning them and passes the int through
            /// unchanged to the three-argument virtual overload.
            /// </summary>
            static void n_HandleResponse_Ljava_util_Map_ILjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
                var p2 = global::Android.Runtime.JNIEnv.GetString(native_p2, JniHandleOwnership.DoNotTransfer);
                __this.HandleResponse(p0, p1, p2);
            }

            /// <summary>
            /// Overload without the leading Integer. Its distinct JNI signature makes it a separate
            /// Java method, so overriding one overload in a subclass leaves the other untouched.
            /// </summary>
            [global::Android.Runtime.Register("handleResponse", "(Ljava/util/Map;ILjava/lang/String;)V", "GetHandleResponse_Ljava_util_Map_ILjava_lang_String_Handler")]
            public virtual unsafe void HandleResponse(Dictionary? p0, int p1, string? p2)
            {
                IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle(p0);
                IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewString(p2);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    __args[0] = new JniArgumentValue(native_p0);
                    __args[1] = new JniArgumentValue(p1);
                    __args[2] = new JniArgumentValue(native_p2);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("handleResponse.(Ljava/util/Map;ILjava/lang/String;)V", this, __args);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p2);
                    GC.KeepAlive(p0);
                }
            }

            /// <summary>
            /// Supplies the native body for handleTouchEvent when a subclass overrides
            /// HandleTouchEvent.
            /// </summary>
            static Delegate GetHandleTouchEvent_Landroid_view_MotionEvent_Handler()
            {
                if (cb_handleTouchEvent_Landroid_view_MotionEvent_ == null)
                    cb_handleTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_HandleTouchEvent_Landroid_view_MotionEvent_));
                return cb_handleTouchEvent_Landroid_view_MotionEvent_;
            }

            /// <summary>
            /// Finds or creates the managed MotionEvent for the Java event without taking its
            /// reference, then calls the virtual HandleTouchEvent.
            /// </summary>
            static void n_HandleTouchEvent_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent>(native_p0, JniHandleOwnership.DoNotTransfer);
                __this.HandleTouchEvent(p0);
            }

            /// <summary>
            /// Passes the MotionEvent's own handle to Java's handleTouchEvent. Java works on the
            /// same Java event object the caller holds, and a null event reaches Java as null.
            /// </summary>
            [global::Android.Runtime.Register("handleTouchEvent", "(Landroid/view/MotionEvent;)V", "GetHandleTouchEvent_Landroid_view_MotionEvent_Handler")]
            public virtual unsafe void HandleTouchEvent(global::Android.Views.MotionEvent? p0)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("handleTouchEvent.(Landroid/view/MotionEvent;)V", this, __args);
                }
                finally
                {
                    GC.KeepAlive(p0);
                }
            }

            /// <summary>
            /// Supplies the native body for isBypassingAcceptHeader when a subclass overrides
            /// IsBypassingAcceptHeader.
            /// </summary>
            static Delegate GetIsBypassingAcceptHeaderHandler()
            {
                if (cb_isBypassingAcceptHeader == null)
                    cb_isBypassingAcceptHeader = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_IsBypassingAcceptHeader));
                return cb_isBypassingAcceptHeader;
            }

            /// <summary>
            /// Returns the override's Boolean to Java as a new local reference, or null.
            /// </summary>
            static IntPtr n_IsBypassingAcceptHeader(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.IsBypassingAcceptHeader());
            }

            /// <summary>
            /// Returns a boxed java.lang.Boolean. A null result from Java arrives as null, so a
            /// caller turning it into a bool has to check it first.
            /// </summary>
            [global::Android.Runtime.Register("isBypassingAcceptHeader", "()Ljava/lang/Boolean;", "GetIsBypassingAcceptHeaderHandler")]
            public virtual unsafe global::Java.Lang.Boolean IsBypassingAcceptHeader()
            {
                JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("isBypassingAcceptHeader.()Ljava/lang/Boolean;", this, null);
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(__result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Supplies the native body for listener when a subclass overrides Listener.
            /// </summary>
            static Delegate GetListener_Lco_brarerio_sdk_TormeNexListener_Handler()
            {
                if (cb_listener_Lco_brarerio_sdk_TormeNexListener_ == null)
                    cb_listener_Lco_brarerio_sdk_TormeNexListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_Listener_Lco_brarerio_sdk_TormeNexListener_));
                return cb_listener_Lco_brarerio_sdk_TormeNexListener_;
            }

            /// <summary>
            /// Wraps the incoming Java listener as a managed TormeNexListener without owning its
            /// reference, then returns the Builder chosen by the override.
            /// </summary>
            static IntPtr n_Listener_Lco_brarerio_sdk_TormeNexListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexListener>(native_p0, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Listener(p0));
            }

            /// <summary>
            /// Registers a TormeNexListener with the Java Builder and returns the Builder Java
            /// returns. p0's Handle is read directly, without the Java.Lang.Object cast used for
            /// the other object parameters.
            /// </summary>
            [global::Android.Runtime.Register("listener", "(Lco/brarerio/sdk/TormeNexListener;)Lco/brarerio/sdk/TormeNex$Builder;", "GetListener_Lco_brarerio_sdk_TormeNexListener_Handler")]
            public virtual unsafe global::CO.Brarerio.Sdk.TormeNex.Builder Listener(global::CO.Brarerio.Sdk.TormeNexListener? p0)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                    JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("listener.(Lco/brarerio/sdk/TormeNexListener;)Lco/brarerio/sdk/TormeNex$Builder;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    GC.KeepAlive(p0);
                }
            }

            /// <summary>
            /// Supplies the native body for logEvent. The delegate type must match n_: two IntPtr,
            /// an int, then two references, with no return value.
            /// </summary>
            static Delegate GetLogEvent_ILjava_lang_String_Ljava_lang_String_Handler()
            {
                if (cb_logEvent_ILjava_lang_String_Ljava_lang_String_ == null)
                    cb_logEvent_ILjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPILL_V(n_LogEvent_ILjava_lang_String_Ljava_lang_String_));
                return cb_logEvent_ILjava_lang_String_Ljava_lang_String_;
            }

            /// <summary>
            /// The int comes through unchanged, and both Java strings are copied into C# strings,
            /// either of which may be null.
            /// </summary>
            static void n_LogEvent_ILjava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p1 = global::Android.Runtime.JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
                var p2 = global::Android.Runtime.JNIEnv.GetString(native_p2, JniHandleOwnership.DoNotTransfer);
                __this.LogEvent(p0, p1, p2);
            }

            /// <summary>
            /// Signature (ILjava/lang/String;Ljava/lang/String;)V: an int, then two strings,
            /// returning nothing. Slots 0 to 2 must keep that order, and both string references are
            /// released in finally.
            /// </summary>
            [global::Android.Runtime.Register("logEvent", "(ILjava/lang/String;Ljava/lang/String;)V", "GetLogEvent_ILjava_lang_String_Ljava_lang_String_Handler")]
            public virtual unsafe void LogEvent(int p0, string? p1, string? p2)
            {
                IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString(p1);
                IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewString(p2);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    __args[0] = new JniArgumentValue(p0);
                    __args[1] = new JniArgumentValue(native_p1);
                    __args[2] = new JniArgumentValue(native_p2);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("logEvent.(ILjava/lang/String;Ljava/lang/String;)V", this, __args);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p1);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p2);
                }
            }

            /// <summary>
            /// Supplies the native body for logTouchDownEvent. The delegate type must match
            /// n_LogTouchDownEvent_FF: two IntPtr and two float, with no return value.
            /// </summary>
            static Delegate GetLogTouchDownEvent_FFHandler()
            {
                if (cb_logTouchDownEvent_FF == null)
                    cb_logTouchDownEvent_FF = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPFF_V(n_LogTouchDownEvent_FF));
                return cb_logTouchDownEvent_FF;
            }

            /// <summary>
            /// The two floats arrive as plain values and go straight to the virtual method. No
            /// references need converting.
            /// </summary>
            static void n_LogTouchDownEvent_FF(IntPtr jnienv, IntPtr native__this, float p0, float p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.LogTouchDownEvent(p0, p1);
            }

            /// <summary>
            /// Passes two floats in the given order to match (FF)V. Nothing is allocated on the
            /// Java side, so no finally is needed.
            /// </summary>
            [global::Android.Runtime.Register("logTouchDownEvent", "(FF)V", "GetLogTouchDownEvent_FFHandler")]
            public virtual unsafe void LogTouchDownEvent(float p0, float p1)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod("logTouchDownEvent.(FF)V", this, __args);
            }

            /// <summary>
            /// Same pattern as the touch-down handler, bound to logTouchMoveEvent.
            /// </summary>
            static Delegate GetLogTouchMoveEvent_FFHandler()
            {
                if (cb_logTouchMoveEvent_FF == null)
                    cb_logTouchMoveEvent_FF = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPFF_V(n_LogTouchMoveEvent_FF));
                return cb_logTouchMoveEvent_FF;
            }

            static void n_LogTouchMoveEvent_FF(IntPtr jnienv, IntPtr native__this, float p0, float p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.LogTouchMoveEvent(p0, p1);
            }

            /// <summary>
            /// Forwards the two floats to logTouchMoveEvent in the order given. Swapping p0 and p1
            /// would swap them in Java as well.
            /// </summary>
            [global::Android.Runtime.Register("logTouchMoveEvent", "(FF)V", "GetLogTouchMoveEvent_FFHandler")]
            public virtual unsafe void LogTouchMoveEvent(float p0, float p1)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod("logTouchMoveEvent.(FF)V", this, __args);
            }

            /// <summary>
            /// Same pattern as the other touch handlers, bound to logTouchUpEvent.
            /// </summary>
            static Delegate GetLogTouchUpEvent_FFHandler()
            {
                if (cb_logTouchUpEvent_FF == null)
                    cb_logTouchUpEvent_FF = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPFF_V(n_LogTouchUpEvent_FF));
                return cb_logTouchUpEvent_FF;
            }

            static void n_LogTouchUpEvent_FF(IntPtr jnienv, IntPtr native__this, float p0, float p1)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.LogTouchUpEvent(p0, p1);
            }

            /// <summary>
            /// Forwards the two floats to logTouchUpEvent. With the down and move calls, it shares
            /// the (FF)V shape but resolves to its own method ID.
            /// </summary>
            [global::Android.Runtime.Register("logTouchUpEvent", "(FF)V", "GetLogTouchUpEvent_FFHandler")]
            public virtual unsafe void LogTouchUpEvent(float p0, float p1)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod("logTouchUpEvent.(FF)V", this, __args);
            }

            /// <summary>
            /// Supplies the native body for manualListener when a subclass overrides
            /// ManualListener.
            /// </summary>
            static Delegate GetManualListener_Lco_brarerio_sdk_TormeNexManualIntegrationListener_Handler()
            {
                if (cb_manualListener_Lco_brarerio_sdk_TormeNexManualIntegrationListener_ == null)
                    cb_manualListener_Lco_brarerio_sdk_TormeNexManualIntegrationListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_ManualListener_Lco_brarerio_sdk_TormeNexManualIntegrationListener_));
                return cb_manualListener_Lco_brarerio_sdk_TormeNexManualIntegrationListener_;
            }

            /// <summary>
            /// Wraps the incoming Java object as a TormeNexManualIntegrationListener without owning
            /// it, then returns the override's Builder to Java.
            /// </summary>
            static IntPtr n_ManualListener_Lco_brarerio_sdk_TormeNexManualIntegrationListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener>(native_p0, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.ManualListener(p0));
            }

            /// <summary>
            /// Registers a TormeNexManualIntegrationListener with the Java Builder and returns the
            /// Builder Java returns. As in Listener, p0's Handle is read directly, and null reaches
            /// Java as null.
            /// </summary>
            [global::Android.Runtime.Register("manualListener", "(Lco/brarerio/sdk/TormeNexManualIntegrationListener;)Lco/brarerio/sdk/TormeNex$Builder;", "GetManualListener_Lco_brarerio_sdk_TormeNexManualIntegrationListener_Handler")]
            public virtual unsafe global::CO.Brarerio.Sdk.TormeNex.Builder ManualListener(global::CO.Brarerio.Sdk.TormeNexManualIntegrationListener? p0)
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : p0.Handle);
                    JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("manualListener.(Lco/brarerio/sdk/TormeNexManualIntegrationListener;)Lco/brarerio/sdk/TormeNex$Builder;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    GC.KeepAlive(p0);
                }
            }

            /// <summary>
            /// Supplies the native body for verifyResponse. The delegate type must match n_: two
            /// IntPtr, two references and an int in, one reference out.
            /// </summary>
            static Delegate GetVerifyResponse_Ljava_lang_String_Ljava_util_Map_IHandler()
            {
                if (cb_verifyResponse_Ljava_lang_String_Ljava_util_Map_I == null)
                    cb_verifyResponse_Ljava_lang_String_Ljava_util_Map_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLLI_L(n_VerifyResponse_Ljava_lang_String_Ljava_util_Map_I));
                return cb_verifyResponse_Ljava_lang_String_Ljava_util_Map_I;
            }

            /// <summary>
            /// Converts the string and map without owning them and passes the int through. The
            /// override's Boolean then goes back to Java as a new local reference, or null.
            /// </summary>
            static IntPtr n_VerifyResponse_Ljava_lang_String_Ljava_util_Map_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
            {
                var __this = global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                var p1 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(native_p1, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.VerifyResponse(p0, p1, p2));
            }

            /// <summary>
            /// Sends a string, a map and an int to Java's verifyResponse and returns its boxed
            /// Boolean, which can be null. For example, VerifyResponse("x", map, 5) fills three
            /// slots: a new Java string, a Java map reference, and 5 as a plain jint.
            /// </summary>
            [global::Android.Runtime.Register("verifyResponse", "(Ljava/lang/String;Ljava/util/Map;I)Ljava/lang/Boolean;", "GetVerifyResponse_Ljava_lang_String_Ljava_util_Map_IHandler")]
            public virtual unsafe global::Java.Lang.Boolean VerifyResponse(string? p0, Dictionary? p1, int p2)
            {
                IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString(p0);
                IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle(p1);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    __args[0] = new JniArgumentValue(native_p0);
                    __args[1] = new JniArgumentValue(native_p1);
                    __args[2] = new JniArgumentValue(p2);
                    JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod("verifyResponse.(Ljava/lang/String;Ljava/util/Map;I)Ljava/lang/Boolean;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(__result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p1);
                    GC.KeepAlive(p1);
                }
            }
        }
        
        /// <summary>
        /// Java enum with three constants, exposed as static properties. It is sealed, and its only
        /// constructor is internal, so managed code gets instances from those properties, ValueOf
        /// or Values.
        /// </summary>
        [global::Android.Runtime.Register("co/brarerio/sdk/TormeNex$BackBehaviour", DoNotGenerateAcw=true)]
		public sealed class BackBehaviour : global::Java.Lang.Enum
		{
			/// <summary>
			/// Resolves fields and static methods against the Java enum class
			/// TormeNex$BackBehaviour.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers("co/brarerio/sdk/TormeNex$BackBehaviour", typeof(BackBehaviour));

			/// <summary>
			/// Each read fetches the static field from Java again and wraps it. Nothing is cached
			/// on the managed side.
			/// </summary>
			[global::Android.Runtime.Register("BLOCKED")]
			public static global::CO.Brarerio.Sdk.TormeNex.BackBehaviour Blocked {
				get {
					// The field key is the field name, a dot, then the field's JNI type, which
					// here is the enum class itself.
					const string __id = "BLOCKED.Lco/brarerio/sdk/TormeNex$BackBehaviour;";
					var __v = _members.StaticFields.GetObjectValue(__id);
					// TransferLocalRef lets the wrapper take over the field value's local
					// reference, so repeated reads do not build up references.
					return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.BackBehaviour>(__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Reads the GO_BACK constant in the same way as Blocked, with a separate field lookup.
			/// </summary>
			[global::Android.Runtime.Register("GO_BACK")]
			public static global::CO.Brarerio.Sdk.TormeNex.BackBehaviour GoBack {
				get {
					const string __id = "GO_BACK.Lco/brarerio/sdk/TormeNex$BackBehaviour;";
					var __v = _members.StaticFields.GetObjectValue(__id);
					return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.BackBehaviour>(__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Reads the GO_BACKGROUND constant. Like the other two, it asks Java on every access.
			/// </summary>
			[global::Android.Runtime.Register("GO_BACKGROUND")]
			public static global::CO.Brarerio.Sdk.TormeNex.BackBehaviour GoBackground {
				get {
					const string __id = "GO_BACKGROUND.Lco/brarerio/sdk/TormeNex$BackBehaviour;";
					var __v = _members.StaticFields.GetObjectValue(__id);
					return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.BackBehaviour>(__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java constant. Being internal, it cannot be called from outside
			/// this assembly.
			/// </summary>
			internal BackBehaviour(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// Looks up a constant by its Java name, for example "GO_BACK" for GoBack. Java's
			/// valueOf throws for a name that matches no constant, and that error reaches the
			/// caller from this call.
			/// </summary>
			[global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lco/brarerio/sdk/TormeNex$BackBehaviour;", "")]
			public static unsafe global::CO.Brarerio.Sdk.TormeNex.BackBehaviour ValueOf(string? p0)
			{
				// The name becomes a local string reference, which is released in finally even
				// when valueOf throws.
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString(p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue[1];
					__args[0] = new JniArgumentValue(native_p0);
					JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lco/brarerio/sdk/TormeNex$BackBehaviour;", __args);
					return global::Java.Lang.Object.GetObject<global::CO.Brarerio.Sdk.TormeNex.BackBehaviour>(__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
				}
			}

			[global::Android.Runtime.Register("values", "()[Lco/brarerio/sdk/TormeNex$BackBehaviour;", "")]
			public static unsafe global::CO.Brarerio.Sdk.TormeNex.BackBehaviour[] Values()
			{
				// Java returns a new array holding every constant in declaration order. GetArray
				// turns it into a managed array of wrappers and, with TransferLocalRef, releases
				// the array reference.
				JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod("values.()[Lco/brarerio/sdk/TormeNex$BackBehaviour;", null);
				return (global::CO.Brarerio.Sdk.TormeNex.BackBehaviour[]) global::Android.Runtime.JNIEnv.GetArray(__result.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::CO.Brarerio.Sdk.TormeNex.BackBehaviour));
			}
		}
    }
}
