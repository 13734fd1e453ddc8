namespace be.cyladex.nbtbase.constants
{
    /// <summary>
    /// Interface kinds: the kind number of an input or output interface (Interface.Kind,
    /// GetKind(), the second field of an "I" line in the project file). Kind numbers stay below
    /// 500, the size of ShortNames.IntShort.
    /// The numbers come from the interface catalogue of the interface list (kind with its TDS
    /// product number), the GetTDS of each interface class, ShortNames.IntShort and
    /// ProsoftClass.GetListGroup, and the kind cases of the input definition form. Several parts
    /// of the program name the same kind differently; such second names carry the value of the
    /// first and never stand as two case labels of one switch. Kinds that the code gives no number
    /// are numbered from 300 on.
    /// </summary>
    public enum Interfaces
    {
        /// <summary>
        /// No particular interface: the output load rows keep their icon list
        /// (OutputLoadItem.FillIcons); also the designer default.
        /// </summary>
        ALL = 0,

        // Catalogue kinds.

        /// <summary>
        /// Digital input interface TDS12118 (DigitalInputInterface.GetTDS; FormList catalogue 9).
        /// </summary>
        DIGITALINPUT = 9,
        /// <summary>
        /// Digital/audio input TDS12128 (DigitalInputInterface.GetTDS; catalogue 10).
        /// </summary>
        DIGITAL_AUDIO_INPUT_OLD = 10,
        /// <summary>Analog input TDS12308 (AnalogInputInterface.GetTDS; catalogue 11).</summary>
        TS_8_AI = 11,
        /// <summary>Analog input TDS12304 (AnalogInputInterface.GetTDS; catalogue 12).</summary>
        TS_10_MIX = 12,
        /// <summary>
        /// Audio interface TDS14010, six zones (IRSoftInterface; catalogue 14; FormInputDef case 14
        /// makes 6 audio buttons).
        /// </summary>
        TSU_Audio_Interface = 14,
        /// <summary>
        /// Audio interface TDS14040, one zone (IRSoftInterface; catalogue 15; case 15 makes 1 audio
        /// button).
        /// </summary>
        IR_Soft_1A_Interface = 15,
        /// <summary>
        /// First input part of the 32-input module (image TDS10012I1, name TDS10010I1) (ShortNames
        /// SIN kinds 17-21; FormInputDef case 17, buttons 1-8).
        /// </summary>
        SHUTTER_8I4O_20020 = 17,
        /// <summary>
        /// Second input part of the 32-input module (image TDS10012I2, name TDS10010I2) (case 18,
        /// buttons 9-16).
        /// </summary>
        SHUTTER_8IA2O_21026 = 18,
        /// <summary>
        /// Third input part of the 32-input module (image TDS10012I3, name TDS10010I3) (case 19,
        /// buttons 17-24).
        /// </summary>
        DIGITAL_AUDIO_INPUT = 19,
        /// <summary>
        /// Fourth input part of the 32-input module (image TDS10012I4, name TDS10010I4) (case 20,
        /// buttons 25-32).
        /// </summary>
        AUDIO_INPUT = 20,
        /// <summary>
        /// Analog part of the 32-input module (image TDS10010IA) (SIN kind in the sensor group;
        /// case 21, two sensors).
        /// </summary>
        DIGITAL_INPUT_IA = 21,
        /// <summary>
        /// Audio interface TDS14030 main part, image TDS14030A, 8 inputs and 4 zones (catalogue 22;
        /// case 22).
        /// </summary>
        Audio_IR_Soft_2_Interface = 22,
        /// <summary>
        /// Extra part of TDS14030, image TDS14030B (case 23, 8 inputs; not a bus load).
        /// </summary>
        Audio_IR_Soft_3_Interface = 23,
        /// <summary>
        /// Galaxy alarm interface TDS14020 (GalaxyInputInterface.GetTDS; catalogue 24; the form
        /// gives it the Galaxy tab).
        /// </summary>
        GALAXY_INTERFACE_RJ45 = 24,
        /// <summary>Card reader TDS12140 (CardInputInterface.GetTDS; catalogue 25).</summary>
        CARD_6 = 25,
        /// <summary>
        /// Audio interface TDS14035 main part, image TDS14035A, 4 zones A-D (catalogue 27; case
        /// 27).
        /// </summary>
        Audio_IR_Soft_5_Interface = 27,
        /// <summary>
        /// Extra part of TDS14035, image TDS14035B (case 28, 8 inputs; not a bus load).
        /// </summary>
        Audio_IR_Soft_4_Interface = 28,
        /// <summary>Servus TDS12110 (ServusIllusInterface.GetTDS; catalogue 29).</summary>
        SERVUS_AUDIO = 29,
        /// <summary>
        /// 8-input module TDS12116, first half (DigitalInputInterface.GetTDS; catalogue 30; case
        /// 30).
        /// </summary>
        DIGITAL_INPUT_8I_EXTRA20016 = 30,
        /// <summary>
        /// Second half of TDS12116, the extra interface at the next address (name TDS12116B; case
        /// 31; ShortNames D16).
        /// </summary>
        DIGITAL_INPUT_8I2E_EXTRA20016 = 31,
        /// <summary>Illu touch TDS12061 (ServusIllusInterface.GetTDS; catalogue 32).</summary>
        ILLU_TOUCH = 32,
        /// <summary>Servus touch TDS14050 (ServusIllusInterface.GetTDS; catalogue 33).</summary>
        SERVUS_TOUCH = 33,
        /// <summary>Audio input TDS12127 (DigitalInputInterface.GetTDS; catalogue 34).</summary>
        AUDIO_INPUT_OLD = 34,
        /// <summary>Card reader TDS12142 (CardInputInterface.GetTDS; catalogue 35).</summary>
        CARD_IO = 35,
        /// <summary>Audio interface TDS14041, 8 zones (IRSoftInterface; catalogue 36).</summary>
        Audio_IR_Soft_1E_Interface = 36,
        /// <summary>Audio interface TDS14045, 8 zones (IRSoftInterface; catalogue 37).</summary>
        Audio_RS232_2E_MBED = 37,
        /// <summary>
        /// Audio interface TDS14036 main part, 8 zones A-H (IRSoftInterface; catalogue 40; case
        /// 40).
        /// </summary>
        NBT_Room_Interface = 40,
        /// <summary>
        /// Extra part of TDS14036 at the next address, 7 zones I-O (IRSoftInterface; case 41;
        /// ShortNames BOS).
        /// </summary>
        Audio_RS232_1E_MBED = 41,
        /// <summary>
        /// Airzone interface TDS14060, image TDS14060 (HVACInputInterface; catalogue 42; ShortNames
        /// AIR).
        /// </summary>
        OUTPUT_INTERFACE_4CH = 42,
        /// <summary>
        /// Daikin gateway, 128 zones (HVACInputInterface; ShortNames DAI 45; TDS15200).
        /// </summary>
        HVAC_INTERFACE = 45,
        /// <summary>AV interface TDS14042 (AVSoftInterface.GetTDS; catalogue 46).</summary>
        Interface15260 = 46,
        /// <summary>AURUS panel TDS12021 (AURUSInterface.GetTDS; catalogue 47).</summary>
        AURUS_TP4 = 47,
        /// <summary>
        /// AURUS OLED panel TDS12022 (AURUS_OLED_Interface.GetTDS; catalogue 48; case 48 builds the
        /// OLED pages).
        /// </summary>
        AURUS_OLED_4_S = 48,
        /// <summary>
        /// Mitsubishi gateway, 50 zones (HVACInputInterface, name TDS15200Mitsubishi; ShortNames
        /// MIT 49).
        /// </summary>
        HVAC_INTERFACE_2 = 49,
        /// <summary>AURUS panel TDS12020 (AURUSInterface.GetTDS; catalogue 50).</summary>
        AURUS_TP2 = 50,
        /// <summary>
        /// AURUS TFT panel TDS12064 (AURUS_TFT_Interface.GetTDS; catalogue 51; FncSelector option
        /// 51).
        /// </summary>
        AURUS_TFT = 51,
        /// <summary>
        /// AURUS SENSE TDS12025 with its motion sensor button at index 8
        /// (AURUS_SENSE_Interface.GetTDS; catalogue 52; case 52).
        /// </summary>
        AURUS_4_S = 52,
        /// <summary>AURUS panel TDS12024 (AURUSInterface.GetTDS; catalogue 53).</summary>
        AURUS_TP4r = 53,
        /// <summary>
        /// AURUS temperature panel TDS12026 (AURUS_4_TEMP_Interface.GetTDS; catalogue 54).
        /// </summary>
        AURUS_4_TEMP = 54,
        /// <summary>
        /// First input part of the TDS10009 module, image TDS10009I1 (ShortNames SIN kinds 55-58;
        /// case 55).
        /// </summary>
        SHUTTER_REMOTE = 55,
        /// <summary>Second input part of the TDS10009 module, image TDS10009I2 (case 56).</summary>
        OUTPUT_INTERFACE_8CH = 56,
        /// <summary>
        /// Third input part of the TDS10009 module, image TDS10009I3, four inputs (case 57 makes
        /// four buttons).
        /// </summary>
        SHUTTER_8I8O_20019 = 57,
        /// <summary>
        /// Analog part of the TDS10009 module, image TDS10009O4 (SIN kind in the sensor group; case
        /// 58, two sensors).
        /// </summary>
        SHUTTER_OUTPUT_O4 = 58,
        /// <summary>
        /// IR cookie TDS14065 in HVAC use (catalogue 59 'TDS14065HVAC'; FormInputDef makes 59 for
        /// an air-conditioning device and shows its HVAC type).
        /// </summary>
        Cookie_HVAC_2 = 59,
        /// <summary>
        /// IR cookie TDS14065 in AV use (catalogue 60 'TDS14065AV'; FormInputDef makes 60 for an
        /// HVAC-function device).
        /// </summary>
        IR_Cookie_HVAC = 60,
        /// <summary>AURUS panel TDS12019 (AURUSInterface.GetTDS; catalogue 61).</summary>
        AURUS_TP1 = 61,
        /// <summary>
        /// AURUS OLED+ panel TDS12032 (AURUS_OLED_PLUS_Interface.GetTDS; catalogue 62).
        /// </summary>
        AURUS_OLED_1 = 62,
        /// <summary>Pulse counter TDS12117 (DigitalInputInterface.GetTDS; catalogue 63).</summary>
        PULSE_COUNTER = 63,
        /// <summary>AV IP interface TDS15240 (AVSoftInterface.GetTDS; catalogue 240).</summary>
        Ip_Interface = 240,
        /// <summary>
        /// Modbus HVAC gateway TDS14061, 64 zones, brand in Option (HVACInputInterface.GetTDS;
        /// catalogue 241).
        /// </summary>
        HVAC_INTERFACE_MODBUS = 241,
        /// <summary>
        /// Cookie digital interface TDS12124 (CookieInputInterface.GetTDS; catalogue 244).
        /// </summary>
        DIGITAL_INTERFACE = 244,
        /// <summary>
        /// Cookie audio interface TDS12125 (CookieInputInterface.GetTDS; catalogue 245).
        /// </summary>
        AUDIO_INTERFACE = 245,
        /// <summary>Analog input TDS12310 (AnalogInputInterface.GetTDS; catalogue 246).</summary>
        OLED_2_SENSOR = 246,
        /// <summary>Analog input TDS12309 (AnalogInputInterface.GetTDS; catalogue 247).</summary>
        OLED_4_SENSOR = 247,
        /// <summary>IP HVAC gateway TDS15200 (HVACInputInterface.GetTDS; catalogue 256).</summary>
        SHADE_INTERFACE = 256,
        /// <summary>Analog input TDS12311 (AnalogInputInterface.GetTDS; catalogue 258).</summary>
        OLED_4_MIX = 258,

        /// <summary>
        /// IP sensor interface whose zones TTSensor shows as group-zone. TTSensor casts it to byte,
        /// so it takes a number below 256: 159, the first kind number that no table of the code
        /// uses.
        /// </summary>
        ETHERSENSPRO_IPSENSOR = 159,

        // Second names of catalogue kinds.

        /// <summary>
        /// Same kind as OUTPUT_INTERFACE_4CH: the Airzone sensor (type 6) takes its zone from this
        /// interface's Option; ShortNames AIR 42.
        /// </summary>
        AIRZONE = OUTPUT_INTERFACE_4CH,
        /// <summary>
        /// Same kind as SERVUS_AUDIO: FormInputDef's customise button opens the TDS12110 Servus
        /// editor.
        /// </summary>
        TDS12110 = SERVUS_AUDIO,
        /// <summary>Same kind as ILLU_TOUCH: customise opens the TDS12061 Servus editor.</summary>
        TDS12061_MINI = ILLU_TOUCH,
        /// <summary>
        /// Same kind as SERVUS_TOUCH: customise opens the TDS14050 Servus editor.
        /// </summary>
        TDS14050_BABE = SERVUS_TOUCH,
        /// <summary>
        /// Same kind as DIGITAL_INPUT_8I_EXTRA20016: the TDS12116 version warning of the pulse box.
        /// </summary>
        TDS12116 = DIGITAL_INPUT_8I_EXTRA20016,
        /// <summary>
        /// Same kind as DIGITAL_INPUT_8I2E_EXTRA20016: the TDS12116 version warning of the pulse
        /// box.
        /// </summary>
        TDS12116Basic = DIGITAL_INPUT_8I2E_EXTRA20016,
        /// <summary>
        /// Same kind as DIGITAL_INPUT_8I_EXTRA20016: two addresses (its extra half at the next
        /// one), inputs with invert and pulse options.
        /// </summary>
        IO = DIGITAL_INPUT_8I_EXTRA20016,
        /// <summary>
        /// Same kind as DIGITAL_INPUT_8I2E_EXTRA20016: fixed address, sits one address above its
        /// main half, inputs with invert and pulse options.
        /// </summary>
        IR_Receiver_MODBUS = DIGITAL_INPUT_8I2E_EXTRA20016,
        /// <summary>
        /// Same kind as DIGITAL_INPUT_8I2E_EXTRA20016: left out of the diagnostics input list
        /// because the main half counts its inputs; index 2.
        /// </summary>
        Datalink_Controller_I42_multi_D6 = DIGITAL_INPUT_8I2E_EXTRA20016,
        /// <summary>Same kind as PULSE_COUNTER: inputs with invert and pulse options.</summary>
        ANALOOG_MODBUS_INPUT = PULSE_COUNTER,
        /// <summary>
        /// Same kind as Audio_IR_Soft_2_Interface: takes its own address plus the following extra
        /// parts (four when new).
        /// </summary>
        HW_to_System_Number = Audio_IR_Soft_2_Interface,
        /// <summary>
        /// Same kind as Audio_IR_Soft_2_Interface: main part that Datalink_I26_DALI extra parts
        /// count back to.
        /// </summary>
        Datalink_I24_MULTI_2B = Audio_IR_Soft_2_Interface,
        /// <summary>
        /// Same kind as Audio_IR_Soft_3_Interface: extra part counted after HW_to_System_Number;
        /// address and bus fixed.
        /// </summary>
        IR_in_Prot_Syst = Audio_IR_Soft_3_Interface,
        /// <summary>
        /// Same kind as Audio_IR_Soft_3_Interface: extra part that counts back to its main part in
        /// the diagnostics index.
        /// </summary>
        Datalink_I26_DALI = Audio_IR_Soft_3_Interface,
        /// <summary>
        /// Same kind as Audio_IR_Soft_5_Interface: takes its own address plus the following extra
        /// parts; audio zones, no buttons.
        /// </summary>
        WindSensor = Audio_IR_Soft_5_Interface,
        /// <summary>
        /// Same kind as Audio_IR_Soft_5_Interface: main part that Datalink_I32_IR extra parts count
        /// back to.
        /// </summary>
        Datalink_I31_multi_27 = Audio_IR_Soft_5_Interface,
        /// <summary>
        /// Same kind as Audio_IR_Soft_4_Interface: extra part counted after WindSensor; address and
        /// bus fixed.
        /// </summary>
        IR_in_Prot_Syst_DVB = Audio_IR_Soft_4_Interface,
        /// <summary>
        /// Same kind as Audio_IR_Soft_4_Interface: extra part that counts back to its main part in
        /// the diagnostics index.
        /// </summary>
        Datalink_I32_IR = Audio_IR_Soft_4_Interface,
        /// <summary>
        /// Same kind as NBT_Room_Interface: audio zones on inputs 1-8 with a system number.
        /// </summary>
        TTTEGMED4 = NBT_Room_Interface,
        /// <summary>
        /// Same kind as NBT_Room_Interface: takes two addresses (its extra part at the next one),
        /// audio zones and system number.
        /// </summary>
        HumiditySensor = NBT_Room_Interface,
        /// <summary>
        /// Same kind as Audio_RS232_1E_MBED: audio zone inputs shifted by 8 (zones I-O of the same
        /// device).
        /// </summary>
        TTTEGMED6 = Audio_RS232_1E_MBED,
        /// <summary>
        /// Same kind as Audio_RS232_1E_MBED: fixed address one above its main part, audio zones and
        /// system number.
        /// </summary>
        OutputModuleALLINONE = Audio_RS232_1E_MBED,
        /// <summary>
        /// Same kind as GALAXY_INTERFACE_RJ45: the form fills its long functions as Galaxy zones.
        /// </summary>
        AURUS_SMART_WHEEL = GALAXY_INTERFACE_RJ45,
        /// <summary>
        /// Same kind as SERVUS_AUDIO: one of the three kinds that own a servus table (FormMain).
        /// </summary>
        SERVUS_LCD = SERVUS_AUDIO,
        /// <summary>
        /// Same kind as ILLU_TOUCH: one of the three kinds that own a servus table (FormMain).
        /// </summary>
        SERVUS_OLED = ILLU_TOUCH,
        /// <summary>
        /// Same kind as SERVUS_TOUCH: one of the three kinds that own a servus table (FormMain).
        /// </summary>
        SERVUS_TFT = SERVUS_TOUCH,
        /// <summary>
        /// Same kind as SERVUS_AUDIO: moving it moves its servus table to the new address.
        /// </summary>
        RgbSplit = SERVUS_AUDIO,
        /// <summary>
        /// Same kind as ILLU_TOUCH: moving it moves its servus table to the new address.
        /// </summary>
        N22RgbWc = ILLU_TOUCH,
        /// <summary>
        /// Same kind as SERVUS_TOUCH: moving it moves its servus table to the new address.
        /// </summary>
        N22 = SERVUS_TOUCH,
        /// <summary>
        /// Same kind as AURUS_OLED_4_S: customise opens the OLED editor; the turnable OLED panel.
        /// </summary>
        AURUS_2_DIR = AURUS_OLED_4_S,
        /// <summary>
        /// Same kind as AURUS_OLED_1: customise opens the OLED editor; the OLED+ panel.
        /// </summary>
        AURUS = AURUS_OLED_1,
        /// <summary>
        /// Same kind as AURUS_4_S: the form treats it as an AURUS_SENSE_Interface with a motion
        /// detector.
        /// </summary>
        AURUS_2 = AURUS_4_S,
        /// <summary>
        /// Same kind as AURUS_4_S: on OK the form confirms the motion detector of this
        /// AURUS_SENSE_Interface.
        /// </summary>
        AurusSense = AURUS_4_S,
        /// <summary>
        /// Same kind as AURUS_4_S: offers a temperature sensor on input 0 and a light sensor on
        /// input 1, the two sensors of the SENSE.
        /// </summary>
        PROSOFT_AURUST = AURUS_4_S,
        /// <summary>Same kind as Cookie_HVAC_2: a new one asks for the HVAC device first.</summary>
        VMCZONE10 = Cookie_HVAC_2,
        /// <summary>Same kind as Cookie_HVAC_2: offers the IR cookie sensor (type 106).</summary>
        PROSOFT_IR_RADIO = Cookie_HVAC_2,
        /// <summary>
        /// Same kind as IR_Cookie_HVAC: a new one is created without an HVAC device.
        /// </summary>
        VMCZONE20 = IR_Cookie_HVAC,
        /// <summary>
        /// Same kind as HVAC_INTERFACE: its sensors read 'Daikin sensor' and show zones as
        /// line:group-zone over 128 zones.
        /// </summary>
        IP_SENSOR = HVAC_INTERFACE,
        /// <summary>Same kind as HVAC_INTERFACE: its sensors are Daikin sensors.</summary>
        PROSOFT_DAIKIN305 = HVAC_INTERFACE,
        /// <summary>Same kind as HVAC_INTERFACE: zone mask 0:0-00, the Daikin zone form.</summary>
        Daikin_HVAC_Direct = HVAC_INTERFACE,
        /// <summary>Same kind as HVAC_INTERFACE: 'no free zone' message of the Daikin.</summary>
        DAIKIN = HVAC_INTERFACE,
        /// <summary>
        /// Same kind as HVAC_INTERFACE: zone text g-u-nn maps onto 0..127, the Daikin zones.
        /// </summary>
        HEATINGEQUIPMENT = HVAC_INTERFACE,
        /// <summary>
        /// Same kind as HVAC_INTERFACE: preset band 16..32, the Daikin limits of TTSensor.
        /// </summary>
        IT45_16 = HVAC_INTERFACE,
        /// <summary>Same kind as HVAC_INTERFACE_2: its sensors read 'Mitsubishi sensor'.</summary>
        MITSUBISHI_SENSOR = HVAC_INTERFACE_2,
        /// <summary>Same kind as HVAC_INTERFACE_2: its sensors are Mitsubishi sensors.</summary>
        PROSOFT_MITSUBISHI = HVAC_INTERFACE_2,
        /// <summary>Same kind as HVAC_INTERFACE_2: shows the Mitsubishi speed map.</summary>
        Daikin_HVAC_Asci = HVAC_INTERFACE_2,
        /// <summary>
        /// Same kind as HVAC_INTERFACE_2: its presence makes the Mitsubishi speed file be written.
        /// </summary>
        Datalink_I31_WAY_IN = HVAC_INTERFACE_2,
        /// <summary>
        /// Same kind as HVAC_INTERFACE_2: preset band 17..30, the Mitsubishi limits of TTSensor.
        /// </summary>
        IT49_8 = HVAC_INTERFACE_2,
        /// <summary>Same kind as HVAC_INTERFACE_2: licensed interface (FormCom).</summary>
        Mitsubishi = HVAC_INTERFACE_2,
        /// <summary>
        /// Same kind as HVAC_INTERFACE_MODBUS: a new one asks for the Modbus brand, kept in Option.
        /// </summary>
        MODBUS_SLAVE = HVAC_INTERFACE_MODBUS,
        /// <summary>
        /// Same kind as HVAC_INTERFACE_MODBUS: shows the Modbus brand of its Option.
        /// </summary>
        TdsHvac = HVAC_INTERFACE_MODBUS,
        /// <summary>
        /// Same kind as HVAC_INTERFACE_MODBUS: Modbus sensors (type 104) with group/zone bounds.
        /// </summary>
        AURUS_MODBUS = HVAC_INTERFACE_MODBUS,
        /// <summary>
        /// Same kind as HVAC_INTERFACE_MODBUS: 64 zones, 50 for the Mitsubishi brands 5 and 6.
        /// </summary>
        EXTERNALHVACREMOTESENSORINTERFACE = HVAC_INTERFACE_MODBUS,
        /// <summary>
        /// Same kind as Interface15260: its audio zones carry brand, type and output of its serial
        /// table.
        /// </summary>
        AURUS_MOOD = Interface15260,
        /// <summary>Same kind as Interface15260: its audio zones list eight sources.</summary>
        Datalink20 = Interface15260,
        /// <summary>
        /// Same kind as IR_Cookie_HVAC: its audio zones carry brand, type and output of its serial
        /// table.
        /// </summary>
        AURUS_MODECA = IR_Cookie_HVAC,
        /// <summary>Same kind as IR_Cookie_HVAC: its audio zones list eight sources.</summary>
        Datalink50 = IR_Cookie_HVAC,
        /// <summary>
        /// Same kind as Ip_Interface: its audio zones carry brand, type and output of its serial
        /// table.
        /// </summary>
        AURUS_24V = Ip_Interface,
        /// <summary>Same kind as Ip_Interface: its audio zones list eight sources.</summary>
        DATALINK_LCD_CONTROLLER = Ip_Interface,
        /// <summary>
        /// Same kind as Ip_Interface: the IP interface that may be reached by UUID, so it needs no
        /// IP address.
        /// </summary>
        Basic_IP = Ip_Interface,

        // Kinds of the model classes that the code gives no number.

        /// <summary>Analog input kind of AnalogInputInterface with no product number.</summary>
        OLED_10_AI = 300,
        /// <summary>Analog input kind of AnalogInputInterface with no product number.</summary>
        OLED_REV10_AI = 301,
        /// <summary>Screen interface kind of AURUS_TFT_Interface without a screen table.</summary>
        WIFI_APP = 302,

        // Kinds that the project file reader and writer name and the code gives no number.

        /// <summary>
        /// Output interface whose dimmer lines carry lamp type, edge and curve (IniReader).
        /// </summary>
        AURUS_FP = 303,
        /// <summary>
        /// Output interface whose dimmer lines carry lamp type, edge and curve (IniReader).
        /// </summary>
        AURUS_MD = 304,
        /// <summary>
        /// Interface whose buttons always have both functions enabled (IniReader).
        /// </summary>
        AURUS_SQUARE = 305,
        /// <summary>
        /// DALI output interface whose dimmer lines carry the RGB and tunable-white flags
        /// (IniWriter).
        /// </summary>
        DALI_4UNIVERSES = 306,
        /// <summary>DALI output interface with a DALI table (IniWriter).</summary>
        DALI_GATEWAY = 307,
        /// <summary>Interface listed with index 2 in the diagnostics file (IniWriter).</summary>
        Datalink_Controller_I45 = 308,
        /// <summary>Interface listed with index 2 in the diagnostics file (IniWriter).</summary>
        DATALINK_D6_INTERFACE = 309,
        /// <summary>Interface listed with index 2 in the diagnostics file (IniWriter).</summary>
        DATALINK_QUAD_INTERFACE = 310,
        /// <summary>
        /// Interface whose inputs are not listed in the diagnostics file (IniWriter).
        /// </summary>
        DATALINK_SINGLE = 311,
        /// <summary>
        /// Output interface left out of the project file when relays 0 and 4 have their option set
        /// (IniWriter): the relay part (ShortNames TLR 249) at the address after a TWIN_DIMMER,
        /// which the reader creates as kind 249; diagnostics index 2 of TDS13610.
        /// </summary>
        I31_DI4_DIG_OUT = 249,
        /// <summary>
        /// Interface whose inputs are not listed in the diagnostics file (IniWriter).
        /// </summary>
        LCD_INTERFACE = 313,
        /// <summary>
        /// Output interface whose dimmer lines carry the option flag (IniWriter).
        /// </summary>
        OLED_DIMMER = 314,
        /// <summary>
        /// Interface whose buttons the diagnostics file lists as type 7 (IniWriter).
        /// </summary>
        SPI_HC200L = 315,
        /// <summary>
        /// Interface whose buttons the diagnostics file lists as type 6 (IniWriter).
        /// </summary>
        STATUS_REGIME_H08 = 316,
        /// <summary>
        /// Output interface that writes its dimmer options as a bit mask line (IniWriter): the
        /// TDS13610 dimmer (catalogue 250, ShortNames TLD) whose relay part 249 sits at the next
        /// address.
        /// </summary>
        TWIN_DIMMER = 250,
        /// <summary>
        /// Same kind as TWIN_DIMMER: its 'o' line is the bit mask of dimmer options that
        /// TWIN_DIMMER writes.
        /// </summary>
        AURUS_RELE = TWIN_DIMMER,
        /// <summary>
        /// Same kind as DALI_4UNIVERSES: its dimmer lines carry the RGB and tunable-white flags
        /// that DALI_4UNIVERSES writes.
        /// </summary>
        AURUS_XL = DALI_4UNIVERSES,
        /// <summary>
        /// Same kind as OLED_DIMMER: its dimmer lines carry the option flag in field 9 that
        /// OLED_DIMMER writes.
        /// </summary>
        AURUS_IN = OLED_DIMMER,

        // Kinds that the input definition form names and the code gives no number.

        /// <summary>
        /// Interface whose HVAC settings come from a TDS interface type definition (FormInputDef
        /// picks one when creating it).
        /// </summary>
        DALI_2_0 = 318,
        /// <summary>
        /// Same kind as DALI_2_0: range, speeds and sensor ids from the interface type definition.
        /// </summary>
        HVAC_SENS = DALI_2_0,
        /// <summary>
        /// Same kind as DALI_2_0: preset limits and sensor ids from the interface type definition.
        /// </summary>
        HVACC = DALI_2_0,
        /// <summary>
        /// Same kind as DALI_2_0: its slave type is the interface type definition, chosen at
        /// creation.
        /// </summary>
        DK_HVAC_P1P2_1 = DALI_2_0,
        /// <summary>
        /// Same kind as DALI_2_0: zone label and sensor ids from the interface type definition.
        /// </summary>
        TTEXTSENSOR = DALI_2_0,
        /// <summary>
        /// Same kind as DALI_2_0: zone ids checked by the driver of the interface type definition.
        /// </summary>
        DARKLAN_BT_GW = DALI_2_0,
        /// <summary>
        /// Input interface kind that takes two addresses, its own and the next one.
        /// </summary>
        Airco_Visteon = 319,
        /// <summary>Input interface kind with zone and IR settings.</summary>
        Audio_Ge3 = 320,
        /// <summary>Panel kind shown with the picture TDS12500.</summary>
        Aurus72 = 321,
        /// <summary>
        /// Interface kind whose inputs are digital inputs or power or pulse sensors.
        /// </summary>
        AURUS_INTERFACE = 322,
        /// <summary>
        /// Input interface kind without an address field in the input definition form.
        /// </summary>
        Blind_Up_Down_Outputs = 323,
        /// <summary>Input interface kind with zone and IR settings.</summary>
        Ctrl_dmx_ge3 = 324,
        /// <summary>
        /// Input interface kind without an address field in the input definition form.
        /// </summary>
        DigLightAdd = 325,
        /// <summary>
        /// Input interface kind without an address field in the input definition form.
        /// </summary>
        DigLightMulti = 326,
        /// <summary>Interface kind with audio zones and no buttons.</summary>
        DripSensor = 327,
        /// <summary>Interface kind that is edited in AV/IR soft.</summary>
        Gateway_ID_Unit = 328,
        /// <summary>Panel kind with feedback LED, display and orientation settings.</summary>
        IP_POWER_IR = 329,
        /// <summary>Panel kind with feedback LED, display and orientation settings.</summary>
        IP_POWER_IR_SAMSUNG_NORDIC = 330,
        /// <summary>Input interface kind with edge-triggered inputs.</summary>
        IR_in_EXT = 331,
        /// <summary>Input interface kind with edge-triggered inputs.</summary>
        IR_in_FOR = 332,
        /// <summary>Interface kind that is edited in AV/IR soft.</summary>
        IR_OUT_PROT_SYST = 333,
        /// <summary>Interface kind that is edited in AV/IR soft.</summary>
        IR_OUT_PROT_SYST_NO_RS232 = 334,
        /// <summary>Input interface kind with display and feedback LED settings.</summary>
        IR_Samsung_e = 335,
        /// <summary>Interface kind whose inputs have only a description.</summary>
        IR_Viewer = 336,
        /// <summary>Interface kind whose inputs have only a description.</summary>
        IR_Viewer_BT = 337,
        /// <summary>
        /// Interface kind that takes one to four addresses, as many as its Option.
        /// </summary>
        IR_Viewer_DVB = 338,
        /// <summary>Interface kind whose inputs have only a description.</summary>
        IR_Viewer_Ext = 339,
        /// <summary>Interface kind whose inputs have only a description.</summary>
        IR_Viewer_Rs232 = 340,
        /// <summary>Input interface kind with zone and IR settings.</summary>
        IRANGE_RGB_MODBUS = 341,
        /// <summary>
        /// Input interface kind without an address field in the input definition form.
        /// </summary>
        IrLed = 342,
        /// <summary>
        /// IR output interface kind with an RS232 part; fixed address, one above its main part.
        /// </summary>
        IrOut232A = 343,
        /// <summary>
        /// IR output interface kind with an RS232 part; fixed address, one above its main part.
        /// </summary>
        IrOut232B = 344,
        /// <summary>
        /// Interface kind whose presets stay within 16..30 (at least 21 with auto mode).
        /// </summary>
        ITTHEO_4 = 345,
        /// <summary>
        /// Panel kind with feedback LED settings and, where it turns, orientation.
        /// </summary>
        LARGO_5C_fw101208_or_higher = 346,
        /// <summary>
        /// Input interface kind without an address field in the input definition form.
        /// </summary>
        Light = 347,
        /// <summary>Interface kind with audio zones and no buttons.</summary>
        LightSensor = 348,
        /// <summary>Interface kind with audio zones and no buttons.</summary>
        LightSensorSun = 349,
        /// <summary>Input interface kind with zone and IR settings.</summary>
        Lumitech = 350,
        /// <summary>
        /// Panel kind with feedback LED settings and, where it turns, orientation.
        /// </summary>
        MIDO_2_5C = 351,
        /// <summary>Interface kind whose switch and audio buttons the form shows apart.</summary>
        MOTION_SENSOR = 352,
        /// <summary>
        /// Panel kind with feedback LED settings and, where it turns, orientation.
        /// </summary>
        NAOS_16C_fw090105_or_higher = 353,
        /// <summary>
        /// Panel kind with feedback LED settings and, where it turns, orientation.
        /// </summary>
        NAOS_4B = 354,
        /// <summary>Input interface kind with edge-triggered inputs.</summary>
        OTA_EU1_KNX = 355,
        /// <summary>
        /// Input interface kind without an address field in the input definition form.
        /// </summary>
        Philips_Multisingle = 356,
        /// <summary>Interface kind with Porta settings.</summary>
        Porta_Minus = 357,
        /// <summary>Interface kind with Porta settings.</summary>
        Porta_Save = 358,
        /// <summary>
        /// Interface kind whose inputs are digital inputs or power or pulse sensors.
        /// </summary>
        PROSOFT_AURUS10K = 359,
        /// <summary>Interface kind that offers only a temperature sensor.</summary>
        PROSOFT_AURUS_CONTROL = 360,
        /// <summary>Interface kind that offers only a temperature sensor.</summary>
        PROSOFT_AURUS_FT = 361,
        /// <summary>
        /// Interface kind that also offers the analog, sun analog and wind sensors.
        /// </summary>
        PROSOFT_HOMKIT_GW = 362,
        /// <summary>
        /// Interface kind whose inputs are digital inputs or power or pulse sensors.
        /// </summary>
        PROSOFT_IP_INTERFACE = 363,
        /// <summary>Interface kind that offers only a temperature sensor.</summary>
        PROSOFT_MINIAURUS = 364,
        /// <summary>Interface kind that offers only a temperature sensor.</summary>
        PROSOFT_SMART_CONTROL = 365,
        /// <summary>Input interface kind with edge-triggered inputs.</summary>
        Push = 366,
        /// <summary>Input interface kind with zone and IR settings.</summary>
        Rgb_Ge3 = 367,
        /// <summary>
        /// Input interface kind without an address field in the input definition form.
        /// </summary>
        Servus = 368,
        /// <summary>Interface kind that offers only a temperature sensor.</summary>
        SMART_CONTROL = 369,
        /// <summary>Interface kind that offers only a temperature sensor.</summary>
        SMART_CONTROL_MG = 370,
        /// <summary>Interface kind that offers only a temperature sensor.</summary>
        SMART_CONTROL_PULSE = 371,
        /// <summary>Interface kind whose inputs have only a description.</summary>
        SMS_Gateway_Interface = 372,
        /// <summary>
        /// Input interface kind without an address field in the input definition form.
        /// </summary>
        Switch = 373,
        /// <summary>Input interface kind with edge-triggered inputs.</summary>
        Switch_Task = 374,
        /// <summary>Interface kind with audio zones and no buttons.</summary>
        TemperatureSensor = 375,
        /// <summary>Panel kind with feedback LED and display settings.</summary>
        Touch10_BT_43 = 376,
        /// <summary>Panel kind with an ID code setting.</summary>
        Touch_10 = 377,
        /// <summary>Audio interface kind whose zones get zone kind 3.</summary>
        TTAUD4IN = 378,
        /// <summary>Audio interface kind whose zones get zone kind 3.</summary>
        TTAUD4INB = 379,
        /// <summary>Audio interface kind whose zones get zone kind 4.</summary>
        TTG128MP = 380,
        /// <summary>Audio interface kind whose zones get zone kind 2.</summary>
        TTG128TV = 381,
        /// <summary>Audio interface kind whose zones get zone kind 5.</summary>
        TTG192MP = 382,
        /// <summary>
        /// Audio interface kind whose zones get zone kind 1 (AV door) and a system number.
        /// </summary>
        TTGUARD = 383,
        /// <summary>Interface kind whose inputs have only a description.</summary>
        XAP = 384,
        /// <summary>
        /// Input interface kind that takes two addresses, its own and the next one.
        /// </summary>
        ZoneLightRs232 = 385,

        // Kinds that the licence check names and the code gives no number.

        /// <summary>Audio interface that needs a licence to be sent (FormCom).</summary>
        Audio = 386,
        /// <summary>Toshiba HVAC interface that needs a licence to be sent (FormCom).</summary>
        ToshibaR410a = 387,

        // Output interface kinds of the load rows (OutputLoadItem icon lists) and the output
        // option panels; the code gives them no number.

        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        ANON04A = 388,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        BACNETAI = 389,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        BACNETAV = 390,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        BACNETBV = 391,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        BACNETSP = 392,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        CBUSCWS = 393,
        /// <summary>Output interface kind whose loads offer no icons.</summary>
        CBUSDAL = 394,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        CBUSDCET = 395,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        CBUSDWPN = 396,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        CBUSEBL = 397,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        CBUSEBLU = 398,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        CBUSEDLA = 399,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        CBUSEDLLM = 400,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        CBUSERL = 401,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        CBUSERLU = 402,
        /// <summary>
        /// The DOIP and VDOIP output interfaces, for which the coupled relay/dimmer option panels
        /// are made.
        /// </summary>
        DOIP_AND_VDOIP = 403,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        KNX04A = 404,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        KNX04D = 405,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        KNX84A = 406,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        KNX84D = 407,
        /// <summary>
        /// Motor output interface kind whose loads offer the none and motor icons.
        /// </summary>
        MOTOR = 408,
        /// <summary>
        /// Motor output interface kind whose loads offer the none and motor icons.
        /// </summary>
        MOTORKNX = 409,
        /// <summary>
        /// Motor output interface kind whose loads offer the none and motor icons.
        /// </summary>
        MOTORUN = 410,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, motor, heat and mood
        /// icons.
        /// </summary>
        NeoCool = 411,
        /// <summary>
        /// Output interface kind whose loads offer the none, device and light icons.
        /// </summary>
        NeoLight = 412,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        RGBW = 413,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN02A = 414,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN02D = 415,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN04A = 416,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN04D = 417,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN24A = 418,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN24D = 419,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN44A = 420,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN44D = 421,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light, heat and motor icons.
        /// </summary>
        UIN88D = 422,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        VMB1YT = 423,
        /// <summary>
        /// Output interface kind whose loads offer the none, device, light and heat icons.
        /// </summary>
        VMB8YT = 424,
    }
}
