/*
 * Wraps the Java activity class com/batch/android/BatchPermissionActivity as a C# subclass of
 * Android.App.Activity. Its four Java string constants are copied as C# constants, so reading them
 * needs no JNI call. It offers a parameterless constructor that creates the matching Java object,
 * and a handle-wrapping constructor for objects that already exist on the Java side. Construction
 * and all class lookups go through the shared static _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android;

// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPermissionActivity']"
[global::Android.Runtime.Register ("com/batch/android/BatchPermissionActivity", DoNotGenerateAcw=true)]
public partial class BatchPermissionActivity : global::Android.App.Activity {

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPermissionActivity']/field[@name='ACTION_PERMISSION_RESULT']"
	[Register ("ACTION_PERMISSION_RESULT")]
	public const string ActionPermissionResult = "com.batch.androidactivity.permission.result";

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPermissionActivity']/field[@name='EXTRA_PERMISSION']"
	[Register ("EXTRA_PERMISSION")]
	public const string ExtraPermission = "permission";

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPermissionActivity']/field[@name='EXTRA_REDIRECT_SETTINGS']"
	[Register ("EXTRA_REDIRECT_SETTINGS")]
	public const string ExtraRedirectSettings = "should_redirect_settings";

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPermissionActivity']/field[@name='EXTRA_RESULT']"
	[Register ("EXTRA_RESULT")]
	public const string ExtraResult = "result";

	/// <summary>
	/// Returns the JNI class handle for this activity; the new modifier hides the Activity version
	/// so callers get this class.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Handed to the base class so its JNI helpers resolve members against BatchPermissionActivity
	/// and not against Activity.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// The Java class handle paired with ThresholdType; both come from _members, so they stay in
	/// step.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// The JNI invoke helpers compare an object's runtime type with this value to choose between a
	/// virtual call and a direct call to this class's Java method.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Used when a Java object already exists and only needs a C# wrapper; transfer sets who owns
	/// javaReference.
	/// </summary>
	protected BatchPermissionActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPermissionActivity']/constructor[@name='BatchPermissionActivity' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe BatchPermissionActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// Handle may already be set when the object was started from the Java side; returning
		// early keeps exactly one Java object per wrapper.
		if (Handle != IntPtr.Zero)
			return;
		// JNI signature of the no-argument Java constructor.
		const string __id = "()V";

		{
			// The runtime type is passed instead of BatchPermissionActivity, so a C# subclass gets
			// an instance of its own Java counterpart class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// The new object's handle has to be stored before FinishCreateInstance, because the
			// Java constructor runs on that handle.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction by running the Java no-argument constructor when
			// StartCreateInstance has not already done so.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}

	/// <summary>
	/// Binds the Java class name to this C# type; a wrong name would break both constructors and
	/// every lookup above.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchPermissionActivity", typeof (BatchPermissionActivity));
}
