namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// ComboBox item that carries the object it stands for; the combo shows the name, the caller
    /// reads the object back from DataObject.
    /// </summary>
    /// <typeparam name="T">type of the carried object</typeparam>
    public class CmbObjectT<T> : CmbObject
    {
        public T DataObject { get; }

        public CmbObjectT(int index, string name, bool separator, T dataObject)
            : base(index, name, separator)
        {
            DataObject = dataObject;
        }
    }
}
