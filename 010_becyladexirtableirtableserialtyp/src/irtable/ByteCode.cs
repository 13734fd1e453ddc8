namespace be.cyladex.irtable.irtable
{
    /// <summary>
    /// The 12-byte RS232 setup code of a device type (SerialTypeAV.GetRS232SetupCode):
    /// comm type, baud, link, all-off, resend, 0, zone count, source control, query count,
    /// receive-code count, receive start byte, receive stop byte.
    /// </summary>
    public class ByteCode
    {
        public const int SETUP_CODE_LENGTH = 12;

        public byte[] Code = new byte[SETUP_CODE_LENGTH];
    }
}
