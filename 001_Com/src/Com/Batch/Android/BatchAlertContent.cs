/*
 * Exposes a Java alert content object, and the call-to-action button nested in it, to managed code
 * as read-only peers. Each property getter looks up a Java getter by its name-and-signature key in
 * a static member cache, calls it on the wrapped Java instance, and turns the returned local
 * reference into a managed string or peer. The reverse path runs through the static n_ methods.
 * When Java calls a getter on an object whose managed class overrides the property, the runtime
 * reaches the delegate built by the matching Get…Handler method, which finds the managed object
 * and returns the property value as a new JNI reference. Instances are only built around existing
 * Java objects, because the single constructor takes a raw handle.
 */
using System;
using Com.Batch.Android;

namespace Com.Batch.Android
{
    /// <summary>
    /// Binds this type to its Java class; DoNotGenerateAcw means no Java callable wrapper is
    /// emitted for it, since the Java class already exists. Implementing IContent lets it be passed
    /// wherever that content interface is expected.
    /// </summary>
    [global::Android.Runtime.Register("com/batch/android/BatchAlertContent", DoNotGenerateAcw = true)]
    public class BatchAlertContent : global::Java.Lang.Object, global::Com.Batch.Android.BatchInAppMessage.IContent
    {
        /// <summary>
        /// Per-class cache of the JNI class reference and method IDs, keyed by the Java class name;
        /// every getter below resolves its method through it, so the name must match the Register
        /// attribute exactly.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/batch/android/BatchAlertContent", typeof(BatchAlertContent));

        /// <summary>
        /// Internal access to the raw JNI class handle held by _members.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
        /// managed type this binding level corresponds to, and both read from the same cache as the
        /// rest of the class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer decides whether the new peer takes over the
        /// given JNI reference or leaves it with the caller. With no public constructor, managed
        /// code gets instances only from Java, for example through GetObject in the getters here.
        /// </summary>
        protected BatchAlertContent(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Delegate for Java-to-managed calls of getAcceptCTA, created on first request and reused
        /// afterwards.
        /// </summary>
        static Delegate cb_getAcceptCTA;

        /// <summary>
        /// Named in the Register attribute on AcceptCTA, so the runtime calls it when it must bind
        /// Java getAcceptCTA to a managed override; the null check makes every later call return
        /// the same delegate.
        /// </summary>
        static Delegate GetGetAcceptCTAHandler()
        {
            if (cb_getAcceptCTA == null)
                cb_getAcceptCTA = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetAcceptCTA));
            return cb_getAcceptCTA;
        }

        /// <summary>
        /// Entry point Java reaches when getAcceptCTA runs on an object whose managed class
        /// overrides AcceptCTA.
        /// </summary>
        static IntPtr n_GetAcceptCTA(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because native__this belongs to the JNI call frame, so the managed
            // peer must not release it.
            var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // Reading the virtual property runs the override; the CTA peer goes back as a fresh
            // local JNI reference, which the Java caller then owns.
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.AcceptCTA);
        }

        /// <summary>
        /// Button the user accepts the alert with, returned as a CTA peer.
        /// </summary>
        public virtual unsafe global::Com.Batch.Android.BatchAlertContent.CTA AcceptCTA
        {
            [global::Android.Runtime.Register("getAcceptCTA", "()Lcom/batch/android/BatchAlertContent$CTA;", "GetGetAcceptCTAHandler")]
            get
            {
                // The id joins the Java method name and its JNI signature; _members uses it as the
                // lookup key, so both parts must match the Java class exactly or the lookup fails.
                const string __id = "getAcceptCTA.()Lcom/batch/android/BatchAlertContent$CTA;";
                // Calls the Java getter with no arguments (null) through virtual dispatch, so a
                // Java subclass override is honoured; the result is a local reference.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // TransferLocalRef hands that local reference to the returned peer, so it is
                // neither leaked nor freed twice.
                return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent.CTA>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getBody;

        static Delegate GetGetBodyHandler()
        {
            if (cb_getBody == null)
                cb_getBody = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetBody));
            return cb_getBody;
        }

        static IntPtr n_GetBody(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // NewString copies the managed string into a new Java string and returns its local
            // reference to Java.
            return global::Android.Runtime.JNIEnv.NewString(__this.Body);
        }

        /// <summary>
        /// Body text of the alert, read from Java getBody.
        /// </summary>
        public virtual unsafe string Body
        {
            [global::Android.Runtime.Register("getBody", "()Ljava/lang/String;", "GetGetBodyHandler")]
            get
            {
                const string __id = "getBody.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // GetString copies the Java string into a managed string and, with
                // TransferLocalRef, deletes the local reference once copied.
                return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getCancelLabel;

        static Delegate GetGetCancelLabelHandler()
        {
            if (cb_getCancelLabel == null)
                cb_getCancelLabel = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetCancelLabel));
            return cb_getCancelLabel;
        }

        static IntPtr n_GetCancelLabel(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return global::Android.Runtime.JNIEnv.NewString(__this.CancelLabel);
        }

        /// <summary>
        /// Label of the cancel button, read the same way as Body: a virtual Java call, then a copy
        /// into a managed string.
        /// </summary>
        public virtual unsafe string CancelLabel
        {
            [global::Android.Runtime.Register("getCancelLabel", "()Ljava/lang/String;", "GetGetCancelLabelHandler")]
            get
            {
                const string __id = "getCancelLabel.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getTitle;

        static Delegate GetGetTitleHandler()
        {
            if (cb_getTitle == null)
                cb_getTitle = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetTitle));
            return cb_getTitle;
        }

        static IntPtr n_GetTitle(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return global::Android.Runtime.JNIEnv.NewString(__this.Title);
        }

        /// <summary>
        /// Title and TrackingIdentifier below repeat the Body pattern, each with its own Java
        /// getter id, cached delegate and handler name in its Register attribute.
        /// </summary>
        public virtual unsafe string Title
        {
            [global::Android.Runtime.Register("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler")]
            get
            {
                const string __id = "getTitle.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getTrackingIdentifier;

        static Delegate GetGetTrackingIdentifierHandler()
        {
            if (cb_getTrackingIdentifier == null)
                cb_getTrackingIdentifier = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetTrackingIdentifier));
            return cb_getTrackingIdentifier;
        }

        static IntPtr n_GetTrackingIdentifier(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return global::Android.Runtime.JNIEnv.NewString(__this.TrackingIdentifier);
        }

        public virtual unsafe string TrackingIdentifier
        {
            [global::Android.Runtime.Register("getTrackingIdentifier", "()Ljava/lang/String;", "GetGetTrackingIdentifierHandler")]
            get
            {
                const string __id = "getTrackingIdentifier.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Peer for the Java inner class BatchAlertContent$CTA, where '$' is how JNI names a nested
        /// class; it carries the button's label, action name and action arguments.
        /// </summary>
        [global::Android.Runtime.Register("com/batch/android/BatchAlertContent$CTA", DoNotGenerateAcw = true)]
        public class CTA : global::Java.Lang.Object
        {
            /// <summary>
            /// Separate member cache keyed to the inner class name; the Action, Args and Label ids
            /// resolve against it, not against the outer class cache.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/batch/android/BatchAlertContent$CTA", typeof(CTA));

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// As with the outer class, this only wraps an existing Java CTA object; transfer sets
            /// who owns the reference.
            /// </summary>
            protected CTA(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            static Delegate cb_getAction;

            /// <summary>
            /// Same lazy delegate caching as the outer getters, named by the Register attribute on
            /// Action.
            /// </summary>
            static Delegate GetGetActionHandler()
            {
                if (cb_getAction == null)
                    cb_getAction = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetAction));
                return cb_getAction;
            }

            static IntPtr n_GetAction(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent.CTA>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
                // Returns the action name as a new Java string for the Java caller.
                return global::Android.Runtime.JNIEnv.NewString(__this.Action);
            }

            /// <summary>
            /// Name of the action this button triggers, read from Java getAction.
            /// </summary>
            public virtual unsafe string Action
            {
                [global::Android.Runtime.Register("getAction", "()Ljava/lang/String;", "GetGetActionHandler")]
                get
                {
                    const string __id = "getAction.()Ljava/lang/String;";
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            static Delegate cb_getArgs;

            static Delegate GetGetArgsHandler()
            {
                if (cb_getArgs == null)
                    cb_getArgs = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetArgs));
                return cb_getArgs;
            }

            static IntPtr n_GetArgs(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent.CTA>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
                // Args is a Java object rather than a string, so it goes back through
                // ToLocalJniHandle as a new local reference instead of NewString.
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.Args);
            }

            /// <summary>
            /// Arguments for the action, typed as the library's own JSONObject peer from
            /// com/batch/android/json, as the JNI signature shows.
            /// </summary>
            public virtual unsafe global::Com.Batch.Android.Json.JSONObject Args
            {
                [global::Android.Runtime.Register("getArgs", "()Lcom/batch/android/json/JSONObject;", "GetGetArgsHandler")]
                get
                {
                    const string __id = "getArgs.()Lcom/batch/android/json/JSONObject;";
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // The JSONObject peer takes ownership of the returned local reference, the
                    // same way AcceptCTA does for its CTA.
                    return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            static Delegate cb_getLabel;

            static Delegate GetGetLabelHandler()
            {
                if (cb_getLabel == null)
                    cb_getLabel = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetLabel));
                return cb_getLabel;
            }

            static IntPtr n_GetLabel(IntPtr jnienv, IntPtr native__this)
            {
                // DoNotTransfer again leaves the frame's reference to native__this with JNI.
                var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchAlertContent.CTA>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.NewString(__this.Label);
            }

            /// <summary>
            /// Text shown on the button, read from Java getLabel.
            /// </summary>
            public virtual unsafe string Label
            {
                [global::Android.Runtime.Register("getLabel", "()Ljava/lang/String;", "GetGetLabelHandler")]
                get
                {
                    const string __id = "getLabel.()Ljava/lang/String;";
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Copies the Java label into a managed string and deletes the local reference,
                    // as in the outer string getters.
                    return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }
        }
    }
}
