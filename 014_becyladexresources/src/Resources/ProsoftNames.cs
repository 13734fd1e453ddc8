using System.Globalization;
using System.Resources;

namespace be.cyladex.resources.Resources
{
    /// <summary>
    /// Anchor of the resources of be.cyladex.resources.Resources: the ResourceManagers of
    /// ProsoftNames and its siblings are made from this type's assembly.
    /// </summary>
    public class ProsoftNames
    {
        private static ResourceManager resourceMan;

        internal ProsoftNames()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly);
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }
    }
}
