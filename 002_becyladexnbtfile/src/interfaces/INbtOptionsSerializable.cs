namespace be.cyladex.nbtfile.interfaces
{
    /// <summary>
    /// A device whose settings are written as the "o;" option lines of the project file; each
    /// string of GetSerializedNbtOptions is one line without the "o;" and DeserializeNbtOptions
    /// gets such a line back.
    /// </summary>
    public interface INbtOptionsSerializable
    {
        string[] GetSerializedNbtOptions();

        void DeserializeNbtOptions(string options);
    }
}
