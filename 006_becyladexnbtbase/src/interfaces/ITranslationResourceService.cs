using System.Resources;

namespace be.cyladex.nbtbase.interfaces
{
    /// <summary>
    /// Gives the resource manager of a resource base name such as
    /// "be.cyladex.resources.Resources.ProsoftNames".
    /// </summary>
    public interface ITranslationResourceService
    {
        ResourceManager GetResourceManager(string resourceLocation);
    }
}
