/*
 * Binds the Java class com/batch/android/Batch$User as static .NET members that forward to Java
 * statics of the same name. Object arguments go across as JNI handles, with null sent as a null
 * reference, and are kept alive until Java returns. String arguments are copied into Java strings
 * whose local references are deleted in finally blocks. String results are copied back into .NET
 * strings and object results are wrapped, each taking over the returned local reference. Members
 * marked obsolete still forward their calls.
 */
using Android.Locations;
using System;
using System.Linq;
using System.Text;
using Android.Runtime;
using Java.Interop;


namespace Com.Batch.Android {
	public sealed partial class Batch {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='Batch.User']"
		/// <summary>
		/// <para>Events API.</para>
		/// </summary>
		/// <java-name>
		/// com/batch/android/Batch$User
		/// </java-name>
		[global::Android.Runtime.Register ("com/batch/android/Batch$User", DoNotGenerateAcw=true)]
		public sealed partial class User : global::Java.Lang.Object {

			/// <summary>
			/// JNI handle of Batch$User, read from _members on each access.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Points the base class at the Batch$User member table.
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:AvoidTypeNamesInParameters", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Unknown generator type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal wrapping constructor; the class exposes only static members.
			/// </summary>
			internal User (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table keyed on "com/batch/android/Batch$User"; all Java lookups below go
			/// through it.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/batch/android/Batch$User", typeof (User));

			/// <summary>
			/// Obsolete; each read still calls the Java getEditor and wraps the result.
			/// </summary>
			[global::System.Obsolete ("deprecated")]
			public static unsafe global::Com.Batch.Android.BatchUserDataEditor Editor {
				[global::Android.Runtime.Register ("getEditor", "()Lcom/batch/android/BatchUserDataEditor;", "")]
				get {
					const string __id = "getEditor.()Lcom/batch/android/BatchUserDataEditor;";
					try {
						JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
						return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchUserDataEditor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Each read calls getInstallationID and copies the returned Java string into a .NET
			/// string, releasing the local reference.
			/// </summary>
			public static unsafe global::System.String InstallationID {
				[global::Android.Runtime.Register ("getInstallationID", "()Ljava/lang/String;", "")]
				get {
					const string __id = "getInstallationID.()Ljava/lang/String;";
					try {
						JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// <para>Returns the locally cached editor, and do NOT fetch the attributes from Batch.</para>
			/// </summary>
			/// <java-name>
			/// editor
			/// </java-name>
			[global::Android.Runtime.Register ("editor", "()Lcom/batch/android/BatchUserDataEditor;", "")]
			public static unsafe global::Com.Batch.Android.BatchUserDataEditor InvokeEditor ()
			{
				// Calls the Java static editor, a different Java method from the getEditor behind
				// the obsolete Editor property. The result is wrapped with TransferLocalRef.
				const string __id = "editor.()Lcom/batch/android/BatchUserDataEditor;";
				try {
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchUserDataEditor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <param name="context">Android Context.</param>
			/// <param name="listener">Listener to be called when the operation is complete. You can set it to null if you don't use it in asynchronous mode.</param>
			/// <java-name>
			/// fetchAttributes
			/// </java-name>
			[global::Android.Runtime.Register ("fetchAttributes", "(Landroid/content/Context;Lcom/batch/android/BatchAttributesFetchListener;)V", "")]
			public static unsafe void FetchAttributes (global::Android.Content.Context? context, global::Com.Batch.Android.IBatchAttributesFetchListener? listener)
			{
				// The listener may be null and is then sent as a null reference. The method
				// returns void, so any outcome can only reach the caller through the listener.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					_members.StaticMethods.InvokeVoidMethod ("fetchAttributes.(Landroid/content/Context;Lcom/batch/android/BatchAttributesFetchListener;)V", __args);
				} finally {
					// Keeps context and listener alive until the Java call returns.
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (listener);
				}
			}

			/// <java-name>
			/// fetchTagCollections
			/// </java-name>
			[global::Android.Runtime.Register ("fetchTagCollections", "(Landroid/content/Context;Lcom/batch/android/BatchTagCollectionsFetchListener;)V", "")]
			public static unsafe void FetchTagCollections (global::Android.Content.Context? context, global::Com.Batch.Android.IBatchTagCollectionsFetchListener? listener)
			{
				// Same shape as FetchAttributes, but it calls fetchTagCollections with its own
				// listener type.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					_members.StaticMethods.InvokeVoidMethod ("fetchTagCollections.(Landroid/content/Context;Lcom/batch/android/BatchTagCollectionsFetchListener;)V", __args);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (listener);
				}
			}

			/// <java-name>
			/// getIdentifier
			/// </java-name>
			[global::Android.Runtime.Register ("getIdentifier", "(Landroid/content/Context;)Ljava/lang/String;", "")]
			public static unsafe string? GetIdentifier (global::Android.Content.Context? context)
			{
				// Copies the Java string result into .NET; the result is null when Java returns
				// null.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("getIdentifier.(Landroid/content/Context;)Ljava/lang/String;", __args);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			/// <java-name>
			/// getLanguage
			/// </java-name>
			[global::Android.Runtime.Register ("getLanguage", "(Landroid/content/Context;)Ljava/lang/String;", "")]
			public static unsafe string? GetLanguage (global::Android.Content.Context? context)
			{
				// Same pattern as GetIdentifier, calling getLanguage.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("getLanguage.(Landroid/content/Context;)Ljava/lang/String;", __args);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			/// <java-name>
			/// getRegion
			/// </java-name>
			[global::Android.Runtime.Register ("getRegion", "(Landroid/content/Context;)Ljava/lang/String;", "")]
			public static unsafe string? GetRegion (global::Android.Content.Context? context)
			{
				// Same pattern as GetIdentifier, calling getRegion.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("getRegion.(Landroid/content/Context;)Ljava/lang/String;", __args);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			/// <java-name>
			/// printDebugInformation
			/// </java-name>
			[global::Android.Runtime.Register ("printDebugInformation", "()V", "")]
			public static unsafe void PrintDebugInformation ()
			{
				// Forwards to printDebugInformation with no arguments; nothing is returned to
				// .NET.
				const string __id = "printDebugInformation.()V";
				try {
					_members.StaticMethods.InvokeVoidMethod (__id, null);
				} finally {
				}
			}

			/// <java-name>
			/// trackEvent
			/// </java-name>
			[global::Android.Runtime.Register ("trackEvent", "(Ljava/lang/String;)V", "")]
			public static unsafe void TrackEvent (string? e)
			{
				// The event name is copied into a Java string before the try, so the finally
				// always deletes it. A null name is sent as a null reference.
				var native_e = JNIEnv.NewString (e);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_e);
					_members.StaticMethods.InvokeVoidMethod ("trackEvent.(Ljava/lang/String;)V", __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_e);
				}
			}

			/// <java-name>
			/// trackEvent
			/// </java-name>
			[global::Android.Runtime.Register ("trackEvent", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
			public static unsafe void TrackEvent (string? e, string? label)
			{
				// Both strings are created before the try and both are deleted in the finally.
				var native_e = JNIEnv.NewString (e);
				var native_label = JNIEnv.NewString (label);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_e);
					__args [1] = new JniArgumentValue (native_label);
					_members.StaticMethods.InvokeVoidMethod ("trackEvent.(Ljava/lang/String;Ljava/lang/String;)V", __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_e);
					JNIEnv.DeleteLocalRef (native_label);
				}
			}

			/// <java-name>
			/// trackEvent
			/// </java-name>
			[global::Android.Runtime.Register ("trackEvent", "(Ljava/lang/String;Ljava/lang/String;Lcom/batch/android/BatchEventData;)V", "")]
			public static unsafe void TrackEvent (string? e, string? label, global::Com.Batch.Android.BatchEventData? data)
			{
				// Adds BatchEventData, sent by handle and kept alive; the two strings are handled
				// as in the two-argument overload.
				var native_e = JNIEnv.NewString (e);
				var native_label = JNIEnv.NewString (label);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_e);
					__args [1] = new JniArgumentValue (native_label);
					__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
					_members.StaticMethods.InvokeVoidMethod ("trackEvent.(Ljava/lang/String;Ljava/lang/String;Lcom/batch/android/BatchEventData;)V", __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_e);
					JNIEnv.DeleteLocalRef (native_label);
					global::System.GC.KeepAlive (data);
				}
			}

			/// <java-name>
			/// trackEvent
			/// </java-name>
			[global::System.Obsolete ("deprecated")]
			[global::Android.Runtime.Register ("trackEvent", "(Ljava/lang/String;Ljava/lang/String;Lcom/batch/android/json/JSONObject;)V", "")]
			public static unsafe void TrackEvent (string? e, string? label, global::Com.Batch.Android.Json.JSONObject? data)
			{
				// Obsolete overload taking a JSONObject instead of BatchEventData. Its Handle is
				// read directly, without the Java.Lang.Object cast.
				var native_e = JNIEnv.NewString (e);
				var native_label = JNIEnv.NewString (label);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (native_e);
					__args [1] = new JniArgumentValue (native_label);
					__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : data.Handle);
					_members.StaticMethods.InvokeVoidMethod ("trackEvent.(Ljava/lang/String;Ljava/lang/String;Lcom/batch/android/json/JSONObject;)V", __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_e);
					JNIEnv.DeleteLocalRef (native_label);
					global::System.GC.KeepAlive (data);
				}
			}

			/// <java-name>
			/// trackLocation
			/// </java-name>
			[global::Android.Runtime.Register ("trackLocation", "(Landroid/location/Location;)V", "")]
			public static unsafe void TrackLocation (global::Android.Locations.Location? location)
			{
				// Passes the Android Location handle, or null, to trackLocation.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((location == null) ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
					_members.StaticMethods.InvokeVoidMethod ("trackLocation.(Landroid/location/Location;)V", __args);
				} finally {
					global::System.GC.KeepAlive (location);
				}
			}

			/// <java-name>
			/// trackTransaction
			/// </java-name>
			[global::Android.Runtime.Register ("trackTransaction", "(D)V", "")]
			public static unsafe void TrackTransaction (double amount)
			{
				// The amount is sent as a JNI double, the D in the signature; .NET applies no
				// rounding or checking.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (amount);
				_members.StaticMethods.InvokeVoidMethod ("trackTransaction.(D)V", __args);
			}

			/// <java-name>
			/// trackTransaction
			/// </java-name>
			[global::Android.Runtime.Register ("trackTransaction", "(DLcom/batch/android/json/JSONObject;)V", "")]
			public static unsafe void TrackTransaction (double amount, global::Com.Batch.Android.Json.JSONObject? data)
			{
				// Adds an optional JSONObject; this overload is chosen by the signature ending
				// "JSONObject;)V".
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (amount);
					__args [1] = new JniArgumentValue ((data == null) ? IntPtr.Zero : data.Handle);
					_members.StaticMethods.InvokeVoidMethod ("trackTransaction.(DLcom/batch/android/json/JSONObject;)V", __args);
				} finally {
					// Keeps the JSONObject wrapper alive until the call returns; the double needs
					// no such handling.
					global::System.GC.KeepAlive (data);
				}
			}
		}
	}
}
