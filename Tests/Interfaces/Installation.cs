using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;

namespace Tests.InterfacesTests
{
    /// <summary>
    /// A new MICROS project (central unit 1) with its table manager and a work folder, saved and
    /// opened interface by interface the way the project writer and reader do it.
    /// </summary>
    public sealed class Installation : IDisposable
    {
        public readonly DoipTable Table = new DoipTable(DoipTable.TYPE_MICROS);
        public readonly DoipTableManager Manager = new DoipTableManager();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "interfaces-" + Guid.NewGuid().ToString("N"));

        public Installation()
        {
            Manager.DoipTable = Table;
            Table.InitTabel();
            Directory.CreateDirectory(Folder);
        }

        /// <summary>A new interface of the kind at its first free address, added to the table.</summary>
        public InputInterface Add(int kind)
        {
            InputInterface created = Table.CreateInterface(kind, Table.Centrales[1]);
            Table.InputInterfaces.Add(created.Address.GetHashCode(), created);
            return created;
        }

        /// <summary>
        /// Writes the interface as the project writer (Ini) or the transmit writer (Micros) does:
        /// its interface data, then its lines in local.ini. Gives the lines.
        /// </summary>
        public List<string> Save(InputInterface inputInterface, GuiWriteLocation location = GuiWriteLocation.Ini)
        {
            Xunit.Assert.True(inputInterface.WriteInterfaceData(Manager, (int)location, Folder));
            string file = Path.Combine(Folder, "local.ini");
            var writer = new NbtStreamWriter(file);
            inputInterface.WriteToNbt(writer, Table);
            writer.Finish();
            return File.ReadAllLines(file, Encoding.Unicode).ToList();
        }

        /// <summary>
        /// Reads saved lines back as the project reader does: the "I" line makes the interface,
        /// the "o" lines go to it, the "-" lines after a button's "+" line (function 52) to that
        /// button, then its interface data file is read; the interface takes the place of the
        /// saved one in the table.
        /// </summary>
        public InputInterface Open(List<string> lines)
        {
            string[] i = lines.First(l => l.StartsWith("I;")).Split(';');
            var address = new BusAdres(int.Parse(i[3]), int.Parse(i[4]), int.Parse(i[5]));
            InputInterface opened = InputInterface.CreateInputInterface(i[2], int.Parse(i[1]), address,
                int.Parse(i[9]), int.Parse(i[10]), int.Parse(i[11]), int.Parse(i[12]), int.Parse(i[13]));
            TTButton button = null;
            foreach (string line in lines)
            {
                string[] f = line.Split(';');
                if (f[0] == "+")
                    button = f[2] == "52" ? opened.GetButtonAtIndex(int.Parse(f[1])) : null;
                else if (f[0] == "o")
                    opened.ProcesLineFromNbt(Table, line, 3);
                else if (f[0] == "-" && button != null)
                {
                    var set = new TTFncSet(f, true);
                    if (f[1] == "k")
                        button.SetSFncSet(set);
                    else if (f[1] == "e")
                        button.ExtraShort = set;
                    else if (f[1] == "f")
                        button.ExtraLong = set;
                    else
                        button.SetLFncSet(set);
                }
            }
            string data = Path.Combine(Folder, Interface.INTERFACE_DATA_FILE_PREFIX + address.GetHashCode() + ".xml");
            if (File.Exists(data))
                opened.ReadInterfaceData(data);
            Table.InputInterfaces[address.GetHashCode()] = opened;
            return opened;
        }

        /// <summary>The interface data a transmit (Save with Micros) sends to the central unit.</summary>
        public byte[] Sent(InputInterface inputInterface)
        {
            return File.ReadAllBytes(Path.Combine(Folder, "download", Interface.INTERFACE_DATA_FILE_PREFIX + inputInterface.Address.GetHashCode() + ".bin"));
        }

        public void Dispose()
        {
            Manager.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
