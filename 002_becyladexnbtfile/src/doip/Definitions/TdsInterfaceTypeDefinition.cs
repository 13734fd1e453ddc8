using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip.Definitions
{
    /// <summary>
    /// One type an interface kind can be created as (the kind's TdsInterfaceDefinition lists
    /// them). Id is stored as the interface's Option, so a saved interface finds its type back;
    /// DefaultIpPort is the port an IP interface of this type starts with. HVACConfiguration holds
    /// the settings of an HVAC gateway type, null for other types. The name is the translation
    /// TranslationId in the resources at ResourceLocation, Alias its untranslated form.
    /// </summary>
    public class TdsInterfaceTypeDefinition : IResourceItem
    {
        public int Id { get; set; }
        public string Alias { get; set; }
        public int Order { get; set; }
        public int DefaultIpPort { get; set; }
        public HVACConfiguration HVACConfiguration { get; set; }
        public string ResourceLocation { get; set; }
        public string TranslationId { get; set; }
    }
}
