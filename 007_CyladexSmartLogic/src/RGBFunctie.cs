/*
 * Holds a name and red, green and blue byte values; the constructor sets only the name.
 */
namespace Cyladex.SmartLogic
{
    public class RGBFunctie
    {
        public byte mRood;
        public byte mGroen;
        public byte mBlauw;
        public string mName;
        public RGBFunctie(string name)
        {
            mName = name;
        }
    }
}
