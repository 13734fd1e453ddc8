using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Kind of lamp a power FET dimmer drives (its id is written on the dimmer's project file
    /// line), with the settings choosing it gives the dimmer. One lamp type of the catalogue is
    /// the default for a dimmer that has none.
    /// </summary>
    public class LampType : IResourceItem
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool IsDefault { get; set; }
        public LampTypeSettings LampTypeSettings { get; set; }
        public string ResourceLocation { get; set; }
        public string TranslationId { get; set; }
    }
}
