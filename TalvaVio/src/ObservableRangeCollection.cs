/*
 * Adds many items to an ObservableCollection with one round of change events: items go straight
 * into the protected Items list, which raises nothing, and AddRange then raises Count, the indexer
 * and a single collection change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TalvaVio
{
    /// <summary>
    /// An ObservableCollection that adds many items with one collection notification.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
        {
            // Throws, as the base class's own changes do, when called from a CollectionChanged
            // handler while more than one handler listens.
            CheckReentrancy();

            int startIndex = Count;
            var added = new List<T>(collection);
            foreach (T item in added)
                Items.Add(item);

            if (added.Count == 0)
                return;

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // Reset tells listeners to reload everything instead of inserting the listed items at
            // startIndex.
            OnCollectionChanged(notificationMode == NotifyCollectionChangedAction.Add
                ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, startIndex)
                : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
