/*
 * Holds one name string, given at construction and settable afterwards.
 */
namespace be.cyladex.nbtfile.doip
{
    public class TTServiceSubScription
    {
        public string Name { get; set; }

        public TTServiceSubScription(string name)
        {
            this.Name = name;
        }
    }
}
