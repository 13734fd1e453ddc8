/*
 * Finds the static field of the enum type whose name matches the value, reads its
 * ResourceLocationAttribute, and asks the workspace translation service for that resource string.
 */
using System;
using System.Linq;
using System.Text;
using be.cyladex.nbtbase.Attributes;

namespace be.cyladex.prosoft.Extensions
{
    public static class EnumEx
    {
        public static String GetResourceString<T>(this T enumResource)
        {
            String strValue = typeof(T).GetFields().Where(member => member.IsStatic).Where(member => member.Name == enumResource.ToString()).SelectMany(member => member.GetCustomAttributes(typeof(ResourceLocationAttribute), true).OfType<ResourceLocationAttribute>(), (member, resourceAtt) =>
            {
                return WorkspaceContext.Current.TranslationResourceService.GetResourceManager(resourceAtt.ResourceBaseName).GetString(resourceAtt.ResourcePropertyName);
            }).FirstOrDefault();

            // Null when no field matches or the matching field carries no
            // ResourceLocationAttribute.
            return strValue;
        }
    }
}
