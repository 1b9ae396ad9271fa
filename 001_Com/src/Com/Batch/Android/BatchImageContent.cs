/*
 * Gives managed code typed access to a Java com/batch/android/BatchImageContent object and its
 * nested Action object, and lets Java reach managed overrides of the same getters. Each property
 * getter invokes its Java method virtually through the shared _members table, using a
 * name-plus-signature id, and converts the JNI result to a managed value or wrapper. In reverse,
 * each Register attribute names a static handler that lazily caches a delegate over an n_ method.
 * Java calls that delegate, which finds the managed wrapper for the Java this reference and reads
 * the virtual property, so a managed override can answer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']"
	[global::Android.Runtime.Register ("com/batch/android/BatchImageContent", DoNotGenerateAcw=true)]
	public class BatchImageContent : global::Java.Lang.Object, global::Com.Batch.Android.BatchInAppMessage.IContent {

		/// <summary>
		/// Per-class JNI member table for com/batch/android/BatchImageContent, shared by every
		/// instance; it resolves and caches the Java method for each __id string used by the
		/// getters below, and JniPeerMembers hands it to the Java.Lang.Object base.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchImageContent", typeof (BatchImageContent));

		/// <summary>
		/// Cached marshaling delegate for getAutoCloseDelay, null until GetGetAutoCloseDelayHandler
		/// first runs; the other cb_ fields below follow the same rule for their own getters, and
		/// there is no lock, so concurrent first requests can each build a delegate before one
		/// stays cached.
		/// </summary>
		static Delegate? cb_getAutoCloseDelay;

		static Delegate? cb_getGlobalTapAction;

		static Delegate? cb_getGlobalTapDelay;

		static Delegate? cb_getImageDescription;

		static Delegate? cb_getImageSize;

		static Delegate? cb_getImageURL;

		static Delegate? cb_isAllowSwipeToDismiss;

		static Delegate? cb_isFullscreen;

		/// <summary>
		/// JNI handle of the Java class, taken from the member table; new hides the inherited
		/// class_ref so code in this type resolves its own Java class.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's member table, so calls made through the base resolve
		/// against com/batch/android/BatchImageContent.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's Java class and managed type to
		/// the Java.Lang.Object base, both read from the same member table.
		/// </summary>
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
		/// Wraps an existing Java reference rather than creating a Java object; transfer tells the
		/// base whether it takes over javaReference, for example TransferLocalRef lets it release
		/// the caller's local reference after keeping its own.
		/// </summary>
		protected BatchImageContent (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Named by the Register attribute on AutoCloseDelay so the runtime can find it when the
		/// Java native method is bound; it builds the delegate once and returns the cached one
		/// later. _JniMarshal_PP_I matches n_GetAutoCloseDelay: env and this pointers in, a Java
		/// int out.
		/// </summary>
		static Delegate GetGetAutoCloseDelayHandler ()
		{
			if (cb_getAutoCloseDelay == null)
				cb_getAutoCloseDelay = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAutoCloseDelay);
			return cb_getAutoCloseDelay;
		}

		/// <summary>
		/// Entry point for Java: native__this is a reference Java still owns, so DoNotTransfer
		/// leaves it alone, and the trailing ! assumes a managed wrapper is found. Reading the
		/// virtual AutoCloseDelay lets a managed override supply the value; without one, the
		/// property calls back into Java.
		/// </summary>
		static int n_GetAutoCloseDelay (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchImageContent __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.AutoCloseDelay;
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']/method[@name='getAutoCloseDelay' and count(parameter)=0]"
		[Register ("getAutoCloseDelay", "()I", "GetGetAutoCloseDelayHandler")]
		public virtual unsafe int AutoCloseDelay {
			get {
				// The id joins the Java method name and its JNI signature: "getAutoCloseDelay"
				// plus "()I", meaning no arguments and an int result, which is why the Int32
				// invoke variant is used.
				const string __id = "getAutoCloseDelay.()I";
				try {
					// Invoked virtually on the Java object with no arguments (null), so a Java
					// subclass's override of getAutoCloseDelay runs.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetGetGlobalTapActionHandler ()
		{
			if (cb_getGlobalTapAction == null)
				cb_getGlobalTapAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetGlobalTapAction);
			return cb_getGlobalTapAction;
		}

		static IntPtr n_GetGlobalTapAction (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchImageContent __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Hands the Action wrapper back to Java as a new local reference, which becomes the
			// Java method's return value.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.GlobalTapAction);
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']/method[@name='getGlobalTapAction' and count(parameter)=0]"
		[Register ("getGlobalTapAction", "()Lcom/batch/android/BatchImageContent$Action;", "GetGetGlobalTapActionHandler")]
		public virtual unsafe global::Com.Batch.Android.BatchImageContent.Action GlobalTapAction {
			get {
				// Signature "()Lcom/batch/android/BatchImageContent$Action;" returns an object of
				// the nested Java class; the $ form maps to the managed nested Action type.
				const string __id = "getGlobalTapAction.()Lcom/batch/android/BatchImageContent$Action;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives the returned local reference to GetObject, which
					// reuses or creates the managed Action wrapper and takes charge of releasing
					// that reference.
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent.Action> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetGetGlobalTapDelayHandler ()
		{
			if (cb_getGlobalTapDelay == null)
				cb_getGlobalTapDelay = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetGlobalTapDelay);
			return cb_getGlobalTapDelay;
		}

		static long n_GetGlobalTapDelay (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchImageContent __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.GlobalTapDelay;
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']/method[@name='getGlobalTapDelay' and count(parameter)=0]"
		[Register ("getGlobalTapDelay", "()J", "GetGetGlobalTapDelayHandler")]
		public virtual unsafe long GlobalTapDelay {
			get {
				// "()J" is a Java long, so the Int64 invoke variant is used and the value arrives
				// as a C# long with no narrowing.
				const string __id = "getGlobalTapDelay.()J";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetGetImageDescriptionHandler ()
		{
			if (cb_getImageDescription == null)
				cb_getImageDescription = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetImageDescription);
			return cb_getImageDescription;
		}

		static IntPtr n_GetImageDescription (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchImageContent __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The managed string is turned into a new Java string whose local reference becomes
			// the return value handed back to Java.
			return global::Android.Runtime.JNIEnv.NewString (__this.ImageDescription);
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']/method[@name='getImageDescription' and count(parameter)=0]"
		[Register ("getImageDescription", "()Ljava/lang/String;", "GetGetImageDescriptionHandler")]
		public virtual unsafe string? ImageDescription {
			get {
				const string __id = "getImageDescription.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetString copies the Java string into a managed string and, under
					// TransferLocalRef, deletes the local reference it was given.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetGetImageSizeHandler ()
		{
			if (cb_getImageSize == null)
				cb_getImageSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetImageSize);
			return cb_getImageSize;
		}

		static IntPtr n_GetImageSize (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchImageContent __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The Point wrapper's Java object is returned to Java through a fresh local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ImageSize);
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']/method[@name='getImageSize' and count(parameter)=0]"
		[Register ("getImageSize", "()Landroid/graphics/Point;", "GetGetImageSizeHandler")]
		public virtual unsafe global::Android.Graphics.Point? ImageSize {
			get {
				const string __id = "getImageSize.()Landroid/graphics/Point;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The result is an android.graphics.Point; GetObject maps it to the managed
					// Point binding and takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetGetImageURLHandler ()
		{
			if (cb_getImageURL == null)
				cb_getImageURL = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetImageURL);
			return cb_getImageURL;
		}

		static IntPtr n_GetImageURL (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchImageContent __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewString (__this.ImageURL);
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']/method[@name='getImageURL' and count(parameter)=0]"
		[Register ("getImageURL", "()Ljava/lang/String;", "GetGetImageURLHandler")]
		public virtual unsafe string? ImageURL {
			get {
				const string __id = "getImageURL.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetIsAllowSwipeToDismissHandler ()
		{
			if (cb_isAllowSwipeToDismiss == null)
				cb_isAllowSwipeToDismiss = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsAllowSwipeToDismiss);
			return cb_isAllowSwipeToDismiss;
		}

		static bool n_IsAllowSwipeToDismiss (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchImageContent __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// A managed bool goes back directly as the Java boolean result; primitives need no
			// reference handling.
			return __this.IsAllowSwipeToDismiss;
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']/method[@name='isAllowSwipeToDismiss' and count(parameter)=0]"
		[Register ("isAllowSwipeToDismiss", "()Z", "GetIsAllowSwipeToDismissHandler")]
		public virtual unsafe bool IsAllowSwipeToDismiss {
			get {
				// "()Z" denotes a Java boolean, read through the Boolean invoke variant.
				const string __id = "isAllowSwipeToDismiss.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}
#pragma warning restore 0169

		static Delegate GetIsFullscreenHandler ()
		{
			if (cb_isFullscreen == null)
				cb_isFullscreen = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsFullscreen);
			return cb_isFullscreen;
		}

		static bool n_IsFullscreen (nint jnienv, nint native__this)
		{
			global::Com.Batch.Android.BatchImageContent __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.IsFullscreen;
		}

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent']/method[@name='isFullscreen' and count(parameter)=0]"
		[Register ("isFullscreen", "()Z", "GetIsFullscreenHandler")]
		public virtual unsafe bool IsFullscreen {
			get {
				const string __id = "isFullscreen.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}
#pragma warning restore 0169

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent.Action']"
		[global::Android.Runtime.Register ("com/batch/android/BatchImageContent$Action", DoNotGenerateAcw=true)]
		public class Action : global::Java.Lang.Object {

			/// <summary>
			/// Separate member table for the nested Java class
			/// com/batch/android/BatchImageContent$Action; it hides the outer class's _members so
			/// every lookup inside Action resolves against the nested class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchImageContent$Action", typeof (Action));

			/// <summary>
			/// Cached delegates for the Java callbacks into Args and GetAction, built on first
			/// request like the outer class's cb_ fields.
			/// </summary>
			static Delegate? cb_getArgs;

			static Delegate? cb_getAction;

			internal new static nint class_ref {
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
			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Like the outer constructor, this only wraps an existing Java Action reference; no
			/// Java object is created from managed code here.
			/// </summary>
			protected Action (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate GetGetArgsHandler ()
			{
				if (cb_getArgs == null)
					cb_getArgs = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetArgs);
				return cb_getArgs;
			}

			/// <summary>
			/// Java calls this to read args; the JSONObject wrapper from the virtual Args property,
			/// possibly a managed override, is returned as a new local reference.
			/// </summary>
			static IntPtr n_GetArgs (nint jnienv, nint native__this)
			{
				global::Com.Batch.Android.BatchImageContent.Action __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent.Action> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Args);
			}

#pragma warning disable 0169
			// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent.Action']/method[@name='getArgs' and count(parameter)=0]"
			[Register ("getArgs", "()Lcom/batch/android/json/JSONObject;", "GetGetArgsHandler")]
			public virtual unsafe global::Com.Batch.Android.Json.JSONObject? Args {
				get {
					const string __id = "getArgs.()Lcom/batch/android/json/JSONObject;";
					try {
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
						// The com.batch.android.json.JSONObject result is wrapped by the managed
						// Json.JSONObject binding, which takes the local reference.
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}
#pragma warning restore 0169

			static Delegate GetGetActionHandler ()
			{
				if (cb_getAction == null)
					cb_getAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAction);
				return cb_getAction;
			}

			/// <summary>
			/// Calls the virtual GetAction method rather than a property, and returns its string to
			/// Java as a new Java string.
			/// </summary>
			static IntPtr n_GetAction (nint jnienv, nint native__this)
			{
				global::Com.Batch.Android.BatchImageContent.Action __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchImageContent.Action> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JNIEnv.NewString (__this.GetAction ());
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchImageContent.Action']/method[@name='getAction' and count(parameter)=0]"
			[Register ("getAction", "()Ljava/lang/String;", "GetGetActionHandler")]
			public virtual unsafe string? GetAction ()
			{
				// "getAction" with signature "()Ljava/lang/String;": no arguments and a
				// java.lang.String result, converted below.
				const string __id = "getAction.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
	}
}
