/*
 * Lets managed code use a Java object that implements com/batch/android/PushRegistrationProvider:
 * read its ads-identifier provider, registration, sender ID and short name, and run its two
 * availability checks. Each of these looks up a JNI method ID on the object's runtime class the
 * first time it is used. Static n_ callbacks carry Java calls the other way into a managed
 * implementation, returning strings as new JNI strings and objects as local handles. Lifetime is
 * handled as in the logger wrapper: the handle is validated in the constructor, a global class
 * reference is held, and Dispose releases it.
 */
using System;


using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android {
	[global::Android.Runtime.RegisterAttribute ("com/batch/android/PushRegistrationProvider", DoNotGenerateAcw=true)]
	internal class IPushRegistrationProviderInvoker : global::Java.Lang.Object, global::Com.Batch.Android.IPushRegistrationProvider {

		/// <summary>
		/// This table is shared by all instances, and java_class_ref gives the interface class that
		/// Validate checks handles against.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/PushRegistrationProvider", typeof (IPushRegistrationProviderInvoker));
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Global reference to the wrapped object's concrete class, used for every method-ID
		/// lookup; it is IntPtr.Zero after Dispose.
		/// </summary>
		IntPtr class_ref;
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static new IPushRegistrationProvider? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPushRegistrationProvider> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException before the base constructor keeps a handle whose object does
		/// not implement the Java interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.batch.android.PushRegistrationProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The field is cleared after the delete, so repeated disposal never releases the same
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPushRegistrationProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference is promoted to a global one so it outlives the current JNI
			// frame, and the temporary local reference is then deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_getAdsIdentifierProvider;
#pragma warning disable 0169
		static Delegate GetGetAdsIdentifierProviderHandler ()
		{
			if (cb_getAdsIdentifierProvider == null)
				cb_getAdsIdentifierProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdsIdentifierProvider);
			return cb_getAdsIdentifierProvider;
		}

		/// <summary>
		/// Java calls this to read the provider property from a managed implementation. The
		/// returned object is handed back as a local JNI handle, which becomes the Java return
		/// value.
		/// </summary>
		static IntPtr n_GetAdsIdentifierProvider (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.IPushRegistrationProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IPushRegistrationProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AdsIdentifierProvider);
		}
#pragma warning restore 0169

		IntPtr id_getAdsIdentifierProvider;
		public unsafe global::Com.Batch.Android.IAdsIdentifierProvider? AdsIdentifierProvider {
			get {
				if (id_getAdsIdentifierProvider == IntPtr.Zero)
					id_getAdsIdentifierProvider = JNIEnv.GetMethodID (class_ref, "getAdsIdentifierProvider", "()Lcom/batch/android/AdsIdentifierProvider;");
				// TransferLocalRef gives the local reference returned by Java to the wrapper, so
				// nothing here deletes it.
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IAdsIdentifierProvider> (JNIEnv.CallObjectMethod (Handle, id_getAdsIdentifierProvider), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getRegistration;
#pragma warning disable 0169
		static Delegate GetGetRegistrationHandler ()
		{
			if (cb_getRegistration == null)
				cb_getRegistration = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRegistration);
			return cb_getRegistration;
		}

		static IntPtr n_GetRegistration (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.IPushRegistrationProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IPushRegistrationProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString creates a fresh Java string from the managed value, and that string is
			// returned to the Java caller.
			return JNIEnv.NewString (__this.Registration);
		}
#pragma warning restore 0169

		IntPtr id_getRegistration;
		public unsafe string? Registration {
			get {
				if (id_getRegistration == IntPtr.Zero)
					id_getRegistration = JNIEnv.GetMethodID (class_ref, "getRegistration", "()Ljava/lang/String;");
				// GetString reads the returned Java string and, under TransferLocalRef, releases
				// its local reference, so each read leaves nothing behind.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getRegistration), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getSenderID;
#pragma warning disable 0169
		static Delegate GetGetSenderIDHandler ()
		{
			if (cb_getSenderID == null)
				cb_getSenderID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSenderID);
			return cb_getSenderID;
		}

		static IntPtr n_GetSenderID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.IPushRegistrationProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IPushRegistrationProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// This is the same string-returning path as for the registration, applied to the
			// sender ID.
			return JNIEnv.NewString (__this.SenderID);
		}
#pragma warning restore 0169

		IntPtr id_getSenderID;
		public unsafe string? SenderID {
			get {
				if (id_getSenderID == IntPtr.Zero)
					id_getSenderID = JNIEnv.GetMethodID (class_ref, "getSenderID", "()Ljava/lang/String;");
				// The signature ()Ljava/lang/String; means the getter takes no arguments and
				// returns a Java string or null.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSenderID), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getShortname;
#pragma warning disable 0169
		static Delegate GetGetShortnameHandler ()
		{
			if (cb_getShortname == null)
				cb_getShortname = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetShortname);
			return cb_getShortname;
		}

		static IntPtr n_GetShortname (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.IPushRegistrationProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IPushRegistrationProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed Shortname is turned into a new Java string on every call; nothing is
			// cached.
			return JNIEnv.NewString (__this.Shortname);
		}
#pragma warning restore 0169

		IntPtr id_getShortname;
		public unsafe string? Shortname {
			get {
				if (id_getShortname == IntPtr.Zero)
					id_getShortname = JNIEnv.GetMethodID (class_ref, "getShortname", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getShortname), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The availability callbacks use the no-result delegate shape, with only the environment
		/// and this pointers and a void return.
		/// </summary>
		static Delegate? cb_checkLibraryAvailability;
#pragma warning disable 0169
		static Delegate GetCheckLibraryAvailabilityHandler ()
		{
			if (cb_checkLibraryAvailability == null)
				cb_checkLibraryAvailability = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CheckLibraryAvailability);
			return cb_checkLibraryAvailability;
		}

		static void n_CheckLibraryAvailability (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.IPushRegistrationProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IPushRegistrationProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CheckLibraryAvailability ();
		}
#pragma warning restore 0169

		IntPtr id_checkLibraryAvailability;
		/// <summary>
		/// Runs the Java checkLibraryAvailability on the wrapped object without arguments. It
		/// returns nothing, so no result is passed back.
		/// </summary>
		public unsafe void CheckLibraryAvailability ()
		{
			if (id_checkLibraryAvailability == IntPtr.Zero)
				id_checkLibraryAvailability = JNIEnv.GetMethodID (class_ref, "checkLibraryAvailability", "()V");
			JNIEnv.CallVoidMethod (Handle, id_checkLibraryAvailability);
		}

		static Delegate? cb_checkServiceAvailability;
#pragma warning disable 0169
		static Delegate GetCheckServiceAvailabilityHandler ()
		{
			if (cb_checkServiceAvailability == null)
				cb_checkServiceAvailability = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CheckServiceAvailability);
			return cb_checkServiceAvailability;
		}

		static void n_CheckServiceAvailability (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Batch.Android.IPushRegistrationProvider __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IPushRegistrationProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed peer's CheckServiceAvailability runs on the thread that made the Java
			// call.
			__this.CheckServiceAvailability ();
		}
#pragma warning restore 0169

		IntPtr id_checkServiceAvailability;
		public unsafe void CheckServiceAvailability ()
		{
			if (id_checkServiceAvailability == IntPtr.Zero)
				id_checkServiceAvailability = JNIEnv.GetMethodID (class_ref, "checkServiceAvailability", "()V");
			// Like the library check, this call takes no arguments, and its method ID is cached
			// per instance after the first use.
			JNIEnv.CallVoidMethod (Handle, id_checkServiceAvailability);
		}

	}
}
