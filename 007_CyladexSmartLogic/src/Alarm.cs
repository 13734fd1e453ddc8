/*
 * Holds one notification: its text lines, an int option (MESSAGE, ALARM or EMAIL), a beep count,
 * and the installation and address it belongs to. Equals matches alarms on address and
 * installation only, so two alarms with different text still count as equal.
 */
using System;
using be.cyladex.nbtbase.classes;

namespace Cyladex.SmartLogic
{
    public class Alarm
    {
        public static byte MESSAGE = 0;
        public static byte ALARM = 1;
        public static byte EMAIL = 2;

        public bool mSnoozed;
        public string[] mLines;
        public int mOption;
        public int mBeeps;

        public Installation mInstallation;
        public TTAdres mAdres;
        public Alarm(string[] lines, int opt, int beeps, Installation inst, TTAdres adres)
        {
            mLines = lines;
            mOption = opt;
            mBeeps = beeps;

            mInstallation = inst;
            mAdres = adres;
        }
        /// <summary>
        /// Two-line form: the option is fixed to ALARM and the beep count to 0.
        /// </summary>
        public Alarm(string line1, string line2, Installation inst, TTAdres adres)
        {
            mAdres = adres;
            mInstallation = inst;

            mLines = new string[2];
            mLines[0] = line1;
            mLines[1] = line2;

            mOption = ALARM;
            mBeeps = 0;
        }
        /// <summary>
        /// Each line is followed by "\n", so lines "A" and "B" give "A\nB\n"; an empty array gives
        /// "".
        /// </summary>
        public override string ToString()
        {
            string tot = "";
            foreach (String s in mLines)
            {
                tot = tot + s + "\n";
            }
            return tot;
        }
        /// <summary>
        /// Any exception is swallowed and gives false. This includes the one thrown when either
        /// alarm has a null mAdres or mInstallation, as the system alarms built by CTXmlReader do.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                if (obj == null)
                    return false;
                if (!(obj is Alarm))
                    return false;

                Alarm o = (Alarm)obj;

                if (!o.mAdres.Equals(mAdres))
                    return false;
                if (o.mInstallation.Equals(mInstallation))
                    return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns mBeeps when mNr is positive and mNr itself otherwise. For example, mNr 5 with
        /// mBeeps 3 gives 3, and mNr 0 gives 0.
        /// </summary>
        public int GetControlTowerID()
        {
            if (mAdres.mNr > 0)
                return mBeeps;
            return mAdres.mNr;
        }

        /// <summary>
        /// The three address parts are joined with ";" into a form such as "Centrale;Fnc;Nr".
        /// </summary>
        public string GetLogAdres()
        {
            return this.mAdres.Centrale + ";" + this.mAdres.mFnc + ";" + this.mAdres.mNr;
        }
    }
}
