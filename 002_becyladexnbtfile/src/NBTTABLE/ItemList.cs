using System;

namespace NBTTABLE
{
    /// <summary>
    /// A list of up to SIZE items of a Servus panel: per item the function, load, central unit
    /// and options (bit 0 set: the item is hidden). The first count slots are in use; an unused
    /// slot has function 0.
    /// </summary>
    [Serializable]
    public class ItemList
    {
        public const int SIZE = 50;

        public int count;
        public int[] fnc;
        public int[] load;
        public int[] options;
        public int[] mCen;

        /// <summary>
        /// An empty list.
        /// </summary>
        public ItemList()
            : this(new int[SIZE], new int[SIZE], new int[SIZE], 0, new int[SIZE])
        {
        }

        /// <summary>
        /// The list as the old binary layout holds it: options, functions and loads of every
        /// slot, the number of slots in use and the central unit of every slot.
        /// </summary>
        public ItemList(int[] options, int[] fnc, int[] load, int count, int[] cen)
        {
            this.options = options;
            this.fnc = fnc;
            this.load = load;
            this.count = count;
            mCen = cen;
        }
    }
}
