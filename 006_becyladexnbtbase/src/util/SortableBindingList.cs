/*
 * Sorting happens in place: ApplySortCore orders the underlying Items with CompareValues, writes
 * them back one by one and records the property and direction in the fields that the Core
 * overrides report. It then raises one Reset so bound controls reread the whole list.
 * RemoveSortCore only clears that state and leaves the items in their sorted order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace be.cyladex.nbtbase.util
{
    /// <summary>
    /// A BindingList that a DataGridView can sort by a column: the items are ordered by the
    /// column's property, comparable values by their own order, other values by their text; an
    /// empty value comes first.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool mIsSorted;
        private ListSortDirection mSortDirection = ListSortDirection.Ascending;
        private PropertyDescriptor mSortProperty;

        public SortableBindingList()
        {
        }

        public SortableBindingList(IList<T> list)
            : base(list)
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return mIsSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return mSortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return mSortProperty; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            IList<T> items = Items;
            // OrderBy is stable: items with equal values keep their order.
            IComparer<object> comparer = Comparer<object>.Create(CompareValues);
            // Each key is read through the PropertyDescriptor. Because CompareValues puts null
            // first, a descending sort puts null values last.
            List<T> sorted = direction == ListSortDirection.Ascending
                ? items.OrderBy(item => prop.GetValue(item), comparer).ToList()
                : items.OrderByDescending(item => prop.GetValue(item), comparer).ToList();
            // Writes through the protected Items list, so no ListChanged event fires for each
            // item. The single Reset below replaces them.
            for (int i = 0; i < sorted.Count; i++)
                items[i] = sorted[i];

            mSortProperty = prop;
            mSortDirection = direction;
            mIsSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            mIsSorted = false;
            mSortProperty = null;
            mSortDirection = ListSortDirection.Ascending;
        }

        private static int CompareValues(object x, object y)
        {
            if (x == null)
                return y == null ? 0 : -1;
            if (y == null)
                return 1;
            // CompareTo is used only when both values have the same runtime type. An int 5 and a
            // long 5 fall through to text, "5" against "5", and compare as 0.
            if (x is IComparable && x.GetType() == y.GetType())
                return ((IComparable)x).CompareTo(y);
            // Text ordering puts "10" before "9", so values that reach this line may sort
            // differently from their numeric order.
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }
    }
}
