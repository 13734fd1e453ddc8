/*
 * Tests TTFncSet, a function set read from and written to semicolon-separated project lines. A
 * line is split on ';' and passed to the reading constructor together with a flag, called hack
 * here, that changes how some functions are read. WriteToNbt writes the set back through a
 * StreamWriter, and Write returns that text without its line ending. Fill lets the test lines name
 * enum constants instead of numbers, so the expectations follow the enum values. Further tests
 * cover condition cycling, which sets show a condition, and the extra function set.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using Xunit;

namespace Tests.Nbtbase
{
    public class TTFncSetTests
    {
        private static string Write(TTFncSet set, char type)
        {
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                // WriteToNbt reports whether it wrote anything; disposing the writer flushes its
                // buffer before the stream is read.
                Assert.True(set.WriteToNbt(writer, type));
            }
            // MemoryStream.ToArray still works after the writer has closed the stream.
            return System.Text.Encoding.UTF8.GetString(stream.ToArray()).TrimEnd('\r', '\n');
        }

        // Puts the value of a named constant in place of each {NAME} in a project line.
        private static string Fill(string template)
        {
            // Each name is tried in Functions, then ActionMask, then FunctionSelectorActions, so a
            // name defined in more than one takes the first type's value; an unknown name throws
            // with the placeholder text, such as {AXC}, as its message.
            return Regex.Replace(template, @"\{(\w+)\}", m =>
            {
                foreach (var type in new[] { typeof(Functions), typeof(ActionMask), typeof(FunctionSelectorActions) })
                    if (Enum.IsDefined(type, m.Groups[1].Value))
                        return Convert.ToByte(Enum.Parse(type, m.Groups[1].Value)).ToString();
                throw new ArgumentException(m.Value);
            });
        }

        [Fact]
        public void ReadsAProjectLineAndWritesTheSameLineBack()
        {
            const string line = "-;s;1;2;12;3;255;0;False;4;5";
            // After the leading dash, the type and the function, the next two numbers are the
            // central (2) and the load (12); the fields after the False flag, 4 and 5, become
            // Data, and the line written as 's' matches the input exactly.
            var set = new TTFncSet(line.Split(';'), true);

            Assert.Equal(2, set.mCentrale);
            Assert.Equal(12, set.Load);
            Assert.Equal(new byte[] { 4, 5 }, set.Data);
            Assert.Equal(line, Write(set, 's'));
        }

        // Each stored form is read into its working form (function;load;action;level) and written
        // back unchanged.
        [Theory]
        [InlineData("-;f;{APSIGNAL};0;0;7;255;0;False", true, "{APSIGNAL};7;0;255")]
        [InlineData("-;f;{Motion};1;4;3;255;0;False", true, "{INF};4;3;255")]
        [InlineData("-;f;{AXC};2;5;1;255;0;False", true, "{AXC};8197;1;255")]
        [InlineData("-;f;{AXC};2;5;1;255;0;False", false, "{AXC};5;1;255")]
        [InlineData("-;f;{GS};2;5;1;255;0;False", false, "{GS};8197;1;255")]
        [InlineData("-;f;{MORE};0;3;40;255;0;False", true, "{MORE};3;0;40")]
        [InlineData("-;f;{AUDREG};0;5;{ACTPREP};0;0;False;7;9", true, "{AUDREG};5;7;9")]
        [InlineData("-;f;{FNCSEL};1;5;{ACTPREP};255;0;False;{MFNCSEL};0;40", true, "{AUDREG};5;{ACTPREP};40")]
        public void ReadAndWriteConversionsInvertEachOther(string stored, bool hack, string working)
        {
            // The same AXC line reads load 5 as 8197 with the flag true and as 5 with false, while
            // GS gives 8197 even with false; Motion reads as INF and FNCSEL with MFNCSEL reads as
            // AUDREG, yet every line writes back to its stored text.
            string line = Fill(stored);
            var set = new TTFncSet(line.Split(';'), hack);

            // The working form is compared as function;load;action;level, built from the public
            // fields.
            Assert.Equal(Fill(working), set.mFnc + ";" + set.Load + ";" + set.Act + ";" + set.Lvl);
            Assert.Equal(line, Write(set, 'f'));
        }

        // Older stored forms are read once and written in the current form.
        [Theory]
        [InlineData("-;f;{BUTTON};0;3;{ACTON};255;0;False", "-;f;{ACTON};0;3;0;255;0;False")]
        [InlineData("-;f;{LOGCOUNTERS};0;1;0;255;0;False", "-;f;{LOGCOUNTERS};0;2;1;255;0;False")]
        [InlineData("-;f;{TRANS};0;3;0;255;0;False;1;2;3", "-;f;{TRANS};0;3;0;255;0;False;0;1;2;3")]
        [InlineData("-;f;{AV_ZONE};0;3;{ACTAUDIO};200;7;False", "-;f;{AV_ZONE};0;3;{ACTAUDIO};0;0;False;7;200;0")]
        public void OlderStoredFormsAreWrittenInTheCurrentForm(string stored, string written)
        {
            // Read with the flag true and written as 'f': BUTTON becomes ACTON, LOGCOUNTERS load 1
            // becomes load 2 with action 1, TRANS gains a 0 before its data, and AV_ZONE moves 200
            // and 7 out of the fields before the flag into data as 7, 200, 0.
            Assert.Equal(Fill(written), Write(new TTFncSet(Fill(stored).Split(';'), true), 'f'));
        }

        [Fact]
        public void ABadLineLeavesTheDefaultsAndWritesNothing()
        {
            // Every field up to the auto-filled flag parses; the flag does not.
            var set = new TTFncSet("-;f;1;2;12;3;255;0;maybe".Split(';'), true);

            // When the parse fails, there is no device, the load stays at FILTEREMPTYNUMBERS, and
            // WriteToNbt then returns false without writing a single byte.
            Assert.False(set.HasDevice());
            Assert.Equal(ProgrammingConstants.FILTEREMPTYNUMBERS, set.Load);
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                Assert.False(set.WriteToNbt(writer, 'f'));
            }
            Assert.Empty(stream.ToArray());
        }

        [Fact]
        public void NextConditionCyclesThroughTheConditionsAndWraps()
        {
            // The first NextCondtion call on a new INPUT set already shows =, and the sixth call
            // shows = again, so the cycle has five conditions.
            var set = new TTFncSet((byte)Functions.INPUT, 1, 0);
            var shown = new string[6];
            for (int i = 0; i < shown.Length; i++)
            {
                set.NextCondtion();
                shown[i] = set.ConditionString;
            }
            Assert.Equal(new[] { "=", ">", "<", ">=", "<=", "=" }, shown);
        }

        [Theory]
        [InlineData(Functions.INPUT, ActionMask.ActEMPTY, true)]
        [InlineData(Functions.OVERRIDE, ActionMask.ActEMPTY, true)]
        [InlineData(Functions.AXC, ActionMask.ACTOVER, true)]
        [InlineData(Functions.AXC, (ActionMask)GAActions.ACTOVRGL, true)]
        [InlineData(Functions.AXC, ActionMask.ActEMPTY, false)]
        [InlineData(Functions.INFRARED, ActionMask.ACTLEARN100, true)]
        [InlineData(Functions.INF, ActionMask.ACTSEND, true)]
        [InlineData(Functions.RELAY, ActionMask.ActEMPTY, false)]
        public void OnlyConditionSetsShowTheirCondition(Functions fnc, ActionMask act, bool takesCondition)
        {
            // Every set gets an EQUAL condition in its data, but EnableCondition and a non-empty
            // ConditionString appear only for the pairs marked true: AXC only with an override
            // action, and never for RELAY.
            var set = new TTFncSet((byte)fnc, 1, 0, (byte)act, 0, 0, new byte[] { (byte)Conditions.EQUAL });

            Assert.Equal(takesCondition, set.EnableCondition);
            Assert.Equal(takesCondition ? "=" : "", set.ConditionString);
        }

        [Fact]
        public void TheExtraFunctionSetComesBackAsItWasSet()
        {
            var set = new TTFncSet((byte)Functions.RELAY, 1, 0, 0, 0, 0);
            // The extra set is given central 3, function SENSOR and the 16-bit load 0x1234, and
            // GetExtraFncSet must rebuild exactly these.
            set.SetExtraFunctionSet(3, (byte)Functions.SENSOR, 0x1234);

            TTFncSet extra = set.GetExtraFncSet();

            Assert.Equal((byte)Functions.SENSOR, extra.mFnc);
            Assert.Equal(3, extra.mCentrale);
            Assert.Equal(0x1234, extra.Load);

            // Once Data is replaced by a single byte, GetExtraFncSet returns a set whose function
            // is EMPTY.
            set.Data = new byte[] { 1 };
            Assert.Equal((byte)Functions.EMPTY, set.GetExtraFncSet().mFnc);
        }
    }
}
