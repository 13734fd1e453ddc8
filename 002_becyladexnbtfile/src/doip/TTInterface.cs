namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An interface the diagnostics expect on the bus: its address, TDS product number, part
    /// index (1 first part, 2 second part of a two-part module) and name, as the diagnostics file
    /// of the central unit lists them. InterfaceStatus compares what answers on the bus with it.
    /// </summary>
    public class TTInterface
    {
        public BusAdres mAdres;
        public int mTDS;
        public int mIndex;
        public string mName;

        public TTInterface(int cen, int bus, int adres, int tds, int index, string name)
        {
            mAdres = new BusAdres(cen, bus, adres);
            mTDS = tds;
            mIndex = index;
            mName = name;
        }
    }
}
