/*
 * Holds one triage note's id, type and value for data binding, and raises PropertyChanged only for
 * IsConditionSelected.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace TalvaVio.Pages
{
    public class TriageNoteViewModel : INotifyPropertyChanged
    {
        public int Id { get; set; }

        private bool _isConditionSelected;

        public string Type { get; set; }
        public string Value { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsConditionSelected
        {
            set
            {
                // Because of this equality check, assigning the current selection again raises no
                // event, so bound views are not refreshed for nothing.
                if (_isConditionSelected != value)
                {
                    _isConditionSelected = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsConditionSelected)));
                }
            }
            get
            {
                return _isConditionSelected;
            }
        }
    }
}
