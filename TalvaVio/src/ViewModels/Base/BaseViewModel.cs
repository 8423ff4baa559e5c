/*
 * Base for view models: a busy flag that notifies bindings, plus no-op load and unload hooks for
 * subclasses to override.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TalvaVio.ViewModels.Base
{
    public abstract class BaseViewModel : ExtendedBindableObject
    {
        bool _isBusy;

        public bool IsBusy
        {
            get => _isBusy;

            set
            {
                // Raises a change even for an unchanged value.
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public virtual Task LoadAsync() => Task.CompletedTask;

        public virtual Task UnloadAsync() => Task.CompletedTask;
    }
}
