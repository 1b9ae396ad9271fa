/*
 * Exposes the Java enum com/batch/android/BatchNotificationSource to C# as a sealed class. Its
 * four static properties each read one enum constant through JNI static-field access and wrap the
 * returned reference as a managed object. ValueOf and Values call the enum's own static valueOf
 * and values methods, looked up by name plus JNI signature. Every member works through the static
 * _members table, which binds the Java class name to this C# type. The only constructor wraps an
 * existing Java reference, so C# code cannot create new enum values.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android;

// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchNotificationSource']"
[global::Android.Runtime.Register ("com/batch/android/BatchNotificationSource", DoNotGenerateAcw=true)]
public sealed partial class BatchNotificationSource : global::Java.Lang.Enum {

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchNotificationSource']/field[@name='CAMPAIGN']"
	[Register ("CAMPAIGN")]
	public static global::Com.Batch.Android.BatchNotificationSource? Campaign {
		get {
			// The id is the Java field name, a dot, then the field's JNI type descriptor; if
			// either part stops matching the Java class, the lookup fails at run time, not at
			// build time.
			const string __id = "CAMPAIGN.Lcom/batch/android/BatchNotificationSource;";
			// GetObjectValue returns a local JNI reference to the constant.
			var __v = _members.StaticFields.GetObjectValue (__id);
			// TransferLocalRef hands that local reference to GetObject, which takes ownership of
			// it, so this getter has nothing left to delete; a null Java field gives a null
			// result, hence the nullable return type.
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchNotificationSource?> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchNotificationSource']/field[@name='TRANSACTIONAL']"
	[Register ("TRANSACTIONAL")]
	public static global::Com.Batch.Android.BatchNotificationSource? Transactional {
		get {
			// Same read-and-wrap steps as Campaign; only the field name differs.
			const string __id = "TRANSACTIONAL.Lcom/batch/android/BatchNotificationSource;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchNotificationSource?> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchNotificationSource']/field[@name='TRIGGER']"
	[Register ("TRIGGER")]
	public static global::Com.Batch.Android.BatchNotificationSource? Trigger {
		get {
			// Same read-and-wrap steps as Campaign, for the TRIGGER field.
			const string __id = "TRIGGER.Lcom/batch/android/BatchNotificationSource;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchNotificationSource?> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchNotificationSource']/field[@name='UNKNOWN']"
	[Register ("UNKNOWN")]
	public static global::Com.Batch.Android.BatchNotificationSource? Unknown {
		get {
			// Same read-and-wrap steps as Campaign, for the UNKNOWN field.
			const string __id = "UNKNOWN.Lcom/batch/android/BatchNotificationSource;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchNotificationSource?> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Gives code in this assembly the JNI class handle; the new modifier hides the inherited
	/// member so the handle is this class's, not java.lang.Enum's.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Base Java.Lang.Object helpers resolve fields and methods through this table, so it must be
	/// the table for this exact class.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Supplies the Java class handle that matches ThresholdType, taken from the same table so the
	/// two cannot disagree.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// The managed type bound in _members; the JNI invoke helpers compare an object's runtime type
	/// against it when choosing how to dispatch.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Runs when an existing Java enum constant is wrapped, as GetObject does above; transfer says
	/// whether this wrapper takes over javaReference or leaves it to the caller.
	/// </summary>
	internal BatchNotificationSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchNotificationSource']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("valueOf", "(Ljava/lang/String;)Lcom/batch/android/BatchNotificationSource;", "")]
	public static unsafe global::Com.Batch.Android.BatchNotificationSource? ValueOf (string? name)
	{
		// The C# string becomes a Java string first, which creates a local reference that this
		// method owns and must release.
		IntPtr native_name = JNIEnv.NewString (name);
		// The try makes sure native_name is deleted even when the Java call throws.
		try {
			// One stack slot for the single String parameter in the valueOf signature; stackalloc
			// is why the method is marked unsafe.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_name);
			// A name that matches no constant makes the Java side throw, and the exception comes
			// out of this call after the finally block runs.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/batch/android/BatchNotificationSource;", __args);
			// The returned local reference is handed to GetObject in the same way as in the field
			// getters above.
			return global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchNotificationSource?> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Deleting here keeps repeated calls from piling up local references in the current
			// JNI frame.
			JNIEnv.DeleteLocalRef (native_name);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchNotificationSource']/method[@name='values' and count(parameter)=0]"
	[Register ("values", "()[Lcom/batch/android/BatchNotificationSource;", "")]
	public static unsafe global::Com.Batch.Android.BatchNotificationSource?[] Values ()
	{
		const string __id = "values.()[Lcom/batch/android/BatchNotificationSource;";
		// values takes no arguments, so null stands in for the argument pointer.
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		// GetArray builds a managed array of wrappers from the Java array and takes over its local
		// reference; the cast is needed because GetArray returns an untyped Array.
		return (global::Com.Batch.Android.BatchNotificationSource?[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Batch.Android.BatchNotificationSource));
	}

	/// <summary>
	/// Built once when the type is first used, and every member above depends on it; the class name
	/// must match the Java class exactly, or every lookup fails.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchNotificationSource", typeof (BatchNotificationSource));
}
