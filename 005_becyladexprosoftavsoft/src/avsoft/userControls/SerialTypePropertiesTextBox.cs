/*
 * Fills a read-only multiline text box with a summary of a serial device type, built as a list of
 * lines joined by CRLF. The carrier line comes from GetCarrierLine, which formats RS232 and IP
 * types from their baud rate, port, protocol and driver. The kind-specific lines come from the
 * type itself, and code counts and comments are added only when asked for.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// Shows what a device type is, one fact a line: optionally its name, how its codes reach the
    /// device (carrier, protocol, baud rate or port), what the kind of type has (zones, inputs,
    /// sources), optionally how many codes it holds, and optionally its comments.
    /// </summary>
    public class SerialTypePropertiesTextBox : TextBox
    {
        public SerialTypePropertiesTextBox()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public void Initialize(SerialType serialType, bool showName, bool showComments, bool showCodeCount)
        {
            // A null type empties the box instead of keeping the previous type's text.
            if (serialType == null)
            {
                Text = "";
                return;
            }
            List<string> lines = new List<string>();
            if (showName)
                lines.Add(serialType.mName);
            lines.Add(GetCarrierLine(serialType));
            lines.AddRange(serialType.GetDescriptionLines());
            if (showCodeCount)
            {
                // Counts only codes for which HasCodeForNr(1) holds, so a type with ten codes of
                // which seven pass shows 7 codes.
                int recorded = 0;
                foreach (SerialCode code in serialType.mSerialCodes)
                {
                    if (code.HasCodeForNr(1))
                        recorded++;
                }
                lines.Add(recorded + " codes");
                // The feedback count line appears only for types that support feedback codes.
                if (serialType.SupportsFeedBackCodes())
                    lines.Add(serialType.GetSerialRcvCodesCount() + " feedback codes");
            }
            if (showComments && !string.IsNullOrEmpty(serialType.mComments))
            {
                // A blank line sets the comments apart from the facts above.
                lines.Add("");
                lines.Add(serialType.mComments);
            }
            // Joined with CRLF because a multiline TextBox breaks lines on \r\n.
            Text = string.Join("\r\n", lines.ToArray());
        }

        private static string GetCarrierLine(SerialType serialType)
        {
            switch (serialType.CarrierType)
            {
                case CarrierType.IR:
                    return "IR, through an IR interface (TDS14065)";
                case CarrierType.KHZ_36:
                    return "IR 36 kHz, through a flasher of the TDS14042";
                case CarrierType.IR_455_TDS14042:
                    return "IR 455 kHz, through a flasher of the TDS14042";
                case CarrierType.RS232:
                    return "RS232, " + GetBaudRateText(serialType.mBaudRate) + ", " + serialType.mProtocolAsString;
                case CarrierType.IP:
                    string line = "IP, port " + serialType.IPPortNr + ", " + serialType.mProtocolAsString;
                    // The dedicated driver is appended in parentheses only when it is not NONE.
                    if (serialType.mDriver != DedicatedDriver.NONE)
                        line += " (" + serialType.mDriver + ")";
                    return line;
            }
            // Any other carrier type is shown by its enum name.
            return serialType.CarrierType.ToString();
        }

        /// <summary>
        /// The baud rate byte of a type as FrmRecord offers it: 4 = 9600 up to 7 = 57600.
        /// </summary>
        private static string GetBaudRateText(byte baudRate)
        {
            switch (baudRate)
            {
                case 4: return "9600 baud";
                case 5: return "19200 baud";
                case 6: return "38400 baud";
                case 7: return "57600 baud";
            }
            // Values outside 4 to 7 still show, so 3 becomes baud rate 3.
            return "baud rate " + baudRate;
        }
    }
}
