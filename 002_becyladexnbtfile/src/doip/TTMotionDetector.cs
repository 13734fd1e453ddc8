using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Motion detector function (function 12): on motion it runs its output for Delay seconds,
    /// when its light condition (a light sensor level, tag 'l') and its extra condition (tag 'c')
    /// hold. A condition or output without a function is not set. A detector defined by an AURUS
    /// SENSE interface keeps that interface's address, written on its option line after the delay.
    /// </summary>
    public class TTMotionDetector : TTDevice
    {
        private const byte MOTION_DETECTOR_FUNCTION = 12;

        public TTFncSet Output { get; set; }
        public TTFncSet LightCondition { get; set; }
        public TTFncSet ExtraCondition { get; set; }

        /// <summary>
        /// Seconds the output stays on after the last motion.
        /// </summary>
        public int Delay { get; set; }

        public BusAdres InterfaceAddress { get; set; }

        public TTMotionDetector(string name, short nr)
            : this(name, new TTAdres(0, MOTION_DETECTOR_FUNCTION, nr))
        {
        }

        public TTMotionDetector(string name, TTAdres adr)
            : base(name, adr)
        {
            Output = new TTFncSet();
            LightCondition = new TTFncSet();
            ExtraCondition = new TTFncSet();
        }

        public bool HasOutput()
        {
            return Output != null && Output.mFnc != 0;
        }

        public bool HasLightCondition()
        {
            return LightCondition != null && LightCondition.mFnc != 0;
        }

        public bool HasExtraCondition()
        {
            return ExtraCondition != null && ExtraCondition.mFnc != 0;
        }

        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new List<TTFncSet>() { Output, LightCondition, ExtraCondition };
        }

        public override object Clone()
        {
            TTMotionDetector clone = new TTMotionDetector(String.Copy(Name), (TTAdres)mAdres.Clone());
            clone.Output = Output.Clone();
            clone.LightCondition = LightCondition.Clone();
            clone.ExtraCondition = ExtraCondition.Clone();
            clone.Delay = Delay;
            if (InterfaceAddress != null)
                clone.InterfaceAddress = (BusAdres)InterfaceAddress.Clone();
            return clone;
        }
    }
}
