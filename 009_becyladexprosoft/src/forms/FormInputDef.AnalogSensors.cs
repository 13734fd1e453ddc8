/*
 * Handles the sensor side of the input-interface form: external sensor edits, analog scaling,
 * pulse-counter display settings, HVAC interface creation and filling the general interface
 * controls. Most edit handlers follow the same path. They fetch the current sensor and call
 * UpdateMinPreview and/or UpdateMaxPreview, which render the preview labels and reject any display
 * string longer than six characters. On rejection they show a message and restore the control from
 * the sensor. Otherwise they store the value, refresh the resolution where it applies, and call
 * InitSensorPresets. Most handlers return early while InitForm or mButtonChanged is set, so that
 * loading the controls never writes back to the sensor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using be.cyladex.aurustft;
using be.cyladex.dalitable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtbase.utility;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.datamodel.scripting;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.hvac;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.exceptions;
using be.cyladex.nbtfile.utility;
using be.cyladex.prosoft.avsoft;
using be.cyladex.prosoft.db;
using be.cyladex.prosoft.ir;
using be.cyladex.prosoft.manual;
using FaceDetect;
using be.cyladex.nbtfile.interfaces;
using be.cyladex.oledtable;
using twixt;
using be.cyladex.prosoft.design_components;
using be.cyladex.prosoft.fileloader;
using be.cyladex.prosoft.forms.bio;
using be.cyladex.prosoft.helpers;
using be.cyladex.prosoft.kip;
using be.cyladex.prosoft.voip;
using micronas.video;

namespace be.cyladex.prosoft.forms
{
	public partial class FormInputDef : Form
	{
		/// <summary>
		/// Removes each of the interface's sensor keys from sensorzones and only then clears the
		/// interface's Sensors; reversing the order would leave the keys unreadable and their zones
		/// orphaned in sensorzones.
		/// </summary>
		private void RemoveInterfaceSensors()
		{
			for (int sensCount = 0; sensCount < ((Interface)InputInterface).Sensors.Count; sensCount++)
			{
				sensorzones.Remove(((Interface)InputInterface).Sensors.Keys[sensCount]);
			}
			((Interface)InputInterface).Sensors.Clear();
		}

		/// <summary>
		/// Switching the Modbus slave discards every sensor on the interface, so the user is asked
		/// first if any exist. DALI interfaces are ignored. During InitForm the prompt is skipped
		/// but group and zone data are still initialised.
		/// </summary>
		private void cmbModbusSlave_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (InputInterface == null || ((Interface)InputInterface).Kind == InputType.DALI) return;
			bool passed = true;
			if (!InitForm && !this.mBusy)
			{
				if (((Interface)InputInterface).Sensors.Count == 0
				    || TTMessageBox.Show(
				    	RsmInt.GetString("msbtext1")
				    	+ "\n"
				    	+ RsmInt.GetString("msbtext2"),
				    	MessageBoxButtons.YesNo,
				    	MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					((Interface)InputInterface).Option = cmbModbusSlave.SelectedKey;
					// Sensors are removed before the external list and the sensor display are
					// rebuilt, so both reflect the emptied interface.
					RemoveInterfaceSensors();
					FillLsbExternalSensors();
					ToonDataSensor();
				}
				else
				{
					passed = false;
					// mBusy makes the change event raised by restoring SelectedKey fall through:
					// the prompt is skipped and InitGroupAndZoneData is not run for the restored
					// value.
					this.mBusy = true;
					cmbModbusSlave.SelectedKey = ((Interface)InputInterface).Option;
					this.mBusy = false;
				}
			}
			// Group and zone data are rebuilt only when the new slave was accepted and no revert
			// is in progress.
			if (passed && !this.mBusy) InitGroupAndZoneData();
		}

		private void chbAutoMode_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Any exception, such as a missing current sensor, is swallowed, leaving the
				// checkbox state unapplied.
				GetCurrentSensor().mExternalAutoMode = chbAutoMode.Checked;
			}
			catch (Exception) { }
		}

		private void chbAutoSpeed_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Same as the auto-mode handler: a failing lookup is swallowed and the setting is
				// not stored.
				GetCurrentSensor().mExternalAutoSpeed = chbAutoSpeed.Checked;
			}
			catch (Exception) { }
		}

		/// <summary>
		/// ItemCheck fires before the check state changes, so e.NewValue is the state being
		/// applied. If exactly one item is checked and it is the one being unchecked, the change is
		/// cancelled, which keeps at least one mode allowed.
		/// </summary>
		private void chbModes_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (chbModes.CheckedIndices.Count == 1 && e.CurrentValue == CheckState.Checked)
			{
				e.NewValue = e.CurrentValue;
				return;
			}
			switch (e.Index)
			{
				case 0:
					// The zone is found by locating mInputNr among the interface's sensor values
					// and using the key at that position. Indexes 0 to 3 map to heating, cooling,
					// ventilation and dry.
					sensorzones[((Interface)InputInterface).Sensors.Keys[((Interface)InputInterface).Sensors.IndexOfValue(mInputNr)]].AllowHeating = e.NewValue == CheckState.Checked;
					break;
				case 1:
					sensorzones[((Interface)InputInterface).Sensors.Keys[((Interface)InputInterface).Sensors.IndexOfValue(mInputNr)]].AllowCooling = e.NewValue == CheckState.Checked;
					break;
				case 2:
					sensorzones[((Interface)InputInterface).Sensors.Keys[((Interface)InputInterface).Sensors.IndexOfValue(mInputNr)]].AllowVentilation = e.NewValue == CheckState.Checked;
					break;
				case 3:
					sensorzones[((Interface)InputInterface).Sensors.Keys[((Interface)InputInterface).Sensors.IndexOfValue(mInputNr)]].AllowDry = e.NewValue == CheckState.Checked;
					break;
			}
		}

		/// <summary>
		/// Stores the signal type and shows its electrical range next to the min and max labels.
		/// Codes 0 to 3 are 0-5 V, 0-10 V, 0-20 mA and 4-20 mA; any other code leaves the range
		/// text empty.
		/// </summary>
		private void cmbSignalType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;
			int signalType = ((CmbObject)cmbSignalType.SelectedItem).Index;
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			sensor.mSignalType = signalType;
			string minSW = "";
			string maxSW = "";

			switch (signalType)
			{
				case 2:// 0-20 mA
					minSW = "( 0 mA )";
					maxSW = "( 20 mA )";
					break;
				case 3:// 4-20 mA
					minSW = "( 4 mA )";
					maxSW = "( 20 mA )";
					break;
				case 1:// 0-10 V
					minSW = "( 0 V )";
					maxSW = "( 10 V )";
					break;
				case 0:// 0-5 V
					minSW = "( 0 V )";
					maxSW = "( 5 V )";
					break;
			}
			lblMinimun.Text = RsmInt.GetString("Minimum") + " " + minSW + ":";
			lblMaximum.Text = RsmInt.GetString("Maximum") + " " + maxSW + ":";
			// The resolution depends on the signal type, so it is recalculated before the presets
			// are rebuilt.
			UpdateResolution();
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// The unit is appended to both previews, so both must still fit in six characters. On
		/// failure the old unit is restored and both previews are redrawn with it.
		/// </summary>
		private void txbUnit_Leave(object sender, EventArgs e)
		{
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			if (sensor.mUnit.Equals(txbUnit.Text)) return;
			if (!UpdateMinPreview(sensor.GetSensType()) || !UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbUnit.Text = sensor.mUnit;
				UpdateMinPreview(sensor.GetSensType());
				UpdateMaxPreview(sensor.GetSensType());
				return;
			}
			sensor.mUnit = txbUnit.Text;
			UpdateResolution();
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// Unparsable text silently reverts to the stored minimum. An unchanged value returns
		/// early, so no message appears when the field is only tabbed through.
		/// </summary>
		private void txbMinimum_Leave(object sender, EventArgs e)
		{
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			float temp = 0;
			try
			{ temp = TotaalOverbodigeParseFloat(txbMinimum.Text); }
			catch (Exception) { txbMinimum.Text = TotaalOverbodigeFloatToString(sensor.mMinimum); return; }
			if (sensor.mMinimum == temp) return;
			// UpdateMinPreview reparses the textbox itself, so it validates exactly what the user
			// typed.
			if (!UpdateMinPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbMinimum.Text = TotaalOverbodigeFloatToString(sensor.mMinimum);
				return;
			}
			sensor.mMinimum = temp;
			UpdateResolution();
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// Mirrors the minimum handler: bad text reverts silently, an unchanged value is ignored,
		/// and an over-long preview is rejected.
		/// </summary>
		private void txbMaximum_Leave(object sender, EventArgs e)
		{
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			float temp = 0;
			try
			{ temp = TotaalOverbodigeParseFloat(txbMaximum.Text); }
			catch (Exception) { txbMaximum.Text = TotaalOverbodigeFloatToString(sensor.mMaximum); return; }
			if (sensor.mMaximum == temp) return;
			if (!UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbMaximum.Text = TotaalOverbodigeFloatToString(sensor.mMaximum);
				return;
			}
			sensor.mMaximum = temp;
			UpdateResolution();
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// More decimals lengthen both previews. For example, 100 with 2 decimals and unit "%"
		/// gives "100.00%", seven characters, which is rejected.
		/// </summary>
		private void udDecimals_ValueChanged(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			if (!UpdateMinPreview(sensor.GetSensType()) || !UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				udDecimals.Value = sensor.mDecimals;
				UpdateMinPreview(sensor.GetSensType());
				UpdateMaxPreview(sensor.GetSensType());
				return;
			}
			sensor.mDecimals = (int)udDecimals.Value;
			UpdateResolution();
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// The key defaults to 0 when no sensor value equals mInputNr. For sensor types 8 and 9 the
		/// resolution is 1 / mMinimum, so a minimum of 1000 shows "0.0010".
		/// </summary>
		private void UpdateResolution()
		{
			int key = 0;
			for (int cnt = 0; cnt < ((Interface)InputInterface).Sensors.Count; cnt++)
			{
				if (((Interface)InputInterface).Sensors.Values[cnt] == mInputNr)
				{
					key = ((Interface)InputInterface).Sensors.Keys[cnt];
					break;
				}
			}
			if (sensorzones[key].GetSensType() == 8 || sensorzones[key].GetSensType() == 9)
				lblResolution.Text = TotaalOverbodigeFloatToString((float)((double)1 / sensorzones[key].mMinimum), 4)
					+ sensorzones[key].mUnit;
			else
			{
				// The span is divided by 1024, by 901 for signal type 2 or by 721 for signal type
				// 3. For example, 0 to 100 at type 3 gives 100 / 721 = 0.1387, while type 0 gives
				// 100 / 1024 = 0.0977.
				double devide = 1024;
				if (sensorzones[key].mSignalType == 2) devide = 901;
				else if (sensorzones[key].mSignalType == 3)// 4-20 mA
					devide = 721;

				double rsl = (sensorzones[key].mMaximum - sensorzones[key].mMinimum) / devide;
				rsl = Math.Round(rsl, 4);
				lblResolution.Text = TotaalOverbodigeFloatToString((float)rsl, 4) + sensorzones[key].mUnit;
			}
		}

		/// <summary>
		/// Returns false when the maximum display string would exceed six characters or cannot be
		/// computed. Only on success is the preview label updated.
		/// </summary>
		private bool UpdateMaxPreview(int senstype)
		{
			switch (senstype)
			{
				case 8:

				case 9:
					// For pulse types the widest counter value is built from nines: "9", then a
					// separator and one nine per pulse decimal. With 2 decimals this gives "9.99".
					string temp = "9";
					if ((int)(udDecimalPlacesPulse.Value) > 0)
					{
						temp += NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
						for (int cnt = 0; cnt < (int)udDecimalPlacesPulse.Value; cnt++) temp += "9";
					}
					if (!chbShowRealTime.Checked)
					{
						// In total mode the unit is appended before padding. "9.99" + "m3" is
						// exactly six characters and passes; "9.99" + "kWh" is seven and fails.
						temp += txbTotalUnit.Text;
						if (temp.Length > 6) return false;
						while (temp.Length < 6)
						{
							temp = "9" + temp;
						}
					}
					else
					{
						// In real-time mode the string is padded so that the nines plus the
						// real-time unit fill six characters.
						while (temp.Length < 6 - txbRealTimeUnit.Text.Length)
						{
							temp = "9" + temp;
						}
						double devide = 1;
						double tempcalc = 0;
						double tempcalc2 = 0;
						switch (((CmbObject)cmbTimeBase.SelectedItem).Index)
						{
							case 1:// second
								devide = 1;
								break;
							case 2:// minute
								devide = 1.0 * 60.0;
								break;
							case 3:// hour
								devide = 1.0 * 60.0 * 60.0;
								break;
							case 4:// day
								devide = 1.0 * 60.0 * 60.0 * 24.0;
								break;
						}
						try
						{
							// The maximum rate is 5 × seconds per time base × real-time units per
							// unit ÷ pulses per unit. For example, per hour with 1 unit and 1000
							// pulses: 5 × 3600 × 1 / 1000 = 18. Any parse failure, including empty
							// text, returns false.
							tempcalc = 5.0 * devide * double.Parse(txbRTUnitsPerUnit.Text) / double.Parse(txbPulsesPerUnit.Text);
							tempcalc2 = double.Parse(temp);
						}
						catch (Exception) { return false; }
						// The computed rate replaces the nines only when it is smaller. A pulse
						// count of 0 gives an infinite double rather than an exception, so the
						// nines then stay.
						if (tempcalc < tempcalc2) temp = TotaalOverbodigeFloatToString((float)tempcalc, (int)udDecimalPlacesPulse.Value);
						temp += txbRealTimeUnit.Text;
						if (temp.Length > 6) return false;
					}
					lblPulseMax1.Text = temp;
					return true;

				default:
					// Analog maximum is shown with udDecimals digits plus the unit. For example,
					// 100 with 1 decimal and "%" gives "100.0%", which just fits.
					int decimelen = (int)udDecimals.Value;
					float max = 0;
					string unit = txbUnit.Text;
					try { max = TotaalOverbodigeParseFloat(txbMaximum.Text); }
					catch (Exception) { return false; }
					string waarde = TotaalOverbodigeFloatToString(max, decimelen) + unit;
					if (waarde.Length > 6) return false;
					else lblMaxPreview.Text = waarde;
					return true;
			}
		}

		/// <summary>
		/// Pulse types have no minimum preview and always pass. Analog types use the same
		/// six-character rule as the maximum.
		/// </summary>
		private bool UpdateMinPreview(int senstype)
		{
			switch (senstype)
			{
				case 8:

				case 9:
					return true;

				default:
					int decimelen = (int)udDecimals.Value;
					float min = 0;
					string unit = txbUnit.Text;
					try { min = TotaalOverbodigeParseFloat(txbMinimum.Text); }
					catch (Exception) { return false; }
					string waarde = TotaalOverbodigeFloatToString(min, decimelen) + unit;
					if (waarde.Length > 6) return false;
					else lblMinPreview.Text = waarde;
					return true;
			}
		}

		/// <summary>
		/// Commas are turned into dots and parsed with "." as the separator, so "1,5" and "1.5"
		/// both give 1.5 in any culture. Bad text throws, and callers catch it.
		/// </summary>
		private float TotaalOverbodigeParseFloat(string p)
		{
			NumberFormatInfo nfi = new NumberFormatInfo();
			nfi.NumberDecimalSeparator = ".";
			nfi.NumberGroupSeparator = "";
			return float.Parse(p.Replace(",", "."), nfi);
		}

		/// <summary>
		/// Writes with "." as the decimal separator regardless of culture, matching what the parser
		/// reads back.
		/// </summary>
		private string TotaalOverbodigeFloatToString(float f)
		{
			NumberFormatInfo nfi = new NumberFormatInfo();
			nfi.NumberDecimalSeparator = ".";
			nfi.NumberGroupSeparator = "";
			return f.ToString(nfi);
		}

		/// <summary>
		/// For dec &gt; 0 a custom format with dec zeros is built; for example, dec 3 formats
		/// 1.23456 as "1.235". Otherwise "0." rounds to a whole number.
		/// </summary>
		private string TotaalOverbodigeFloatToString(float f, int dec)
		{
			NumberFormatInfo nfi = new NumberFormatInfo();
			nfi.NumberDecimalSeparator = ".";
			nfi.NumberDecimalDigits = dec;
			nfi.NumberGroupSeparator = "";
			if (dec > 0)
			{
				string format = "0.";
				for (int d = 0; d < dec; d++)
				{
					format += "0";
				}
				return f.ToString(format, nfi);
			}
			else return f.ToString("0.");
		}

		/// <summary>
		/// The total unit is stored in mUnit, the same field the analog unit uses. Only the maximum
		/// preview depends on it.
		/// </summary>
		private void txbTotalUnit_Leave(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			if (sensor.mUnit.Equals(txbTotalUnit.Text)) return;
			if (!UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbTotalUnit.Text = sensor.mUnit;
				return;
			}
			sensor.mUnit = txbTotalUnit.Text;
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// Unlike the helper parser, TryParse here follows the current culture. Invalid text
		/// reverts silently to the stored pulse count.
		/// </summary>
		private void txbPulsesPerUnit_Leave(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			float pulses;
			if (!float.TryParse(txbPulsesPerUnit.Text, out pulses))
			{
				txbPulsesPerUnit.Text = sensor.PulseCountPerTotalUnit + "";
				return;
			}
			if (!UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbPulsesPerUnit.Text = sensor.PulseCountPerTotalUnit + "";
				return;
			}
			sensor.PulseCountPerTotalUnit = pulses;
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// Pulse decimals are stored in mDecimals, the same field the analog decimals use.
		/// </summary>
		private void udDecimalPlacesPulse_ValueChanged(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			if (!UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				udDecimalPlacesPulse.Value = sensor.mDecimals;
				return;
			}
			sensor.mDecimals = (int)udDecimalPlacesPulse.Value;
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// Runs without the InitForm guard. For types other than 9 it shows or hides the real-time
		/// unit fields; for type 9 it locks the time base while real-time is on. The time base list
		/// is refilled, and hour (3) or today (4) is preselected.
		/// </summary>
		private void chbShowRealTime_CheckedChanged(object sender, EventArgs e)
		{
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			if (sensor.GetSensType() != 9)
			{
				lblRealTimeUnit.Visible = chbShowRealTime.Checked;
				lblRTUnitsPerUnit.Visible = chbShowRealTime.Checked;
				txbRealTimeUnit.Visible = chbShowRealTime.Checked;
				txbRTUnitsPerUnit.Visible = chbShowRealTime.Checked;
			}
			else cmbTimeBase.Enabled = !chbShowRealTime.Checked;
			FillCmbTimeBase(chbShowRealTime.Checked);
			int newIndex = 4;
			if (chbShowRealTime.Checked) newIndex = 3;
			for (int cnt = 0; cnt < cmbTimeBase.Items.Count; cnt++)
				if (((CmbObject)cmbTimeBase.Items[cnt]).Index == newIndex)
				{
					// The time base handler is detached so that selecting the default does not
					// validate and store a time base before the preview check below.
					cmbTimeBase.SelectedIndexChanged -= new EventHandler(cmbTimeBase_SelectedIndexChanged);
					cmbTimeBase.SelectedIndex = cnt;
					cmbTimeBase.SelectedIndexChanged += new EventHandler(cmbTimeBase_SelectedIndexChanged);
					break;
				}
			if (!UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				// Flipping Checked back raises this handler again for the restored state. After
				// that, the sensor's stored time base is reselected.
				chbShowRealTime.Checked = !chbShowRealTime.Checked;
				FillCmbTimeBase(chbShowRealTime.Checked);
				for (int cnt = 0; cnt < cmbTimeBase.Items.Count; cnt++)
					if (((CmbObject)cmbTimeBase.Items[cnt]).Index == sensor.TimeBase)
					{
						cmbTimeBase.SelectedIndex = cnt;
						break;
					}
				return;
			}
			sensor.ShowRealTime = chbShowRealTime.Checked;
			sensor.TimeBase = newIndex;
			// Day and night presets are reset to 0 because the display mode and time base they
			// were set for have changed.
			sensor.SetDay(0);
			sensor.SetNight(0);
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// On failure, the item matching the sensor's stored time base is reselected. This raises
		/// the handler again, which validates the restored value.
		/// </summary>
		private void cmbTimeBase_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			if (!UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				for (int cnt = 0; cnt < cmbTimeBase.Items.Count; cnt++)
					if (((CmbObject)cmbTimeBase.Items[cnt]).Index == sensor.TimeBase)
					{
						cmbTimeBase.SelectedIndex = cnt;
						break;
					}
				return;
			}
			sensor.TimeBase = ((CmbObject)cmbTimeBase.SelectedItem).Index;
			InitSensorPresets(sensor);
		}

		private void txbRealTimeUnit_Leave(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			// An unchanged real-time unit is ignored. Otherwise it must still fit in six
			// characters together with the padded nines or the computed rate.
			if (sensor.mRTUnit.Equals(txbRealTimeUnit.Text)) return;
			if (!UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbRealTimeUnit.Text = sensor.mRTUnit;
				return;
			}
			sensor.mRTUnit = txbRealTimeUnit.Text;
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// UpdateMaxPreview double-parses this text and fails on bad input, so the store below is
		/// reached only after the preview succeeded.
		/// </summary>
		private void txbRTUnitsPerUnit_Leave(object sender, EventArgs e)
		{
			if (InitForm || mButtonChanged) return;
			TTSensor sensor = GetCurrentSensor();
			if (sensor == null) return;
			if (!UpdateMaxPreview(sensor.GetSensType()))
			{
				MessageBox.Show(RsmInt.GetString("msbText11").Replace("\\n", "\n"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				txbRTUnitsPerUnit.Text = sensor.RTUnitsPerTotalUnit + "";
				return;
			}
			sensor.RTUnitsPerTotalUnit = float.Parse(txbRTUnitsPerUnit.Text);
			InitSensorPresets(sensor);
		}

		/// <summary>
		/// Real-time mode offers second to day (indexes 1 to 4); total mode offers today (4) and 24
		/// hours (5). The stored TimeBase index is looked up in whichever list is current.
		/// </summary>
		private void FillCmbTimeBase(bool ShowRealTime)
		{
			cmbTimeBase.Items.Clear();
			if (ShowRealTime)
			{
				cmbTimeBase.Items.Add(new CmbObject(1, RsmInt.GetString("TB_SECOND")));
				cmbTimeBase.Items.Add(new CmbObject(2, RsmInt.GetString("TB_MINUTE")));
				cmbTimeBase.Items.Add(new CmbObject(3, RsmInt.GetString("TB_HOUR")));
				cmbTimeBase.Items.Add(new CmbObject(4, RsmInt.GetString("TB_DAY")));
			}
			else
			{
				cmbTimeBase.Items.Add(new CmbObject(4, RsmInt.GetString("TB_TODAY")));
				cmbTimeBase.Items.Add(new CmbObject(5, RsmInt.GetString("TB_24H")));
			}
		}

		/// <summary>
		/// Shows a device picker for one HVAC output; cancelling throws
		/// CancelInterfaceCreationException. The selected device's type sets mType to 60 for HVAC
		/// or 59 for air conditioning, and any other type also cancels. mType is a field, so the
		/// choice persists on the form.
		/// </summary>
		private InputInterface GetOrCreateHVACDeviceAndCreateInterface(int InterfType)
		{
			SerialFunctionType functionFilter = SerialFunctionType.Airconditioning;
			var output = new be.cyladex.irtable.irtable.Flasher(1, be.cyladex.irtable.irtable.SerialOutputType.HVAC);

			var selectdevice = new FrmSelectDevice(output, 1, functionFilter, FrmList.FrmMain.GetTdsPortList(), WorkspaceContext.Current.DoipTableManager);
			// When the picker reports that the IR database needs saving, a new SerialLibrary
			// instance writes it.
			selectdevice.SaveIRDBNeeded += (o, i) => { var ss = new be.cyladex.irtable.irtable.SerialLibrary(); ss.SaveIRDB("", false); };

			if (selectdevice.ShowDialog() == DialogResult.Cancel) throw new CancelInterfaceCreationException();

			var dt = be.cyladex.irtable.irtable.SerialLibrary.mSerialBrands[output.mDevices[0].mBrand].mTypes[output.mDevices[0].mType];

			if (dt.SerialFunctionType == SerialFunctionType.HVAC) mType = 60;
			else if (dt.SerialFunctionType == SerialFunctionType.Airconditioning) mType = 59;
			else throw new CancelInterfaceCreationException();

			// The interface is created on mCentrale with the chosen mType. A cookie-HVAC interface
			// is then bound to the selected device.
			var inp = WorkspaceContext.Current.DoipTableManager.DoipTable.CreateInterface(mType, mCentrale);

			if (inp is IR_Cookie_HVAC)
				((IR_Cookie_HVAC)inp).SetHVAC(output.mDevices[0]);

			return inp;
		}

		/// <summary>
		/// Copies the interface's stored settings into the form controls. The central unit is shown
		/// but locked, and the bus list only offers autobus numbers available on that central.
		/// </summary>
		private void FillInterfaceData()
		{
			txbName.Text = InputInterface.Name;
			for (int cnt = 0; cnt < WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Count; cnt++) cmbCentrale.Items.Add(new CmbObject(WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Keys[cnt], WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales.Values[cnt].ToLongString()));
			for (int cnt = 0; cnt < cmbCentrale.Items.Count; cnt++)
				if (((CmbObject)cmbCentrale.Items[cnt]).Index == ((Interface)InputInterface).Address.CentralUnit)
				{
					cmbCentrale.SelectedIndex = cnt;
					break;
				}
			cmbCentrale.Enabled = false;
			cmbCentrale.BackColor = Color.White;
			CentralUnit central = WorkspaceContext.Current.DoipTableManager.DoipTable.Centrales[((Interface)InputInterface).Address.CentralUnit];
			IEnumerable<int> autobusNbs = central.GetAvailableAutobusNumbers();
			foreach (int i in autobusNbs)
				cmbBusNr.Items.Add(new CmbObject(i, "AUTOBUS " + i));
			for (int cnt = 0; cnt < cmbBusNr.Items.Count; cnt++) if (((Interface)InputInterface).Address.Autobus == ((CmbObject)cmbBusNr.Items[cnt]).Index) { cmbBusNr.SelectedIndex = cnt; break; }
			txbAdress.Text = ((Interface)InputInterface).Address.AutobusAddress + "";
			txbIpAdres.Text = ((Interface)InputInterface).Address.IpAddress;
			txbPortNr.Text = ((Interface)InputInterface).Address.IpPort + "";
			FillCmbIRZones(cmbAudioZone, WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones, InputInterface.mAudiozone);
			FillCmbIRZones(cmbSensorZone, WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors, InputInterface.mSensorzone);
			FillCmbIRZones(cmbRgbZone, WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers, InputInterface.mRgbZone);
			chbIREnable.Checked = InputInterface.GetIREnable();
			// With IR disabled, the remote-control and beep options are disabled and beep is
			// forced off.
			if (InputInterface.GetIREnable() == false)
			{
				inputDescription.chbRemoteControl.Enabled = false;
				chbBeepOnIR.Enabled = false;
				chbBeepOnIR.Checked = false;
			}
			else
				chbBeepOnIR.Checked = InputInterface.GetBeepOnIR();
			for (int cnt = 0; cnt < cmbLedsOn.Items.Count; cnt++)
			{
				if (((CmbObject)cmbLedsOn.Items[cnt]).Index == InputInterface.getLedsOn())
				{
					cmbLedsOn.SelectedIndex = cnt;
					break;
				}
			}
			for (int cnt = 0; cnt < cmbLedsNight.Items.Count; cnt++)
			{
				if (((CmbObject)cmbLedsNight.Items[cnt]).Index == InputInterface.getLedsNight())
				{
					cmbLedsNight.SelectedIndex = cnt;
					break;
				}
			}
			cmbTftBrightness.SelectedKey = InputInterface.getLedsOn();
			chbAuditiveFeedback.Checked = InputInterface.GetAuditiveFeedback();
			if (InputInterface is AURUS_SENSE_Interface)
				chbMotionDetectorFeedBackOnIRLed.Checked = ((AURUS_SENSE_Interface)this.InputInterface).MotionDetectorFeedbackOnIRLed;
			else if (InputInterface is CardInputInterface)
				chbPorta.Checked = ((CardInputInterface)InputInterface).PortaEnabled;
			SelectDisplayOffTimeout();
			chbOledLedsOff.Checked = InputInterface.mFeedBackLedsOFF;
			// The ID code is the six TeltoNummer digits concatenated from index 5 down to index 0.
			txbIDCode.Text = "" + WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[5]
				+ WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[4]
				+ WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[3]
				+ WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[2]
				+ WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[1]
				+ WorkspaceContext.Current.DoipTableManager.DoipTable.GlbVar.TeltoNummer[0];
			// The speed table, slave types and modes are filled before the slave is selected, so
			// the selection can match an existing entry.
			SetMitsubishiSpeedTable();
			FillModBusSlaveTypes();
			FillModes();
			cmbModbusSlave.SelectedKey = ((Interface)InputInterface).Option;
		}
		/// <summary>
		/// The interface combo holds only the current type, labelled with its TDS name, and is
		/// locked against changes.
		/// </summary>
		private void FillCmbInterfaces()
		{
			cmbInterfaces.Items.Clear();
			string tdsname = InputInterface.GetInterfaceTDSName();
			cmbInterfaces.Items.Add(new CmbObject(mType, tdsname));

			SelectInterface(mType);
			cmbInterfaces.Enabled = false;
		}

		private void SelectInterface(int index)
		{
			// For an existing interface, the kind stored in the table under mKey overrides the
			// passed index. If nothing matches, the first item is selected.
			if (!mNewII)
				index = ((Interface)WorkspaceContext.Current.DoipTableManager.DoipTable.InputInterfaces[mKey]).GetKind();
			for (int cnt = 0; cnt < cmbInterfaces.Items.Count; cnt++)
				if (((CmbObject)cmbInterfaces.Items[cnt]).Index == index)
				{
					cmbInterfaces.SelectedIndex = cnt;
					break;
				}
			if (cmbInterfaces.SelectedIndex == -1) cmbInterfaces.SelectedIndex = 0;
			if (cmbInterfaces.Items.Count == 1) cmbInterfaces.Enabled = false;
		}
	}
}
