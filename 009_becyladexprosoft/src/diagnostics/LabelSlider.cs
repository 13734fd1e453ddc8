/*
 * Track bar that paints text labels for the minimum, the current value and the maximum under the
 * thumb. The style and type given to a constructor choose the scale in Initialize: percentage,
 * temperature in tenths of kelvin, scaled analog input, pulse counter with optional real-time
 * conversion, or a default light scale. SetLabel turns a raw level into the current label and the
 * thumb position. When a mouse or key release leaves a changed value, Changed fires and the slider
 * disables itself; SetLabel enables it again only for percentage styles. The labels are drawn
 * after each WM_PAINT, and a red cross marks the error state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using be.cyladex.prosoft.forms;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.prosoft.diagnostics
{
    public class LabelSlider : TrackBar
    {
        private int mStyle;
        private int mSignal;
        /// <summary>
        /// mSignal picks the raw range for analog types 7 and 102, while mMin and mMax give the
        /// engineering values at its ends.
        /// </summary>
        private int mDecimals;
        private float mMin;
        private float mMax;
        private string mUnit;

        private int mType;
        /// <summary>
        /// Starts at -1 so that the first release after a change always raises Changed.
        /// </summary>
        private int mPrevVal = -1;
        private string mMinLabel = "";
        private string mMaxLabel = "";
        private string mCurLabel = "";

        /// <summary>
        /// Used only by types 8 and 9: pulses per unit, real-time units per unit and a time-base
        /// code that converts counts into a rate when mShowRealTime is set.
        /// </summary>
        private string mRTUnit;
        private int mPulsePerUnit;
        private int mRTUnitsPerUnit;
        private int mTimeBase;
        private Boolean mShowRealTime;

        /// <summary>
        /// Exposed both as a field and through IsInError; when true, OnPaintOver draws a red cross
        /// over the control.
        /// </summary>
        public Boolean mIsInError = false;

        System.Drawing.Graphics mGraphics = null;

        internal delegate void SliderChanged();

        /// <summary>
        /// Invoked with no null check, so a handler must be attached before the user can move the
        /// slider.
        /// </summary>
        internal event SliderChanged Changed;

        public bool IsInError
        {

            get
            {
                return mIsInError;
            }

            set
            {
                mIsInError = value;
            }
        }


        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Constructor for analog types: sign selects the raw range, and min, max, unit and dec set
        /// the scaled label.
        /// </summary>
        internal LabelSlider(int style, int type, int sign, int dec, float min, float max, string unit)
        {
            mStyle = style;
            mType = type;
            mSignal = sign;
            mDecimals = dec;
            mMax = max;
            mMin = min;
            mUnit = unit;
            Initialize();
        }

        internal LabelSlider(int style, int type)
        {
            mStyle = style;
            mType = type;
            Initialize();
        }

        /// <summary>
        /// With only a style, mType stays 0, so style 20 falls into the default light scale.
        /// </summary>
        internal LabelSlider(int style)
        {
            mStyle = style;
            Initialize();
        }

        /// <summary>
        /// Constructor for pulse-counter types 8 and 9, which may show a converted real-time rate.
        /// </summary>
        public LabelSlider(int style, int type, string unit, string rtUnit, int decimals, int PulsePerUnit, int RTUnitsPerUnit, Boolean ShowRealTime, int TimeBase)
        {
            mStyle = style;
            mType = type;
            mUnit = unit;
            mRTUnit = rtUnit;
            mDecimals = decimals;
            mPulsePerUnit = PulsePerUnit;
            mRTUnitsPerUnit = RTUnitsPerUnit;
            mShowRealTime = ShowRealTime;
            mTimeBase = TimeBase;
            Initialize();
        }

        private void Initialize()
        {
            // Reading Handle forces the window handle to be created before the scale is set up.
            mGraphics = Graphics.FromHwnd(Handle);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Mouse and key releases share one handler, so both keyboard and mouse changes are
            // reported once the user lets go.
            MouseUp += new MouseEventHandler(LabelSlider_KeyUp);
            KeyUp += new KeyEventHandler(LabelSlider_KeyUp);
            InitializeComponent();
            switch (mStyle)
            {
                // Percentage styles return before the Enabled = false at the end, so they start
                // enabled.
                case 2: SetPercentage(); return;
                case 220: SetPercentage(); return;
                case 20:
                    switch (mType)
                    {
                        case 1:
                        case 6:
                        case 101:
                        case 104:
                        case 105:
                        // The scale runs in tenths of kelvin: 2330 is 233.0 K, shown as -40°C, and
                        // 3530 is 353.0 K, shown as +80°C; ticks every 240 steps.
                        case 106: mMinLabel = "-40°C"; mMaxLabel = "+80°C"; Minimum = 2330; Maximum = 3530; TickFrequency = 240; SmallChange = 1; LargeChange = 10; break;
                        case 2: SetPercentage(); break;
                        case 7:
                        case 102:
                            mMinLabel = mMin + mUnit; mMaxLabel = mMax + mUnit;
                            Minimum = 0;
                            SmallChange = 1;
                            LargeChange = 10;
                            // Raw ranges by signal: 0 and 1 use 0–1023, 2 uses 0–880, and 3 uses
                            // 176–880.
                            switch (mSignal)
                            {
                                case 0:
                                case 1:
                                    Maximum = 1023;
                                    TickFrequency = 64;
                                    break;
                                case 2:
                                    Maximum = 880;
                                    TickFrequency = 55;
                                    break;
                                case 3:
                                    Maximum = 880;
                                    Minimum = 176;
                                    TickFrequency = 103;
                                    break;
                            }
                            break;
                        case 8:
                        case 9:
                            if (mShowRealTime)
                                mMinLabel = "0" + mRTUnit;
                            else
                                mMinLabel = "0" + mUnit;
                            
                            Minimum = 0;
                            SmallChange = 1;
                            LargeChange = 10;
                            // The maximum label is built from nines: with 2 decimals it starts as
                            // "9.99" using the current culture's decimal separator, so
                            // Double.Parse below reads it back correctly.
                            String max = "9";

                            if (mDecimals > 0)
                            {
                                max += System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                                for (int i = 0; i < mDecimals; i++) max += "9";
                            }
                            if (!mShowRealTime)
                            {
                                // The padding counts the unit, so that unit and digits together
                                // fill six characters; e.g. unit "L" with 0 decimals gives
                                // "9999L", and 9999 × pulses per unit becomes Maximum.
                                max += mUnit;
                                while (max.Length < 6) max = "9" + max;
                                if (mUnit != "") max = max.Replace(mUnit, "");
                                Maximum = (int)(Double.Parse(max) * mPulsePerUnit);
                                
                                TickFrequency = Maximum/10;
                            }
                            else
                            {
                                while (max.Length < (6 - mRTUnit.Length)) max = "9" + max;
                                // This converts the real-time maximum back to pulses using the
                                // inverse of the SetLabel formula: value × 3600 × pulses per unit
                                // / (RT units per unit × seconds per time base).
                                Maximum = (int)(Double.Parse(max) * 3600 * mPulsePerUnit / ((double)mRTUnitsPerUnit * GetSecondsPerTimeBase(mTimeBase)));
                                TickFrequency = Maximum / 10;
                                //tel realtime unit
                                //teveel is real time, terug omrekenen naar kwh
                                double secondsPerTimeBase = 1;
                                double maxValue = 0;
                                double maxValueRT = 0;

                                secondsPerTimeBase = GetSecondsPerTimeBase(mTimeBase);
                                try
                                {
                                    // maxValue is the real-time value that SetLabel shows for a
                                    // level of 18000 (5 × 3600) pulses; when it is below the nines
                                    // pattern, Maximum is capped at about 18000 pulses and the
                                    // label shows that value.
                                    maxValue = (5 * secondsPerTimeBase * mRTUnitsPerUnit) / mPulsePerUnit;
                                    maxValueRT = Double.Parse(max);
                                    
                                }
                                catch (Exception ex)
                                {
                                }
                                if (maxValue < maxValueRT)
                                {
                                    Maximum = (int)((maxValue * 3600 * mPulsePerUnit) / ((double)mRTUnitsPerUnit * GetSecondsPerTimeBase(mTimeBase)));
                                    TickFrequency = Maximum / 10;

                                    // The capped label is formatted with "." as the separator, no
                                    // grouping and exactly mDecimals digits, e.g. "0.00" for 2
                                    // decimals.
                                    System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                                    numberFormat.NumberDecimalSeparator = ".";
                                    numberFormat.NumberDecimalDigits = mDecimals;
                                    numberFormat.NumberGroupSeparator = "";
                                    if(mDecimals>0)
                                    {
                                        String format = "0.";
                                        for (int i = 0; i < mDecimals; i++)
                                        {
                                            format += "0";
                                        }
                                        max = maxValue.ToString(format, numberFormat);
                                    }else
                                        max = maxValue.ToString(numberFormat);


                                    

                                }
                                max += mRTUnit;
                            }
                            mMaxLabel = max;
                            
                            break;
                        default:
                            // Light scale: raw values 0–200 with fixed end labels.
                            mMinLabel = "0L"; mMaxLabel = "99999L"; Minimum = 0; Maximum = 200; TickFrequency = 20; SmallChange = 1; LargeChange = 10; break;
                    }
                    break;
                default: return;
            }

            // Only style 20 reaches this point, so those sliders start disabled.
            Enabled = false;
        }

        private void SetPercentage()
        {
            mMinLabel = "0%";
            mMaxLabel = "100%";
            TickFrequency = 10; Minimum = 0; Maximum = 100; SmallChange = 1; LargeChange = 10;
        }


        private void LabelSlider_KeyUp(object sender, EventArgs e)
        {
            // Fires only when the value differs from the last one reported, then disables the
            // slider and repaints the labels.
            if (!(mPrevVal == Value))
            {
                mPrevVal = Value;
                Changed();
                Enabled = false;
                Refresh();
            }
            
        }

        

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Paints the labels after the native track bar has finished its own WM_PAINT, so the
            // native drawing does not cover them.
            if (m.Msg == 0x000F)// WM_PAINT 
            {
                using (Graphics g = Graphics.FromHwndInternal(m.HWnd)) { OnPaintOver(new PaintEventArgs(g, this.ClientRectangle)); }
            }
        }

        protected virtual void OnPaintOver(PaintEventArgs e)
        {
            using (SolidBrush controlBrush = new System.Drawing.SolidBrush(SystemColors.Control))
            using (SolidBrush textBrush = new SolidBrush(Color.Black))
            using (Font boldFont = new Font("Arial", 8F, FontStyle.Bold))
            using (Font font = new Font("Arial", 8F))
            {
                // Clears a fixed band from y 30 to 45 and 200 px wide; the current label is
                // centred on x = 100, and the maximum label is aligned to the control's right
                // edge.
                e.Graphics.FillRectangle(controlBrush, 0, 30, 200, 15);
                int minX = 0;
                SizeF sizeF = e.Graphics.MeasureString(mCurLabel, boldFont);
                int curX = (int)(100 - sizeF.Width / 2);
                sizeF = e.Graphics.MeasureString(mMaxLabel, font);
                int maxX = (int)(Width - sizeF.Width);


                e.Graphics.DrawString(mMinLabel, font, textBrush, minX, 30);
                e.Graphics.DrawString(mCurLabel, boldFont, textBrush, curX, 30);
                e.Graphics.DrawString(mMaxLabel, font, textBrush, maxX, 30);
            }
            if (mIsInError)
            {
                Pen mPen = new Pen(Brushes.Red, 3);
                // The two diagonals span the 200×45 area in which the labels are drawn.
                e.Graphics.DrawLine(mPen, new Point(0, 0), new Point(200, 45));
                e.Graphics.DrawLine(mPen, new Point(0, 45), new Point(200, 0));
                mPen.Dispose();
            }
        }





        /// <summary>
        /// mLvl is the raw level; mtarget is read only for type 106, where it supplies both the
        /// label and the thumb position.
        /// </summary>
        internal void SetLabel(int mLvl, int mtarget)
        {
            Boolean isTemp = false;
            if (mStyle == 2 || mStyle == 220)
            {
                Enabled = true;
                mCurLabel = mLvl + "%";
            }
            else
            {
                Enabled = false;
#region errors
                // Codes from 0x7F00 up are status codes for every type except counters 8 and 9
                // without real-time display, whose raw counts can legitimately reach that range.
                if (mLvl >= 0x7F00 && ((mType != 8 && mType != 9) || mShowRealTime))
                {

                    switch (mLvl)
                    {
                        case 0x7FFF: mCurLabel = "Data?"; break;
                        case 0x7FFA: mCurLabel = "Loop?"; break;
                        case 0x7FFB: mCurLabel = "Wait."; break;
                        case 0x7FFE: mCurLabel = "Sens?"; break;
                        case 0x7FFC: mCurLabel = "Power?"; break;
                        case 0x7FF0: mCurLabel = "Version?"; break;
                        case 0x7FF9: mCurLabel = "Slave?"; break;
                        default: mCurLabel = "Error"; break;
                    }
#endregion
                }
                else
                {
                    switch (mType)
                    {
                        case 106:
                            isTemp = true;
                            if (mtarget > 0x3EFF) mCurLabel = "Error";
                            else
                            {
                                // Tenths of kelvin to °C: 2930 becomes 293.0 - 273 = 20°C; any
                                // value above 0x3EFF is shown as an error.
                                mCurLabel = ((Math.Round(((double)mtarget) / 10 - 273, 1))) + "°C";
                            }
                            break;
                        case 1:
                        case 6:
                        case 101:
                        case 104:
                        case 105:
                            if (mLvl > 0x3EFF) mCurLabel = "Error";
                            else
                            {
                                mCurLabel = ((Math.Round(((double)mLvl) / 10 - 273, 1))) + "°C";
                            }
                            break;
                        case 2: if (mLvl > 100) mCurLabel = "Error"; else mCurLabel = mLvl + "%"; break;
                        case 7:
                        case 102:
                            if (mLvl > 1023) { mCurLabel = "Error"; }
                            else
                            {
                                float li_waarde = 0;
                                if (mSignal == 1 || mSignal == 0)
                                {
                                    // Linear scaling over the raw range: with min 0, max 10 and
                                    // signal 2, a level of 440 gives 440/880 × 10 = 5.
                                    li_waarde = (float)((((double)(mMax - mMin)) / 1023) * mLvl + mMin);
                                }
                                else if (mSignal == 2)
                                {
                                    li_waarde = (float)((((double)(mMax - mMin)) / 880) * mLvl + mMin);
                                }
                                else if (mSignal == 3)
                                {
                                    // Signal 3 offsets by 176 over a span of 704, so 176 maps to
                                    // mMin and 880 maps to mMax.
                                    li_waarde = (float)((((double)(mMax - mMin)) / 704) * (mLvl - 176) + mMin);
                                }
                                Boolean fout = false;
                                String sFout = "";
                                if (li_waarde > mMax)
                                {
                                    fout = true;
                                    sFout = "Value to High (";
                                }
                                else if (li_waarde < mMin)
                                {
                                    fout = true;
                                    sFout = "Value to low (";
                                }
                                // Rounds to mDecimals places; 1 decimal uses "0.0", and any larger
                                // count uses two fixed digits.
                                double li_AfgerondWaarde = Math.Round(li_waarde, mDecimals);
                                String sWaarde = "" + li_AfgerondWaarde;
                                if (mDecimals > 0)
                                {
                                    if (mDecimals == 1)
                                        sWaarde = li_AfgerondWaarde.ToString("0.0");
                                    else sWaarde = li_AfgerondWaarde.ToString("0.00");
                                }
                                if (fout) mCurLabel = sFout + " " + sWaarde + " " + mUnit + " )";
                                else mCurLabel = sWaarde + mUnit;
                            }
                            break;
                        case 8:
                        case 9:
                            //realtime hour
                            Double li_Waarde = 0;
                            
                            if (mShowRealTime)
                            {
                                
                                // Real-time example: level 18000, 1 RT unit per unit, hourly time
                                // base (3600 s) and 1000 pulses per unit give 18000 × 3600 / (3600
                                // × 1000) = 18; without real time, 2500 pulses / 1000 gives 2.5.
                                li_Waarde = mLvl * ((double)mRTUnitsPerUnit * GetSecondsPerTimeBase(mTimeBase))
                            / (3600d * mPulsePerUnit);
                            }
                            else
                            li_Waarde = (double)mLvl / (double)mPulsePerUnit;
                            double li_Afgerond = Math.Round(li_Waarde, mDecimals);
                            String sAfgerond = "" + li_Afgerond;
                            if (mDecimals > 0)
                            {
                                if(mDecimals == 1)
                                    sAfgerond=li_Afgerond.ToString("0.0");
                                else sAfgerond=li_Afgerond.ToString("0.00");
                            }
                            if (mShowRealTime)
                                mCurLabel = sAfgerond+ mRTUnit;
                            else
                                mCurLabel = sAfgerond + mUnit;
                            break;
                        default:
                            // 255 and 254 are status codes, other values above 200 are errors, and
                            // values up to 200 are converted to lux.
                            if (mLvl == 255) mCurLabel = "Data ?";
                            else if (mLvl == 254) mCurLabel = "Sens ?";
                            else if (mLvl > 200) mCurLabel = "Error";
                            else mCurLabel = ProsoftClass.ConvertSensValToLux(mLvl) + "L";
                            break;
                    }
                }
            }

            // The value is clamped to the slider range because TrackBar.Value throws
            // ArgumentOutOfRangeException outside Minimum and Maximum.
            int newValue = mLvl;
            if (isTemp) newValue = mtarget;
            if (newValue < Minimum) Value = Minimum;
            else if (newValue > Maximum) Value = Maximum; else Value = newValue;
        }

        internal byte GetValue()
        {
            // The cast keeps only the low byte, so values above 255 wrap (300 becomes 44); the
            // percentage and light scales fit into a byte.
            return (byte)Value;
        }

        /// <summary>
        /// Time-base codes 1 to 4 map to 1, 60, 3600 and 86400 seconds; any other code counts as 1
        /// second.
        /// </summary>
        private int GetSecondsPerTimeBase(int timebase)
        {
            int seconds = 1;
            switch (timebase)
            {
                case 1:
                    seconds = 1;
                break;
                case 2:
                    seconds = 60;
                break;
                case 3:
                    seconds = 3600;
                break;
                case 4:
                    seconds = 86400;
                break;
            }
            return seconds;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public bool R { get; set; }
    }
}
