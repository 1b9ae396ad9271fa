/*
 * Gives managed code access to the content of a modal in-app message held by a Java object,
 * through JNI. Each public property calls the matching Java getter by name and JNI signature, then
 * turns the returned reference into a managed string, list, Long, bool or wrapper object. Each
 * getter also has a static handler and an n_ callback, so Java can invoke a managed override of
 * that getter and get its result back as a local JNI reference. The nested Action type carries an
 * action name and JSON arguments, and CTA extends it with a label. Ctas and GlobalTapAction return
 * these types, and all calls go through each class's static _members table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Com.Batch.Android.Json;

namespace Com.Batch.Android
{
    /// <summary>
    /// Content of a modal in-app message
    /// </summary>
    [Register ("com/batch/android/BatchModalContent", DoNotGenerateAcw=true)]
    public class BatchModalContent : global::Java.Lang.Object, BatchInAppMessage.IContent
    {
        /// <summary>
        /// Java-to-managed callback delegates, one per overridable getter; each stays null until
        /// its Get...Handler first builds it, and that same delegate is handed out on every later
        /// request.
        /// </summary>
        static Delegate? cb_getAutoCloseTimeMillis;
        static Delegate? cb_getBody;
        static Delegate? cb_getCtas;
        static Delegate? cb_getGlobalTapAction;
        static Delegate? cb_isShowCloseButton;
        static Delegate? cb_getMediaAccessibilityDescription;
        static Delegate? cb_getMediaURL;
        static Delegate? cb_getTitle;
        static Delegate? cb_getTrackingIdentifier;

        /// <summary>
        /// Handle of the Java class this wrapper binds to, as resolved by _members; being static,
        /// it can be read without any instance.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returning this class's own _members tells Java.Lang.Object and the Invoke calls below
        /// which Java class this managed type corresponds to.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType mark this wrapper as the boundary type; Java.Interop
        /// compares them with an instance's runtime type when choosing between virtual and
        /// non-virtual Java calls.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// This is the class's only constructor, so instances are only ever wrapped around existing
        /// Java objects; transfer says whether the wrapper takes over, and later frees, the given
        /// reference or only borrows it.
        /// </summary>
        protected BatchModalContent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Named as the connector in the Register attribute on AutoCloseTimeMillis; when a managed
        /// subclass overrides that property, the runtime calls this to get the delegate it
        /// registers as the Java method's native implementation, and the delegate is built once and
        /// cached.
        /// </summary>
        static Delegate GetGetAutoCloseTimeMillisHandler ()
        {
            // CreateDelegate wraps n_GetAutoCloseTimeMillis, whose shape is (IntPtr, IntPtr)
            // returning IntPtr, so that managed exceptions are handled at the JNI boundary instead
            // of unwinding into Java frames.
            if (cb_getAutoCloseTimeMillis == null)
                cb_getAutoCloseTimeMillis = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAutoCloseTimeMillis));
            return cb_getAutoCloseTimeMillis;
        }

        /// <summary>
        /// Runs when Java calls getAutoCloseTimeMillis on an object whose managed peer overrides
        /// it; the peer is looked up without taking ownership of native__this, because that
        /// reference belongs to the JNI call frame.
        /// </summary>
        static IntPtr n_GetAutoCloseTimeMillis (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed value goes back to Java as a new local reference, which Java then owns.
            return JNIEnv.ToLocalJniHandle (__this.AutoCloseTimeMillis);
        }

        /// <summary>
        /// Java declares the result as java.lang.Long, an object rather than a primitive long, so
        /// null can be represented; that is why this is a nullable Java.Lang.Long and not a C#
        /// long.
        /// </summary>
        public virtual unsafe global::Java.Lang.Long? AutoCloseTimeMillis {
            [Register ("getAutoCloseTimeMillis", "()Ljava/lang/Long;", "GetGetAutoCloseTimeMillisHandler")]
            get {
                // The key joins the method name to its JNI signature (no arguments, returns
                // java.lang.Long); _members uses it to find the method ID, and TransferLocalRef
                // hands the returned local reference to the new wrapper, which takes charge of
                // freeing it.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAutoCloseTimeMillis.()Ljava/lang/Long;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetBodyHandler ()
        {
            if (cb_getBody == null)
                cb_getBody = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetBody));
            return cb_getBody;
        }

        static IntPtr n_GetBody (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // NewString creates a Java string from the managed override's result and returns it as
            // a fresh local reference.
            return JNIEnv.NewString (__this.Body);
        }

        public virtual unsafe string? Body {
            [Register ("getBody", "()Ljava/lang/String;", "GetGetBodyHandler")]
            get {
                // GetString turns the returned java.lang.String into a managed string; with
                // TransferLocalRef the local reference is released once converted.
                return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBody.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetCtasHandler ()
        {
            if (cb_getCtas == null)
                cb_getCtas = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetCtas));
            return cb_getCtas;
        }

        static IntPtr n_GetCtas (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle turns the managed IList into a java.util.List handle that the Java
            // caller can use.
            return JavaList<BatchModalContent.CTA>.ToLocalJniHandle (__this.Ctas);
        }

        /// <summary>
        /// The JNI signature only says java.util.List, so typing the elements as CTA comes from
        /// this wrapper alone; FromJniHandle wraps the returned list with that element type.
        /// </summary>
        public virtual unsafe IList<BatchModalContent.CTA>? Ctas {
            [Register ("getCtas", "()Ljava/util/List;", "GetGetCtasHandler")]
            get {
                return JavaList<BatchModalContent.CTA>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getCtas.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetGlobalTapActionHandler ()
        {
            if (cb_getGlobalTapAction == null)
                cb_getGlobalTapAction = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetGlobalTapAction));
            return cb_getGlobalTapAction;
        }

        static IntPtr n_GetGlobalTapAction (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.GlobalTapAction);
        }

        /// <summary>
        /// The signature names the nested Java class with a $ (BatchModalContent$Action), which
        /// matches the Register name of the nested Action class below, so the result is wrapped as
        /// BatchModalContent.Action.
        /// </summary>
        public virtual unsafe BatchModalContent.Action? GlobalTapAction {
            [Register ("getGlobalTapAction", "()Lcom/batch/android/BatchModalContent$Action;", "GetGetGlobalTapActionHandler")]
            get {
                return global::Java.Lang.Object.GetObject<BatchModalContent.Action> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getGlobalTapAction.()Lcom/batch/android/BatchModalContent$Action;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetIsShowCloseButtonHandler ()
        {
            // Uses the boolean-returning marshal delegate, because isShowCloseButton returns a
            // primitive, so no reference is created or freed on the way back to Java.
            if (cb_isShowCloseButton == null)
                cb_isShowCloseButton = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsShowCloseButton));
            return cb_isShowCloseButton;
        }

        /// <summary>
        /// A primitive bool crosses JNI as is, without a local reference.
        /// </summary>
        static bool n_IsShowCloseButton (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsShowCloseButton;
        }

        public virtual unsafe bool IsShowCloseButton {
            [Register ("isShowCloseButton", "()Z", "GetIsShowCloseButtonHandler")]
            get {
                // The signature ()Z reads the Java primitive boolean straight into a bool, leaving
                // no handle to release.
                bool __v = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isShowCloseButton.()Z", this, null);
                return __v;
            }
        }

        static Delegate GetGetMediaAccessibilityDescriptionHandler ()
        {
            if (cb_getMediaAccessibilityDescription == null)
                cb_getMediaAccessibilityDescription = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetMediaAccessibilityDescription));
            return cb_getMediaAccessibilityDescription;
        }

        static IntPtr n_GetMediaAccessibilityDescription (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.MediaAccessibilityDescription);
        }

        /// <summary>
        /// Same lookup and string conversion as Body, against getMediaAccessibilityDescription.
        /// </summary>
        public virtual unsafe string? MediaAccessibilityDescription {
            [Register ("getMediaAccessibilityDescription", "()Ljava/lang/String;", "GetGetMediaAccessibilityDescriptionHandler")]
            get {
                return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getMediaAccessibilityDescription.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetMediaURLHandler ()
        {
            if (cb_getMediaURL == null)
                cb_getMediaURL = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetMediaURL));
            return cb_getMediaURL;
        }

        static IntPtr n_GetMediaURL (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.MediaURL);
        }

        /// <summary>
        /// Same pattern as Body; the media URL arrives as a plain string and is not parsed here.
        /// </summary>
        public virtual unsafe string? MediaURL {
            [Register ("getMediaURL", "()Ljava/lang/String;", "GetGetMediaURLHandler")]
            get {
                return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getMediaURL.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetTitleHandler ()
        {
            if (cb_getTitle == null)
                cb_getTitle = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTitle));
            return cb_getTitle;
        }

        static IntPtr n_GetTitle (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.Title);
        }

        public virtual unsafe string? Title {
            [Register ("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler")]
            get {
                return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getTitle.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetTrackingIdentifierHandler ()
        {
            if (cb_getTrackingIdentifier == null)
                cb_getTrackingIdentifier = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetTrackingIdentifier));
            return cb_getTrackingIdentifier;
        }

        static IntPtr n_GetTrackingIdentifier (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<BatchModalContent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.TrackingIdentifier);
        }

        /// <summary>
        /// Same lookup and conversion as Title, against getTrackingIdentifier.
        /// </summary>
        public virtual unsafe string? TrackingIdentifier {
            [Register ("getTrackingIdentifier", "()Ljava/lang/String;", "GetGetTrackingIdentifierHandler")]
            get {
                return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getTrackingIdentifier.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Peer-member table for the outer Java class, through which every getter above finds its
        /// method and which backs class_ref, ThresholdClass and ThresholdType; as a static readonly
        /// initializer it is ready before any static member of the class is used.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchModalContent", typeof (BatchModalContent));

        /// <summary>
        /// Wraps the nested Java class BatchModalContent$Action, an action name from getAction plus
        /// JSON arguments from getArgs. Like the outer class, it has its own _members and callback
        /// delegates, and its protected constructor only wraps existing Java objects.
        /// </summary>
        [Register ("com/batch/android/BatchModalContent$Action", DoNotGenerateAcw=true)]
        public class Action : global::Java.Lang.Object
        {
            static Delegate? cb_getArgs;
            static Delegate? cb_getAction;

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            protected Action (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            static Delegate GetGetArgsHandler ()
            {
                if (cb_getArgs == null)
                    cb_getArgs = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetArgs));
                return cb_getArgs;
            }

            static IntPtr n_GetArgs (IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<BatchModalContent.Action> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Args);
            }

            /// <summary>
            /// Returned as this library's Com.Batch.Android.Json.JSONObject wrapper, matching the
            /// Java type com/batch/android/json/JSONObject in the signature.
            /// </summary>
            public virtual unsafe global::Com.Batch.Android.Json.JSONObject? Args {
                [Register ("getArgs", "()Lcom/batch/android/json/JSONObject;", "GetGetArgsHandler")]
                get {
                    return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getArgs.()Lcom/batch/android/json/JSONObject;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            static Delegate GetGetActionHandler ()
            {
                if (cb_getAction == null)
                    cb_getAction = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAction));
                return cb_getAction;
            }

            static IntPtr n_GetAction (IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<BatchModalContent.Action> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.NewString (__this.GetAction ());
            }

            /// <summary>
            /// A method rather than a property: C# forbids a member named Action inside class
            /// Action, so getAction can't become a property of that name.
            /// </summary>
            [Register ("getAction", "()Ljava/lang/String;", "GetGetActionHandler")]
            public virtual unsafe string? GetAction ()
            {
                // Resolved through Action's own _members, so a CTA calling this still finds
                // getAction on the Action class, which declares it.
                return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAction.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            private static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchModalContent$Action", typeof (BatchModalContent.Action));
        }

        /// <summary>
        /// Wraps BatchModalContent$CTA, which derives from Action on both sides: it inherits
        /// GetAction and Args, adds Label, and is the element type of Ctas.
        /// </summary>
        [Register ("com/batch/android/BatchModalContent$CTA", DoNotGenerateAcw=true)]
        public class CTA : BatchModalContent.Action
        {
            static Delegate? cb_getLabel;

            /// <summary>
            /// new hides Action.class_ref, so code inside CTA gets the CTA Java class handle rather
            /// than its parent's.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Overriding JniPeerMembers again makes Java.Interop treat CTA, not Action, as the
            /// peer type of these instances.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            protected CTA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            static Delegate GetGetLabelHandler ()
            {
                if (cb_getLabel == null)
                    cb_getLabel = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetLabel));
                return cb_getLabel;
            }

            static IntPtr n_GetLabel (IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<BatchModalContent.CTA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.NewString (__this.Label);
            }

            public virtual unsafe string? Label {
                [Register ("getLabel", "()Ljava/lang/String;", "GetGetLabelHandler")]
                get {
                    // getLabel is looked up through CTA's own _members, since only the CTA Java
                    // class declares it.
                    return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getLabel.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Separate table for the CTA Java class; inherited members keep using Action's table.
            /// </summary>
            private static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchModalContent$CTA", typeof (BatchModalContent.CTA));
        }
    }
}
