/*
 * Names the sources and presets of an audio zone for display. AudioZone keeps up to eight
 * AudioSource entries keyed by slot index, and each AudioSource keeps up to ten named presets
 * keyed by preset index. When nothing is configured, both lookup methods fall back to generic
 * names.
 */
using System.Collections.Generic;

namespace Cyladex.SmartLogic
{
    public class AudioZone
    {
        public const int MAX_SOURCES_PER_ZONE = 8;

        public int mSource;
        public string mName;
        public int mVolume;

        public SortedList<int, AudioSource> mAudioSources;

        public string mLine1 = "";
        public string mLine2 = "";

        public AudioZone(string name)
        {
            mName = name;
            mAudioSources = new SortedList<int, AudioSource>();
        }

        /// <summary>
        /// The result always has eight entries. With no sources at all it holds the fixed defaults.
        /// Otherwise slots 0 to 7 take the source's name or "", and any source keyed outside 0 to 7
        /// never appears.
        /// </summary>
        public string[] GetSourceNames()
        {
            string[] names = new string[MAX_SOURCES_PER_ZONE];
            if (mAudioSources.Count == 0)
            {
                names[0] = "FM";
                names[1] = "CD";
                names[2] = "HDD";
                names[3] = "MP3";
                names[4] = "DVD";
                names[5] = "VID";
                names[6] = "SAT";
                names[7] = "AUX";
            }
            else
            {
                for (int i = 0; i < MAX_SOURCES_PER_ZONE; i++)
                {
                    if (mAudioSources.ContainsKey(i))
                        names[i] = mAudioSources[i].Name;
                    else
                        names[i] = "";
                }
            }
            return names;
        }
        /// <summary>
        /// Without the source, presets are named "0" to "9"; with it, each of the ten indexes
        /// missing from Presets gets an empty string.
        /// </summary>
        public string[] GetPresetNames(int sourceIndex)
        {
            // The result always has ten entries, and preset keys of 10 or more are ignored. For
            // example, an unknown sourceIndex gives "0" through "9".
            string[] presetNames = new string[AudioSource.MAX_PRESETS_PER_SOURCE];
            if (!mAudioSources.ContainsKey(sourceIndex))
            {
                for (int i = 0; i < AudioSource.MAX_PRESETS_PER_SOURCE; i++)
                    presetNames[i] = "" + i;
            }
            else
            {
                for (int i = 0; i < AudioSource.MAX_PRESETS_PER_SOURCE; i++)
                    presetNames[i] = mAudioSources[sourceIndex].Presets.ContainsKey(i) ? mAudioSources[sourceIndex].Presets[i] : "";
            }

            return presetNames;
        }
    }

    public class AudioSource
    {
        public const int MAX_PRESETS_PER_SOURCE = 10;

        private string mName;
        private int mKey;
        private SortedList<int, string> mPresets;

        /// <summary>
        /// A key of -1 and an empty name mark a source with no configuration.
        /// </summary>
        public AudioSource()
        {
            mPresets = new SortedList<int, string>();
            mKey = -1;
            mName = "";
        }

        /// <summary>
        /// The given list is stored as is, not copied, so later changes to it through either
        /// reference show in Presets.
        /// </summary>
        public AudioSource(int key, string name, SortedList<int, string> presets)
        {
            mPresets = presets;
            mKey = key;
            mName = name;
        }

        public string Name
        {
            get { return mName; }
        }

        public int Key
        {
            get { return mKey; }
        }

        public SortedList<int, string> Presets
        {
            get { return mPresets; }
        }
    }
}
