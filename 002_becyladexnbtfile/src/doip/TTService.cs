/*
 * Models three function-based devices, each carrying output function sets that it can clone and
 * print. TTService pairs one TTFncSet with an integer. TTTimedFnc and TTTransFnc are devices
 * addressed by a TTAdres built from two fixed leading bytes and the caller's number. Each owns one
 * output TTFncSet, which GetAllFunctionSets returns as a one-item list. Their Print methods write
 * a title line, then one row formatted through an FncSelector and the table.
 */
using be.cyladex.nbtbase.classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Pairs a function set with an integer. Clone copies the set through TTFncSet.Clone, so the
    /// copy can be edited apart from the source.
    /// </summary>
    public class TTService
    {
        public TTFncSet mAlarm;
        public int mNoactiondla;

        public TTService(TTFncSet a, int n)
        {
            mAlarm = a;
            mNoactiondla = n;
        }

        internal TTService Clone()
        {
            return new TTService(mAlarm.Clone(), mNoactiondla);
        }
    }

    /// <summary>
    /// Screen device with one output function and a delay. The short constructor defaults the
    /// output level to 3 and the delay to 60.
    /// </summary>
    public class TTTimedFnc : TTScreenDevice, ICloneable, be.cyladex.print.print.IPrintable
    {
        public TTFncSet mOutput;
        public int mDelay = 60;

        public int RequiredPages { get { return 1; } }

        public TTTimedFnc(string name, short nr, TTFncSet output, int delay, int room, int icon)
            : base(name, new TTAdres((byte)0, (byte)5, nr), room, icon)
        {
            mOutput = output;
            mDelay = delay;
        }

        public TTTimedFnc(string name, short nr, int room, int icon)
            : base(name, new TTAdres((byte)0, (byte)5, nr), room, icon)
        {
            mOutput = new TTFncSet();
            mOutput.Lvl = (byte)3;
            mDelay = 60;
        }

        /// <summary>
        /// Rebuilds through the full constructor, so the copy keeps the same number, room and icon
        /// and gets its own cloned output set.
        /// </summary>
        public override object Clone()
        {
            return new TTTimedFnc(string.Copy(Name), mAdres.mNr, mOutput.Clone(), mDelay, Room, Icon);
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { mOutput };
        }

        /// <summary>
        /// Prints a title line, then one row of four columns with widths 10, 80, 120 and 5. The
        /// columns are the level, the short function name indexed by mOutput.mFnc, the table's
        /// description of function, load and central, and the delay text.
        /// </summary>
        public void Print(be.cyladex.print.print.PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames shortName = new ShortNames();
            
            string name = GetDisplayString(true, true, tabel);
            element.AddText(name, 4, 1);
            element.AddBlankLine(6);

            be.cyladex.nbtfile.usercontrols.FncSelector fsout = new be.cyladex.nbtfile.usercontrols.FncSelector();
            fsout.setTables(tabel);
            // The selector is linked to this device before formatting. TTTransFnc.Print skips this
            // step and prints no delay column.
            fsout.mFunction = this;
            fsout.setFncSet(mOutput, -1);

            element.AddText(new string[] {
                fsout.GetLevelString(),
                shortName.FncShort[mOutput.mFnc],
                tabel.MakeString(mOutput.mFnc, mOutput.Load, mOutput.mCentrale), 
                fsout.GetDelayString()
            }, new int[] { 10, 80, 120, 5 }, 3);
            element.AddBlankLine();
        }
    }

    /// <summary>
    /// Non-screen counterpart of TTTimedFnc, with a different fixed address byte and no delay. Its
    /// Print row has three columns.
    /// </summary>
    public class TTTransFnc : TTDevice, ICloneable , be.cyladex.print.print.IPrintable
    {
        public TTFncSet mOutput;

        public int RequiredPages { get { return 1; } }

        public TTTransFnc(string name, short nr, TTFncSet output)
            : base(name, new TTAdres((byte)0, (byte)11, nr))
        {
            mOutput = output;
        }

        public TTTransFnc(string name, short nr)
            : base(name, new TTAdres((byte)0, (byte)11, nr))
        {
            // A fresh TTFncSet keeps its own defaults here; unlike TTTimedFnc, no level is forced.
            mOutput = new TTFncSet();
        }

        public override object Clone()
        {
            return new TTTransFnc(string.Copy(Name), mAdres.mNr, mOutput.Clone());
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { mOutput };
        }

        public void Print(be.cyladex.print.print.PrintElement element, DoipTable tabel, int key, bool extended, int page)
        {
            ShortNames shortName = new ShortNames();
 
            string name = GetDisplayString(true, true, tabel);
            element.AddText(name, 4, 1);
            element.AddBlankLine(6);

            be.cyladex.nbtfile.usercontrols.FncSelector fsout = new be.cyladex.nbtfile.usercontrols.FncSelector();
            fsout.setTables(tabel);
            fsout.setFncSet(mOutput, -1);

            element.AddText(new string[] {
                fsout.GetLevelString(),
                shortName.FncShort[mOutput.mFnc],
                tabel.MakeString(mOutput.mFnc, mOutput.Load, mOutput.mCentrale)
            }, new int[] { 10, 80, 120 }, 3);
            element.AddBlankLine();
        }
    }
}
