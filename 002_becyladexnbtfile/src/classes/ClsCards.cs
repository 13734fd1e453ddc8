using System;
using System.Collections.Generic;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// The cards of a CARDSOFT card file (.crt): after the header ('C', 'R', 'T', format byte 1,
    /// version byte, and for versions 17 and 27 four more bytes) the file holds this object as the
    /// BinaryFormatter wrote it, read back through Vers0ToVers1Bind.
    /// </summary>
    [Serializable]
    public class ClsCards
    {
        public List<NBTTABLE.Card> mCards = new List<NBTTABLE.Card>();
    }
}
