/*
 * Models an amplifier device type with numbered zones, inputs and internal sources. The
 * constructors and SetCounts set the zone and source counts and rebuild the zone list and
 * internal-source map from them. Incoming IR and RS232 codes add any zone, source or input number
 * they mention. Stored codes are then looked up per zone through action mappings. The counts and
 * the link, all-off and source-control bytes feed the setup line, RS232 setup bytes, code
 * collections and description lines, while Clone, Equals and display-name handling extend the base
 * so display names are shared across zones.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Resources;
using be.cyladex.resources.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.data;
using be.cyladex.nbtbase.helpers;
using be.cyladex.nbtbase.console;
namespace be.cyladex.irtable.irtable.serialtype
{
	public class SerialTypeAmplifier : SerialTypeAV
	{
		/// <summary>
		/// Written as-is into the communication setup fields and RS232 setup bytes 2 and 3; a
		/// nonzero mAllOff also adds an ALL ZONES OFF code to each zone collection.
		/// </summary>
		public byte mUseLink;
		public byte mAllOff;

		/// <summary>
		/// Both counts bound the rebuilt lists and decide which codes GetCodesToDelete picks out.
		/// </summary>
		public byte mZoneCount;
		public byte mInternalSourceCount;
		/// <summary>
		/// Any nonzero value counts as the amplifier controlling sources.
		/// </summary>
		private byte mSourceControl;


		/// <summary>
		/// Zone numbers known to this type, filled 1..count by the constructors and SetCounts and
		/// extended by codes that name another zone.
		/// </summary>
		public List<int> mAmplifiers = new List<int>();
		/// <summary>
		/// Input number to display name, learned from SELECT SRC codes and their display names.
		/// </summary>
		private SortedList<int, string> mInputs = new SortedList<int, string>();
		/// <summary>
		/// Internal source number to whether the amplifier controls that source.
		/// </summary>
		public SortedList<int, bool> mInternalSources = new SortedList<int, bool>();


		public bool AmplifierControlsSources
		{
			get
			{
					if (mSourceControl > 0)
						return true;
					else
						return false;
			}
			// Acts only on a change. Enabling forces eight internal sources and a control value of
			// 1, while disabling sets control to 0 but keeps the count. Either way the source map
			// is rebuilt, so enabling with a count of 3 yields sources 1 to 8, all true.
			set
			{
				if (!(AmplifierControlsSources == value))
				{
					if (value)
					{
						mInternalSourceCount = 8; 
						mSourceControl = 1;
					}
					else
						mSourceControl = 0;
					this.CreateInternalSources();
				}
			}
		}

		public SortedList<int, String> GetInputs()
		{
			return mInputs;
		}

		/// <summary>
		/// Starts as a single zone numbered 1, with source control, link and all-off at 0.
		/// </summary>
		public SerialTypeAmplifier(string name, CarrierType type)
			: base(name, type)
		{
			this.mSourceControl = 0;
			this.mAmplifiers.Add(1);
			this.mZoneCount = 1;
			this.mUseLink = 0;
			this.mAllOff = 0;
		}

		public SerialTypeAmplifier(string name, string protocolAsString, byte serial, 
			byte baud, byte links, byte alloff, byte resend, byte zoneCount, byte sourceCount, 
			byte sourceControl, byte queryCount, byte receiveCodeCount, bool cyladex, byte recstart, byte recstop)
			: base(name, protocolAsString, serial, baud, resend, queryCount, receiveCodeCount, cyladex, recstart, recstop)
		{
		
			this.mZoneCount=zoneCount;
			this.mInternalSourceCount=sourceCount;
			// mAmplifiers starts empty here, so it ends as 1..zoneCount.
			for (int i = 1; i <= zoneCount; i++)
				mAmplifiers.Add(i);

			this.mSourceControl = sourceControl;
			this.mUseLink=links;
			this.mAllOff=alloff;
			CreateInternalSources();
		}

		public SerialTypeAmplifier(string name, string protocolAsString, string portNr, byte driver, byte option, 
			byte zoneCount, byte sourceCount, byte sourceControl, byte queryCount, byte receiveCodeCount, 
			bool cyladex, byte[] strRecstart, byte[] strRecstop)
			: base(name, protocolAsString, portNr, driver, option, queryCount, receiveCodeCount, cyladex, strRecstart, strRecstop)
		{
			// This overload leaves link and all-off at their default of 0.
			this.mZoneCount=zoneCount;
			this.mInternalSourceCount=sourceCount;
			this.mSourceControl=sourceControl;
			for (int i = 1; i <= mZoneCount; i++)
				mAmplifiers.Add(i);
			CreateInternalSources();
		}

		/// <summary>
		/// Clears and re-adds sources 1..mInternalSourceCount, each flagged with the current
		/// control setting, so entries learned from codes beyond the count are dropped.
		/// </summary>
		void CreateInternalSources()
		{
			mInternalSources.Clear();
			for (int i = 0; i < mInternalSourceCount; i++)
					mInternalSources.Add(i + 1, this.AmplifierControlsSources);
		}

		/// <summary>
		/// otherCount is ignored, and both collections are rebuilt from the new counts.
		/// </summary>
		public override void SetCounts(byte ampCount, byte sourceCount, byte otherCount)
		{
			mZoneCount = ampCount;
			mInternalSourceCount = sourceCount;
			CreateAmplifiers();
			CreateInternalSources();
		}

		private void CreateAmplifiers()
		{
			mAmplifiers.Clear();
			for (int i = 0; i < mZoneCount; i++)
				mAmplifiers.Add(i + 1);
		}

		/// <summary>
		/// Before storing, a SELECT SRC name registers its input, and a non-empty device number
		/// registers that zone or source.
		/// </summary>
		internal override SerialCode AddIRCode(SerialOutputType outputType, string name, string dispname, string device,
			string direction, string devNr, byte[] bytes, string volgnr)
		{
			if (name.StartsWith("SELECT SRC"))
				CheckAddInput(name, dispname);

			if (!devNr.Equals(""))
				CheckAddZoneOrSource(devNr, device);

			 return base.AddIRCode(outputType, name, dispname, device, direction, devNr, bytes, volgnr);
		}

		internal override void AddRS232Code(string name, string dispname, string DeviceType, string direction,
			string volgNr, string znNr, string dataencoding, string p1, string p2, string p3, string p4, string p5,
			string lengte, byte[] Codebytes)
		{
			if (name.StartsWith("SELECT SRC"))
				this.CheckAddInput(name, dispname);
			// Unlike the IR path, only send codes register a zone or source; inputs are registered
			// for either direction.
			if (direction.Equals("SND"))
			{
				if (!znNr.Equals(""))
					this.CheckAddZoneOrSource(znNr, DeviceType);
			}
			base.AddRS232Code(name, dispname, DeviceType, direction, volgNr, znNr, dataencoding, p1, p2, p3, p4, p5, lengte, Codebytes);
		}

		/// <summary>
		/// The input number is the suffix after the ten characters of "SELECT SRC", so "SELECT
		/// SRC3" gives 3. Only the first display name for a number is kept. An empty or non-numeric
		/// suffix throws FormatException, which is ignored. A new input also gets an internal
		/// source entry with the current control flag if it lacks one.
		/// </summary>
		private void CheckAddInput(string name, string dispname)
		{
			try
			{
				if (!mInputs.Keys.Contains(int.Parse(name.Substring(10))))
				{
					mInputs.Add(int.Parse(name.Substring(10)), dispname);
					int i = int.Parse(name.Substring(10));
					if (!mInternalSources.ContainsKey(i))
					{
						if (this.AmplifierControlsSources)
							mInternalSources.Add(i, true);
						else
							mInternalSources.Add(i, false);
					}
				}
			}
			catch (FormatException)
			{
			}
		}
		/// <summary>
		/// Adds the parsed number to the zone list for AMP, or to the internal sources as not
		/// controlled for SRC; other device types and non-numeric text change nothing.
		/// </summary>
		private void CheckAddZoneOrSource(string number, string deviceType)
		{
			try
			{
				int i = int.Parse(number);
				if (deviceType.Equals("AMP"))
				{
					if (!mAmplifiers.Contains(i))
						mAmplifiers.Add(i);
				}
				else if (deviceType.Equals("SRC"))
				{
					if (!mInternalSources.Keys.Contains(i))
						mInternalSources.Add(i, false);
				}
			}
			catch (FormatException)
			{
			}

		}


		/// <summary>
		/// Returns null when there are no zones or the action is unlisted. Power off maps to SYSTEM
		/// OFF, volume off to ALL ZONES OFF and DIM to SYSTEM ON.
		/// </summary>
		public SerialCode GetZoneCodeFor(Actions functie, int zonenr, bool zeroBased)
		{
			if (mZoneCount > 0)
			{
				switch (functie)
					{
						case Actions.SOURCE_PWR_OFF:
						return GetSerialCode("SYSTEM OFF", zonenr, zeroBased);
					case Actions.SOURCE_VOL_OFF:
						return GetSerialCode("ALL ZONES OFF", zonenr, zeroBased);
					case Actions.DIM:
						return GetSerialCode("SYSTEM ON", zonenr, zeroBased);
					case Actions.SOURCE_SELECT_1:
						return GetSerialCode("SELECT SRC1", zonenr, zeroBased);
					case Actions.SOURCE_SELECT_2:
						return GetSerialCode("SELECT SRC2", zonenr, zeroBased);
					case Actions.SOURCE_SELECT_3:
						return GetSerialCode("SELECT SRC3", zonenr, zeroBased);
					case Actions.SOURCE_SELECT_4:
						return GetSerialCode("SELECT SRC4", zonenr, zeroBased);
					case Actions.SOURCE_SELECT_5:
						return GetSerialCode("SELECT SRC5", zonenr, zeroBased);
					case Actions.SOURCE_SELECT_6:
						return GetSerialCode("SELECT SRC6", zonenr, zeroBased);
					case Actions.SOURCE_SELECT_7:
						return GetSerialCode("SELECT SRC7", zonenr, zeroBased);
					case Actions.SOURCE_SELECT_8:
						return GetSerialCode("SELECT SRC8", zonenr, zeroBased);
					// Falls back from VOLUME DOWN to its START and then its STOP code, returning
					// the first that exists; VOL_UP below does the same.
					case Actions.VOL_DOWN:
						SerialCode down = GetSerialCode("VOLUME DOWN", zonenr, zeroBased);
						if (down == null)
							down = GetSerialCode("VOLUME DOWN START", zonenr, zeroBased);
						if (down == null)
							down = GetSerialCode("VOLUME DOWN STOP", zonenr, zeroBased);
						return down;
					case Actions.VOL_UP:
						SerialCode up = GetSerialCode("VOLUME UP", zonenr, zeroBased);
						if (up == null)
							up = GetSerialCode("VOLUME UP START", zonenr, zeroBased);
						if (up == null)
							up = GetSerialCode("VOLUME UP STOP", zonenr, zeroBased);
						return up;
					// Returns the first VOLUME SET code that exists from 0 to 100, else null.
					case Actions.SOURCE_VOL_SET:
						SerialCode volset = null;
						for (int i = 0; i <= 100; i++)
						{
							volset = GetSerialCode("VOLUME SET " + i, zonenr, zeroBased);
								if (volset != null)
									return volset;
						}
						return volset;
					case Actions.A_MUTE:
						return GetSerialCode("MUTE", zonenr, zeroBased);
				}
			}
			return null;
		}


	/// <summary>
	/// Source actions are answered only once at least one internal source is listed.
	/// </summary>
	public override SerialCode GetSourceCodeForAction(Actions prosoftaction, int sourceNr, bool zeroBased)
	{
		  if (mInternalSources.Count > 0)
			  return GetCodeForSourceAction(prosoftaction, sourceNr, zeroBased);
		  else
			  return null;
	  }

	  protected override String GetDeviceType()
	  {
		  return "AMP";
	  }

	  /// <summary>
	  /// The third field is empty on IP and 0 otherwise, so 4 zones, 6 sources and control 1 on
	  /// RS232 give "4;6;0;1".
	  /// </summary>
	  protected override String GetSetupStringCounts()
	  {
		  if (this.CarrierType == CarrierType.IP)
			  return mZoneCount + ";" + mInternalSourceCount + ";;" + mSourceControl;
		  else
			  return mZoneCount + ";" + mInternalSourceCount + ";0;" + mSourceControl;
	  }
	  /// <summary>
	  /// Here IR and IR_455_TDS14042 share the RS232 layout, led by 4 and carrying link and
	  /// all-off; IP and other carriers use the base fields.
	  /// </summary>
	  protected override String GetSetupStringCommunication()
	  {
		  switch (this.CarrierType)
		  {
			  case CarrierType.IP:
				  return base.GetSetupStringCommunication();
			  case CarrierType.RS232:
			  case CarrierType.IR:
			  case CarrierType.IR_455_TDS14042:
				return "4" +   ";" + mBaudRate + ";" +  mUseLink + ";" + mAllOff + ";"
				   + mResendCycles + ";" + "0";

		  }
		  return base.GetSetupStringCommunication();
	  }

	  /// <summary>
	  /// Lists AMP codes whose number exceeds the zone count and SRC codes beyond the internal
	  /// source count. For example, after dropping to 2 zones every AMP code for zone 3 is listed.
	  /// Other device types are never listed.
	  /// </summary>
	  protected override List<SerialCode> GetCodesToDelete()
	  {
		  List<SerialCode> toDelete = new List<SerialCode>();
		  foreach (SerialCode code in mSerialCodes)
		  {
			  if (code.mDevType == "AMP" && code.mZoneSourceNr > mZoneCount)
				  toDelete.Add(code);
			  else if (code.mDevType == "SRC" && code.mZoneSourceNr > mInternalSourceCount)
				  toDelete.Add(code);
		  }
		  return toDelete;
	  }

	  /// <summary>
	  /// The (name, type) constructor seeds zone 1, so all three collections are cleared before the
	  /// entries are copied one by one into the clone's own collections.
	  /// </summary>
	  public override Object Clone()
	  {
		  SerialTypeAmplifier ampl = new SerialTypeAmplifier(mName, this.CarrierType);
		  base.AddPropertiesToClone(ampl);
		  ampl.mAmplifiers.Clear();
		  ampl.mInternalSources.Clear();
		  ampl.mInputs.Clear();
		  ampl.mAllOff=this.mAllOff;

		  foreach (int nr in mAmplifiers)
			  ampl.mAmplifiers.Add(nr);
	   foreach (KeyValuePair<int, String> entry in mInputs)
			  ampl.mInputs.Add(entry.Key, entry.Value);
		  ampl.mSourceControl = this.mSourceControl;
		  foreach (KeyValuePair<int, Boolean> entry in mInternalSources)
			  ampl.mInternalSources.Add(entry.Key, entry.Value);
		  ampl.mUseLink = mUseLink;
		  ampl.mZoneCount = mZoneCount;
		  ampl.mInternalSourceCount = mInternalSourceCount;
		  return ampl;
	   }

	  /// <summary>
	  /// Compares link, all-off, both counts and source control, then defers to the base; the zone,
	  /// input and source collections are not compared, and any exception gives false.
	  /// </summary>
	  public override Boolean Equals(Object obj)
	  {
		  try
		  {
			  if (!(obj is SerialTypeAmplifier))
				  return false;
			  SerialTypeAmplifier ampl = (SerialTypeAmplifier)obj;
			  if (!(ampl.mUseLink == mUseLink && ampl.mAllOff == mAllOff && ampl.mZoneCount == mZoneCount && ampl.mInternalSourceCount == mInternalSourceCount)
				  || !(ampl.mSourceControl == mSourceControl))
				  return false;
			  return base.Equals(obj);
		  }
		  catch (Exception)
		  {
			  return false;
		  }
	  }


	  /// <summary>
	  /// For AMP codes, the new name spreads to every other code with the same name, which is the
	  /// same function in other zones, and the result tells whether any was changed. For SELECT SRC
	  /// names, each digit 1 to 8 found in the name sets that input's display name, adding the
	  /// input if absent.
	  /// </summary>
	  public override Boolean SetDisplayNameForCode(SerialCode code, String displayName)
	  {
		  base.SetDisplayNameForCode(code, displayName);

		  Boolean hit = false;
		  if (code.mDevType == "AMP" )
		  {
			  foreach (SerialCode c in mSerialCodes)
			  {
				  if (c != code)
				  {
					  if (c.mName.Equals(code.mName))
					  {
						  c.SetDisplayName(displayName);
						  hit = true;
					  }
				  }
			  }
			  if (code.mName.StartsWith("SELECT SRC"))
			  {
				  for (int i = 1; i <= 8; i++)
					  if (code.mName.Contains(i + "")) 
					  {
						  if(!mInputs.ContainsKey(i))
							  mInputs.Add(i, displayName);
						  else
							  mInputs[i] = displayName;
					  }
			  }
		  }
		  return hit;
	  }


	  /// <summary>
	  /// SELECT SRC codes take the first non-blank display name of another code with the same name;
	  /// failing that, the first digit 1 to 8 in the name gives "Source n". Other codes fall back
	  /// to the base default.
	  /// </summary>
	  public override String GetDefaultDisplayNameForCode(SerialCode code)
	  {
		  if (code.mName.StartsWith("SELECT SRC"))
		  { //kijk naar andere zones
			  foreach (SerialCode c in this.mSerialCodes)
			  {
			   if (c != code)
			   {
				   if (c.mName.Equals(code.mName)) //hit
					   if (c.DispName != null && !(c.DispName.Trim().Equals("")))
						  return c.DispName;
			   }
				}
			  for (int i=1;i<=8;i++)
				  if (code.mName.Contains(i+"")) 
					return "Source " + i;
			  }
		  return base.GetDefaultDisplayNameForCode(code);
	  }

		/// <summary>
		/// The three device flags win in this order; without them, more than one zone means a
		/// multi-zone link.
		/// </summary>
		public ZoneLinkType GetLinkType()
		{
			if (IsNuvoPX)
			 return ZoneLinkType.NUVO_PX;
			else if(IsDenonHeos)
			 return ZoneLinkType.DENON_HEOS;
			else if (IsSonos)
				 return ZoneLinkType.SONOS;
			else if (mZoneCount > 1)
				return ZoneLinkType.MULTI_ZONE;
			else
				 return ZoneLinkType.NONE;
		}

		public byte GetSourceControl()
		{
			return mSourceControl;
		}

		/// <summary>
		/// Builds localized lines: the amplifier type text chosen by source control, then the zone
		/// count and the input count. The internal source count is added only when sources are not
		/// controlled and the count is above 0.
		/// </summary>
		protected override IEnumerable<String> GetTypeSpecificDescriptionLines() {
		ResourceManager mrm = new ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(ProsoftNames).Assembly);
		List<String> list = new List<string>();
		if (AmplifierControlsSources)
		{
			list.Add(mrm.GetString("Type_amplifier_SC"));
		}
		else
		{
			list.Add(mrm.GetString("Type_amplifier"));
		}
		list.Add(String.Format(mrm.GetString("zone_count"), mZoneCount));
		list.Add(String.Format(mrm.GetString("input_count"), GetInputs().Count));
		if (!AmplifierControlsSources && mInternalSourceCount > 0)
		  list.Add(String.Format(mrm.GetString("internalsource_count"), mInternalSourceCount));
		return list;
		}   
		public override int GetCodeCountForPollingCode()
		{
			return mZoneCount;
		}

		/// <summary>
		/// Fills the bytes the base leaves: 2 link, 3 all-off, 6 zone count, 7 source control.
		/// </summary>
		public override ByteCode GetRS232SetupCode() {
			ByteCode byteCode1 = base.GetRS232SetupCode();
			byteCode1.Code[2] = this.mUseLink;
			byteCode1.Code[3] = this.mAllOff;
			byteCode1.Code[6] = this.mZoneCount;
			byteCode1.Code[7] = this.GetSourceControl();
			return byteCode1;
		}
		/// <summary>
		/// Builds one collection per zone 1..mZoneCount, titled from the localized "Amplifier_nr"
		/// format and holding the action names SerialLibrary gives for the control flag. IP adds
		/// 101 VOLUME SET codes, 0 to 100, the same range GetZoneCodeFor searches. Separate source
		/// collections follow only when the amplifier does not control sources.
		/// </summary>
		public override List<CodeCollection> GetCodeCollectionList() {
			ResourceManager mrm = new ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(ProsoftNames).Assembly);
			List<CodeCollection> collections = new List<CodeCollection>();
			for (int zone = 1; zone <= this.mZoneCount; zone++) {
				CodeCollection codeCollection = new CodeCollection(String.Format(mrm.GetString("Amplifier_nr"), zone), (byte) zone);
				collections.Add(codeCollection);
				if (this.mAllOff != (byte) 0)
					codeCollection.AddCodeDescription("ALL ZONES OFF", "AMP");
				foreach (string str in (IEnumerable<string>) SerialLibrary.GetAmplifierActions(this.AmplifierControlsSources).Values)
					codeCollection.AddCodeDescription(str, "AMP");
				if (this.CarrierType == CarrierType.IP) {
					for (int nr = 0; nr <= 100; ++nr)
						codeCollection.AddCodeDescription("VOLUME SET " + (object) nr, "AMP");
				}
			}
			if (!this.AmplifierControlsSources)
				collections.AddRange((IEnumerable<CodeCollection>) this.GetSourceCodeCollectionList((int) this.mInternalSourceCount));
			return collections;
		}
	}
}
