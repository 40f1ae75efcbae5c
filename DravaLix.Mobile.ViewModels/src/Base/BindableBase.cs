/*
 * Implements property change notification: ChangePropertyValue stores a value only if it differs,
 * runs the optional callback, then raises PropertyChanged with the calling property's name.
 */
using System.Runtime.CompilerServices;

namespace DravaLix.Mobile.ViewModels.Base
{
    using System;
    using System.ComponentModel;

    public class BindableBase
        : INotifyPropertyChanged
    {
        /// <summary>
        /// The empty delegate keeps the event non-null, so RaisePropertyChanged can invoke it
        /// without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        protected bool ChangePropertyValue<T>(ref T field, T value, [CallerMemberName]string propertyName = "", Action onChanged = null)
        {
            if (!Equals(field, value))
            {
                field = value;
                // The callback runs after the field is updated but before listeners are notified.
                onChanged?.Invoke();
                RaisePropertyChanged(propertyName);
                return true;
            }
            return false;
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
