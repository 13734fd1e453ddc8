namespace NBTTABLE
{
    /// <summary>
    /// Function numbers of the older file model that the reading of old files tests for. The old
    /// function sets store the load of the analog sensor, audio select and output functions one
    /// lower than the project model does.
    /// </summary>
    public enum TTFunctionTypes
    {
        /// <summary>No function.</summary>
        FNTBlank = 0,
        /// <summary>Analog sensor zone (the sensor function of the project model).</summary>
        FNTAnalogSensor = 20,
        /// <summary>Audio select; the old audio functions 21-29 become this one with their number as option.</summary>
        FNTAudio_Select = 65,
        /// <summary>Output; the old output functions 32-49 become this one with their number as option.</summary>
        FNTOutput = 66,
    }
}
