using System;
using Android.Runtime;

namespace Com.Batch.Android {
	/// <summary>
	/// <para>Holds configuration data read by the SDK when the appplication is first launched.</para><para><para>Since SDK 1.9 the main method of configuration is the Batch.json file (see below).
	/// The options available in the Config object are directly transposed to the json, so the following snippet:</para><para><pre>
	/// <pre>
	/// Config config = new Config(&quot;YOUR_API_KEY&quot;)
	/// .setCanUseAndroidID(false)
	/// .setShouldAutomaticallyRegisterPush(false);
	/// Batch.setConfig(config);
	/// </pre>
	/// 
	/// </para></para><para>and the following json file:</para><para><para><pre>
	/// <pre>
	/// {
	/// &quot;apikey&quot;: &quot;YOUR_API_KEY&quot;,
	/// &quot;use_androidid&quot;: false,
	/// &quot;auto_register_push&quot;: false
	/// }
	/// </pre>
	/// 
	/// are equivalent (with the assumption that those option were present in the 1.8). In a similar fashion, booleans values are interpreted as the opposite.
	/// </para>Good to know: if you are providing the configuration in the json file, the setter for the option will be ignored
	/// Programmatic config is still useful for the logger delegate and level, but will disappear in the 2.0 release.</para>
	/// </summary>
	/// <java-name>
	/// com/batch/android/Config
	/// </java-name>
	[global::Android.Runtime.Register("com/batch/android/Config", DoNotGenerateAcw=true)]
	public sealed class Config
		: global::Java.Lang.Object
	{
		/// <summary>
		/// The handle is owned by _members; callers must not delete it.
		/// </summary>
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
		/// Used by the runtime to wrap an existing Java Config; the public constructor creates a
		/// new one.
		/// </summary>
		internal Config(global::System.IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		/// <summary>
		/// <para>Create a config object with the given API key.</para>
		/// <para>The Config instance is meant to be set by using Batch's Batch.setConfig(Config) method.<para><pre>
		/// <pre>
		/// Batch.setConfig(new Config(&quot;YOUR_API_KEY&quot;));
		/// </pre>
		/// 
		/// <para>Will throw CommandNotAllowedException if the api key is null or empty.</para></para></para>
		/// </summary>
		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe Config(string apikey)
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means the runtime is wrapping an existing Java object.
			// Returning early keeps a second Java instance from being created.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;
			const global::System.String __id = "(Ljava/lang/String;)V";
			global::System.IntPtr native_apikey = global::Android.Runtime.JNIEnv.NewString (apikey);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_apikey);
				// Allocates the Java object for the runtime type of this instance. The handle is
				// bound before FinishCreateInstance runs the Java constructor, so callbacks from
				// that constructor reach this peer.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// TransferLocalRef hands the local reference to this wrapper, which keeps its own
				// reference from here on.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Frees the key's local reference even when the Java constructor throws, for
				// example the CommandNotAllowedException the summary names for a null or empty
				// key.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_apikey);
			}
		}

		/// <summary>
		/// <para>Configure wether the device feature information (but not the device unique identification) can be used to improve rich push.</para>
		/// </summary>
		/// <returns>
		/// <para>The current config.</para>
		/// </returns>
		/// <java-name>
		/// setCanUseAdvancedDeviceInformation
		/// </java-name>
		[global::Android.Runtime.Register("setCanUseAdvancedDeviceInformation", "(Z)Lcom/batch/android/Config;", "")]
		public unsafe global::Com.Batch.Android.Config SetCanUseAdvancedDeviceInformation(bool canUse)
		{
			const global::System.String __id = "setCanUseAdvancedDeviceInformation.(Z)Lcom/batch/android/Config;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// The bool is passed as a JNI boolean value.
			__args [0] = new global::Java.Interop.JniArgumentValue (canUse);
			// Every setter returns a Config so calls can be chained. Per the class summary, a
			// setter is ignored when the same option is given in the json file.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		/// <summary>
		/// <para>Set whether or not Batch can use the user's Google Advertising id.</para>
		/// </summary>
		/// <returns>
		/// <para>The current config.</para>
		/// </returns>
		/// <java-name>
		/// setCanUseAdvertisingID
		/// </java-name>
		[global::Android.Runtime.Register("setCanUseAdvertisingID", "(Z)Lcom/batch/android/Config;", "")]
		public unsafe global::Com.Batch.Android.Config SetCanUseAdvertisingID(bool canUse)
		{
			const global::System.String __id = "setCanUseAdvertisingID.(Z)Lcom/batch/android/Config;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (canUse);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		/// <summary>
		/// <para>Set whether or not batch can use Android ID to identify a device, only used if Google ADID is unavailable.</para>
		/// </summary>
		/// <returns>
		/// <para>The current config.</para>
		/// </returns>
		/// <java-name>
		/// setCanUseAndroidID
		/// </java-name>
		[global::Android.Runtime.Register("setCanUseAndroidID", "(Z)Lcom/batch/android/Config;", "")]
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::Com.Batch.Android.Config SetCanUseAndroidID(bool canUse)
		{
			const global::System.String __id = "setCanUseAndroidID.(Z)Lcom/batch/android/Config;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (canUse);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		/// <summary>
		/// <para>Set whether or not batch can use Instance ID to identify a device, only used if Google ADID is unavailable.</para>
		/// </summary>
		/// <returns>
		/// <para>The current config.</para>
		/// </returns>
		/// <java-name>
		/// setCanUseInstanceID
		/// </java-name>
		[global::Android.Runtime.Register("setCanUseInstanceID", "(Z)Lcom/batch/android/Config;", "")]
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::Com.Batch.Android.Config SetCanUseInstanceID(bool canUse)
		{
			const global::System.String __id = "setCanUseInstanceID.(Z)Lcom/batch/android/Config;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (canUse);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		/// <summary>
		/// <para>Sets the logger delegate.</para>
		/// </summary>
		/// <returns>
		/// <para>The current config.</para>
		/// </returns>
		/// <java-name>
		/// setLoggerDelegate
		/// </java-name>
		[global::Android.Runtime.Register("setLoggerDelegate", "(Lcom/batch/android/LoggerDelegate;)Lcom/batch/android/Config;", "")]
		public unsafe global::Com.Batch.Android.Config SetLoggerDelegate(global::Com.Batch.Android.ILoggerDelegate @delegate)
		{
			const global::System.String __id = "setLoggerDelegate.(Lcom/batch/android/LoggerDelegate;)Lcom/batch/android/Config;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null delegate is sent as a null Java reference.
				__args [0] = new global::Java.Interop.JniArgumentValue((@delegate == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) @delegate).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed wrapper reachable until Java has returned. Otherwise the
				// collector could release it, and its handle, while the call is still using it.
				global::System.GC.KeepAlive(@delegate);
			}
		}


		/// <summary>
		/// <para>Sets the logger level.</para>
		/// </summary>
		/// <returns>
		/// <para>The current config.</para>
		/// </returns>
		/// <java-name>
		/// setLoggerLevel
		/// </java-name>
		[global::Android.Runtime.Register("setLoggerLevel", "(Lcom/batch/android/LoggerLevel;)Lcom/batch/android/Config;", "")]
		public unsafe global::Com.Batch.Android.Config SetLoggerLevel(global::Com.Batch.Android.LoggerLevel level)
		{
			const global::System.String __id = "setLoggerLevel.(Lcom/batch/android/LoggerLevel;)Lcom/batch/android/Config;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Cast to object so the null test is a plain reference check, not any == operator
				// the type might define.
				__args [0] = new global::Java.Interop.JniArgumentValue(((object)level == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) level).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive(level);
			}
		}


		/// <summary>
		/// <para>Sets whether or not the SDK can automatically register the push token. This value won't have any effect if Batch.Push.setGCMSenderId was not called at least once.</para>
		/// </summary>
		/// <returns>
		/// <para>The current config.</para>
		/// </returns>
		/// <java-name>
		/// setShouldAutomaticallyRegisterPush
		/// </java-name>
		[global::Android.Runtime.Register("setShouldAutomaticallyRegisterPush", "(Z)Lcom/batch/android/Config;", "")]
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::Com.Batch.Android.Config SetShouldAutomaticallyRegisterPush(bool shouldAutomaticallyRegisterPush)
		{
			const global::System.String __id = "setShouldAutomaticallyRegisterPush.(Z)Lcom/batch/android/Config;";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (shouldAutomaticallyRegisterPush);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.Config> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The Java class name here must match the Register attribute on the class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/batch/android/Config", typeof(Config));
	}
}
