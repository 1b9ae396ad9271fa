using System.Runtime.CompilerServices;

namespace Bill
{
    // In the namespace Bill that encloses its callers: view models of Bill.UI.* and of
    // Bill.ViewModels.* both name it.
    /// <summary>
    /// Bill's view model base: OneTrust's ViewModelBase (property storage and change notification)
    /// with the call form the app's view models use, where the flag comes before the name.
    /// </summary>
    public abstract class ViewModelBase : OneTrust.ViewModels.ViewModelBase
    {
        /// <summary>
        /// Stores the value and notifies when it changed; with notifyChangedCalled the change
        /// event is raised even for an equal value. Returns whether the value was stored.
        /// </summary>
        protected bool SetDataBoundProperty<T>(ref T storage, T value, bool notifyChangedCalled, [CallerMemberName] string propertyName = null)
        {
            return SetDataBoundProperty(ref storage, value, propertyName, notifyChangedCalled);
        }
    }
}
