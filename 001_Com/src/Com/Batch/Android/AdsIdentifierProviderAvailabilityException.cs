/*
 * Wraps a Java exception class for managed code. A static peer-member table, keyed by the JNI
 * class name, backs class_ref, JniPeerMembers and both threshold properties, so the runtime can
 * map between the Java class and this managed type. One constructor wraps an existing Java object,
 * and the other creates a new Java instance through JNI.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android {
	[Register ("com/batch/android/AdsIdentifierProviderAvailabilityException", DoNotGenerateAcw=true)]
	public class AdsIdentifierProviderAvailabilityException : global::Java.Lang.Exception {

		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Takes an already existing Java reference and only attaches this wrapper to it, so no
		/// Java constructor runs.
		/// </summary>
		protected AdsIdentifierProviderAvailabilityException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/batch/android/AdsIdentifierProviderAvailabilityException", typeof (AdsIdentifierProviderAvailabilityException));

		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe AdsIdentifierProviderAvailabilityException (string? message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already attached, so building another one
			// here would leave two Java peers for one wrapper.
			if (Handle != IntPtr.Zero)
				return;

			var native_message = JNIEnv.NewString (message);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				// The new object's local reference is handed to the wrapper, which takes ownership
				// of it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// The Java string is needed only for the constructor call, so its local reference
				// is freed even when creation throws.
				JNIEnv.DeleteLocalRef (native_message);
			}
		}
	}
}
