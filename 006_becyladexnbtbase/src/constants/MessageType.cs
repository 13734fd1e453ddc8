namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Kind of a message function (TTMessage.mMessageType), written as a number on its project
    /// file line. Older files held a bool instead: true became 0, false became 1.
    /// </summary>
    public enum MessageType : byte
    {
        /// <summary>
        /// Alarm the user defines, shown with its texts and beeps on the interfaces and GUIs
        /// where it is visible, and switched on and off.
        /// </summary>
        UserDefinedAlarm = 1,
        /// <summary>
        /// Output of a data link: it has only its first text, no second text and no interfaces.
        /// </summary>
        DataLinkOutput = 2,
    }
}
