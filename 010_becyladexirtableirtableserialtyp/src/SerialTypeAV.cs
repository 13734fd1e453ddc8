/*
 * Forms the abstract base for serial device types of the AV function. The static factories pick
 * the amplifier, source or other subclass from a device-type string. The shared helpers build
 * per-source code collections and map source actions onto those same code names. WriteSetup and
 * GetRS232SetupCode assemble the common setup fields and leave the device type, the count fields
 * and some bytes to subclass overrides. ConvertToIrCookie produces an IR-carrier copy with
 * converted codes.
 */
using System;
using be.cyladex.nbtbase.helpers;
using be.cyladex.nbtbase.constants;
using System.Collections.Generic;
using System.Resources;
using be.cyladex.resources.Resources;
namespace be.cyladex.irtable.irtable.serialtype
{
	public abstract class SerialTypeAV : SerialType {
	 public override SerialFunctionType SerialFunctionType {
	  get {
		return SerialFunctionType.AV;
	  }
	}
	public SerialTypeAV(string name, CarrierType type)
		: base(name, type)
	{

	}
	/// <summary>
	/// Subclasses replace their counts and rebuild what depends on them; the amplifier ignores
	/// otherCount.
	/// </summary>
	public abstract  void SetCounts(byte ampCount, byte sourceCount, byte otherCount);
	/// <summary>
	/// Picks the subclass from devtype "AMP", "SRC" or "OTH", and each is handed only the counts it
	/// uses: the amplifier gets links, all-off, zone and source counts and source control, while
	/// the source and other types get just their own count. Any other devtype yields null.
	/// </summary>
	public static SerialTypeAV CreateSerialTypeAV(string name, string protocolAsString, byte serial, byte baud, byte links,
		byte alloff, byte resend, byte zncount, byte srccount, byte othercount, byte sourcecontrol, 
		byte querry, byte recmess, bool cyladex, string devtype, byte recstart, byte recstop)
	{
			switch(devtype)
		{
				case "AMP":
				return new SerialTypeAmplifier(name, protocolAsString, serial, baud, links, alloff, resend, zncount,
					srccount, sourcecontrol, querry, recmess, cyladex, recstart, recstop);
					case "SRC":
						return new SerialTypeSource(name, protocolAsString, serial, baud, resend, srccount, querry,
							recmess, cyladex, recstart, recstop);
					case "OTH":
						return new SerialTypeOther(name, protocolAsString, serial, baud, resend, othercount, querry,
							recmess, cyladex, recstart, recstop);
		}
		return null;
	}

	/// <summary>
	/// This overload handles only "AMP" and "SRC", so "OTH" or any other value yields null.
	/// </summary>
	public static  SerialTypeAV CreateSerialTypeAV(string name, string protocolAsString, string devtype,
		 string portNr, byte driver, byte option,
		 byte zonecnt, byte srccnt, byte srcCntrl, byte querycnt, byte rcvcodecnt, bool cyladex, byte[] strRecstart, byte[] strRecstop)
	{
		switch (devtype)
		{
				case "AMP":
				return new SerialTypeAmplifier(name, protocolAsString, portNr, driver, option, zonecnt, srccnt, srcCntrl, querycnt, rcvcodecnt, cyladex, strRecstart, strRecstop);
					case "SRC":
						return new SerialTypeSource(name, protocolAsString, portNr, driver, option, srccnt, querycnt, rcvcodecnt, cyladex, strRecstart, strRecstop);

		}
		return null;
	}

	public SerialTypeAV(string name, string protocolAsString, byte serial, byte baud, byte resend, byte querry, byte recmess, bool cyladex,
		byte recstart, byte recstop)
		: base(name, protocolAsString, serial, baud, resend, querry, recmess, cyladex, recstart, recstop) 
	{

	}

	public SerialTypeAV(string modelname, string protocolasstring, string portNr, byte driver, byte option, 
		byte querycnt, byte rcvcodecnt, bool cyladex, byte[] strRecstart, byte[] strRecstop)
		: base(modelname, protocolasstring, portNr, driver, option, querycnt, rcvcodecnt, cyladex, strRecstart, strRecstop)
	{

	}

	 /// <summary>
	 /// Default of 0; the amplifier returns its zone count instead.
	 /// </summary>
	 public virtual int GetCodeCountForPollingCode()
	 {
		 return 0;
	 }

	

	/// <summary>
	/// Default answers null for every action; the amplifier overrides it to route through
	/// GetCodeForSourceAction.
	/// </summary>
	public virtual SerialCode GetSourceCodeForAction(Actions prosoftaction, int sourceNr, bool zeroBased)
	{
		return null;
	}
	

	 /// <summary>
	 /// Builds one collection per source, numbered 1 to sourceCount and titled from the localized
	 /// "Source_nr" format. Each lists 24 SRC code names: PLAY, STOP, PRESET +, PRESET -, PRESET 0
	 /// to 9 and EXTRA 1 to 10. A count of 0 gives an empty list. These names must match the
	 /// strings GetCodeForSourceAction looks up.
	 /// </summary>
	 protected List<CodeCollection> GetSourceCodeCollectionList(int sourceCount)
	 {
		 ResourceManager mrm = new ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(ProsoftNames).Assembly);
		 List<CodeCollection> historieCodeCollection = new List<CodeCollection>();
	for (int source = 1; source <= sourceCount; source++)
	{
		 CodeCollection newCodecollection = new CodeCollection(string.Format((string)mrm.GetString("Source_nr"), source), (byte)source);
		 newCodecollection.AddCodeDescription( "PLAY", "SRC");
		 newCodecollection.AddCodeDescription("STOP", "SRC");
		 newCodecollection.AddCodeDescription("PRESET +", "SRC");
		 newCodecollection.AddCodeDescription("PRESET -", "SRC");
		 // Preset names run from 0 to 9, while extras run from 1 to 10.
		 for (int i = 0; i < 10; i++)
		 {
			 newCodecollection.AddCodeDescription("PRESET " + i, "SRC");
		 }
		 for (int i = 1; i <= 10; i++)
		 {
			 newCodecollection.AddCodeDescription("EXTRA " + i, "SRC");
		 }
		 historieCodeCollection.Add(newCodecollection);
	 }
	 return historieCodeCollection;
	 }

	/// <summary>
	/// Maps a source action onto a code name from GetSourceCodeCollectionList and fetches that code
	/// for the given number; actions without a case return null.
	/// </summary>
	protected SerialCode GetCodeForSourceAction(Actions prosoftaction, int zonenr, bool zeroBased)
	{
	switch (prosoftaction)
	{
		case Actions.SRC_PLAY:
			return GetSerialCode("PLAY", zonenr, zeroBased);
		case Actions.SRC_STOP:
			return GetSerialCode("STOP", zonenr, zeroBased);
		case Actions.SRC_PRESET_UP:
			return GetSerialCode("PRESET +", zonenr, zeroBased);
		case Actions.SRC_PRESET_DOWN:
			return GetSerialCode("PRESET -", zonenr, zeroBased);
		// Presets are offset by one: SRC_PRESET_1 looks up "PRESET 0" through SRC_PRESET_9 for
		// "PRESET 8", and SRC_PRESET_0 takes the last name, "PRESET 9".
		case Actions.SRC_PRESET_1:
			return GetSerialCode("PRESET 0", zonenr, zeroBased);
		case Actions.SRC_PRESET_2:
			return GetSerialCode("PRESET 1", zonenr, zeroBased);
		case Actions.SRC_PRESET_3:
			return GetSerialCode("PRESET 2", zonenr, zeroBased);
		case Actions.SRC_PRESET_4:
			return GetSerialCode("PRESET 3", zonenr, zeroBased);
		case Actions.SRC_PRESET_5:
			return GetSerialCode("PRESET 4", zonenr, zeroBased);
		case Actions.SRC_PRESET_6:
			return GetSerialCode("PRESET 5", zonenr, zeroBased);
		case Actions.SRC_PRESET_7:
			return GetSerialCode("PRESET 6", zonenr, zeroBased);
		case Actions.SRC_PRESET_8:
			return GetSerialCode("PRESET 7", zonenr, zeroBased);
		case Actions.SRC_PRESET_9:
			return GetSerialCode("PRESET 8", zonenr, zeroBased);
		case Actions.SRC_PRESET_0:
			return GetSerialCode("PRESET 9", zonenr, zeroBased);
		case Actions.SRC_EXTRA1:
			return GetSerialCode("EXTRA 1", zonenr, zeroBased);
		case Actions.SRC_EXTRA2:
			return GetSerialCode("EXTRA 2", zonenr, zeroBased);
		case Actions.SRC_EXTRA3:
			return GetSerialCode("EXTRA 3", zonenr, zeroBased);
		case Actions.SRC_EXTRA4:
			return GetSerialCode("EXTRA 4", zonenr, zeroBased);
		case Actions.SRC_EXTRA5:
			return GetSerialCode("EXTRA 5", zonenr, zeroBased);
		case Actions.SRC_EXTRA6:
			return GetSerialCode("EXTRA 6", zonenr, zeroBased);
		case Actions.SRC_EXTRA7:
			return GetSerialCode("EXTRA 7", zonenr, zeroBased);
		case Actions.SRC_EXTRA8:
			return GetSerialCode("EXTRA 8", zonenr, zeroBased);
		case Actions.SRC_EXTRA9:
			return GetSerialCode("EXTRA 9", zonenr, zeroBased);
		case Actions.SRC_EXTRA10:
			return GetSerialCode("EXTRA 10", zonenr, zeroBased);
		}
		return null;
	}

	/// <summary>
	/// Writes one semicolon-separated SETUP line. It holds brand, type, protocol, device type, five
	/// empty fields, the fixed 12, the six communication fields, the subclass count fields, query
	/// count, receive-code count, and the receive start and stop bytes.
	/// </summary>
	public override void WriteSetup(System.IO.StreamWriter w, string brandName, string typeName)
	{
		w.WriteLine("SETUP;" + brandName + ";" + typeName + ";" + mProtocolAsString + ";" + GetDeviceType() + ";;;;;;12;"
			+ GetSetupStringCommunication() + ";" + GetSetupStringCounts() + ";" + (byte)GetQueryCount() + ";"
			+ (byte)GetSerialRcvCodesCount() + ";" + mRecByteStart + ";" + mRecByteStop);
	}

		protected abstract String GetDeviceType();

		/// <summary>
		/// Returns six fields, led by 0 for IP, 5 for IR and 4 for any other carrier. IP carries
		/// port, driver and option, while the others carry baud rate and resend cycles; the
		/// remaining slots are 0.
		/// </summary>
		protected virtual String GetSetupStringCommunication()
		{
			switch (this.CarrierType)
			{
					case CarrierType.IP:
					return 0 + ";" + this.IPPortNr + ";" + (byte)this.mDriver + ";" + this.mOption + ";" + 0 + ";" + 0;
					case CarrierType.IR:
					return 5 + ";" + this.mBaudRate + ";" + 0 + ";" + 0 + ";" + mResendCycles + ";" + 0;
					default:
					return 4 + ";" + this.mBaudRate + ";" + 0 + ";" + 0 + ";" + mResendCycles + ";" + 0;
			}
		}

		protected abstract string GetSetupStringCounts();

		/// <summary>
		/// Both wrappers only fix the device-type tag passed to GetSerialCodePart.
		/// </summary>
		public SerialCodePart GetSerialCodePartSRC(string codeName, int srcNr, int partNr)
		{
			return GetSerialCodePart(codeName, srcNr, partNr, "SRC");
		}

		public SerialCodePart GetSerialCodePartAMP(string codeName, int zoneNr, int partNr)
		{
			return GetSerialCodePart(codeName, zoneNr, partNr, "AMP");
		}


		/// <summary>
		/// Returns a clone, rewritten to the IR carrier with converted codes only when its output
		/// type is IR_TDS14042. The frequency test reads this instance's carrier because the
		/// clone's carrier has just been overwritten; it passes 38 by default and 0xFF for
		/// IR_455_TDS14042.
		/// </summary>
		public SerialTypeAV ConvertToIrCookie() {
		 SerialTypeAV serialTypeCookie = (SerialTypeAV) this.Clone();
		 if (serialTypeCookie.SerialOutputType != SerialOutputType.IR_TDS14042)
		  return serialTypeCookie;
		 serialTypeCookie.CarrierType = CarrierType.IR;
		 serialTypeCookie.ClearCodes();
		 byte frequency = 38;
		 if (this.CarrierType == CarrierType.IR_455_TDS14042)
		  frequency = 0xFF;
		 // Codes are read from this instance's list, not from the clone's, which was just cleared.
		 foreach (SerialCode code in mSerialCodes)
		  serialTypeCookie.mSerialCodes.Add(code.ConvertToIrCookie(frequency));
		 return serialTypeCookie;
		}

		/// <summary>
		/// Fills only bytes 0, 1, 4, 5 and 8 to 11, and subclasses set the rest, as the amplifier
		/// does with 2, 3, 6 and 7. Byte 0 is fixed at 4, the same lead value the non-IP, non-IR
		/// communication string uses.
		/// </summary>
		public virtual ByteCode GetRS232SetupCode() {
			ByteCode byteCode = new ByteCode();
			byteCode.Code[0] = 4;
			byteCode.Code[1] = this.mBaudRate;
			byteCode.Code[4] = this.mResendCycles;
			byteCode.Code[5] = 0;
			byteCode.Code[8] = (byte)this.GetQueryCount();
			byteCode.Code[9] = (byte)this.GetSerialRcvCodesCount();
			byteCode.Code[10] = this.mRecByteStart;
			byteCode.Code[11] = this.mRecByteStop;
			return byteCode;
		}
	}
}
