/*
 * Parses a ';'-separated string into a GuiSettings object. Field 0 is a version string; each later
 * field fills the property whose ValuePosition equals its index, converted to that property's
 * type. Missing fields, or all fields when the input version exceeds this assembly's version, take
 * the property's DefaultValue.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GuiSettings.Attributes;

namespace GuiSettings
{
    public class GuiSettingsBuilder
    {
        private static char[] SplitCharacters = new[] {';'};

        public GuiSettings BuildGuidSettings(string guiSettingsAsString)
        {
            GuiSettings guiSettings = new GuiSettings();
            Dictionary<int, string> values = new Dictionary<int, string>();

            string[] splitStrings = null;
            if (guiSettingsAsString != null)
            {
                splitStrings = guiSettingsAsString.Split(SplitCharacters, System.StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                splitStrings = new string[0];
            }

            for (int i = 0; i < splitStrings.Length; i++)
            {
                values[i] = splitStrings[i];
            }

            System.Version versionOfInputConfig = null;
            if (values.Any())
            {
                // Throws if the first field is not a valid version string.
                versionOfInputConfig = new System.Version(values[0]);
                guiSettings.Version = values[0];
            }
            else
            {
                // Null or empty input yields version 0.0: all defaults, Version left null.
                versionOfInputConfig = new System.Version(0, 0);
            }

            System.Version gdsAssemblyVersion = typeof(GuiSettings).Assembly.GetName().Version;
            // Every property needs a ValuePosition attribute and a distinct position, or First or
            // ToDictionary throws.
            foreach (KeyValuePair<int, PropertyInfo> indexed in typeof(GuiSettings).GetProperties().ToDictionary(x => x.GetCustomAttributes(false).OfType<ValuePositionAttribute>().First().Position, x => x).Skip(1))
            {
                if ((splitStrings.Length >= indexed.Key + 1) && (gdsAssemblyVersion >= versionOfInputConfig))
                {
                    indexed.Value.SetValue(guiSettings, System.Convert.ChangeType(splitStrings[indexed.Key], indexed.Value.PropertyType), null);
                }
                else
                {
                    object defaultValue = indexed.Value.GetCustomAttributes(false).OfType<DefaultValueAttribute>().First().DefaultValue;
                    indexed.Value.SetValue(guiSettings, System.Convert.ChangeType(defaultValue, indexed.Value.PropertyType), null);
                }
            }

            return guiSettings;
        }
    }
}
