using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Dimming curve of a power FET dimmer: its id and the value the dimmer gets for it, both
    /// written on the dimmer's project file line (a dimmer without a curve writes 0;0). The
    /// catalogue of curve types also gives each one its translated description and its place in
    /// the list.
    /// </summary>
    public class CurveType : IResourceItem
    {
        public int Id { get; set; }
        public int Value { get; set; }
        public string Description { get; set; }
        public int Order { get; set; }
        public string ResourceLocation { get; set; }
        public string TranslationId { get; set; }
    }
}
