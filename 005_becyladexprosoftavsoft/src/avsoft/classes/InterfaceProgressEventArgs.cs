using System;

namespace be.cyladex.prosoft.avsoft.avsoft.classes
{
    /// <summary>
    /// Progress of an interface exchange: packet Count of Total.
    /// </summary>
    public class InterfaceProgressEventArgs : EventArgs
    {
        public InterfaceProgressEventArgs(int count, int total)
        {
            Count = count;
            Total = total;
        }

        public int Count { get; private set; }
        public int Total { get; private set; }
    }
}
