using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using be.cyladex.nbtbase.interfaces;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// Gives the resource managers of the translation resources (the resources assembly, anchored
    /// by ProsoftNames). Each base name gets one manager, made on first use and kept.
    /// </summary>
    public class TranslationResourceService : ITranslationResourceService
    {
        private readonly Assembly mResourceAssembly = typeof(ProsoftNames).Assembly;
        private readonly Dictionary<string, ResourceManager> mResourceManagers = new Dictionary<string, ResourceManager>();
        private readonly object mLock = new object();

        public ResourceManager GetResourceManager(string resourceLocation)
        {
            lock (mLock)
            {
                ResourceManager resourceManager;
                if (!mResourceManagers.TryGetValue(resourceLocation, out resourceManager))
                {
                    resourceManager = new ResourceManager(resourceLocation, mResourceAssembly);
                    mResourceManagers.Add(resourceLocation, resourceManager);
                }
                return resourceManager;
            }
        }
    }
}
