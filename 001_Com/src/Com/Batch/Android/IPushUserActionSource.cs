/*
 * Binds the Java interface com/batch/android/PushUserActionSource to .NET, extending
 * IUserActionSource with one read-only property whose getter maps to Java getPushBundle and
 * returns an android.os.Bundle.
 */
#pragma warning disable 1591

namespace Com.Batch.Android {

		[global::Android.Runtime.Register ("com/batch/android/PushUserActionSource", "", "Com.Batch.Android.IPushUserActionSourceInvoker")]
	public partial interface IPushUserActionSource : global::Com.Batch.Android.IUserActionSource {
	
		global::Android.OS.Bundle PushBundle {
			[global::Android.Runtime.Register ("getPushBundle", "()Landroid/os/Bundle;", "GetGetPushBundleHandler:Com.Batch.Android.IPushUserActionSourceInvoker, Batch.Droid")] get;
		}

	}
}
