using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.interfaces;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// The energy management of the installation (function 21, one per table): the function sets
    /// of the loads it manages. Its project file line is "F;21;0;name", followed by its sets.
    /// </summary>
    public class EnergyManagement : INbtWritable
    {
        private const int ENERGY_MANAGEMENT_FUNCTION = 21;
        private const string DEFAULT_NAME = "Energy management";

        private List<TTFncSet> mFunctionSets = new List<TTFncSet>();

        private string mName = DEFAULT_NAME;

        /// <summary>
        /// Reads the name (field 3); empty fields are dropped first, as the table reader does.
        /// </summary>
        public void InitFromNbt(string line, int version)
        {
            string[] sets = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            mName = sets[3];
        }

        /// <summary>
        /// A "-" line adds a function set; other lines carry nothing for the energy management.
        /// </summary>
        public void ProcesLineFromNbt(DoipTable table, string line, int version, bool fixAudioZoneLoad = false)
        {
            string[] sets = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (sets[0] == "-")
                mFunctionSets.Add(new TTFncSet(sets, true));
        }

        public void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            stwr.WriteData("F", ENERGY_MANAGEMENT_FUNCTION, 0, stwr.CheckName(mName, DEFAULT_NAME));
            foreach (TTFncSet functionSet in mFunctionSets)
                functionSet.WriteToNbt(stwr, 'f');
        }
    }
}
