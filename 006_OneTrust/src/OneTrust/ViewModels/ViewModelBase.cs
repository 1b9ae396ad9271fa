/*
 * Base for bindable view models. SetDataBoundProperty stores a new value, raises PropertyChanged
 * with the calling property's name, and reports whether the value actually changed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace OneTrust.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        protected bool SetDataBoundProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null, bool forceOnPropertyChanged = false)
        {
            // Compares with object.Equals, so an equal value raises nothing unless
            // forceOnPropertyChanged is set. For example, setting 3 over 3 returns false and stays
            // silent.
            if (Equals(storage, value))
            {
                if (forceOnPropertyChanged)
                {
                    OnPropertyChanged(propertyName);
                }
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
