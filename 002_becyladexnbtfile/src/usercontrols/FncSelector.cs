/*
 * Fills the action combo box for the motor addressed by the current function set. The choices
 * depend on the view and on the parent function and index. Each candidate goes through
 * AddMotorAction, which adds it only if the motor reports support for it. The list therefore holds
 * only actions that the parent allows and the motor supports. The direction labels come from the
 * motor's type, and nothing is added when the motor lookup fails.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace be.cyladex.nbtfile.usercontrols
{
    public partial class FncSelector : UserControl
    {
        void FillActionComboboxForMotor(Views view)
        {
            // Null when the table lookup throws or returns no device; in that case the combo box
            // is left unchanged.
            TTMotorBase motor = GetCurrentMotor();
            if (motor == null)
            {
                return;
            }
            MotorType motorType = this.GetMotorTypeForMotor(motor);
            // The motor type's zero and hundred texts are wrapped in single quotes for the
            // direction labels, so a ZeroText of Up becomes 'Up'.
            string text = "'" + motorType.ZeroText + "'";
            string text2 = "'" + motorType.HundredText + "'";
            if (view == Views.MOTORS)
            {
                AddMotorAction(motor, new CmbObject(6, RsmPSTxt.GetString("START_STOP")));
                AddMotorAction(motor, new CmbObject(11, RsmPSTxt.GetString("MOTOR_POSITION")));
            }
            else
            {
                if (ParentFunctionSupportsMotorStartStopAction())
                {
                    AddMotorAction(motor, new CmbObject(6, RsmPSTxt.GetString("START_STOP")));
                }
                if (mParentFnc == 100)
                {
                    AddMotorAction(motor, new CmbObject(7, string.Format(RsmPSTxt.GetString("MOTOR_GO_TOWARDS"), text)));
                    AddMotorAction(motor, new CmbObject(8, string.Format(RsmPSTxt.GetString("MOTOR_GO_TOWARDS"), text2)));
                }
                AddMotorAction(motor, new CmbObject(11, RsmPSTxt.GetString("GO_TO_POSITION")));
                if (ParentFunctionSupportsContinuousActions())
                {
                    AddMotorAction(motor, new CmbObject(17, RsmPSTxt.GetString("CONT_START_STOP")));
                    AddMotorAction(motor, new CmbObject(9, string.Format(RsmPSTxt.GetString("MOTOR_GO_TOWARDS_CONT"), text)));
                    AddMotorAction(motor, new CmbObject(10, string.Format(RsmPSTxt.GetString("MOTOR_GO_TOWARDS_CONT"), text2)));
                }
                if (mParentFnc != 100)
                {
                    AddMotorAction(motor, new CmbObject(12, RsmPSTxt.GetString("MOTOR_SET_SLAT_POSITION")));
                    // The old slat control entry stays hidden unless it is already the stored
                    // action or Shift is held while the list is filled, so an existing setting
                    // still appears.
                    if ((this.mFncset.Act == 13) || ModifierKeys.HasFlag(Keys.Shift))
                    {
                        AddMotorAction(motor, new CmbObject(13, RsmPSTxt.GetString("MOTOR_OLD_SLAT_CONTROL")));
                    }
                }
                if (ParentFunctionIsDigitalInput() && (motor != null))
                {
                    // The limit switch entry is offered when it is already stored, or when either
                    // limit switch's Load is zero or negative.
                    if ((this.mFncset.Act == 14) || ((motor.LimitSwitchZero.Load <= 0) || (motor.LimitSwitchHundred.Load <= 0)))
                    {
                        AddMotorAction(motor, new CmbObject(14, RsmPSTxt.GetString("LIMIT_SWITCH")));
                    }
                }
                AddMotorAction(motor, new CmbObject(15, RsmPSTxt.GetString("MOTOR_SUN_FUNCTION")));
            }
        }
        private void AddMotorAction(TTMotorBase motor, CmbObject cmbObject)
        {
            if (motor == null)
            {
                return;
            }
            // The combo entry's index doubles as the Actions value checked against the motor, so
            // the indices above must match that enum.
            if (motor.SupportsAction((Actions)cmbObject.Index))
            {

                this.cmbAction.Items.Add(cmbObject);
            }
        }

        bool ParentFunctionSupportsContinuousActions()
        {
            // Only odd indices under parent function 100 allow continuous actions: index 3 passes,
            // index 2 does not.
            if ((mParentFnc == 100) && ((mParentIndex % 2) == 1))
                return true;
            else
                return false;
        }
        bool ParentFunctionSupportsMotorStartStopAction()
        {
            if (mParentFnc == 10 || mParentFnc == 69 || (mParentFnc == 3 && mParentIndex == 1))
            {
                return false;
            }
            else return true;
        }

        bool ParentFunctionIsDigitalInput()
        {
            // The parent index is halved before the digital-input check, so indices 4 and 5 both
            // check input 2.
            if ((mParentFnc == 100) && (InputInterface.IsDigitalInput(mParentOpt, mParentIndex / 2)))
                return true;
            else
                return false;
        }

        TTMotorBase GetCurrentMotor()
        {
            try
            {
                // Any exception, including an invalid cast when the device is not a TTMotorBase,
                // is caught and turned into null.
                TTMotorBase motor = (TTMotorBase)tabel.GetDevice(mFncset.GetTTAdres());
                return motor;
            }
            catch (Exception)
            {
                return null;
            }
        }

        MotorType GetMotorTypeForMotor(TTMotorBase motor)
        {
            if (motor == null)
            {
                // With no motor, the default motor type is returned so callers still get texts to
                // show.
                return MotorType.GetDefaultMotorType();
            }
            return motor.mMotorType;
        }
    }
}
