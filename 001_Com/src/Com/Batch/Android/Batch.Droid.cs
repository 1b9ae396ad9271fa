/*
 * Exposes classes from the Java com.batch.android package to managed code through JNI.
 * BatchWebViewContent and the FailReason enum are peer wrappers: each member looks up a Java
 * method or static field by a name-and-signature string in its type's static JniPeerMembers table.
 * The listener invoker sends calls from managed code to a Java listener instance. Calls from Java
 * into managed code enter through static n_ methods; the runtime gets these through the cached
 * delegate getters named in Register attributes, and each n_ method recovers the managed peer from
 * the raw handle before calling the managed member. The implementor goes the other way: it creates
 * a Java object whose listener callbacks raise managed EventHandler delegates, with the stored
 * sender as the event source.
 */
using System;
using System.Text;
using Com.Batch.Android;
using Android.Runtime;

namespace Com.Batch.Android {
	/// <java-name>
	/// com/batch/android/BatchWebViewContent
	/// </java-name>
	[global::Android.Runtime.Register("com/batch/android/BatchWebViewContent", DoNotGenerateAcw=true)]
	public class BatchWebViewContent
		: global::Java.Lang.Object, global::Com.Batch.Android.BatchInAppMessage.IContent
	{
		/// <summary>
		/// Holds the delegate for Java's getURL callback; it stays null until GetGetURLHandler
		/// first runs and is then reused.
		/// </summary>
		static global::System.Delegate cb_getURL;

		/// <summary>
		/// JNI handle of the com/batch/android/BatchWebViewContent class, read from the shared
		/// _members table.
		/// </summary>
		internal static global::System.IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the shared _members table, so every lookup on an instance uses the same per-type
		/// cache of method and field IDs.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle that _members was built for; ThresholdType below gives the
		/// matching managed type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass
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
		/// Wraps an existing Java reference; transfer tells the base class whether it takes
		/// ownership of that reference or leaves it with the caller.
		/// </summary>
		protected BatchWebViewContent(global::System.IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the wrapped delegate on first request and returns the cached one afterwards; the
		/// Register attribute on URL's getter names this method as its handler.
		/// </summary>
		static global::System.Delegate GetGetURLHandler()
		{
			if (cb_getURL == null)
				cb_getURL = global::Android.Runtime.JNINativeWrapper.CreateDelegate((global::System.Delegate) new _JniMarshal_PP_L(n_GetURL));
			return cb_getURL;
		}

		/// <summary>
		/// Entry point when Java calls getURL on a managed peer. The peer is recovered with
		/// DoNotTransfer, so the caller keeps ownership of native__this.
		/// </summary>
		static global::System.IntPtr n_GetURL(global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchWebViewContent>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads URL through the virtual property, so an override in a managed subclass
			// supplies the value. The result is returned to Java as a new JNI string.
			return global::Android.Runtime.JNIEnv.NewString(__this.URL);
		}

		/// <java-name>
		/// getURL
		/// </java-name>
		public virtual unsafe string URL
		{
			// Binds the getter to Java getURL, which takes no arguments and returns a String, and
			// names GetGetURLHandler as the source of the callback delegate.
			[global::Android.Runtime.Register("getURL", "()Ljava/lang/String;", "GetGetURLHandler")]
			get
			{
				const global::System.String __id = "getURL.()Ljava/lang/String;";
				// Virtual dispatch, so an override of getURL in a Java subclass is the one that
				// runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
				// TransferLocalRef releases the returned local reference once its text has been
				// copied into a managed string.
				return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Built once per type from the Java class name and the managed type; every member of this
		/// class resolves its IDs through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/batch/android/BatchWebViewContent", typeof(BatchWebViewContent));
	}

	/// <summary>
	/// <para>Failure reason if onFailure is called.</para>
	/// </summary>
	/// <java-name>
	/// com/batch/android/FailReason
	/// </java-name>
	[global::Android.Runtime.Register("com/batch/android/FailReason", DoNotGenerateAcw=true)]
	public sealed class FailReason
		: global::Java.Lang.Enum
	{
		/// <java-name>
		/// DEACTIVATED_API_KEY
		/// </java-name>
		[global::Android.Runtime.Register("DEACTIVATED_API_KEY")]
		public static global::Com.Batch.Android.FailReason DeactivatedApiKey
		{
			// Each access reads the static Java field by its name-and-type id and wraps the
			// returned local reference. Nothing is cached in this class, so every read performs a
			// JNI field lookup.
			get
			{
				const global::System.String __id = "DEACTIVATED_API_KEY.Lcom/batch/android/FailReason;";
				var __v = _members.StaticFields.GetObjectValue(__id);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.FailReason>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <java-name>
		/// INVALID_API_KEY
		/// </java-name>
		[global::Android.Runtime.Register("INVALID_API_KEY")]
		public static global::Com.Batch.Android.FailReason InvalidApiKey
		{
			// Same pattern as DeactivatedApiKey, reading the INVALID_API_KEY field.
			get
			{
				const global::System.String __id = "INVALID_API_KEY.Lcom/batch/android/FailReason;";
				var __v = _members.StaticFields.GetObjectValue(__id);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.FailReason>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <java-name>
		/// NETWORK_ERROR
		/// </java-name>
		[global::Android.Runtime.Register("NETWORK_ERROR")]
		public static global::Com.Batch.Android.FailReason NetworkError
		{
			// Same pattern, reading the NETWORK_ERROR field.
			get
			{
				const global::System.String __id = "NETWORK_ERROR.Lcom/batch/android/FailReason;";
				var __v = _members.StaticFields.GetObjectValue(__id);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.FailReason>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <java-name>
		/// SDK_OPTED_OUT
		/// </java-name>
		[global::Android.Runtime.Register("SDK_OPTED_OUT")]
		public static global::Com.Batch.Android.FailReason SdkOptedOut
		{
			// Same pattern, reading the SDK_OPTED_OUT field.
			get
			{
				const global::System.String __id = "SDK_OPTED_OUT.Lcom/batch/android/FailReason;";
				var __v = _members.StaticFields.GetObjectValue(__id);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.FailReason>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <java-name>
		/// UNEXPECTED_ERROR
		/// </java-name>
		[global::Android.Runtime.Register("UNEXPECTED_ERROR")]
		public static global::Com.Batch.Android.FailReason UnexpectedError
		{
			// Same pattern, reading the UNEXPECTED_ERROR field.
			get
			{
				const global::System.String __id = "UNEXPECTED_ERROR.Lcom/batch/android/FailReason;";
				var __v = _members.StaticFields.GetObjectValue(__id);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.FailReason>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static global::System.IntPtr class_ref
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
		protected override global::System.IntPtr ThresholdClass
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
		/// Internal, so code outside this assembly cannot construct values; instances only wrap
		/// Java enum constants returned by the members above.
		/// </summary>
		internal FailReason(global::System.IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Converts name to a Java string, calls the static Java valueOf and wraps the constant it
		/// returns. As with any Java enum, an unknown name makes valueOf throw.
		/// </summary>
		[global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/batch/android/FailReason;", "")]
		public static unsafe global::Com.Batch.Android.FailReason ValueOf(global::System.String name)
		{
			const global::System.String __id = "valueOf.(Ljava/lang/String;)Lcom/batch/android/FailReason;";
			global::System.IntPtr native_name = global::Android.Runtime.JNIEnv.NewString(name);
			try {
				// One argument slot on the stack; it lives only for this call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.FailReason>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when valueOf throws, so the temporary Java string is always released.
				global::Android.Runtime.JNIEnv.DeleteLocalRef(native_name);
			}
		}

		/// <summary>
		/// Calls the static Java values() and converts the returned Java array into a managed
		/// FailReason array, one element per constant.
		/// </summary>
		[global::Android.Runtime.Register("values", "()[Lcom/batch/android/FailReason;", "")]
		public static unsafe global::Com.Batch.Android.FailReason[] Values()
		{
			const global::System.String __id = "values.()[Lcom/batch/android/FailReason;";
			var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
			return (global::Com.Batch.Android.FailReason[]) global::Android.Runtime.JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Com.Batch.Android.FailReason));
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/batch/android/FailReason", typeof(FailReason));
	}

	/// <java-name>
	/// com/batch/android/AdsIdentifierProvider$AdsIdentifierListener
	/// </java-name>
	[global::Android.Runtime.Register("com/batch/android/AdsIdentifierProvider$AdsIdentifierListener", DoNotGenerateAcw=true)]
	internal class IAdsIdentifierProviderAdsIdentifierListenerInvoker : global::Java.Lang.Object, global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener {

		/// <summary>
		/// Global reference to the runtime class of the wrapped object. The constructor creates it,
		/// Dispose releases it, and method IDs are resolved against it.
		/// </summary>
		global::System.IntPtr class_ref;
		/// <summary>
		/// Static delegate caches shared by every instance; the id_ fields below belong to each
		/// instance and are filled on first use.
		/// </summary>
		static global::System.Delegate cb_onError_Ljava_lang_Exception_;
		global::System.IntPtr id_onError_Ljava_lang_Exception_;
		static global::System.Delegate cb_onSuccess_Ljava_lang_String_Z;
		global::System.IntPtr id_onSuccess_Ljava_lang_String_Z;

		/// <summary>
		/// Class handle of the listener interface itself; Validate checks incoming handles against
		/// it.
		/// </summary>
		static global::System.IntPtr java_class_ref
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
		protected override global::System.IntPtr ThresholdClass
		{
			// Returns the wrapped object's concrete class rather than the interface class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed wrapper for handle, with transfer deciding who owns the reference.
		/// </summary>
		public static global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener GetObject(global::System.IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener>(handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor call, so a handle whose object does not implement the
		/// listener interface is rejected before it is wrapped. The exception message names the
		/// object's actual Java class.
		/// </summary>
		static global::System.IntPtr Validate(global::System.IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf(handle, java_class_ref))
				throw new global::System.InvalidCastException("Unable to convert instance of type '" + global::Android.Runtime.JNIEnv.GetClassNameFromInstance(handle) + "' to type 'com.batch.android.AdsIdentifierProvider.AdsIdentifierListener'.");
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference only if it is still set, then zeroes it, so a second
		/// Dispose does not delete it again.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef(this.class_ref);
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose(disposing);
		}

		public IAdsIdentifierProviderAdsIdentifierListenerInvoker(global::System.IntPtr handle, JniHandleOwnership transfer)
			: base(Validate(handle), transfer)
		{
			// GetObjectClass returns a local reference, which does not outlive the current native
			// frame. It is promoted to a global reference for class_ref and the local one is
			// freed.
			global::System.IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass(this.Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef(local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef(local_ref);
		}

		/// <summary>
		/// Creates the delegate for Java's onError callback on first request and caches it.
		/// </summary>
		static global::System.Delegate GetOnError_Ljava_lang_Exception_Handler()
		{
			if (cb_onError_Ljava_lang_Exception_ == null)
				cb_onError_Ljava_lang_Exception_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((global::System.Delegate) new _JniMarshal_PPL_V(n_OnError_Ljava_lang_Exception_));
			return cb_onError_Ljava_lang_Exception_;
		}

		/// <summary>
		/// Entry point when Java calls onError. The listener and the exception are both wrapped
		/// without taking ownership, and the call is then forwarded to the managed OnError.
		/// </summary>
		static void n_OnError_Ljava_lang_Exception_(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError(p0);
		}

		public unsafe void OnError(global::Java.Lang.Exception p0)
		{
			// The method ID is looked up against class_ref on the first call and reused
			// afterwards.
			if (id_onError_Ljava_lang_Exception_ == global::System.IntPtr.Zero)
				id_onError_Ljava_lang_Exception_ = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "onError", "(Ljava/lang/Exception;)V");
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
			// A null exception is passed to Java as a zero handle, which Java receives as null.
			__args [0] = new global::Android.Runtime.JValue(((object) p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
			global::Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, id_onError_Ljava_lang_Exception_, __args);
		}

		/// <summary>
		/// Creates the delegate for Java's onSuccess callback on first request and caches it.
		/// </summary>
		static global::System.Delegate GetOnSuccess_Ljava_lang_String_ZHandler()
		{
			if (cb_onSuccess_Ljava_lang_String_Z == null)
				cb_onSuccess_Ljava_lang_String_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate((global::System.Delegate) new _JniMarshal_PPLZ_V(n_OnSuccess_Ljava_lang_String_Z));
			return cb_onSuccess_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Entry point when Java calls onSuccess. The Java string is copied into a managed string
		/// and the boolean is passed through unchanged.
		/// </summary>
		static void n_OnSuccess_Ljava_lang_String_Z(global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnSuccess(p0, p1);
		}

		public unsafe void OnSuccess(string p0, bool p1)
		{
			if (id_onSuccess_Ljava_lang_String_Z == global::System.IntPtr.Zero)
				id_onSuccess_Ljava_lang_String_Z = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "onSuccess", "(Ljava/lang/String;Z)V");
			// The Java copy of p0 is a local reference that is released after the call.
			global::System.IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString(p0);
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [2];
			__args [0] = new global::Android.Runtime.JValue(native_p0);
			__args [1] = new global::Android.Runtime.JValue(p1);
			global::Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, id_onSuccess_Ljava_lang_String_Z, __args);
			global::Android.Runtime.JNIEnv.DeleteLocalRef(native_p0);
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/batch/android/AdsIdentifierProvider$AdsIdentifierListener", typeof(IAdsIdentifierProviderAdsIdentifierListenerInvoker));
	}
}
namespace Com.Batch.Android
{
	/// <summary>
	/// Carries the exception passed to OnError to event subscribers unchanged.
	/// </summary>
	public class ErrorEventArgs : global::System.EventArgs
	{
		public ErrorEventArgs(global::Java.Lang.Exception p0)
		{
			this.p0 = p0;
		}
		
		private global::Java.Lang.Exception p0;
		public global::Java.Lang.Exception P0
		{
			get
			{
				return this.p0;
			}
		}
	}
	
	/// <summary>
	/// Carries the two OnSuccess arguments, in order, as P0 and P1.
	/// </summary>
	public class SuccessEventArgs : global::System.EventArgs
	{
		public SuccessEventArgs(string p0, bool p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}
		
		private string p0;
		public string P0
		{
			get
			{
				return this.p0;
			}
		}

		private bool p1;
		public bool P1
		{
			get
			{
				return this.p1;
			}
		}
	}

	/// <summary>
	/// Names the Java class that the constructor instantiates to receive listener callbacks.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/batch/android/AdsIdentifierProvider_AdsIdentifierListenerImplementor")]
	internal sealed class IAdsIdentifierProviderAdsIdentifierListenerImplementor : global::Java.Lang.Object, global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListener
	{
		/// <summary>
		/// StartCreateInstance builds the Java object through its no-argument constructor, and the
		/// base class takes ownership of the returned local reference.
		/// </summary>
		public IAdsIdentifierProviderAdsIdentifierListenerImplementor (object sender) : base(
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/batch/android/AdsIdentifierProvider_AdsIdentifierListenerImplementor", "()V"), 
			JniHandleOwnership.TransferLocalRef)
		{
			// Completes construction; the Java object is not fully set up until this call.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (this.Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// Public delegate fields that callers assign directly; each may hold several handlers
		/// combined.
		/// </summary>
		public global::System.EventHandler<ErrorEventArgs> OnErrorHandler;
		public global::System.EventHandler<SuccessEventArgs> OnSuccessHandler;
		
		public void OnError (global::Java.Lang.Exception p0)
		{
			// Copies the handler to a local first, so a handler removed between the null check and
			// the call cannot cause a NullReferenceException.
			var __h = OnErrorHandler;
			if (__h != null)
				__h (this.sender, new ErrorEventArgs (p0));
		}
		public void OnSuccess (string p0, bool p1)
		{
			// Same local copy for the success handler.
			var __h = OnSuccessHandler;
			if (__h != null)
				__h (this.sender, new SuccessEventArgs (p0, p1));
		}

		/// <summary>
		/// True only when both handlers are null. For example, with OnSuccessHandler removed but
		/// OnErrorHandler still set, it returns false.
		/// </summary>
		internal static bool __IsEmpty(global::Com.Batch.Android.IAdsIdentifierProviderAdsIdentifierListenerImplementor value)
		{
			return !(value.OnErrorHandler != null || value.OnSuccessHandler != null);
		}
		
		/// <summary>
		/// Passed as the source of every event this implementor raises.
		/// </summary>
		private object sender;
	}
}
