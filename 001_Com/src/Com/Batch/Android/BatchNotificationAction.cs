/*
 * Gives managed code read and write access to the public fields of a Java notification-action
 * object through JNI, and lets it create new ones. Each property reads or writes one Java instance
 * field directly by name and JNI type signature through the static _members table, with no getter
 * or setter call. Object-valued fields pass through a temporary local reference, while the two
 * boolean fields are read and written as primitives.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Com.Batch.Android.Json;

namespace Com.Batch.Android
{
    /// <summary>
    /// Object which represent notification action
    /// </summary>
    [Register ("com/batch/android/BatchNotificationAction", DoNotGenerateAcw=true)]
    public class BatchNotificationAction : global::Java.Lang.Object
    {
        /// <summary>
        /// Maps to the Java field actionArguments; each read wraps the field's current value in a
        /// managed JSONObject.
        /// </summary>
        [Register ("actionArguments")]
        public global::Com.Batch.Android.Json.JSONObject? ActionArguments {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (_members.InstanceFields.GetObjectValue ("actionArguments.Lcom/batch/android/json/JSONObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // ToLocalJniHandle yields a local reference to value's Java object; once the field
                // holds its own reference the local one is no longer needed, so it is deleted in
                // finally, which also runs if SetValue throws.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.InstanceFields.SetValue ("actionArguments.Lcom/batch/android/json/JSONObject;", this, new JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [Register ("actionIdentifier")]
        public string? ActionIdentifier {
            get {
                return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("actionIdentifier.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // NewString makes a Java string from value, followed by the same create, set and
                // delete order as ActionArguments.
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    _members.InstanceFields.SetValue ("actionIdentifier.Ljava/lang/String;", this, new JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [Register ("drawableName")]
        public string? DrawableName {
            get {
                return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("drawableName.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    _members.InstanceFields.SetValue ("drawableName.Ljava/lang/String;", this, new JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Field with JNI type Z, read and written as a primitive, so there is no reference to
        /// create or delete.
        /// </summary>
        [Register ("hasUserInterface")]
        public bool HasUserInterface {
            get {
                bool __v = _members.InstanceFields.GetBooleanValue ("hasUserInterface.Z", this);
                return __v;
            }
            set {
                _members.InstanceFields.SetValue ("hasUserInterface.Z", this, value);
            }
        }

        [Register ("label")]
        public string? Label {
            get {
                return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("label.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    _members.InstanceFields.SetValue ("label.Ljava/lang/String;", this, new JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Another primitive boolean field, handled the same way as HasUserInterface.
        /// </summary>
        [Register ("shouldDismissNotification")]
        public bool ShouldDismissNotification {
            get {
                bool __v = _members.InstanceFields.GetBooleanValue ("shouldDismissNotification.Z", this);
                return __v;
            }
            set {
                _members.InstanceFields.SetValue ("shouldDismissNotification.Z", this, value);
            }
        }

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

        protected BatchNotificationAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Public constructor, backed by Java's no-argument constructor, signature ()V.
        /// </summary>
        [Register (".ctor", "()V", "")]
        public unsafe BatchNotificationAction () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle here means a Java object already exists for this instance, as when
            // Java itself constructs a managed subclass and the runtime builds its peer, so no
            // second Java object is made.
            if (Handle != IntPtr.Zero)
                return;

            // Passing GetType() instead of this class lets a managed subclass be created as its
            // own Java class; SetHandle then binds the new local reference to this wrapper, taking
            // ownership, before FinishCreateInstance completes construction.
            JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Peer-member table for the Java class; it resolves the field IDs named by the
        /// name.signature strings that every property uses.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchNotificationAction", typeof (BatchNotificationAction));
    }
}
