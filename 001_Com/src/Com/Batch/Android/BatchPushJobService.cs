/*
 * Wraps the Java job service com/batch/android/BatchPushJobService as a C# subclass of Android's
 * JobService, with one string constant and overrides of OnStartJob and OnStopJob. When C# code
 * calls either override, the call is forwarded to the Java implementation through _members. The n_
 * callbacks and their cached delegates let the Java side reach a further C# override in a
 * subclass. The Register attribute on each method names the handler that supplies its delegate.
 * Construction and both directions of call use the static _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Batch.Android;

// Metadata.xml XPath class reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushJobService']"
[global::Android.Runtime.Register ("com/batch/android/BatchPushJobService", DoNotGenerateAcw=true)]
public partial class BatchPushJobService : global::Android.App.Job.JobService {

	// Metadata.xml XPath field reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushJobService']/field[@name='JOB_EXTRA_PUSH_DATA_KEY']"
	[Register ("JOB_EXTRA_PUSH_DATA_KEY")]
	public const string JobExtraPushDataKey = "com.batch.push_data";

	/// <summary>
	/// JNI class handle for this service; the new modifier hides JobService's version.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// JobService's JNI helpers resolve members through this table, so calls target
	/// BatchPushJobService.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Java class handle paired with ThresholdType, both taken from _members.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// The invoke helpers compare the runtime type with this value; for a C# subclass they call
	/// this Java class's method directly, so a base call from an override does not recurse.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Calling member has a [RequiresUnreferencedCode] attribute.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AOT", "IL3050:RequiresDynamicCode", Justification = "Calling member has a [RequiresDynamicCode] attribute.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java service object; transfer sets ownership of javaReference.
	/// </summary>
	protected BatchPushJobService (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	// Metadata.xml XPath constructor reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushJobService']/constructor[@name='BatchPushJobService' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe BatchPushJobService () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// An already set handle means the Java object exists, so no second one is created.
		if (Handle != IntPtr.Zero)
			return;
		const string __id = "()V";

		{
			// The runtime type is passed, so a C# subclass is created as its own Java counterpart
			// class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Storing the handle before FinishCreateInstance lets the Java constructor run on this
			// object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
	}

	/// <summary>
	/// Static cache that keeps the onStartJob callback delegate from being collected while Java
	/// holds a pointer to it.
	/// </summary>
	static Delegate? cb_onStartJob_Landroid_app_job_JobParameters_;
#pragma warning disable 0169
	/// <summary>
	/// Named in OnStartJob's Register attribute; it builds the delegate once and reuses it.
	/// </summary>
	static Delegate GetOnStartJob_Landroid_app_job_JobParameters_Handler ()
	{
		if (cb_onStartJob_Landroid_app_job_JobParameters_ == null)
			cb_onStartJob_Landroid_app_job_JobParameters_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_OnStartJob_Landroid_app_job_JobParameters_);
		return cb_onStartJob_Landroid_app_job_JobParameters_;
	}

	/// <summary>
	/// Java enters here when a C# subclass overrides OnStartJob: both the service and the
	/// parameters are wrapped without taking ownership, because their references belong to the
	/// calling Java frame.
	/// </summary>
	static bool n_OnStartJob_Landroid_app_job_JobParameters_ (IntPtr jnienv, IntPtr native__this, IntPtr native_jobParameters)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushJobService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var jobParameters = global::Java.Lang.Object.GetObject<global::Android.App.Job.JobParameters> (native_jobParameters, JniHandleOwnership.DoNotTransfer)!;
		// Virtual dispatch reaches the most derived C# override, and its bool is returned to Java
		// unchanged.
		bool __ret = __this.OnStartJob (jobParameters);
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushJobService']/method[@name='onStartJob' and count(parameter)=1 and parameter[1][@type='android.app.job.JobParameters']]"
	[Register ("onStartJob", "(Landroid/app/job/JobParameters;)Z", "GetOnStartJob_Landroid_app_job_JobParameters_Handler")]
	public override unsafe bool OnStartJob (global::Android.App.Job.JobParameters? jobParameters)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null jobParameters is passed to Java as a null reference.
			__args [0] = new JniArgumentValue ((jobParameters == null) ? IntPtr.Zero : ((global::Java.Lang.Object) jobParameters).Handle);
			const string __id = "onStartJob.(Landroid/app/job/JobParameters;)Z";
			// Through ThresholdType, a subclass override that calls base reaches the Java
			// onStartJob instead of itself.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		} finally {
			// Keeps the jobParameters wrapper alive until Java has finished with its raw handle.
			global::System.GC.KeepAlive (jobParameters);
		}
	}

	/// <summary>
	/// Static cache for the onStopJob callback delegate, kept alive for the same reason as the
	/// onStartJob one.
	/// </summary>
	static Delegate? cb_onStopJob_Landroid_app_job_JobParameters_;
#pragma warning disable 0169
	/// <summary>
	/// Named in OnStopJob's Register attribute; it builds the delegate once and reuses it.
	/// </summary>
	static Delegate GetOnStopJob_Landroid_app_job_JobParameters_Handler ()
	{
		if (cb_onStopJob_Landroid_app_job_JobParameters_ == null)
			cb_onStopJob_Landroid_app_job_JobParameters_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_OnStopJob_Landroid_app_job_JobParameters_);
		return cb_onStopJob_Landroid_app_job_JobParameters_;
	}

	/// <summary>
	/// Mirrors the onStartJob callback, for onStopJob.
	/// </summary>
	static bool n_OnStopJob_Landroid_app_job_JobParameters_ (IntPtr jnienv, IntPtr native__this, IntPtr native_jobParameters)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Batch.Android.BatchPushJobService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var jobParameters = global::Java.Lang.Object.GetObject<global::Android.App.Job.JobParameters> (native_jobParameters, JniHandleOwnership.DoNotTransfer)!;
		bool __ret = __this.OnStopJob (jobParameters);
		return __ret;
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.batch.android']/class[@name='BatchPushJobService']/method[@name='onStopJob' and count(parameter)=1 and parameter[1][@type='android.app.job.JobParameters']]"
	[Register ("onStopJob", "(Landroid/app/job/JobParameters;)Z", "GetOnStopJob_Landroid_app_job_JobParameters_Handler")]
	public override unsafe bool OnStopJob (global::Android.App.Job.JobParameters? jobParameters)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((jobParameters == null) ? IntPtr.Zero : ((global::Java.Lang.Object) jobParameters).Handle);
			const string __id = "onStopJob.(Landroid/app/job/JobParameters;)Z";
			// Same forwarding and dispatch rules as OnStartJob, using the onStopJob signature.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		} finally {
			// Keeps jobParameters reachable until the Java call returns.
			global::System.GC.KeepAlive (jobParameters);
		}
	}

	/// <summary>
	/// Binds the Java class name to this type; the constructors, both job methods and both
	/// callbacks depend on it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/batch/android/BatchPushJobService", typeof (BatchPushJobService));
}
