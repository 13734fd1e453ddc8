/*
 * Models a daylight curve device at function code 26 that drives a list of tunable-white function
 * sets from a list of sinus curve configuration items. The configuration items are the only state
 * written as NBT options. Each item's option strings are prefixed with "c;" and the item's index,
 * and reading such a line back appends a new item. The constructor fixes the curve type to "sin".
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace be.cyladex.nbtfile.doip
{
    public class TTDaylightSinusCurveFunction : TTDevice, INbtOptionsSerializable
    {
        private string _curveType;
        private List<TTFncSet> _tunableWhiteFunctions = new List<TTFncSet>();
        private List<CurveConfiguration.SinusCurveConfigurationItem> _configurationItems = new List<CurveConfiguration.SinusCurveConfigurationItem>();

        public TTDaylightSinusCurveFunction(string name, byte cen, short load) : base(name, new TTAdres(cen, 26, load))
        {
            this.ConfigurationGenerator = new CurveConfiguration.SinusCurveConfiguratorGenerator();
            this.CurveType = "sin";
        }

        public CurveConfiguration.SinusCurveConfiguratorGenerator ConfigurationGenerator { get; set; }

        public List<CurveConfiguration.SinusCurveConfigurationItem> ConfigurationItems
        {
            get { return _configurationItems; }
            set { _configurationItems = value; }
        }

        public List<TTFncSet> TunableWhiteFunctions
        {
            get { return _tunableWhiteFunctions; }
        }

        public string CurveType
        {
            get { return _curveType; }
            private set { _curveType = value; }
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return this.TunableWhiteFunctions;
        }

        public override int GetHashCode()
        {
            return this.Centrale << 24 | this.Fnc << 16 | this.Load;
        }

        /// <summary>
        /// Packs the same way as GetHashCode: central unit 2 and load 10 give 33554432 | 1703936 |
        /// 10 = 35258378.
        /// </summary>
        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | 26 << 16 | load;
        }

        public override object Clone()
        {
            var device = new TTDaylightSinusCurveFunction(Name, this.mAdres.Centrale, this.mAdres.mNr);
            // The copy refers to the same function set objects, whereas each configuration item
            // below is cloned.
            device.TunableWhiteFunctions.AddRange(this.TunableWhiteFunctions);
            device.ConfigurationItems = new List<CurveConfiguration.SinusCurveConfigurationItem>();
            device.ConfigurationItems.AddRange(this.ConfigurationItems.Select(x => (CurveConfiguration.SinusCurveConfigurationItem) x.Clone()));
            return device;
        }

        public string[] GetSerializedNbtOptions()
        {
            List<string> serializedOptions = new List<string>();

            for (int i = 0; i < this.ConfigurationItems.Count; i++)
            {
                string[] serializedPart = this.ConfigurationItems[i].GetSerializedNbtOptions();
                foreach (string part in serializedPart)
                {
                    // For example, item 0 with the part "a;b" becomes "c;0;a;b".
                    string serializedContext = "c;" + i + ";" + part;
                    serializedOptions.Add(serializedContext);
                }
            }

            return serializedOptions.ToArray();
        }

        public void DeserializeNbtOptions(string options)
        {
            // Lines that do not start with "c;" are ignored.
            if (options.StartsWith("c;"))
            {
                var configItem = new CurveConfiguration.SinusCurveConfigurationItem();

                // This split keeps empty fields, drops "c" and the index and rejoins the rest, so
                // "c;0;a;;b" yields "a;;b". The index is not used, so items are appended in the
                // order their lines arrive. A line with nothing after the index, such as "c;0",
                // leaves Aggregate no elements, and it throws.
                string str = options.Split(';').Skip(2).Aggregate((x, y) => x + ";" + y);
                configItem.DeserializeNbtOptions(str);

                this.ConfigurationItems.Add(configItem);
            }
        }
    }
}
