using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.nbtfile.interfaces
{
    /// <summary>
    /// A device that writes itself to the project file (local.ini, settings.ini) and reads itself
    /// back: the first line creates it, the lines after it ("o;" options, "-;" function sets) are
    /// handed to it one by one.
    /// </summary>
    public interface INbtWritable
    {
        void WriteToNbt(NbtStreamWriter stwr, DoipTable table);

        void InitFromNbt(string line, int version);

        void ProcesLineFromNbt(DoipTable table, string line, int version, bool fixAudioZoneLoad = false);
    }
}
