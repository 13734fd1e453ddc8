using System;

namespace NBTTABLE
{
    /// <summary>
    /// Base of the objects of the older file model: a name and the central unit the object
    /// belongs to (0 or less: every central unit, as the lists show it). The lists of that model
    /// (ObjectList, FunctionList) hold these objects.
    /// </summary>
    [Serializable]
    public abstract class TTObject
    {
        private string mName;
        public int mCentrale;

        protected TTObject(string name)
        {
            mName = name;
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// A copy of the object; ObjectList.Clone copies its items with it, so a list can be
        /// edited and dropped without touching the original.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
