/*
 * Base for bindable objects: SetProperty stores a value and raises PropertyChanged only on a real
 * change, judged by the type's default equality.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace FileShredder.UI
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and notifies only when it changes.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            // Example: a bool? going from null to true raises PropertyChanged and returns true;
            // setting true again returns false and raises nothing.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
