using be.cyladex.nbtfile.doip;

namespace be.cyladex.prosoft.usercontrols
{
    /// <summary>
    /// A control made a sensor the interface did not have yet: the sensor and its input index on
    /// the interface. The owner adds it to its working copies of the table.
    /// </summary>
    public delegate void SensorAddedHandler(TTSensor sensor, int index);
}
