/*
 * A selectable complaint alias with its id, name, owning complaint id and a list of complaints;
 * only IsSelected raises PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace TalvaVio.ViewModels
{
    public class ComplaintAliasViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }
        public string Name { get; set; }
        public int ComplaintId { get; set; }

        public List <ComplaintViewModel> Complaints { get; set; }


        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Compares first, so setting the same selection state again fires no event and no
                // binding update.
                if(_isSelected!=value)
                {
                    _isSelected = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
                }                
            }
        }
    }
}
