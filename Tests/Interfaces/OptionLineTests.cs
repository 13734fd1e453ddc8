/*
 * Checks that option changes made to an interface reopened from saved lines are written back
 * correctly and survive another round trip. Each row of Edits gives an interface kind, an edit to
 * apply, and the lines expected after the first kept line. The test registers a sensor and an
 * audio zone, adds and names the interface, saves it and opens it again. It then edits the opened
 * copy, saves it, and filters the output to option and display lines. Finally it compares those
 * lines with the row's expected lines and with a second save-open-save pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using Xunit;
using Kind = be.cyladex.nbtbase.constants.Interfaces;

namespace Tests.InterfacesTests
{
    public class OptionLineTests
    {
        // Sensor zone 3 and audio zone 2 of central unit 1.
        private const int SensorKey = 1 << 12 | 3;
        /// <summary>
        /// Built at run time by GenerateLookUpKey, so it is static readonly rather than const. The
        /// expected lines of the OLED and digital-input rows use its value, and the OLED row also
        /// shows the zone as "1;2".
        /// </summary>
        private static readonly int AudioZoneKey = TTAudioZone.GenerateLookUpKey(1, 2);

        /// <summary>
        /// Worked values in the rows: 0x93 in the TP4 row appears as 147, and SensorKey is (1
        /// &lt;&lt; 12) | 3 = 4099, so the OLED row expects "o;l;4099". The two Ip_Interface rows
        /// differ only in setting IpAddress or UUID, and their lines start with 0 or 1. The
        /// Interface15260 row edits nothing and expects no lines after the first.
        /// </summary>
        public static TheoryData<Kind, Action<InputInterface>, string[]> Edits = new TheoryData<Kind, Action<InputInterface>, string[]>
        {
            { Kind.AURUS_TP4, i => { i.setLedSettings(0x93); i.SetIREnable(false); i.Orientation = ORIENTATION.LANDSCAPE; },
                new[] { "o;10;0;0;0;147" } },
            { Kind.AURUS_4_S, i => { var s = (AURUS_SENSE_Interface)i; s.DetectorLinkedWithOther = true; s.MotionDetectorFeedbackOnIRLed = false; },
                new[] { "o;3;0;0;0;0;True" } },
            { Kind.AURUS_TFT, i => { var t = (AURUS_TFT_Interface)i; t.SetDisplayTimeOut(60); t.GetScreenSaver().ScreenSaverType = 2; t.GetScreenSaver().SetOption(1, 30); t.GetScreenSaver().SetOption(2, 5); },
                new[] { "o;3;0;0;0;0;60;2;30;5", "+;1;18;257;Display on Panel", "o;c;0" } },
            { Kind.WIFI_APP, i => ((AURUS_TFT_Interface)i).SetDisplayTimeOut(60),
                new[] { "o;3;0;0;0;0;60" } },
            { Kind.AURUS_OLED_4_S, i => { var o = (AURUS_OLED_Interface)i; o.mSensorDisplayInfo.Add(new LcdInfo(SensorKey)); o.mAudioDisplayInfo.Add(new LcdInfo(AudioZoneKey)); o.SetDisplayTimeOut(30); o.mFeedBackLedsOFF = true; },
                new[] { "o;3;0;0;0;0", "+;1;16;257;Display on Panel", "o;l;" + SensorKey, "o;a;1;2", "o;t;30;True" } },
            { Kind.HVAC_INTERFACE_MODBUS, i => i.Option = (int)HVACBrand.Toshiba,
                new[] { "o;3" } },
            { Kind.SHADE_INTERFACE, i => { i.Option = 2; i.Address.IpAddress = "192.168.1.20"; i.Address.IpPort = 502; },
                new[] { "o;2;192.168.1.20;502" } },
            { Kind.HVAC_INTERFACE, i => { i.Address.IpAddress = "192.168.1.21"; i.Address.IpPort = 8080; },
                new[] { "o;192.168.1.21;8080" } },
            { Kind.Ip_Interface, i => { i.Address.IpAddress = "192.168.1.22"; i.Address.IpPort = 1255; },
                new[] { "o;0;192.168.1.22;1255" } },
            { Kind.Ip_Interface, i => { i.Address.UUID = "Kitchen:anna:czNjcmV0"; i.Address.IpPort = 1255; },
                new[] { "o;1;Kitchen:anna:czNjcmV0;1255" } },
            { Kind.Interface15260, i => { }, new string[0] },
            { Kind.CARD_6, i => ((CardInputInterface)i).PortaEnabled = false,
                new[] { "o;False" } },
            { Kind.DIGITALINPUT, i => { i.SetBeepOnIR(false); i.SetAuditiveFeedback(true); i.mAudiozone = AudioZoneKey; i.mSensorzone = SensorKey; },
                new[] { "o;5;" + AudioZoneKey + ";" + SensorKey + ";0" } },
        };

        // The option line and display lines of an interface, and the "I" line that makes it again.
        private static List<string> OptionAndDisplayLines(List<string> lines)
        {
            // && binds tighter than ||, so the field test applies only to "+;" lines. For
            // "+;1;18;257;Display on Panel", Split gives field [2] = "18", so the line is kept.
            // Empty lines are kept too, so any blank line in the saved output would also have to
            // appear in a row's expected lines.
            return lines.Where(l => l.StartsWith("I;") || l.StartsWith("o;") || l.Length == 0
                || l.StartsWith("+;") && new[] { "16", "18", "215" }.Contains(l.Split(';')[2])).ToList();
        }

        // A project is opened, the options of an interface are changed in the input definition and
        // the project is saved: the option and display lines hold the changes, and opening and
        // saving the project again keeps them.
        [Theory]
        [MemberData(nameof(Edits))]
        public void ChangedOptionsAreSavedAndOpenedAgain(Kind kind, Action<InputInterface> edit, string[] expected)
        {
            // The project is disposed at the end of the using block.
            using (var project = new Installation())
            {
                // These keys are the ones the OLED and digital-input edits refer to, so they must
                // exist in the project before any edit.
                project.Table.Sensors.Add(SensorKey, new TTSensor("Living", 1, 3));
                project.Table.audiozones.Add(AudioZoneKey, new TTAudioZone("Kitchen", 1, 2));
                InputInterface created = project.Add((int)kind);
                // The name "Panel" shows up in the expected "Display on Panel" lines.
                created.Name = "Panel";
                // The edit goes to an interface opened from saved lines rather than to the one
                // just created, so the load path is covered as well.
                InputInterface opened = project.Open(project.Save(created));

                edit(opened);
                List<string> saved = OptionAndDisplayLines(project.Save(opened));
                // A full save, open and save again must give the same kept lines as the first
                // save.
                List<string> savedAgain = OptionAndDisplayLines(project.Save(project.Open(project.Save(opened))));

                // Skip(1) leaves out the first kept line, so only the lines after it are compared
                // with the row.
                Assert.Equal(expected, saved.Skip(1));
                Assert.Equal(saved, savedAgain);
            }
        }
    }
}
