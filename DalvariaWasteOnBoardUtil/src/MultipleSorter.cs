using System;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// Compares by each key in turn; the first key that differs decides.
    /// </summary>
    public class MultipleSorter<T> : IComparer<T>
    {
        #region Lifecycle

        public MultipleSorter()
        {
            _columns = new List<Func<T, object>>();
        }

        public MultipleSorter(List<Func<T, object>> sorters)
        {
            // A null list becomes an empty one, so the sorter treats all items as equal.
            _columns = sorters ?? new List<Func<T, object>>();
        }
        #endregion

        #region Fields

        private readonly List<Func<T, object>> _columns;

        #endregion

        #region Methods

        public void AddColumn(Func<T, object> sorter)
        {
            // Columns are applied in the order they were added.
            _columns.Add(sorter);
        }

        public int Compare(T x, T y)
        {
            foreach (Func<T, object> column in _columns)
            {
                // Keys are compared as objects through the default comparer. They must implement
                // IComparable, and a null key sorts before any other value.
                int result = Comparer<object>.Default.Compare(column(x), column(y));
                if (result != 0)
                {
                    return result;
                }
            }

            // All keys were equal, or there are no keys.
            return 0;
        }

        #endregion
    }
}
