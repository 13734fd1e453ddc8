namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// An IR output: the flasher with this index, for codes of the given output type.
    /// </summary>
    public class Flasher : SerialOutput
    {
        public SerialOutputType mOutputType;

        public Flasher(int index, SerialOutputType outputType)
            : base(index)
        {
            mOutputType = outputType;
        }
    }
}
