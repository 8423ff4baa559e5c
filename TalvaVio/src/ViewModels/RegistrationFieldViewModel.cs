/*
 * Describes one registration form field for binding: label, placeholder, entered value, error
 * text, visibility, required flag and keyboard. Every property routes through SetProperty, so
 * bindings hear only about real changes.
 */
using TalvaVio.ViewModels.Base;
using Xamarin.Forms;

namespace TalvaVio.ViewModels
{
    public class RegistrationFieldViewModel : ExtendedBindableObject
    {
        string _title;
        string _placeholder;
        string _value;
        /// <summary>
        /// Error holds display text only; nothing here validates Value against IsRequired.
        /// </summary>
        string _error;
        bool _isVisible;
        bool _isRequired;
        /// <summary>
        /// Starts with the default keyboard, so a field whose keyboard is never set still has one
        /// rather than null.
        /// </summary>
        Keyboard _keyboard = Keyboard.Default;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Placeholder
        {
            get => _placeholder;
            set => SetProperty(ref _placeholder, value);
        }

        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public bool IsRequired
        {
            get => _isRequired;
            set => SetProperty(ref _isRequired, value);
        }

        public Keyboard Keyboard
        {
            get => _keyboard;
            set => SetProperty(ref _keyboard, value);
        }
    }
}
