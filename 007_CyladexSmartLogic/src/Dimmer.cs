/*
 * Pairs a name with a level that starts at zero.
 */
namespace Cyladex.SmartLogic
{
    /// <summary>
    /// Dimmer class
    /// </summary>
    public class Dimmer
    {
        public int mLevel;
        public string mName;

        public Dimmer(string name)
        {
            mName = name;
        }
    }
}
