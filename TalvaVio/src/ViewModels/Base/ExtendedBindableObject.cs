/*
 * Gives bindable objects a setter helper that stores and announces a value only when it changes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TalvaVio.ViewModels.Base
{
    public class ExtendedBindableObject : BindableObject
    {
        /// <summary>
        /// CallerMemberName supplies the calling property's name; the result tells whether anything
        /// changed.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return false;
            }

            backingStore = value;
            OnPropertyChanged(propertyName);

            return true;
        }
    }
}
