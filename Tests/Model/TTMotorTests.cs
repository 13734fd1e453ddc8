using System;
using System.IO;
using System.Linq;
using System.Text;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using Xunit;

namespace Tests.Model
{
    public class TTMotorTests
    {
        private const int CENTRAL_UNIT = 2;

        // The "+" line of a motor with index 2 on its interface, load 7, name and power.
        private const string DEFINITION = "+;2;103;7;Blind;150";

        // Room, icon, type (venetian blind), zero and hundred text, arrow towards zero, run times
        // up and down, inverted, level indication, corrections, sun position, action delay and
        // hold time, wind position and hold time, axis diameter, area, up and down position, slat
        // time, automatic run-time adjustment.
        private const string OPTIONS = "o;3;6;1;Up;Down;1;45;50;True;1;2;3;70;120;600;10;900;40;250;5;95;1500;False";

        private static readonly string[] FUNCTION_SETS =
        {
            "-;s;20;2;5;0;255;0;False",
            "-;w;20;2;6;0;255;0;False",
            "-;z;52;2;11;0;255;0;False",
            "-;h;52;2;12;0;255;0;False",
        };

        // The motor as IniReader builds it from local.ini: the "+" line makes the motor of the
        // interface kind on the interface's central unit, the lines after it are its own.
        private static TTMotor Read(int kind, params string[] lines)
        {
            DoipTable table = new DoipTable(DoipTable.TYPE_MICROS);
            TTMotor motor = TTMotor.CreateMotor((Interfaces)kind);
            motor.InitFromNbt(lines[0], 3);
            motor.Centrale = CENTRAL_UNIT;
            foreach (string line in lines.Skip(1))
                motor.ProcesLineFromNbt(table, line, 3);
            return motor;
        }

        // The lines IniWriter writes for the motor at this index of its interface, between the
        // TTHIF lines of local.ini.
        private static string[] Write(TTMotor motor, int index)
        {
            string file = Path.GetTempFileName();
            try
            {
                NbtStreamWriter writer = new NbtStreamWriter(file);
                motor.SetMotorIndexOnInterface(index);
                motor.WriteToNbt(writer, new DoipTable(DoipTable.TYPE_MICROS));
                writer.Finish();
                string[] lines = File.ReadAllLines(file, Encoding.Unicode);
                Assert.Equal("TTHIF", lines.First());
                Assert.Equal("TTHIF", lines.Last());
                return lines.Skip(1).Take(lines.Length - 2).ToArray();
            }
            finally
            {
                File.Delete(file);
            }
        }

        // TDS13524 and TDS13525 motors keep fixed run times, TDS13526 motors adjust them; each
        // reads its option line and writes it back unchanged.
        [Theory]
        [InlineData(201, false)]
        [InlineData(202, false)]
        [InlineData(206, true)]
        public void AMotorWritesBackTheLinesItWasReadFrom(int kind, bool adjustableRunTimes)
        {
            string[] lines = new[] { DEFINITION, OPTIONS }.Concat(FUNCTION_SETS).ToArray();

            TTMotor motor = Read(kind, lines);

            Assert.Equal(adjustableRunTimes, motor.CanAdjustRuntimes);
            Assert.True(new TTAdres(CENTRAL_UNIT, 6, 7).Equals(motor.mAdres));
            Assert.True(motor.mMotorType.HasSlats);
            Assert.Equal(lines, Write(motor, 2));
        }

        // An option line of an older version lacks the fields added since (slat time and run-time
        // adjustment, then the up and down positions): the motor keeps their defaults and writes
        // the line of the current version.
        [Theory]
        [InlineData("o;3;6;1;Up;Down;1;45;50;True;1;2;3;70;120;600;10;900;40;250;1500;False",
                    "o;3;6;1;Up;Down;1;45;50;True;1;2;3;70;120;600;10;900;40;250;0;100;1500;False")]
        [InlineData("o;3;6;1;Up;Down;1;45;50;True;1;2;3;70;120;600;10;900;40;250",
                    "o;3;6;1;Up;Down;1;45;50;True;1;2;3;70;120;600;10;900;40;250;0;100;0;True")]
        public void AnOlderOptionLineIsReadWithTheDefaultsOfTheMissingFields(string stored, string written)
        {
            TTMotor motor = Read(206, DEFINITION, stored);

            Assert.Equal(new[] { DEFINITION, written }, Write(motor, 2));
        }

        [Fact]
        public void AMotorWithoutANameReadsBackWithoutOne()
        {
            TTMotor motor = Read(206, "+;0;103;4;x;0", OPTIONS);
            motor.Name = "";

            Assert.Equal("", Read(206, Write(motor, 0)).Name);
        }
    }
}
