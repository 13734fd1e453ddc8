using System.IO;
using System.Text;
using be.cyladex.irtable.communication;
using be.cyladex.irtable.Exceptions;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.constants;
using Xunit;

namespace Tests.IrTable
{
    public class SerialTypeTests
    {
        private static string Setup(SerialTypeAV type)
        {
            var text = new MemoryStream();
            var w = new StreamWriter(text);
            type.WriteSetup(w, "BRAND", type.mName);
            w.Flush();
            return Encoding.UTF8.GetString(text.ToArray()).TrimEnd('\r', '\n');
        }

        // The SETUP line of the IR database for the amplifier's own serial fields, an IP
        // amplifier (port and driver), an IR source and an RS232 source.
        [Theory]
        [InlineData("amp rs232", "SETUP;BRAND;amp rs232;ASCII;AMP;;;;;;12;4;5;1;1;3;0;4;8;0;1;2;0;2;13")]
        [InlineData("amp ip", "SETUP;BRAND;amp ip;IPHEX;AMP;;;;;;12;0;4001;3;9;0;0;2;4;;0;0;0;0;10")]
        [InlineData("src ir", "SETUP;BRAND;src ir;IR;SRC;;;;;;12;5;0;0;0;0;0;0;3;0;0;0;0;0;0")]
        [InlineData("src rs232", "SETUP;BRAND;src rs232;HEX;SRC;;;;;;12;4;6;0;0;2;0;0;1;0;0;1;0;3;4")]
        public void SetupLineHoldsTheTypesSettings(string name, string line)
        {
            SerialTypeAV type = null;
            switch (name)
            {
                case "amp rs232":
                    type = SerialTypeAV.CreateSerialTypeAV(name, "ASCII", 4, 5, 1, 1, 3, 4, 8, 0, 1, 2, 0, false, "AMP", 2, 13);
                    break;
                case "amp ip":
                    type = SerialTypeAV.CreateSerialTypeAV(name, "IPHEX", "AMP", "4001", 3, 9, 2, 4, 0, 0, 0, false, new byte[] { 0 }, new byte[] { 10 });
                    break;
                case "src ir":
                    type = new SerialTypeSource(name, CarrierType.IR);
                    type.SetCounts(0, 3, 0);
                    break;
                case "src rs232":
                    type = SerialTypeAV.CreateSerialTypeAV(name, "HEX", 4, 6, 0, 0, 2, 0, 1, 0, 0, 1, 0, false, "SRC", 3, 4);
                    break;
            }

            Assert.Equal(line, Setup(type));
        }

        // FncSelector asks for the zone's volume codes by the AUDIO actions (the same values as
        // VOL_UP/VOL_DOWN/SOURCE_VOL_SET) and a zero-based zone; a device with only press/release
        // codes still gets one. The code's parts come by number, the wait part with its pause.
        [Fact]
        public void ZoneCodeIsFoundByActionNameAndNumberWithItsParts()
        {
            var amp = new SerialTypeAmplifier("AVR", "ASCII", 4, 5, 0, 0, 0, 2, 0, 0, 0, 0, false, 0, 0);
            SerialCode start = amp.AddSerialCode("VOLUME UP START", "AMP", "2");
            start.AddSerialCodePart(amp.SerialOutputType, "SND", 1, Encoding.ASCII.GetBytes("MV+"), true);
            start.AddSerialCodePart(amp.SerialOutputType, "WAIT", 2, new byte[] { 0xB4, 0x0A }, true);
            amp.AddSerialCode("VOLUME SET 40", "AMP", "2").AddSerialCodePart(amp.SerialOutputType, "SND", 1, Encoding.ASCII.GetBytes("MV40"), true);
            amp.AddSerialCode("VOLUME SET 20", "AMP", "2").AddSerialCodePart(amp.SerialOutputType, "SND", 1, Encoding.ASCII.GetBytes("MV20"), true);

            Assert.Same(start, amp.GetZoneCodeFor(Actions.AUDIOUP, 1, true));
            Assert.Null(amp.GetZoneCodeFor(Actions.AUDIOUP, 0, true));
            Assert.Equal("VOLUME SET 20", amp.GetZoneCodeFor(Actions.AUDIO_VOL_SET, 2, false).mName);
            Assert.Equal("MV+", Encoding.ASCII.GetString(amp.GetSerialCodePartAMP("VOLUME UP START", 2, 1).GetCodeBytes()));
            SerialCodePart wait = amp.GetSerialCodePartAMP("VOLUME UP START", 2, 2);
            Assert.True(wait.IsWaitCode);
            Assert.Equal(500, start.GetTimeForSerialCodePart(2));
            Assert.Null(amp.GetSerialCodePartSRC("VOLUME UP START", 2, 1));
        }

        // The code editor's tabs: one per zone with the all-off code (when the amplifier has it)
        // and the amplifier's codes, then one per source with the source codes that the source
        // actions look up.
        [Fact]
        public void CodeCollectionsOfferEveryZoneAndSourceCode()
        {
            var amp = new SerialTypeAmplifier("AVR", "ASCII", 4, 5, 0, 1, 0, 2, 1, 0, 0, 0, false, 0, 0);

            var tabs = amp.GetCodeCollectionList();

            Assert.Equal(new[] { "Amplifier 1", "Amplifier 2", "Source 1" }, tabs.ConvertAll(t => t.Name));
            Assert.Equal(new byte[] { 1, 2, 1 }, tabs.ConvertAll(t => t.Index));
            CodeDescription first = tabs[1].CodeDescriptions[0];
            Assert.Equal("ALL ZONES OFF", first.Name);
            Assert.Equal("AMP", first.DeviceType);
            Assert.Contains(tabs[1].CodeDescriptions, d => d.Name == "VOLUME DOWN STOP");
            Assert.DoesNotContain(tabs[1].CodeDescriptions, d => d.Name == "PLAY");
            Assert.All(tabs[2].CodeDescriptions, d => Assert.Equal("SRC", d.DeviceType));
            CodeDescription preset = tabs[2].CodeDescriptions.Find(d => d.Name == "PRESET 0");
            amp.AddSerialCode(preset.Name, preset.DeviceType, "1");
            Assert.Same(amp.mSerialCodes[0], amp.GetSourceCodeForAction(Actions.SRC_PRESET_1, 1, false));
        }

        // Asking for a part a code does not have is an error, not a missing code.
        [Fact]
        public void MissingCodePartIsAnError()
        {
            var amp = new SerialTypeAmplifier("AVR", CarrierType.RS232);
            amp.AddSerialCode("MUTE", "AMP", "1").AddSerialCodePart(amp.SerialOutputType, "SND", 1, new byte[] { 7 }, true);

            Assert.Throws<NoSuchCodePartException>(() => amp.GetSerialCodePartAMP("MUTE", 1, 2));
            Assert.False(amp.GetSerialCode("MUTE", 1, false).HasCodeForNr(2));
        }

        // A part over 253 bytes is refused before anything is sent to the flasher (whose port is
        // not even open here).
        [Fact]
        public void CodeTooLongForTheFlasherIsRefused()
        {
            var code = new SerialCode("PLAY", "SRC", 1);
            code.AddSerialCodePart(SerialOutputType.TDS14042, "SND", 1, new byte[254], true);

            Assert.Throws<CodeTooLongException>(() => code.TestCodeOnFlasher(1, new ClsCom(), CarrierType.KHZ_36));
        }

        // Pasted IR codes in hex: pairs of hex digits, spaces allowed; anything else is refused
        // with a message.
        [Theory]
        [InlineData("0a 1B\r\nff", new byte[] { 0x0A, 0x1B, 0xFF })]
        [InlineData("0A1", null)]
        [InlineData("0G", null)]
        [InlineData("", null)]
        public void HexTextGivesTheIrCodeOrIsRefused(string text, byte[] expected)
        {
            var code = new SerialCode("PLAY", "SRC", 1);
            if (expected == null)
                Assert.NotEmpty(Assert.Throws<InvalidClipBoardDataException>(() => code.GetIRCodeFromHexString(text)).Message);
            else
                Assert.Equal(expected, code.GetIRCodeFromHexString(text));
        }

        // FrmRecord's CR/LF boxes: they show whether every send part ends with CR and LF, and on
        // saving every send part gets exactly the checked terminators; waits are left alone.
        [Fact]
        public void CarriageReturnAndLineFeedFollowTheBoxes()
        {
            var code = new SerialCode("POWER", "OTH", 1);
            code.AddSerialCodePart(SerialOutputType.TDS14042, "SND", 1, Encoding.ASCII.GetBytes("PWON\r\n"), true);
            code.AddSerialCodePart(SerialOutputType.TDS14042, "WAIT", 2, new byte[] { 0xB4, 0x02 }, true);
            code.AddSerialCodePart(SerialOutputType.TDS14042, "SND", 3, Encoding.ASCII.GetBytes("MUOFF\r"), true);
            bool cr = true, lf = true;

            code.GetCarriageReturnAndLineFeed(ref cr, ref lf);
            Assert.True(cr);
            Assert.False(lf);

            code.CheckCarriageReturnAndLineFeed(true, true);
            cr = lf = true;
            code.GetCarriageReturnAndLineFeed(ref cr, ref lf);
            Assert.True(cr && lf);
            Assert.Equal("MUOFF\r\n", Encoding.ASCII.GetString(code.GetBytesForSerialCodePart(3)));

            code.CheckCarriageReturnAndLineFeed(false, false);
            Assert.Equal("PWON", Encoding.ASCII.GetString(code.GetBytesForSerialCodePart(1)));
            Assert.Equal(new byte[] { 0xB4, 0x02 }, code.GetBytesForSerialCodePart(2));
        }

        // FrmRecord's chain editing: a part added above another takes its number and pushes the
        // rest down; deleting a part pulls the rest up.
        [Fact]
        public void AddingAndDeletingPartsRenumbersTheChain()
        {
            var code = new SerialCode("PLAY", "SRC", 1);
            code.AddSerialCodePart(SerialOutputType.TDS14065, "SND", 1, new byte[] { 1 }, true);
            code.AddSerialCodePart(SerialOutputType.TDS14065, "SND", 2, new byte[] { 2 }, true);

            code.AddSerialCodePart(SerialOutputType.TDS14065, "WAIT", 2, new byte[] { 0xB4, 0x14 }, true);
            Assert.Equal("WAIT", code.GetDirectionForSerialCodePart(2));
            Assert.Equal(new byte[] { 2 }, code.GetBytesForSerialCodePart(3));

            code.DeleteCodePart(1);
            Assert.Equal(2, code.GetCodePartCount());
            Assert.Equal(1000, code.GetTimeForSerialCodePart(1));
            Assert.Equal(new byte[] { 2 }, code.GetBytesForSerialCodePart(2));
        }
    }
}
