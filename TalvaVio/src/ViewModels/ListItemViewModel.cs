/*
 * A selectable list row with a name, description, value and image; only IsSelected notifies
 * bindings, through SetProperty, so repeated equal assignments stay silent.
 */
using TalvaVio.ViewModels.Base;
using Xamarin.Forms;

namespace TalvaVio.ViewModels
{
    public class ListItemViewModel : ExtendedBindableObject
    {
        bool _isSelected;

        public string Name { get; set; }

        public string Description { get; set; }
        
        public string Value { get; set; }

        public ImageSource Image { get; set; }

        public bool IsSelected
        {
            set => SetProperty(ref _isSelected, value);

            get => _isSelected;
        }

    }
}
