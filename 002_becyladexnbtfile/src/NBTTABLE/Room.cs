using System;

namespace NBTTABLE
{
    /// <summary>
    /// A room of the installation: its name, the audio zone that plays in it and the sensor zones
    /// that measure it. Zone values are table keys (audio zone lookup key, sensor key central
    /// &lt;&lt; 12 | number), 0 where the room has none. Room 0 is the placeholder room of devices
    /// that have no room (IsDummyRoom); it can be chosen but not edited.
    /// </summary>
    [Serializable]
    public class Room : TTObject
    {
        private int mAudioZone;
        private int[] mSensorZones;
        private bool mIsDummyRoom;

        /// <summary>
        /// The project file holds five sensor zones, the old binary file six.
        /// </summary>
        public Room(string name, int audioZone, int[] sensorZones)
            : base(name)
        {
            mAudioZone = audioZone;
            mSensorZones = sensorZones;
        }

        public bool IsDummyRoom
        {
            get { return mIsDummyRoom; }
            set { mIsDummyRoom = value; }
        }

        public int GetAudioZone()
        {
            return mAudioZone;
        }

        public void SetAudioZone(int audioZone)
        {
            mAudioZone = audioZone;
        }

        /// <summary>
        /// Sensor zone in slot index; the slot must exist.
        /// </summary>
        public int GetSensorZone(int index)
        {
            return mSensorZones[index];
        }

        public int[] GetSensorZones()
        {
            return mSensorZones;
        }
    }
}
