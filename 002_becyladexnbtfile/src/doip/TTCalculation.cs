/*
 * Describes a calculation device at function code 23 on central unit 0, holding an ordered list of
 * function sets and a list of math operators. InitFromNbt reads the header line. Each later line
 * passed to ProcesLineFromNbt can append a function set. WriteToNbt writes the header and then
 * every set tagged 'f'. Sets can also be read or replaced by position, and the list is padded with
 * blank sets as needed.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.print.print;
using be.cyladex.resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;


namespace be.cyladex.nbtfile.doip
{
    public class TTCalculation : TTDevice, INbtWritable, IPrintable
    {
        public int RequiredPages
        {
            get { return 1; }
        }

        List<TTFncSet> mFunctionSets = new List<TTFncSet>();
        List<MathOperators> mOperators = new List<MathOperators>();

        public TTCalculation(string name, short nr) : base(name, new TTAdres(0, 23, nr))
        {
        }

        public TTCalculation()
            : this("", 0)
        {
        }

        /// <summary>
        /// Negative indexes are ignored. The list is first padded to index entries, so the new set
        /// either replaces an existing one or is appended exactly at index. For example, on an
        /// empty list index 2 adds two blank sets and then puts the new one at position 2.
        /// </summary>
        public void SetFunctionSetAtIndex(TTFncSet functionSet, int index)
        {
            if (index < 0) return;

            EnsureFunctionSetsLength(index);
            if (this.mFunctionSets.Count > index)
                this.mFunctionSets[index] = functionSet;
            else
                this.mFunctionSets.Add(functionSet);
        }

        /// <summary>
        /// Reading never fails for a non-negative index because the list grows with blank sets up
        /// to index + 1. Those blanks stay in the list and are written out with the rest.
        /// </summary>
        public TTFncSet GetFunctionSetAtIndex(int index)
        {
            if (index < 0)
                return null;
            EnsureFunctionSetsLength(index+1);
            return this.mFunctionSets[index];
        }

        private void EnsureFunctionSetsLength(int count)
        {
            while (this.mFunctionSets.Count < count)
                this.mFunctionSets.Add(new TTFncSet());
        }

        public override object Clone()
        {
            TTCalculation clone = new TTCalculation(String.Copy(Name), mAdres.mNr);

            foreach (TTFncSet functionSet in mFunctionSets)
                clone.mFunctionSets.Add(functionSet.Clone());

            // Operators are added to the copy as they are, while each function set is cloned.
            foreach (MathOperators op in mOperators)
                clone.mOperators.Add(op);

            return clone;
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return mFunctionSets;
        }

        public void InitFromNbt(string line, int version)
        {
            // The split drops empty fields, so field 2 is the number and field 3 the name only
            // when no earlier field is empty. The central unit is always reset to 0.
            string[] sets = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            mAdres.mFnc = 23;
            mAdres.mNr = (short)int.Parse(sets[2]);
            mAdres.Centrale = 0;
            this.Name = sets[3];
        }

        public void ProcesLineFromNbt(DoipTable table, string line, int version, bool fixAudioZoneLoad = false)
        {
            string[] sets = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Only lines whose first field is "-" carry a function set; any other line is ignored.
            switch (sets[0])
            {
                case "-":
                    ProcesFunctionSetFromNbt(sets, version);
                    break;
            }
        }

        private void ProcesFunctionSetFromNbt(string[] sets, int version)
        {
            TTFncSet functionSet = new TTFncSet(sets, true);
            mFunctionSets.Add(functionSet);
        }

        // nbt info
        public void WriteToNbt(NbtStreamWriter stwr, DoipTable table)
        {
            // CheckName is given a fallback built from the number, such as "Calculation 4".
            string cName = stwr.CheckName(Name, "Calculation " + mAdres.mNr);
            stwr.WriteData(new object[] { "F", 23, mAdres.mNr, cName });
            foreach (TTFncSet functionSet in mFunctionSets)
                functionSet.WriteToNbt(stwr, 'f');
        }

        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames sn = new ShortNames();
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            element.AddBlankLine(6);
            foreach (TTFncSet fncSet in this.mFunctionSets)
            {
                string[] data = new string[2];
                data[0] = sn.FncShort[fncSet.mFnc];
                data[1] = tabel.GetDisplayString(fncSet.mCentrale, fncSet.mFnc, fncSet.Load);
                element.AddText(data, new int[] { 10, 80 }, 3);
            }
        }
    }
}
