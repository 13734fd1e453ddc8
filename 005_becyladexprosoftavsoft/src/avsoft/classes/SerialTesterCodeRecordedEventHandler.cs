namespace be.cyladex.prosoft.avsoft.avsoft.classes
{
    /// <summary>
    /// A code part was recorded; code holds its bytes.
    /// </summary>
    public delegate void SerialTesterCodeRecordedEventHandler(object sender, byte[] code);
}
