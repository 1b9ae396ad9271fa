/*
 * Wraps the Java BatchUserProfile object, exposing its custom ID, language and region as getter
 * properties and as setters that return a profile for chaining. Every call goes through the static
 * _members table. Each getter calls its Java getter and copies the returned string into a managed
 * string. Each setter converts its argument to a Java string, calls the Java setter, wraps the
 * returned profile and frees the temporary string in a finally block. Instances come only from
 * existing Java references through the internal constructor, and the class and its profile members
 * are marked Obsolete.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Batch.Android {
	/// <summary>
	/// <para>Batch user profile associated to the current user and reported to Batch servers.</para>
	/// </summary>
	/// <java-name>
	/// com/batch/android/BatchUserProfile
	/// </java-name>
	[global::Android.Runtime.Register("com/batch/android/BatchUserProfile", DoNotGenerateAcw=true)]
	[global::System.Obsolete(@"This class is obsoleted in this android platform")]
	public sealed class BatchUserProfile
		: global::Java.Lang.Object
	{
		/// <summary>
		/// JNI handle of the com/batch/android/BatchUserProfile class, read from _members.
		/// </summary>
		internal static global::System.IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the shared _members table, so all instances reuse one cache of method IDs.
		/// </summary>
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
			// Reports the Java class handle that _members was built for, paired with
			// ThresholdType.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so outside code only receives instances that wrap existing Java profiles.
		/// </summary>
		internal BatchUserProfile(global::System.IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		/// <summary>
		/// <para>Internal use only.</para>
		/// </summary>
		/// <java-name>
		/// getCustomID
		/// </java-name>
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::System.String CustomID
		{
			// The empty third Register argument names no handler, so unlike
			// BatchWebViewContent.URL this getter has no callback entry point for Java.
			[global::Android.Runtime.Register("getCustomID", "()Ljava/lang/String;", "")]
			get
			{
				const global::System.String __id = "getCustomID.()Ljava/lang/String;";
				// Calls getCustomID on the wrapped Java object. The result's local reference is
				// released once copied, through TransferLocalRef.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// <para>Internal use only.</para>
		/// </summary>
		/// <java-name>
		/// getLanguage
		/// </java-name>
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::System.String Language
		{
			[global::Android.Runtime.Register("getLanguage", "()Ljava/lang/String;", "")]
			get
			{
				const global::System.String __id = "getLanguage.()Ljava/lang/String;";
				// Same pattern as CustomID, calling getLanguage.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// <para>Internal use only.</para>
		/// </summary>
		/// <java-name>
		/// getRegion
		/// </java-name>
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::System.String Region
		{
			[global::Android.Runtime.Register("getRegion", "()Ljava/lang/String;", "")]
			get
			{
				const global::System.String __id = "getRegion.()Ljava/lang/String;";
				// Same pattern, calling getRegion.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// <para>Internal use only.</para>
		/// </summary>
		/// <java-name>
		/// setCustomID
		/// </java-name>
		[global::Android.Runtime.Register("setCustomID", "(Ljava/lang/String;)Lcom/batch/android/BatchUserProfile;", "")]
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::Com.Batch.Android.BatchUserProfile SetCustomID(string customID)
		{
			const global::System.String __id = "setCustomID.(Ljava/lang/String;)Lcom/batch/android/BatchUserProfile;";
			// For SetCustomID("abc"), a Java string "abc" is created here, passed as the only
			// argument, and released in the finally block.
			global::System.IntPtr native_customID = global::Android.Runtime.JNIEnv.NewString (customID);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_customID);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Wraps whatever profile reference the Java setter returned. This is the chained
				// result, and this method does not check it against the current instance.
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchUserProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so the temporary string is always freed.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_customID);
			}
		}

		/// <summary>
		/// <para>Internal use only.</para>
		/// </summary>
		/// <java-name>
		/// setLanguage
		/// </java-name>
		[global::Android.Runtime.Register("setLanguage", "(Ljava/lang/String;)Lcom/batch/android/BatchUserProfile;", "")]
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::Com.Batch.Android.BatchUserProfile SetLanguage(string language)
		{
			const global::System.String __id = "setLanguage.(Ljava/lang/String;)Lcom/batch/android/BatchUserProfile;";
			// Same steps as SetCustomID, with the language string passed to setLanguage.
			global::System.IntPtr native_language = global::Android.Runtime.JNIEnv.NewString (language);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_language);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchUserProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_language);
			}
		}
		/// <summary>
		/// <para>Internal use only.</para>
		/// </summary>
		/// <java-name>
		/// setRegion
		/// </java-name>
		[global::Android.Runtime.Register("setRegion", "(Ljava/lang/String;)Lcom/batch/android/BatchUserProfile;", "")]
		[global::System.Obsolete(@"deprecated")]
		public unsafe global::Com.Batch.Android.BatchUserProfile SetRegion(string region)
		{
			const global::System.String __id = "setRegion.(Ljava/lang/String;)Lcom/batch/android/BatchUserProfile;";
			// Same steps as SetCustomID, with the region string passed to setRegion.
			global::System.IntPtr native_region = global::Android.Runtime.JNIEnv.NewString (region);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_region);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchUserProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_region);
			}
		}

		/// <summary>
		/// Built once per type from the Java class name; every member above resolves its method IDs
		/// through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/batch/android/BatchUserProfile", typeof(BatchUserProfile));
	}
}
