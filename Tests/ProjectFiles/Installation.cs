using System;
using System.Drawing;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.users;
using NBTTABLE;

namespace Tests.ProjectFiles
{
    /// <summary>
    /// A small installation made the way the program's editors make one: two central units, a
    /// relay and a dimmer interface, a push-button interface, a sensor interface (a temperature
    /// zone and a pulse counter), fifteen blinds driven from an OLED panel and an unnamed motor, a
    /// room, moods and functions, clock lines, users and a GUI with a page whose items switch the
    /// relay and show the temperature.
    /// </summary>
    static class Installation
    {
        public const string GuiName = "Living GUI";

        public static DoipTableManager Make()
        {
            DoipTableManager manager = new DoipTableManager();
            DoipTable table = new DoipTable(DoipTable.TYPE_MICROS);
            manager.DoipTable = table;
            table.InitTabel();

            CentralUnit a = table.Centrales[1];
            a.SerialNumber = "123456789";
            a.MacAdres = "00:11:22:33:44:55";
            a.IpAdres = "127.0.0.1";
            table.Centrales.Add(2, new CentralUnit(2, DoipTable.TYPE_MICROS, "Central unit B", "987654321", "00:11:22:33:44:66", "127.0.0.2", 55955, 0));

            table.rooms.Add(1, new Room("Living", 0, new int[5]));

            // Relays and dimmers on central A, bus 1.
            OutputInterface relays = new OutputInterface("Relays", 151, new BusAdres(1, 1, 101), 1, 0, 0, 0);
            relays.mRelays.Add(0, new TTRelay("Ceiling", 2, 1, 1, 1, 60));
            relays.mRelays.Add(1, new TTRelay("Socket", 3, 1, 1, 2, 100));
            table.ointerfaces.Add(relays.Address.GetHashCode(), relays);
            OutputInterface dimmers = new OutputInterface("Dimmers", 155, new BusAdres(1, 1, 102), 0, 1, 0, 0);
            dimmers.mDimmers.Add(0, new TTDimmer("Spots", 4, 1, 1, 1, 40, false, 10));
            table.ointerfaces.Add(dimmers.Address.GetHashCode(), dimmers);

            // Push buttons: input 0 toggles the ceiling light, long press dims the spots.
            InputInterface buttons = table.CreateInterface((int)Interfaces.DIGITALINPUT, a);
            buttons.Name = "Hall buttons";
            buttons.SetFncSet(buttons.GetButtons().Keys[0], true, new TTFncSet((byte)Functions.RELAY, 1, 1, 2, 0, 0), table);
            buttons.SetFncSet(buttons.GetButtons().Keys[0], false, new TTFncSet((byte)Functions.DIMMER, 1, 1, 2, 60, 0), table);
            table.InputInterfaces.Add(buttons.Address.GetHashCode(), buttons);

            // Sensor interface: a temperature zone and a pulse counter with fractional factors.
            InputInterface sensors = table.CreateInterface((int)Interfaces.TS_8_AI, a);
            sensors.Name = "Climate";
            TTSensor temperature = new TTSensor("Living temperature", 1, (short)sensors.SensStart);
            temperature.SetType(1);
            temperature.SetDay(21.5f);
            temperature.SetNight(17f);
            temperature.SetStandby(1.5f);
            temperature.SetCoolingNight(26f);
            temperature.Room.Add(1);
            // The sensor form gives a zone that follows the installation's heating and cooling
            // types the installation's types.
            temperature.UseDefaultHeatingType = true;
            temperature.HeatingSystemType = table.GlbVar.verwarming;
            temperature.UseDeafultCoolingType = true;
            temperature.CoolingSystemType = table.GlbVar.koeling;
            table.Sensors.Add(temperature.GetHashCode(), temperature);
            sensors.Sensors.Add(temperature.GetHashCode(), 0);
            TTSensor meter = new TTSensor("Water meter", 1, (short)(sensors.SensStart + 1));
            meter.SetType(8);
            meter.PulseCountPerTotalUnit = 2.5f;
            meter.RTUnitsPerTotalUnit = 0.25f;
            meter.mUnit = "m3";
            meter.mRTUnit = "l/h";
            table.Sensors.Add(meter.GetHashCode(), meter);
            sensors.Sensors.Add(meter.GetHashCode(), 1);
            table.InputInterfaces.Add(sensors.Address.GetHashCode(), sensors);

            // Fifteen blinds on four motor interfaces (TDS13524), each blind type with end texts of
            // its own, driven from pages 1 and 4 of a kitchen OLED panel.
            AURUS_OLED_Interface panel = (AURUS_OLED_Interface)table.CreateInterface((int)Interfaces.AURUS_OLED_1, a);
            panel.Name = "Kitchen panel";
            table.InputInterfaces.Add(panel.Address.GetHashCode(), panel);
            for (int m = 0; m < 15; m++)
            {
                if (m % 4 == 0)
                    table.ointerfaces.Add(new BusAdres(1, 1, 103 + m / 4).GetHashCode(), new OutputInterface("Motors " + (m / 4 + 1), 201, new BusAdres(1, 1, 103 + m / 4), 0, 0, m + 1, 0));
                TTMotor blind = TTMotor.CreateMotor((Interfaces)201);
                blind.Name = "Blind " + (m + 1);
                blind.Centrale = 1;
                blind.Load = (short)(m + 1);
                blind.mMotorType = new MotorType(MotorType.MotorTypes.ROLLER_SHUTTER, "Up " + (m + 1), "Down " + (m + 1), Arrows.ARROW_UP);
                table.ointerfaces[new BusAdres(1, 1, 103 + m / 4).GetHashCode()].mMotors.Add(m % 4, blind);
                panel.SetFncSet(m < 8 ? m : 24 + m - 8, true, new TTFncSet(6, (short)(m + 1), 1, 0, 0, 0), table);
            }
            // FormInputDef's OK
            panel.CheckRemoveExtraFunctions();
            // The dialog makes four motors an interface: the last one is left without name.
            TTMotor unnamed = TTMotor.CreateMotor((Interfaces)201);
            unnamed.Centrale = 1;
            unnamed.Load = 16;
            table.ointerfaces[new BusAdres(1, 1, 106).GetHashCode()].mMotors.Add(3, unnamed);
            // the OLED icon library shipped beside the program, loaded as the program does at start
            new be.cyladex.oledtable.oledtable.OLEDLibrary().OLEDInit(AppDomain.CurrentDomain.BaseDirectory);

            // Functions: a local mood, a timed function, a flag and a general mood.
            TTLocalMood mood = new TTLocalMood("Evening", table.GetNextFunctionAdress(8, 0), 8);
            mood.mOutput[0] = new TTFncSet((byte)Functions.RELAY, 1, 1, 1, 0, 0);
            mood.mOutput[1] = new TTFncSet((byte)Functions.DIMMER, 1, 1, 2, 40, 0);
            mood.Room = 1;
            table.localmoods.Add(mood.Load, mood);
            TTTimedFnc stairs = new TTTimedFnc("Stairs", table.GetNextFunctionAdress(5, 0), new TTFncSet((byte)Functions.RELAY, 2, 1, 1, 0, 0), 90, 1, 2);
            table.timedfncs.Add(stairs.Load, stairs);
            TTFlag away = new TTFlag("Away", table.GetNextFunctionAdress(15, 0), 1, 5);
            table.flags.Add(away.Load, away);
            // A general mood as its dialog keeps one: the ceiling on, the spots (the last dimmer)
            // at 40 %.
            TTGeneralMood dinner = new TTGeneralMood("Dinner", 1, table.GetNextFunctionAdress(10, 1), false);
            dinner.SetRlvl(1, 100, 1);
            dinner.SetDlvl(1, 40, 1);
            table.generalmoods.Add(dinner.Load, dinner);

            // Clock lines on central A: the mood at 7:05 on weekdays, the socket off at 23:30.
            table.clocks.Add(0, new TTClockLine(new DateTime(2024, 3, 5, 7, 5, 0), new TTFncSet(8, mood.Load, 0, 1, 0, 0), 0, 0, 0, 0x3E, 1, 1, true, "Wake up"));
            table.clocks.Add(1, new TTClockLine(new DateTime(2024, 3, 5, 23, 30, 0), new TTFncSet((byte)Functions.RELAY, 2, 1, 0, 0, 0), 0, 0, 0, 0x7F, 1, 2, false, "Night"));
            table.RecalculateClocks();

            // Users: a group without password and two users, one with a card that opens the
            // door at any time (a rule without schedule).
            table.users.Groups.Add(new UserGroup(1, "Family", ""));
            table.users.Users.Add(new User("Anna", 1, UserTable.GetEncrypted("4321"), 0));
            User bert = new User("Bert", UserTable.NO_GROUP, UserTable.GetEncrypted("9999"), 123456);
            bert.AccessRules.Add(new AccessRule(new BusAdres(1, 1, 10), true, null, null));
            table.users.Users.Add(bert);

            // A touch-panel GUI with one page: the ceiling light and the temperature.
            DoipGuiTable gui = new DoipGuiTable(GuiName, GuiType.CityTouch);
            gui.mKey = 7;
            GuiPage page = new GuiPage(0, "Living");
            page.mBackColor = Color.FromArgb(10, 20, 30);
            GuiButton light = new GuiButton(new TTFncSet((byte)Functions.RELAY, 1, 1, 2, 0, 0), 3);
            light.ButtonText = "Ceiling";
            light.Location = new Point(10, 20);
            page.mItems.Add(light);
            GuiButton climate = new GuiButton(new TTFncSet((byte)Functions.SENSOR_MOMX, (short)temperature.Load, 1, 0, 0, 0), 5);
            climate.ButtonText = "Temperature";
            climate.Location = new Point(100, 20);
            page.mItems.Add(climate);
            gui.mPages.Add(page);
            table.AddGUI(gui);

            return manager;
        }
    }
}
