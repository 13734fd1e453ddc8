namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// ComboBox item: a key (Index) with the text it shows; a separator item gets a line under it
    /// in a TTLineSeparatedComboBox.
    /// </summary>
    public class CmbObject
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public bool AddingSeparator { get; set; }

        public CmbObject(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public CmbObject(int index, string name, bool separator)
            : this(index, name)
        {
            AddingSeparator = separator;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
