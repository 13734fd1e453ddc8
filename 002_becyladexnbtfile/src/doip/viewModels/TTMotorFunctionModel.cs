/*
 * Adapts a TTMotorFnc to the motor view model, adding visibility and label properties for up to
 * three function buttons that depend on MotorFunctionType. Changing the type through the setter
 * rebuilds the valid levels and re-announces all six dependent properties, so views refresh the
 * buttons and texts together. Labels come from the TwoFunctionForm resources.
 */
using System.Resources;
using be.cyladex.nbtbase.classes;
using be.cyladex.resources.Resources;
using be.cyladex.nbtfile.doip.motors;

namespace be.cyladex.nbtfile.doip.viewModels
{
    public class TTMotorFunctionModel : TTMotorModel
    {
        private ResourceManager Rsm;

        /// <summary>
        /// Typed view of the base's mMotor; the cast throws if the base holds a different motor
        /// type.
        /// </summary>
        private TTMotorFnc mMotorFunction
        {
            get { return (TTMotorFnc)mMotor; }
            set { mMotor = value; }
        }

        /// <summary>
        /// Slatted types are never offered for motor functions.
        /// </summary>
        public override bool SupportsSlattedTypes
        {
            get { return false; }
        }

        public TTMotorFunctionModel(TTMotorFnc motor) : base(motor)
        {
            Rsm = new ResourceManager("be.cyladex.resources.Resources.TwoFunctionForm", typeof(ProsoftNames).Assembly);            
        }

        public override void RestoreModelState()
        {
        }

        public bool Function1Visible
        {
            get { return true; }
        }

        /// <summary>
        /// The second button is hidden only for START_STOP; with no motor set it is shown.
        /// </summary>
        public bool Function2Visible
        {
            get
            {
                if (mMotorFunction != null)
                {
                    if (mMotorFunction.MotorFunctionType == MotorFunctionTypes.START_STOP)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The third button is shown only for UP_DOWN_STOP, or when no motor is set.
        /// </summary>
        public bool Function3Visible
        {
            get
            {
                if (mMotorFunction != null)
                {
                    if (mMotorFunction.MotorFunctionType == MotorFunctionTypes.UP_DOWN_STOP)
                        return true;
                    else
                        return false;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Texts are resolved from the resource manager on each read, so they follow the current
        /// type.
        /// </summary>
        public string Function1Text
        {
            get { return mMotorFunction.GetFunctionText1(Rsm); }
        }

        public string Function2Text
        {
            get { return mMotorFunction.GetFunctionText2(Rsm); }
        }

        public string Function3Text
        {
            get { return mMotorFunction.GetFunctionText3(Rsm); }
        }

        /// <summary>
        /// Double runtime is offered for every type except START_STOP.
        /// </summary>
        public override bool SupportsDoubleRuntime
        {
            get
            {
                if (MotorFunctionType == MotorFunctionTypes.START_STOP)
                    return false;
                else
                    return true;
            }
        }

        public MotorFunctionTypes MotorFunctionType
        {
            get{return mMotorFunction.MotorFunctionType;}
            set
            {
                if (value != mMotorFunction.MotorFunctionType)
                {
                    // Valid levels are rebuilt after the type change because they depend on it;
                    // the function visibility and text properties are notified.
                    mMotorFunction.MotorFunctionType = value;
                    InitValidLevelIndications();
                    OnPropertyChanged(FUNCTION1_VISIBLE_PROPERTY);
                    OnPropertyChanged(FUNCTION2_VISIBLE_PROPERTY);
                    OnPropertyChanged(FUNCTION3_VISIBLE_PROPERTY);
                    OnPropertyChanged(FUNCTION1_TEXT_PROPERTY);
                    OnPropertyChanged(FUNCTION2_TEXT_PROPERTY);
                    OnPropertyChanged(FUNCTION3_TEXT_PROPERTY);
                }
            }
        }

        /// <summary>
        /// Names used in the notifications above; each must match its property name for bindings to
        /// refresh.
        /// </summary>
        public const string FUNCTION1_VISIBLE_PROPERTY = "Function1Visible";
        public const string FUNCTION2_VISIBLE_PROPERTY = "Function2Visible";
        public const string FUNCTION3_VISIBLE_PROPERTY = "Function3Visible";
        public const string FUNCTION1_TEXT_PROPERTY = "Function1Text";
        public const string FUNCTION2_TEXT_PROPERTY = "Function2Text";
        public const string FUNCTION3_TEXT_PROPERTY = "Function3Text";
    }


   
}
