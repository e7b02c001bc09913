/*
 * Pairs a key with its own observable copy of a sequence of items, so a grouped list can show each
 * group under a header bound to Key.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Catalogo.Models
{
    public class Grouping<K, T> : ObservableCollection<T>
    {
        public K Key { get; private set; }
        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            foreach (var item in items)
                this.Items.Add(item);
        }
    }
}
