/*
 * Wraps SortedList<TKey, TValue> so that adding, overwriting, removing and clearing through this
 * class raise CollectionChanged after the underlying list has changed. The members use new rather
 * than override, so code that holds the object as a SortedList or IDictionary calls the base
 * members and no event is raised.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Sorted list of the project table that reports its changes, so that room and device combos
    /// follow it. The changed items are reported as KeyValuePair&lt;TKey, TValue&gt;: Add and Remove
    /// for one entry, Replace when the indexer overwrites a key, Reset on Clear.
    /// </summary>
    public class TTSortedList<TKey, TValue> : SortedList<TKey, TValue>, INotifyCollectionChanged
    {
        /// <summary>
        /// Raised after each change. It stays null until a handler subscribes, and until then
        /// nothing is raised.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public TTSortedList()
        {
        }

        /// <summary>
        /// grootte is passed to the base constructor as the initial capacity.
        /// </summary>
        public TTSortedList(int grootte)
            : base(grootte)
        {
        }

        public new TValue this[TKey key]
        {
            get { return base[key]; }
            set
            {
                TValue old;
                // The lookup runs before the write so the overwritten value can be reported as the
                // old item of a Replace event. A key that was not present is reported as Add.
                if (TryGetValue(key, out old))
                {
                    base[key] = value;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
                        new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, old)));
                }
                else
                {
                    base[key] = value;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                        new KeyValuePair<TKey, TValue>(key, value)));
                }
            }
        }

        public new void Add(TKey key, TValue value)
        {
            base.Add(key, value);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                new KeyValuePair<TKey, TValue>(key, value)));
        }

        public new bool Remove(TKey key)
        {
            TValue old;
            // A missing key returns false without raising an event.
            if (!TryGetValue(key, out old))
                return false;
            base.Remove(key);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                new KeyValuePair<TKey, TValue>(key, old)));
            return true;
        }

        public new void RemoveAt(int index)
        {
            // The pair is read before removal because afterwards index refers to the next entry.
            // An index out of range throws here, before the list changes.
            KeyValuePair<TKey, TValue> old = new KeyValuePair<TKey, TValue>(Keys[index], Values[index]);
            base.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, old));
        }

        public new void Clear()
        {
            base.Clear();
            // Reset carries no items, so listeners must reread the whole list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }
    }
}
