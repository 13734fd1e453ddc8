namespace be.cyladex.nbtbase.interfaces
{
    /// <summary>
    /// An item whose text is the translation TranslationId in the resources at ResourceLocation.
    /// </summary>
    public interface IResourceItem
    {
        string ResourceLocation { get; }
        string TranslationId { get; }
    }
}
