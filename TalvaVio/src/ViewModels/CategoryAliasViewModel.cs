/*
 * A selectable category alias with its id, name and category id, for list binding; only IsSelected
 * raises PropertyChanged, and only when its value actually changes.
 */
using System.ComponentModel;

namespace TalvaVio.ViewModels
{
    public class CategoryAliasViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }
        public string Name { get; set; }
        public int CategoryId { get; set; }


        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
                }
            }
        }

    }
}
