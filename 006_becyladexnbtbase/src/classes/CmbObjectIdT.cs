namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// ComboBox item with a key (Index), a shown name, an extra identifier (Id) and the object it
    /// stands for; e.g. a room item has the room number as Index and Id and the Room as data.
    /// </summary>
    /// <typeparam name="TId">type of the identifier</typeparam>
    /// <typeparam name="T">type of the carried object</typeparam>
    public class CmbObjectIdT<TId, T> : CmbObjectT<T>
    {
        public TId Id { get; }

        public CmbObjectIdT(int index, string name, TId id, T dataObject)
            : base(index, name, false, dataObject)
        {
            Id = id;
        }
    }
}
