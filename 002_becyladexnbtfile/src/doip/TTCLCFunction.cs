using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// Constant light control function (function 25): it keeps the light of one area, or of three
    /// areas, at a target measured by a light sensor. The light sensor set ('l') carries the
    /// default target as its level (0xFF: none); each area set ('a', 'b', 'c') names the dimmer,
    /// tunable white function or dimmable local mood of the area, with its correction mode as
    /// action and its correction level as level. The function's project file line carries its
    /// room and icon, the number of active areas and its type; the other settings are one option
    /// line (GetSerializedNbtOptions).
    /// </summary>
    public class TTCLCFunction : TTScreenDevice, INbtOptionsSerializable
    {
        private const byte CLC_FUNCTION = (byte)Functions.CLC;

        /// <summary>
        /// Type of a function whose lights follow motion: it switches off a general delay after
        /// the last motion, so walk through, safety and off-after-delay apply.
        /// </summary>
        private const string CLC_TYPE_MOTION = "A";

        /// <summary>
        /// Type of a function without a general delay: its lights do not follow motion.
        /// </summary>
        private const string CLC_TYPE_CONSTANT = "B";

        private TTFncSet mLightSensor;
        private TTFncSet mLightSourceArea1;
        private TTFncSet mLightSourceArea2;
        private TTFncSet mLightSourceArea3;

        public CLCApplicationMode ApplicationMode { get; set; }
        public CLCSensorLocation SensorLocation { get; set; }

        /// <summary>
        /// The standby target in lux as a light level code; -1 when none is set.
        /// </summary>
        public int SafetyTargetInLux { get; set; }

        public TimeSpan SafetyOffDelayTime { get; set; }
        public TimeSpan GeneralDelayTime { get; set; }
        public TimeSpan WalkThroughDetectionTime { get; set; }
        public TimeSpan WalkTroughDelayTime { get; set; }

        public bool IsWalkThroughEnabled { get; set; }
        public bool IsSafetyModeEnabled { get; set; }
        public bool IsSafetyOffModeEnabled { get; set; }
        public bool IsCLCAlwaysOnEnabled { get; set; }
        public bool IsCLCOffAfterDelayEnabled { get; set; }

        public PIDMode PidMode { get; set; }

        public TTCLCFunction(string name, byte cen, short load, int room, int icon)
            : base(name, new TTAdres(cen, CLC_FUNCTION, load), room, icon)
        {
            LightSensor = new TTFncSet();
            LightSourceArea1 = new TTFncSet();
            LightSourceArea2 = new TTFncSet();
            LightSourceArea3 = new TTFncSet();
            SafetyTargetInLux = -1;
        }

        /// <summary>
        /// The light sensor, with the default target as its level; null when none is chosen. The
        /// setter gives the set the NBT type 'l'.
        /// </summary>
        public TTFncSet LightSensor
        {
            get { return mLightSensor; }
            set { mLightSensor = WithNbtType(value, 'l'); }
        }

        public TTFncSet LightSourceArea1
        {
            get { return mLightSourceArea1; }
            set { mLightSourceArea1 = WithNbtType(value, 'a'); }
        }

        public TTFncSet LightSourceArea2
        {
            get { return mLightSourceArea2; }
            set { mLightSourceArea2 = WithNbtType(value, 'b'); }
        }

        public TTFncSet LightSourceArea3
        {
            get { return mLightSourceArea3; }
            set { mLightSourceArea3 = WithNbtType(value, 'c'); }
        }

        private static TTFncSet WithNbtType(TTFncSet set, char nbtType)
        {
            if (set != null)
                set.NbtType = nbtType;
            return set;
        }

        /// <summary>
        /// Packs central unit, function and load into one key, as the table keys the function.
        /// </summary>
        public override int GetHashCode()
        {
            return Centrale << 24 | Fnc << 16 | Load;
        }

        /// <summary>
        /// Must match GetHashCode for a device with function code 25.
        /// </summary>
        public static int GenerateLookUpKey(byte centralUnit, int load)
        {
            return centralUnit << 24 | CLC_FUNCTION << 16 | load;
        }

        /// <summary>
        /// The number of areas that drive a light.
        /// </summary>
        public int GetActiveLightAreas()
        {
            return new[] { LightSourceArea1, LightSourceArea2, LightSourceArea3 }.Count(area => area != null && area.mFnc != 0);
        }

        /// <summary>
        /// "A" when the function has a general delay, so its lights follow motion; "B" otherwise.
        /// </summary>
        public string GetClcType()
        {
            return GeneralDelayTime > TimeSpan.Zero ? CLC_TYPE_MOTION : CLC_TYPE_CONSTANT;
        }

        /// <summary>
        /// The light sensor and the three areas; an unset light sensor is left out.
        /// </summary>
        public override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            return new[] { LightSensor, LightSourceArea1, LightSourceArea2, LightSourceArea3 }.Where(set => set != null).ToList();
        }

        /// <summary>
        /// One line: application mode;sensor location;standby target;safety off delay;walk
        /// through delay;walk through detection time;general delay (the times in seconds);walk
        /// through;safety mode;safety off;always on;off after delay;PID mode.
        /// </summary>
        public string[] GetSerializedNbtOptions()
        {
            return new[]
            {
                string.Join(";", new object[]
                {
                    (int)ApplicationMode, (int)SensorLocation, SafetyTargetInLux,
                    (int)SafetyOffDelayTime.TotalSeconds, (int)WalkTroughDelayTime.TotalSeconds,
                    (int)WalkThroughDetectionTime.TotalSeconds, (int)GeneralDelayTime.TotalSeconds,
                    IsWalkThroughEnabled, IsSafetyModeEnabled, IsSafetyOffModeEnabled,
                    IsCLCAlwaysOnEnabled, IsCLCOffAfterDelayEnabled, (int)PidMode
                })
            };
        }

        /// <summary>
        /// Reads the line GetSerializedNbtOptions writes.
        /// </summary>
        public void DeserializeNbtOptions(string options)
        {
            string[] fields = options.Split(';');
            ApplicationMode = (CLCApplicationMode)int.Parse(fields[0]);
            SensorLocation = (CLCSensorLocation)int.Parse(fields[1]);
            SafetyTargetInLux = int.Parse(fields[2]);
            SafetyOffDelayTime = TimeSpan.FromSeconds(int.Parse(fields[3]));
            WalkTroughDelayTime = TimeSpan.FromSeconds(int.Parse(fields[4]));
            WalkThroughDetectionTime = TimeSpan.FromSeconds(int.Parse(fields[5]));
            GeneralDelayTime = TimeSpan.FromSeconds(int.Parse(fields[6]));
            IsWalkThroughEnabled = bool.Parse(fields[7]);
            IsSafetyModeEnabled = bool.Parse(fields[8]);
            IsSafetyOffModeEnabled = bool.Parse(fields[9]);
            IsCLCAlwaysOnEnabled = bool.Parse(fields[10]);
            IsCLCOffAfterDelayEnabled = bool.Parse(fields[11]);
            PidMode = (PIDMode)int.Parse(fields[12]);
        }

        public override object Clone()
        {
            TTCLCFunction clone = new TTCLCFunction(String.Copy(Name), Centrale, Load, Room, Icon);
            clone.LightSensor = LightSensor == null ? null : LightSensor.Clone();
            clone.LightSourceArea1 = LightSourceArea1.Clone();
            clone.LightSourceArea2 = LightSourceArea2.Clone();
            clone.LightSourceArea3 = LightSourceArea3.Clone();
            clone.ApplicationMode = ApplicationMode;
            clone.SensorLocation = SensorLocation;
            clone.SafetyTargetInLux = SafetyTargetInLux;
            clone.SafetyOffDelayTime = SafetyOffDelayTime;
            clone.GeneralDelayTime = GeneralDelayTime;
            clone.WalkThroughDetectionTime = WalkThroughDetectionTime;
            clone.WalkTroughDelayTime = WalkTroughDelayTime;
            clone.IsWalkThroughEnabled = IsWalkThroughEnabled;
            clone.IsSafetyModeEnabled = IsSafetyModeEnabled;
            clone.IsSafetyOffModeEnabled = IsSafetyOffModeEnabled;
            clone.IsCLCAlwaysOnEnabled = IsCLCAlwaysOnEnabled;
            clone.IsCLCOffAfterDelayEnabled = IsCLCOffAfterDelayEnabled;
            clone.PidMode = PidMode;
            return clone;
        }
    }
}
