using System.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtfile.doip.motors
{
    /// <summary>
    /// What a motor moves, with the texts and arrows of its two end positions: the zero text and
    /// arrow belong to position 0 (up, open), the hundred text and the opposite arrow to position
    /// 100 (down, closed). The motor's option line stores the type index, both texts and the
    /// arrow towards zero, then the axis diameter and the area, so stored texts win over the
    /// defaults of a type.
    /// </summary>
    public class MotorType
    {
        /// <summary>
        /// The kinds of motor, stored by number in the option line.
        /// </summary>
        public enum MotorTypes
        {
            ROLLER_SHUTTER = 0,
            /// <summary>Blind with slats: the only type that takes slat actions and a slat time.</summary>
            VENETIAN_BLIND = 1,
            CURTAIN = 2,
            AWNING = 3,
            OTHER = 4,
        }

        private static readonly ResourceManager mRsmNames = new ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly);

        private readonly MotorTypes mType;
        private readonly string mZeroText;
        private readonly string mHundredText;
        private readonly Arrows mArrowTowardsZero;

        public MotorType(MotorTypes type, string zeroText, string hundredText, Arrows arrowTowardsZero)
        {
            mType = type;
            mZeroText = zeroText;
            mHundredText = hundredText;
            mArrowTowardsZero = arrowTowardsZero;
        }

        /// <summary>
        /// A roller shutter that is "Open" at 0 and "Closed" at 100, going up towards 0: the same
        /// texts and arrows the GUI runtime takes for a motor that gives none.
        /// </summary>
        public static MotorType GetDefaultMotorType()
        {
            return new MotorType(MotorTypes.ROLLER_SHUTTER, "Open", "Closed", Arrows.ARROW_UP);
        }

        /// <summary>
        /// The arrow of the other end position: up and down, left and right, open and close (also
        /// vertically), plus and minus, clockwise and counter-clockwise pair up; no arrow stays no
        /// arrow.
        /// </summary>
        public static Arrows GetCorrespondingArrow(Arrows arrow)
        {
            switch (arrow)
            {
                case Arrows.ARROW_UP:
                    return Arrows.ARROW_DOWN;
                case Arrows.ARROW_DOWN:
                    return Arrows.ARROW_UP;
                case Arrows.ARROW_LEFT:
                    return Arrows.ARROW_RIGHT;
                case Arrows.ARROW_RIGHT:
                    return Arrows.ARROW_LEFT;
                case Arrows.ARROW_OPEN:
                    return Arrows.ARROW_CLOSE;
                case Arrows.ARROW_CLOSE:
                    return Arrows.ARROW_OPEN;
                case Arrows.ARROW_OPEN_VERTICAL:
                    return Arrows.ARROW_CLOSE_VERTICAL;
                case Arrows.ARROW_CLOSE_VERTICAL:
                    return Arrows.ARROW_OPEN_VERTICAL;
                case Arrows.ARROW_PLUS:
                    return Arrows.ARROW_MINUS;
                case Arrows.ARROW_MINUS:
                    return Arrows.ARROW_PLUS;
                case Arrows.ARROW_CLOCK_WISE:
                    return Arrows.ARROW_COUNTER_CLOCK_WISE;
                case Arrows.ARROW_COUNTER_CLOCK_WISE:
                    return Arrows.ARROW_CLOCK_WISE;
                default:
                    return Arrows.ARROW_NONE;
            }
        }

        /// <summary>
        /// The number the option line stores for this type.
        /// </summary>
        public int Index
        {
            get { return (int)mType; }
        }

        public string ZeroText
        {
            get { return mZeroText; }
        }

        public string HundredText
        {
            get { return mHundredText; }
        }

        public Arrows ArrowTowardsZero
        {
            get { return mArrowTowardsZero; }
        }

        public byte MotorAxisDiameter { get; set; }

        public short MotorArea { get; set; }

        public bool HasSlats
        {
            get { return mType == MotorTypes.VENETIAN_BLIND; }
        }

        /// <summary>
        /// Name of the OLED arrow for one direction: up is the direction towards 0 (the arrow
        /// towards zero), down the direction towards 100 (its counterpart). Only arrows that the
        /// OLED arrow sets offer get a name (up/down, left/right, and plus/minus as the volume
        /// pair); an empty name means no arrow.
        /// </summary>
        public string GetOledArrowName(bool up)
        {
            Arrows arrow = up ? mArrowTowardsZero : GetCorrespondingArrow(mArrowTowardsZero);
            switch (arrow)
            {
                case Arrows.ARROW_UP:
                case Arrows.ARROW_OPEN_VERTICAL:
                    return "UpDown-up";
                case Arrows.ARROW_DOWN:
                case Arrows.ARROW_CLOSE_VERTICAL:
                    return "UpDown-down";
                case Arrows.ARROW_LEFT:
                    return "LeftRight-left";
                case Arrows.ARROW_RIGHT:
                    return "LeftRight-right";
                case Arrows.ARROW_PLUS:
                    return "Volume-up";
                case Arrows.ARROW_MINUS:
                    return "Volume-down";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The translated name of the type, as printed with the motor's options.
        /// </summary>
        public override string ToString()
        {
            return mRsmNames.GetString("MotorType_" + mType);
        }
    }
}
