using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtbase.classes
{
    /// <summary>
    /// ComboBox Item (T)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ResourceCmbObjectT<T> : CmbObject where T:IResourceItem
    {
        /// <summary>
        /// Item that shows the translation of DataObject; without a resource service it shows the
        /// base name.
        /// </summary>
        public T DataObject { get; }
        private string Prefix { get; set; }
        private ITranslationResourceService TranslationResourceService { get; set; }

        /// <summary>
        /// ComboBox Item (T)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="name"></param>
        /// <param name="dataObject"></param>
        /// <param name="resourceService"></param>
        public ResourceCmbObjectT(int index,string name,T dataObject, ITranslationResourceService resourceService)
            : base(index,name)
        {
            DataObject = dataObject;
            TranslationResourceService = resourceService;
        }

        /// <summary>
        /// ComboBox Item (T)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="name"></param>
        /// <param name="dataObject"></param>
        /// <param name="resourceService"></param>
        /// <param name="prefix"></param>
        public ResourceCmbObjectT(int index, string name, T dataObject, ITranslationResourceService resourceService, string prefix)
            : base(index, name)
        {
            DataObject = dataObject;
            Prefix = prefix;
            TranslationResourceService = resourceService;
        }

        /// <summary>
        /// ComboBox Item (T)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="name"></param>
        /// <param name="separator"></param>
        /// <param name="dataObject"></param>
        /// <param name="resourceService"></param>
        public ResourceCmbObjectT(int index, string name, bool separator, T dataObject, ITranslationResourceService resourceService)
            : base(index, name,separator)
        {
            DataObject = dataObject;
            TranslationResourceService = resourceService;
        }
        /// <summary>
        /// Falls back to the base text when there is no service or no translation; a set Prefix is
        /// added in front with a space.
        /// </summary>
        public override string ToString()
        {
            if (TranslationResourceService == null)
                return base.ToString();
            else
            {
                // DataObject is not checked for null; a null item throws here when a service is
                // present.
                var resourceValue = TranslationResourceService.GetResourceManager(DataObject.ResourceLocation).GetString(DataObject.TranslationId);
                if (resourceValue == null) return base.ToString();
                if (Prefix != null) return Prefix+" "+resourceValue;
                return resourceValue;
            }
        }
    }
}
