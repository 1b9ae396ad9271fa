/*
 * Binds the Java com/batch/android/BatchInAppMessage class, a BatchMessage subclass, so managed
 * code can build one from campaign data or wrap one Java already holds. The five-argument
 * constructor converts two strings and three JSON objects into JNI arguments, creates the Java
 * object for the actual managed type and releases its temporary references. Getters and the
 * overrides A, B, C and D each invoke a Java method through the shared _members table, while
 * static handlers and n_ callbacks let Java call back into managed overrides. IContentInvoker
 * wraps a Java object implementing BatchInAppMessage$Content after checking its type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']"
	[global::Android.Runtime.Register ("com/batch/android/BatchInAppMessage", DoNotGenerateAcw=true)]
	public partial class BatchInAppMessage : global::Com.Batch.Android.BatchMessage, global::Com.Batch.Android.IInAppMessageUserActionSource {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/field[@name='KIND']"
		[global::Android.Runtime.Register ("KIND")]
		public new const string Kind = (string) "inapp_campaign";

		/// <summary>
		/// Member table for com/batch/android/BatchInAppMessage, shared by all instances and used
		/// by the constructor and by every getter and override below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchInAppMessage", typeof (BatchInAppMessage));

		/// <summary>
		/// Cached Java-to-managed delegates, each null until its Get...Handler first runs; cb_a to
		/// cb_d serve the overrides A to D, whose Java names are a to d.
		/// </summary>
		static Delegate? cb_getCampaignToken;

		static Delegate? cb_getContent;

		static Delegate? cb_getCustomPayload;

		static Delegate? cb_a;

		static Delegate? cb_b;

		static Delegate? cb_c;

		static Delegate? cb_d;

		/// <summary>
		/// JNI class handle from the member table; new hides the inherited class_ref.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers, ThresholdClass and ThresholdType report this class's table, Java class
		/// and managed type to the base, replacing what the BatchMessage binding reports.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; no Java constructor runs.
		/// </summary>
		protected BatchInAppMessage (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/constructor[@name='BatchInAppMessage' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.batch.android.json.JSONObject'] and parameter[4][@type='com.batch.android.json.JSONObject'] and parameter[5][@type='com.batch.android.json.JSONObject']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Lcom/batch/android/json/JSONObject;Lcom/batch/android/json/JSONObject;Lcom/batch/android/json/JSONObject;)V", "")]
		public unsafe BatchInAppMessage (string campaignToken, string campaignID, global::Com.Batch.Android.Json.JSONObject eventData, global::Com.Batch.Android.Json.JSONObject landingPayload, global::Com.Batch.Android.Json.JSONObject customPayload) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor already attached a Java instance to this wrapper, that
			// instance is kept and no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// Both strings become Java strings held as local references; the finally block deletes
			// them whether or not creation succeeds.
			var native_campaignToken = global::Android.Runtime.JNIEnv.NewString (campaignToken);
			var native_campaignID = global::Android.Runtime.JNIEnv.NewString (campaignID);
			try {
				// Five argument slots on the stack, filled in the order of the JNI signature:
				// token, ID, then the eventData, landingPayload and customPayload objects.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_campaignToken);
				__args [1] = new JniArgumentValue (native_campaignID);
				// A null JSON argument is passed as IntPtr.Zero, which reaches Java as null; a
				// non-null one passes its existing handle without a new reference.
				__args [2] = new JniArgumentValue ((eventData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventData).Handle);
				__args [3] = new JniArgumentValue ((landingPayload == null) ? IntPtr.Zero : ((global::Java.Lang.Object) landingPayload).Handle);
				__args [4] = new JniArgumentValue ((customPayload == null) ? IntPtr.Zero : ((global::Java.Lang.Object) customPayload).Handle);
				// Start allocates a Java object for GetType(), which may be a managed subclass
				// rather than BatchInAppMessage itself, using the given constructor signature.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Lcom/batch/android/json/JSONObject;Lcom/batch/android/json/JSONObject;Lcom/batch/android/json/JSONObject;)V", GetType (), __args);
				// The new reference is bound to this wrapper, with ownership of the local
				// reference moved to it, before FinishCreateInstance completes construction with
				// the same arguments.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Lcom/batch/android/json/JSONObject;Lcom/batch/android/json/JSONObject;Lcom/batch/android/json/JSONObject;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_campaignToken);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_campaignID);
				// KeepAlive holds the three JSON wrappers reachable until the Java call has
				// finished, so a collection cannot release their handles while Java still reads
				// the arguments.
				GC.KeepAlive (eventData);
				GC.KeepAlive (landingPayload);
				GC.KeepAlive (customPayload);
			}
		}

		static Delegate GetGetCampaignTokenHandler ()
		{
			if (cb_getCampaignToken == null)
				cb_getCampaignToken = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCampaignToken);
			return cb_getCampaignToken;
		}

		/// <summary>
		/// Java's call to getCampaignToken lands here; the token from the virtual property, which a
		/// managed override may supply, is returned as a new Java string.
		/// </summary>
		static IntPtr n_GetCampaignToken (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchInAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewString (__this.CampaignToken);
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/method[@name='getCampaignToken' and count(parameter)=0]"
		[Register ("getCampaignToken", "()Ljava/lang/String;", "GetGetCampaignTokenHandler")]
		public virtual unsafe string? CampaignToken {
			get {
				// "()Ljava/lang/String;" means no arguments and a java.lang.String result,
				// converted by GetString, which deletes the local reference.
				const string __id = "getCampaignToken.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetGetContentHandler ()
		{
			if (cb_getContent == null)
				cb_getContent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetContent);
			return cb_getContent;
		}

		static IntPtr n_GetContent (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchInAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Content is interface-typed; its Java peer is handed back through a new local
			// reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Content);
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/method[@name='getContent' and count(parameter)=0]"
		[Register ("getContent", "()Lcom/batch/android/BatchInAppMessage$Content;", "GetGetContentHandler")]
		public virtual unsafe global::Com.Batch.Android.BatchInAppMessage.IContent? Content {
			get {
				const string __id = "getContent.()Lcom/batch/android/BatchInAppMessage$Content;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject for the IContent interface maps the returned Java object to a
					// managed object implementing IContent, for example a BatchImageContent
					// wrapper when the Java object is one.
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage.IContent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetGetCustomPayloadHandler ()
		{
			if (cb_getCustomPayload == null)
				cb_getCustomPayload = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCustomPayload);
			return cb_getCustomPayload;
		}

		static IntPtr n_GetCustomPayload (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchInAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The payload wrapper returned by CustomPayload reaches Java as a new local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.CustomPayload);
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/method[@name='getCustomPayload' and count(parameter)=0]"
		[Register ("getCustomPayload", "()Lcom/batch/android/json/JSONObject;", "GetGetCustomPayloadHandler")]
		public virtual unsafe global::Com.Batch.Android.Json.JSONObject? CustomPayload {
			get {
				const string __id = "getCustomPayload.()Lcom/batch/android/json/JSONObject;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		static IntPtr n_A (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchInAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual A, so a managed override answers Java's call to a, and returns the
			// resulting Bundle as a new local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.A ());
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Landroid/os/Bundle;", "GetAHandler")]
		protected override unsafe global::Android.OS.Bundle? A ()
		{
			// A overrides the base binding's member and forwards to the Java method a, whose
			// signature "()Landroid/os/Bundle;" returns an android.os.Bundle wrapped below.
			const string __id = "a.()Landroid/os/Bundle;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
#pragma warning restore 0169

		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_B);
			return cb_b;
		}

		static IntPtr n_B (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchInAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.B ());
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/method[@name='b' and count(parameter)=0]"
		[Register ("b", "()Lcom/batch/android/json/JSONObject;", "GetBHandler")]
		protected override unsafe global::Com.Batch.Android.Json.JSONObject? B ()
		{
			// b and c share the signature "()Lcom/batch/android/json/JSONObject;", so B and C
			// differ only in the Java method name inside their ids.
			const string __id = "b.()Lcom/batch/android/json/JSONObject;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
#pragma warning restore 0169

		static Delegate GetCHandler ()
		{
			if (cb_c == null)
				cb_c = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_C);
			return cb_c;
		}

		static IntPtr n_C (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchInAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.C ());
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/method[@name='c' and count(parameter)=0]"
		[Register ("c", "()Lcom/batch/android/json/JSONObject;", "GetCHandler")]
		protected override unsafe global::Com.Batch.Android.Json.JSONObject? C ()
		{
			const string __id = "c.()Lcom/batch/android/json/JSONObject;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
#pragma warning restore 0169

		static Delegate GetDHandler ()
		{
			if (cb_d == null)
				cb_d = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_D);
			return cb_d;
		}

		static IntPtr n_D (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchInAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// D's string result is copied into a new Java string for the return to Java.
			return global::Android.Runtime.JNIEnv.NewString (__this.D ());
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage']/method[@name='d' and count(parameter)=0]"
		[Register ("d", "()Ljava/lang/String;", "GetDHandler")]
		protected override unsafe string? D ()
		{
			// Forwards to the Java method d, which returns a java.lang.String converted to a
			// managed string.
			const string __id = "d.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
#pragma warning restore 0169

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchInAppMessage.Content']"
		[global::Android.Runtime.Register ("com/batch/android/BatchInAppMessage$Content", DoNotGenerateAcw=true)]
		internal class IContentInvoker : global::Java.Lang.Object, global::Com.Batch.Android.BatchInAppMessage.IContent {
			/// <summary>
			/// Member table for the Java interface com/batch/android/BatchInAppMessage$Content; its
			/// class handle is what Validate checks against.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchInAppMessage$Content", typeof (IContentInvoker));

			/// <summary>
			/// Global reference to the runtime class of the wrapped object, which can be any
			/// implementing Java class; this invoker owns it and releases it in Dispose.
			/// </summary>
			global::System.IntPtr class_ref;

			/// <summary>
			/// Handle of the Content interface class itself, distinct from the per-instance
			/// class_ref.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// Reports the concrete Java class of the wrapped object rather than the interface
				// class.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Maps a Java handle to a managed IContent, reusing an existing wrapper when there is
			/// one; transfer says who owns handle.
			/// </summary>
			public static global::Com.Batch.Android.BatchInAppMessage.IContent? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchInAppMessage.IContent> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Runs before the base constructor, so a handle whose object is not an instance of
				// Content is rejected with InvalidCastException before any wrapper is built; the
				// message names the actual Java class.
				if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.BatchInAppMessage.Content"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Releases the global class reference once; zeroing it afterwards makes a repeated
				// Dispose skip the delete.
				if (this.class_ref != IntPtr.Zero)
					global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IContentInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference to the object's class; it is promoted
				// to a global reference for class_ref, which lives as long as this invoker, and
				// the local one is deleted at once.
				IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
			}

		}
	}
}
