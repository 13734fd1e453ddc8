/*
 * Static lookup and conversion helpers. Small switches map numeric system, interface and icon
 * codes to names, group ids or screen icon numbers. Paired functions convert raw dimmer and sensor
 * bytes to percent, temperature, humidity or lux and back. The methods share no state and can be
 * called in any order, but each pair belongs together: the range limits on one side decide what
 * the other side can receive. None of the methods here read the three public static fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.interfaces;
using CZcomp;

namespace be.cyladex.nbtbase.classes
{
    public static class ProsoftClass
    {
        public static string FileName = "";
        public static bool mStopRead;
        public static int[] Version = new int[] { 3, 0, 0, 0 };

        /// <summary>
        /// Maps system code 0, 1 or 3 to its upper-case name; any other code, 2 included, gives an
        /// empty string.
        /// </summary>
        public static string GetSystemName(int system) { 
            switch(system){
                case 1: return "COMPACT";
                case 0: return "PROJECT";
                case 3: return "MICROS";
                default: return "";
            }
        }

        /// <summary>
        /// Builds one audio-input group. Its title comes from groupData, and each of its three
        /// entries joins a code to its model text from interfaceData. The codes 46, 60 and 240 also
        /// fall in the audio branch of GetListGroup. GetString returns null for a missing key, and
        /// the concatenation then leaves just the code prefix.
        /// </summary>
        public static InterfaceGroup GetAVInterfaceGroup(ResourceManager groupData, ResourceManager interfaceData)
        {
            InterfaceGroup Group = new InterfaceGroup(true, groupData.GetString("InterfaceCategory_AudioInput"));
            
            Group.AddData(46, "TDS14042: " + interfaceData.GetString("TDS14042"));
            Group.AddData(60, "TDS14065: " + interfaceData.GetString("TDS14065AV"));
            Group.AddData(240, "TDS15240: " + interfaceData.GetString("TDS15240"));

            return Group;
        }
       

        #region Afhankelijke configureerbare objecten
        /// <summary>
        /// Returns the group ids that an interface type depends on, in the order they were added;
        /// most types give one id and a few give two. Types in the long closing case list, and
        /// types not listed at all, add nothing and end with the single entry -1, so the list is
        /// never empty. Example: type 24 gives [1, 8], while type 3 or 999 gives [-1].
        /// </summary>
        public static List<int> GetListGroup(int type)
        {
            List<int> groups = new List<int>();
            switch (type)
            {
                case 9: case 10: case 17: case 18: case 19: case 20: case 34: case 55: case 56: case 57: case 244: case 245: groups.Add(8); break;//IFE
                case 101: case 102: case 103: case 104: case 105:
                case 111: case 112: case 113: case 114:
                case 151: case 152: case 153: case 154:
                case 243: case 248: case 249:
                    groups.Add(11); break;
                case 201: case 202: case 206: groups.Add(12); break;//MOD
                case 106: case 131: case 140:
                case 155: case 156: case 157: case 158: case 204:
                case 242: case 250: case 251: case 252: case 253:
                    groups.Add(13); break;//DIM
                case 14: case 15: case 22: case 23: case 27: case 28: case 36: case 37: case 40: case 41: case 46: case 60: case 240: groups.Add(4); break;//AUD
                case 11: case 12: case 21: case 42: case 45: case 49: case 58: case 59: case 241: case 246: case 247: case 256: case 258: groups.Add(2); break;//AIR
                case 1: case 2: case 4: case 5: case 6: case 8: case 13: case 16: case 25: case 26:
                case 29: case 32: case 33: case 35: case 38: case 39: case 43: case 44: case 51:
                    groups.Add(1); break;//REM
                case 24: groups.Add(1); groups.Add(8); break;//REM+IFE
                case 47: case 48: case 50: case 52: case 53: case 54: case 61: case 62: groups.Add(1); groups.Add(2); break;//REM+AIR
                case 30: case 31: case 63: groups.Add(8); groups.Add(2); break;//IFE+AIR
                case 3: // CSF
                case 7: // BUZ
                case 64: // PHT
                case 65: // TMP
                case 66: // AUD
                case 67: // SMN
                case 68: // PRG
                case 69: // SHW
                case 70: // TRG
                case 71: // TM0
                case 72: // RST
                case 73: // RME
                case 74: // RNO
                case 75: // LDP
                case 76: // SLT
                case 77: // CPY
                case 78: // DRP
                case 79: // EMP
                case 80: // ERS
                case 81: // EXK
                case 82: // SCD
                case 83: // EXL
                case 84: // FCT
                case 85: // GLB
                case 86: // INC
                case 87: // ANI
                case 88: // IMP
                case 89: // IND
                case 90: // INF
                case 91: // LCL
                case 92: // LIB
                case 93: // MAS
                case 94: // NEX
                case 95: // PRE
                case 96: // PRV
                case 97: // PV0
                case 98: // PWR
                case 99: // PWS
                case 100: // Pta
                case 107: // STD
                case 108: // RTR
                case 109: // INM
                case 110: // TIM
                case 115: // VID
                case 116: // DMX
                case 117: // DEL
                case 118: // STP
                case 119: // MSG
                case 120: // SEN
                case 121: // ALR
                case 122: // SND
                case 123: // BOS
                case 124: // AZR
                case 125: // AIZ
                case 126: // TVL
                case 127: // OBJ
                case 128: // FLD
                case 129: // MPG
                case 130: // CLC
                case 132: // SEQ
                case 133: // TVI
                case 134: // CAM
                case 135: // SYS
                case 136: // TSW
                case 137: // TXT
                case 138: // NET
                case 139: // TNK
                case 141: // DMT
                case 142: // MMS
                case 143: // UME
                case 144: // UTL
                case 145: // MMC
                case 146: // SLC
                case 147: // LMC
                case 148: // UDR
                case 149: // SHT
                case 150: // POM
                case 203: // COO
                case 205: // FCU
                case 254: // WNR
                case 255: // LNG
                case 257: // DNM
                break;
            }
            if(groups.Count == 0) groups.Add(-1);

            return groups;
        }
        #endregion
        #region Icons
        /// <summary>
        /// Translates an icon code to a screen icon number. Code 11 depends on the screen: 10 when
        /// ScreenType is 51, otherwise 5. Codes with no case fall back to 0 when CanReturnNone is
        /// true and to 2 otherwise, so 2 is both the result for code 1 and the fallback when none
        /// is not allowed.
        /// </summary>
        public static int GetScreenIconNr(int proIcon, int ScreenType, bool CanReturnNone)
        {

            switch(proIcon)
            {
                case 2: return 1;
                case 12: return 7;
                case 7: return 3;
                case 4: case 5: case 6: case 8: return 4;
                case 3: return 5;
                case 11: if (ScreenType == 51) return 10; else return 5;
                case 9: return 6;
                case 13: return 9;
                case 1: return 2;
                default: if (CanReturnNone) return 0; else return 2;
            }
        }
        #endregion
        #region DIM PERC VAL
        /// <summary>
        /// Looks val up in a 101-entry table whose index is the percent, so a table hit round-trips
        /// exactly with ConvertPercToDimVal: 127 sits at index 50 and returns 50. A value not in
        /// the table is scaled instead, for example 100 → 100/255*100 = 39.2 → 39.
        /// </summary>
        public static int ConvertDimValToPerc(int val)
        {
            int[] percs = new[] { 0, 2, 5, 7, 10, 12, 15, 17, 20, 22, 25, 28, 30, 33, 35, 38, 40, 43, 45, 48, 51, 53, 56, 58, 61, 63, 66, 68, 71, 73, 76, 79, 81, 84, 86, 89, 91, 94, 96, 99, 102, 104, 107, 109, 112, 114, 117, 119, 122, 124, 127, 130, 132, 135, 137, 140, 142, 145, 147, 150, 153, 155, 158, 160, 163, 165, 168, 170, 173, 175, 178, 181, 183, 186, 188, 191, 193, 196, 198, 201, 204, 206, 209, 211, 214, 216, 219, 221, 224, 226, 229, 232, 234, 237, 239, 242, 244, 247, 249, 252, 255 };

            for(int i = 0; i < percs.Length;i++){if(val == percs[i])return i;}
            
            // The 3 check runs only after the table misses, and it mirrors the 255 → 3 case of
            // ConvertPercToDimVal.
            if (val == 3) return 255; else return (int)Math.Round(((double)val / 255d * 100d), 0);
            
        }
        /// <summary>
        /// Indexes the same table by percent: 0 to 100 return the entry (50 → 127), 255 returns 3,
        /// and any other input, negative or above 100, returns 0.
        /// </summary>
        public static int ConvertPercToDimVal(int val)
        {
            int[] percs = new[] { 0, 2, 5, 7, 10, 12, 15, 17, 20, 22, 25, 28, 30, 33, 35, 38, 40, 43, 45, 48, 51, 53, 56, 58, 61, 63, 66, 68, 71, 73, 76, 79, 81, 84, 86, 89, 91, 94, 96, 99, 102, 104, 107, 109, 112, 114, 117, 119, 122, 124, 127, 130, 132, 135, 137, 140, 142, 145, 147, 150, 153, 155, 158, 160, 163, 165, 168, 170, 173, 175, 178, 181, 183, 186, 188, 191, 193, 196, 198, 201, 204, 206, 209, 211, 214, 216, 219, 221, 224, 226, 229, 232, 234, 237, 239, 242, 244, 247, 249, 252, 255, 3 };
            if (val >= 0 && val <= 100) return percs[val]; else if (val == 255) return 3; else return 0;

        }
        #endregion
        #region DIM TEMP VAL
        /// <summary>
        /// Raw steps are half degrees offset by -40, so 100 → 50 - 40 = 10.0. Raw values of 240 and
        /// above return -40, the same as raw 0.
        /// </summary>
        public static double ConvertSensValToTemp(int val)
        {
            if (val < 240) return ((double)val / 2d - 40d); else return -40d;
            
        }

        /// <summary>
        /// Inverse of ConvertSensValToTemp, truncating toward zero: 21.3 → 61.3 * 2 = 122.6 → 122.
        /// Inputs outside -40..80 give 0, which reads back as -40.
        /// </summary>
        public static int ConvertTempToSensVal(double val)
        {
            if (val < -40d || val > 80d) return 0; else return (int)((val + 40d) * 2d);
        }
        #endregion
        #region DIM HUM VAL
        /// <summary>
        /// The raw value is already a percent; anything above 100 collapses to 0.
        /// </summary>
        public static int ConvertSensValToHum(int val)
        {
            if(val > 100)return 0; else return val;
        }
        /// <summary>
        /// Rounds to the nearest whole raw value; anything outside 0..100 becomes 0.
        /// </summary>
        public static int ConvertHumToSensVal(double val)
        {
            if (val < 0d || val > 100d) return 0; else return (int)Math.Round(val, 0);
        }
        #endregion
        #region DIM LUX VAL
        /// <summary>
        /// Decodes a logarithmic byte as 10^(val/40) - 1: 0 → 0, 80 → 99, 240 → 999999. Results
        /// above 20 round to whole lux, results from 1 to 20 to one decimal, and results below 1 to
        /// two decimals. Inputs above 240 give 0.
        /// </summary>
        public static double ConvertSensValToLux(int val)
        {
            double res = 0d;
            if (val <= 240) {
                res = Math.Pow(10d, ((double)val / 40d)) - 1d;
                if (res == 255d) res = 254;
                if (res > 20d)
                    res = Math.Round(res, 0);
                else if(res >= 1)
                    res = Math.Round(res, 1);
                else
                    res = Math.Round(res, 2);
            }
            return res;
        }
        public static int ConvertLuxToSensVal(double val)
        {
            // Inverse curve, truncated: 99 lux → log10(100) * 40 = 80. Negative lux gives 0, and
            // anything over 999999 clamps to 240, the top value ConvertSensValToLux decodes.
            if (val < 0) return 0; else if (val > 999999d) return 240; else return (int)(Math.Log10(val+1) * 40d);
        }
        #endregion
        #region Delta - Normal


        /// <summary>
        /// Decodes a raw byte by type. For the first group, an absolute value has a -40 offset in
        /// half steps (b = 120 → 20), while a delta is only halved (b = 120 → 60). The second group
        /// uses a power-of-ten curve rounded to two decimals, and every other type returns the byte
        /// unchanged.
        /// </summary>
        public static float GetFloatValue(byte b, bool delta, int type)
        {
            switch (type)
            {
                case 1: case 6: case 101: case 104: case 105: case 106:
                    if(!delta)return (((float)(b))-80) / 2; else return (((float)(b))) / 2;
                case 3: case 4: case 5: case 11:
                    return (float)Math.Round((float)(Math.Pow(10d, b / 40d) - 1d),2);
                default:
                    return b;

            }
        }
        /// <summary>
        /// Rounds to two decimals up to 1, to one decimal below 20 and to whole numbers from 20 up,
        /// for example 15.46 → 15.5.
        /// </summary>
        public static float RoundLuxFloat(float value)
        {
            if (value <= 1) return (float)Math.Round(value, 2); else if (value < 20) return (float)Math.Round(value, 1); else return (float)Math.Round(value);
        }
        #endregion
    }
}
