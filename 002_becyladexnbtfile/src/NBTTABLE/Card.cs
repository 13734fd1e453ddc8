using System;
using be.cyladex.nbtfile.doip;

namespace NBTTABLE
{
    /// <summary>
    /// Access card of the older file model: its name and ID.
    /// </summary>
    [Serializable]
    public class Card
    {
        public string mName;
        public uint mID;

        public Card(string name, uint id)
        {
            mName = name;
            mID = id;
        }

        public TTCard ConvertToTTCard()
        {
            return new TTCard(mName, mID);
        }
    }
}
