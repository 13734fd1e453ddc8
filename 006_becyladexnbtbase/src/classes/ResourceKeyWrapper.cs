using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// A plain resource key as IResourceItem: the base name of the resources (e.g.
    /// "be.cyladex.resources.NBTRes.ProSoftRes") and the key of the text in them.
    /// </summary>
    public class ResourceKeyWrapper : IResourceItem
    {
        public string ResourceLocation { get; }
        public string TranslationId { get; }

        public ResourceKeyWrapper(string resourceLocation, string translationId)
        {
            ResourceLocation = resourceLocation;
            TranslationId = translationId;
        }
    }
}
