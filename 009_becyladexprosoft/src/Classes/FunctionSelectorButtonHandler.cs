using System;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.prosoft.forms;

namespace be.cyladex.prosoft.Classes
{
    /// <summary>
    /// Opens the editor of a function from the New and Edit buttons of a function selector and
    /// from the function list, by function number: the moods (8, 9, 118), general mood (10),
    /// the functions of two sets (3 process, 4 if/else, 5 timed, 7 fan, 11 transmitter, 12
    /// motion detector), motor function (6), flag (15), calculation (23), CLC (25), message (54),
    /// condition (60), ventilation (19), RGB dimmer (217) and tunable white (220). The editors
    /// look a function up by its key in its table: the number for most, the central unit and
    /// number for the motor functions, RGB, tunable-white and CLC functions. Another function
    /// throws NotSupportedException.
    /// </summary>
    public static class FunctionSelectorButtonHandler
    {
        /// <summary>
        /// Opens the editor of the function fnc with number load on central unit cen.
        /// </summary>
        public static void Handle_Edit_Press(DoipTable table, FormList formList, int fnc, int load, int cen)
        {
            switch (fnc)
            {
                case 8:
                case 9:
                case 118:
                    new FormLMD(load, formList, fnc).ShowDialog();
                    break;
                case 10:
                    new FormGMD(load, formList).ShowDialog();
                    break;
                case 3:
                case 4:
                case 5:
                case 7:
                case 11:
                case 12:
                    new FormTwoFnc(load, formList, fnc).ShowDialog();
                    break;
                case 6:
                    new FormMotors(cen << 16 | (ushort)load, formList).ShowDialog();
                    break;
                case 15:
                    new FormFlag(load, formList).ShowDialog();
                    break;
                case 19:
                    new FormVentilation(load, formList).ShowDialog();
                    break;
                case 23:
                    new FormCalculation(load, formList).ShowDialog();
                    break;
                case 25:
                    new FormCLC(formList) { TTCLCFunction = table.clcFunctions[TTCLCFunction.GenerateLookUpKey((byte)cen, load)] }.ShowDialog();
                    break;
                case 54:
                    new FormMessage(load, formList).ShowDialog();
                    break;
                case 60:
                    new FormCondition(load, formList).ShowDialog();
                    break;
                case 217:
                    new FormRGB(TTRGBDimmerBase.GenerateLookUpKey((byte)cen, load), formList).ShowDialog();
                    break;
                case 220:
                    // Only a tunable-white function of its own is edited here; one that belongs
                    // to a DALI dimmer is edited with its output.
                    TTBasicTcDimmer tcDimmer = table.tcDimmers[TTCDimmerBase.GenerateLookUpKey((byte)cen, load)] as TTBasicTcDimmer;
                    if (tcDimmer == null)
                        throw new NotSupportedException("The tunable white function " + load + " is edited with its output.");
                    new FormTunableWhite(formList) { BasicTcDimmer = tcDimmer }.ShowDialog();
                    break;
                default:
                    throw new NotSupportedException("Function " + fnc + " has no editor.");
            }
        }

        /// <summary>
        /// Opens the editor of the function a function set points to, when it points to a
        /// function of the table that has an editor; false when it does not.
        /// </summary>
        public static bool TryHandle_Edit_Press(DoipTable table, FormList formList, byte fnc, short load, byte cen)
        {
            if (fnc == 0 || load < 0)
                return false;
            if (table.GetDevice(new TTAdres(cen, fnc, load)) == null)
                return false;
            try
            {
                Handle_Edit_Press(table, formList, fnc, load, cen);
                return true;
            }
            catch (NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the editor for a new function fnc on the active central unit. For a CLC function
        /// a light sensor (adr) can be chosen beforehand.
        /// </summary>
        public static void Handle_New_Press(DoipTable table, FormList formList, byte fnc, TTAdres adr = null)
        {
            byte cen = formList.FrmMain.ActiveCentrale.Nr;
            switch (fnc)
            {
                case 8:
                case 9:
                case 118:
                    new FormLMD(-1, formList, fnc).ShowDialog();
                    break;
                case 10:
                    new FormGMD(-1, formList).ShowDialog();
                    break;
                case 3:
                case 4:
                case 5:
                case 7:
                case 11:
                case 12:
                    new FormTwoFnc(-1, formList, fnc).ShowDialog();
                    break;
                case 6:
                    new FormMotors(-1, formList).ShowDialog();
                    break;
                case 15:
                    new FormFlag(-1, formList).ShowDialog();
                    break;
                case 19:
                    new FormVentilation(-1, formList).ShowDialog();
                    break;
                case 23:
                    new FormCalculation(-1, formList).ShowDialog();
                    break;
                case 25:
                    new FormCLC(formList, adr) { TTCLCFunction = WorkspaceContext.Current.DoipTableManager.CreateCLCFunction(cen) }.ShowDialog();
                    break;
                case 54:
                    new FormMessage(-1, formList).ShowDialog();
                    break;
                case 60:
                    new FormCondition(-1, formList).ShowDialog();
                    break;
                case 217:
                    new FormRGB(-1, formList).ShowDialog();
                    break;
                case 220:
                    new FormTunableWhite(formList) { BasicTcDimmer = WorkspaceContext.Current.DoipTableManager.CreateBasicTcDimmer(cen) }.ShowDialog();
                    break;
                default:
                    throw new NotSupportedException("Function " + fnc + " has no editor.");
            }
        }
    }
}
