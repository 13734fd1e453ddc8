using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.diagnostics
{
    /// <summary>
    /// Tile of a sensor (function 20), read only: a disabled LabelSlider of style 20 that shows the
    /// value on the scale of the sensor type (the item's option): temperatures, analog values with
    /// their own range and unit (types 7 and 102), counters (types 8 and 9) or light levels.
    /// Reports carry the value big-endian in their first two bytes and, for a thermostat (type
    /// 106), the target temperature in the next two; a counter's value takes all four bytes.
    /// </summary>
    class TTAnaInput : TTDiagDevice
    {
        private enum Scale
        {
            Plain,
            Range,
            Counter
        }

        private readonly Scale mScale;
        private readonly int mType;
        private readonly int mSign;
        private readonly int mDecimals;
        private readonly float mMin;
        private readonly float mMax;
        private readonly string mUnit;
        private readonly int mPulsePerUnit;
        private readonly string mRtUnit;
        private readonly bool mShowRealTime;
        private readonly int mRtUnitsPerUnit;
        private readonly int mTimeBase;

        private LabelSlider mSlider;

        public TTAnaInput(string name, byte cen, short ld, int opt, UpdateCallback callback)
            : base(name, cen, 20, ld, TILE_HEIGHT, callback)
        {
            mScale = Scale.Plain;
            mType = opt;
        }

        /// <summary>
        /// An analog sensor (types 7 and 102): the signal type and the range min..max in unit,
        /// shown with dec decimals.
        /// </summary>
        public TTAnaInput(string name, byte cen, short ld, int opt, int sign, int dec, float min, float max, string unit, UpdateCallback callback)
            : base(name, cen, 20, ld, TILE_HEIGHT, callback)
        {
            mScale = Scale.Range;
            mType = opt;
            mSign = sign;
            mDecimals = dec;
            mMin = min;
            mMax = max;
            mUnit = unit;
        }

        /// <summary>
        /// A pulse counter (types 8 and 9): pulses per unit, shown as a total in unit or, with
        /// showRealTime, per time base in rtUnit.
        /// </summary>
        public TTAnaInput(string name, byte cen, short ld, int opt, int pulsPerUnit, string unit, string rtUnit, int dec, bool showRealTime, int rtUnitsPerUnit, int timeBase, UpdateCallback callback)
            : base(name, cen, 20, ld, TILE_HEIGHT, callback)
        {
            mScale = Scale.Counter;
            mType = opt;
            mPulsePerUnit = pulsPerUnit;
            mUnit = unit;
            mRtUnit = rtUnit;
            mDecimals = dec;
            mShowRealTime = showRealTime;
            mRtUnitsPerUnit = rtUnitsPerUnit;
            mTimeBase = timeBase;
        }

        protected override int DrawDevice(Panel tile)
        {
            switch (mScale)
            {
                case Scale.Range:
                    mSlider = new LabelSlider(20, mType, mSign, mDecimals, mMin, mMax, mUnit);
                    break;
                case Scale.Counter:
                    mSlider = new LabelSlider(20, mType, mUnit, mRtUnit, mDecimals, mPulsePerUnit, mRtUnitsPerUnit, mShowRealTime, mTimeBase);
                    break;
                default:
                    mSlider = new LabelSlider(20, mType);
                    break;
            }
            mSlider.AutoSize = false;
            mSlider.Bounds = new Rectangle(0, 0, 200, 45);
            mSlider.TabStop = false;
            tile.Controls.Add(mSlider);
            return 200;
        }

        protected override void ShowNoState()
        {
        }

        protected override void ShowState(byte[] data)
        {
            if (data.Length == 0)
                return;
            int value = 0;
            int target = 0;
            if (mScale == Scale.Counter)
            {
                for (int i = 0; i < data.Length && i < 4; i++)
                    value = (value << 8) | data[i];
            }
            else
            {
                value = data.Length >= 2 ? (data[0] << 8) | data[1] : data[0];
                if (data.Length >= 4)
                    target = (data[2] << 8) | data[3];
            }
            mSlider.SetLabel(value, target);
            mSlider.IsInError = InError;
            mSlider.Refresh();
        }

        protected override void DisposeDevice()
        {
            mSlider = null;
        }
    }
}
