using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A kind of cooling installation a temperature zone controls. Value is the number the project
    /// file stores (the "G" line and the sensor's "c;k" line); the name is the translation
    /// TranslationId in the resources at ResourceLocation, Alias its untranslated form. The
    /// service that lists the types marks one IsDefault, used when a file holds a value it does
    /// not know.
    /// </summary>
    public class CoolingSystemType : IResourceItem
    {
        public int Id { get; private set; }
        public int Value { get; private set; }
        public string Alias { get; private set; }
        public int Order { get; private set; }
        public bool IsDefault { get; private set; }
        public string ResourceLocation { get; private set; }
        public string TranslationId { get; private set; }

        public CoolingSystemType(int id, int value, string alias, int order, bool isDefault, string resourceLocation, string translationId)
        {
            Id = id;
            Value = value;
            Alias = alias;
            Order = order;
            IsDefault = isDefault;
            ResourceLocation = resourceLocation;
            TranslationId = translationId;
        }
    }
}
