/*
 * Switches the technical diagnostics view on and off for the active central unit. Turning it on
 * subscribes the form to the unit's TDS port events and two interface message types, and starts a
 * DeviceUpdater on that port. It then builds the diagnostics table from a GUI description file
 * downloaded from the unit and draws the panels. Turning it off sends the matching unsubscribes,
 * detaches the handlers and stops the updater and tester threads. It also clears the panels and
 * disposes the device tiles. The fields mPort, mDevUpdater and dTabel carry state between the two
 * directions.
 */
namespace be.cyladex.prosoft.forms
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
	using be.cyladex.prosoft.classes;
	using be.cyladex.nbtbase.classes;
	using be.cyladex.nbtfile.classes;
	using be.cyladex.nbtfile.interfaces;
	using be.cyladex.nbtfile.doip;
	using be.cyladex.communication.Interfaces;
	using be.cyladex.communication.socket;
	using be.cyladex.prosoft.diagnostics;
	using be.cyladex.communication;
	using be.cyladex.nbtbase.usercontrols;
	using be.cyladex.prosoft.connections;
	using be.cyladex.dalitable.dalitable;
	using Log_DataNet;
	using NbtFile;
	using System.Xml;
	using System.Net.Sockets;
	using Communication;
	using be.cyladex.communication.Messages;
	// The diagnostics tiles, not the model classes of the same names in be.cyladex.nbtfile.doip.
	using TTDimmer = be.cyladex.prosoft.diagnostics.TTDimmer;
	using TTCalculation = be.cyladex.prosoft.diagnostics.TTCalculation;
	using TTAudioZone = be.cyladex.prosoft.diagnostics.TTAudioZone;

	/// <summary>
	/// Main form and Mainprogram NBT
	/// </summary>
	public partial class FormMain : Form, INotifyPropertyChanged
	{
		/// <summary>
		/// Chooses the direction from the menu item's Checked state. The show branch runs only when
		/// the item is unchecked and the active unit's connection has a TdsPort. Otherwise the
		/// teardown branch runs, including the case where the item is unchecked and there is no
		/// port.
		/// </summary>
		private void ChangeTechGuiVisible()
		{
			if (!technicalGUIToolStripMenuItem.Checked && mConnector.GetConnectionForKey(ActiveCentrale.Nr).TdsPort != null)
			{
				int cIdx = ActiveCentrale.Nr - 1;

				// Kept in a field so the teardown branch unsubscribes from the same port it
				// subscribed to.
				mPort = mConnector.GetConnectionForKey(ActiveCentrale.Nr).TdsPort;
				// The listener checks keep repeated toggles from attaching the same handler twice.
				if (!mPort.HasExtReportListener(this))
				{
					mPort.ExtReport += new ExtReportEventHandler(mPort_ExtReport);
				}
				if (!mPort.HasUpgradeReportListener(this))
				{
					mPort.UpgradeReport += new TDSPortReportEventHandler(mPort_UpgradeReport);
				}
				if (!mPort.HasLogReportListener(this))
				{
					mPort.LogReport += new LogReportEventHandler(mPort_LogReport);
				}
				// Action 1 subscribes to both message types, and the teardown branch sends Action
				// 0 for the same two types.
				mPort.SendSubscribeInterfaceMessage(new SubscribeInterfaceMessage() { Action = (byte)0x01, MessageType = (byte)0x86 });
				mPort.SendSubscribeInterfaceMessage(new SubscribeInterfaceMessage() { Action = (byte)0x01, MessageType = (byte)0x05 });
				mPort.InterfaceMemoryProgressReport += new InterfaceMemoryProgressEventHandler(mPort_InterfaceMemoryProgressReport);
				// A new updater is created on each show and bound to the current port.
				mDevUpdater = new DeviceUpdater(mPort);
				mDevUpdater.Start();
				this.Cursor = Cursors.WaitCursor;

				// The item is checked before InitDiagnostics runs. If ReadXML then fails and calls
				// SetTechGuiInvisible, that call lands in the teardown branch, which nulls dTabel.
				technicalGUIToolStripMenuItem.Checked = true;
				tsbDiagnostics1.Checked = true;
				pnlDiagnostics.Visible = true;
				pnlDiagnostics.BringToFront();
				InitDiagnostics();
				this.Cursor = Cursors.Default;
			}
			else
			{ 

				technicalGUIToolStripMenuItem.Checked = false;
				tsbDiagnostics1.Checked = false;
				if (pnlDiagnostics != null) pnlDiagnostics.Visible = false;

				this.Cursor = Cursors.WaitCursor;
				// DoEvents lets the hidden panel repaint before the slower teardown work starts.
				Application.DoEvents();
				if (spcDiagnosticsV != null) spcDiagnosticsV.SuspendLayout();
				try
				{
					// The updater is asked to stop before the tiles are disposed below. RemoveAll
					// and Join further down run only if it is still alive at that point.
					if (mDevUpdater != null && mDevUpdater.IsAlive())
					{
						mDevUpdater.stop();
					}
					// This inner try means a failing send or unsubscribe does not skip the thread
					// shutdown and panel clearing that follow.
					try
					{
						if (mPort != null)
						{
							// A nonzero active function is reported with 0. ActiveFunctionType is
							// reset afterwards even if this send throws.
							if (ActiveFunctionType != 0)
								mPort.SendFunctionLog(ActiveFunctionType, 0);
							if (mPort.HasExtReportListener(this))
								mPort.ExtReport -= new ExtReportEventHandler(mPort_ExtReport);
							if (mPort.HasIntReportListener(this))
								mPort.InterfaceReport -= new TDSPortReportEventHandler(mPort_IntReport);
							if (mPort.HasLogReportListener(this))
								mPort.LogReport -= new LogReportEventHandler(mPort_LogReport);
							if (mPort.HasUpgradeReportListener(this))
								mPort.UpgradeReport -= new TDSPortReportEventHandler(mPort_UpgradeReport);

							mPort.SendSubscribeInterfaceMessage(new SubscribeInterfaceMessage() { Action = (byte)0x00, MessageType = (byte)0x86 });
							mPort.SendSubscribeInterfaceMessage(new SubscribeInterfaceMessage() { Action = (byte)0x00, MessageType = (byte)0x05 });
							mPort.InterfaceMemoryProgressReport -= new InterfaceMemoryProgressEventHandler(mPort_InterfaceMemoryProgressReport);
						}
					}
					catch (Exception)
					{
					}
					ActiveFunctionType = 0;
					if (mITester != null)
					{
						if (IntThread != null && IntThread.IsAlive)
						{
							// The flag asks the tester loop to end, and Interrupt wakes the thread
							// if it is blocked. Join then waits at most 5000 ms.
							mITester.mStopRunning = true;
							IntThread.Interrupt();
							IntThread.Join(5000);
						}
					}
					if (btnSearchInterfaces != null) btnSearchInterfaces.Checked = false;
					if (pnlItems != null) pnlItems.Controls.Clear();
					if (spcDiagnosticsV != null)
					{
						spcDiagnosticsV.Panel1.Controls.Clear();
						spcDiagnosticsV.Panel2.Controls.Clear();
					}
					if (spcDiagnosticsH != null)
					{
						spcDiagnosticsH.Panel1.Controls.Clear();
						spcDiagnosticsH.Panel2.Controls.Clear();
					}

					if (filteredDiagDevices != null)
					{
						foreach (TTDiagDevice addr in filteredDiagDevices.Values)
							addr.Dispose();
					}

					if (dTabel != null)
					{
						IList<TTDiagDevice> devices = dTabel.GetDevices();
						foreach (TTDiagDevice addr in devices)
							addr.Dispose();
						// dTabel is nulled so the next show starts from a new Tabel built by
						// InitDiagnostics.
						dTabel.Clear();
						dTabel = null;
					}

					if (mDevUpdater != null && mDevUpdater.IsAlive())
					{
						mDevUpdater.RemoveAll();
						mDevUpdater.Join();
					}
				}
				catch (Exception)
				{
				}

				// Runs after the catch, so SuspendLayout is always paired with ResumeLayout even
				// when teardown threw.
				if (spcDiagnosticsV != null) spcDiagnosticsV.ResumeLayout();
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Reports for bus addresses with no entry in mStatusList are dropped. The status object is
		/// looked up on the calling thread, and BeginInvoke queues the memory progress update onto
		/// the form's UI thread.
		/// </summary>
		private void mPort_InterfaceMemoryProgressReport(InterfaceMemoryProgressReportMessage message)
		{
			BusAdres key = new BusAdres(message.CentralUnit, message.BusNumber, message.AutoBusAdress);
			if (!mStatusList.ContainsKey(key))
				return;
			InterfaceStatus status = mStatusList[new BusAdres(message.CentralUnit, message.BusNumber, message.AutoBusAdress)as BusAdres];
			this.BeginInvoke(new Action(() =>
			{
				status.DoUpdateMemoryReport(message.TotalProgramMemoryBytesToSend, message.TotalProgramMemoryBytesSent);
			}));


		}

		/// <summary>
		/// With the view on, this runs the full teardown. Otherwise it only hides the panel.
		/// DoEvents flushes the resulting repaint.
		/// </summary>
		private void SetTechGuiInvisible()
		{
			if (technicalGUIToolStripMenuItem.Checked)
				ChangeTechGuiVisible();
			else
				pnlDiagnostics.Visible = false;
			Application.DoEvents();
		}

		/// <summary>
		/// Builds a fresh Tabel for ReadXML to fill. If ReadXML leaves it null, the method returns
		/// without drawing. Otherwise it draws the layout, search panel, monitor panel and menu
		/// buttons, then selects the relay page with btnRelais and SetItems(1).
		/// </summary>
		private void InitDiagnostics()
		{
			int dpix = 96;
			int dpiy = 96;
			using (Graphics g = this.CreateGraphics())
			{
				dpix = (int)g.DpiX;
				dpiy = (int)g.DpiY;
			}
			// Must exist before ReadXML runs, because ReadXML adds devices and interfaces to it
			// directly.
			dTabel = new Tabel();
			ReadXML();
			if (dTabel == null)
				return;
			DrawMainLayout();
			DrawSearchInterfacesPanel();
			DrawMonitorPanel();
			DrawMenuButtons();
			btnRelais.Checked = true;
			SetItems(Convert.ToByte(1));
		}

		/// <summary>
		/// Downloads relais.gui from the central unit, turns it into XML, and fills dTabel with
		/// device tiles per page and with interfaces. Any failure outside the per-item handlers
		/// leaves dTabel null, which shows an error and hides the view.
		/// </summary>
		private void ReadXML()
		{
			System.IO.MemoryStream buff = null;
			try
			{
				byte[] mBuf = new byte[1];
				try
				{
					// The old local copy is deleted first. If GetFile leaves no file, ReadAllBytes
					// then throws and the catch below runs, instead of an earlier download being
					// read.
					if (System.IO.File.Exists(WorkFolderService.WorkFolderPath + @"\relais.gui"))
					{
						System.IO.File.Delete(WorkFolderService.WorkFolderPath + @"\relais.gui");
					}

					be.cyladex.prosoft.connections.CentraleConnection conn = mConnector.GetConnectionForKey(ActiveCentrale.Nr);
					conn.GetFile("/cyladex/httpdir/gui_files/relais.gui", WorkFolderService.WorkFolderPath + @"\relais.gui");

					mBuf = System.IO.File.ReadAllBytes(WorkFolderService.WorkFolderPath + @"\" + "relais.gui");
				}
				catch (Exception e1)
				{
					// On a failed download or read, the user is told to transmit the .nbt file,
					// and the details are shown only when ClsGlb.AT_CYLADEX is set. The method
					// returns before the null check at its end.
					TTMessageBox.Show("No Diagnostics information on central unit, please transmit the .nbt file to the central unit");
					if (ClsGlb.AT_CYLADEX)
						MessageBox.Show(e1.Message + "\n\r" + e1.StackTrace);
					SetTechGuiInvisible();
					return;
				}
				buff = new System.IO.MemoryStream();
				// Every byte except the last three is inverted with XOR 0xFF, and the last three
				// bytes are left out of the stream. For a 10-byte file, bytes 0 to 6 are inverted
				// and written. A file under 3 bytes gives Write a negative count, which throws and
				// leads to dTabel being nulled.
				int size = mBuf.Length;
				for (int i = 0; i < (size - 3); i++)
				{
					mBuf[i] ^= 0xFF;
				}
				buff.Write(mBuf, 0, (size - 3));
				buff.Position = 0;
				XmlTextReader reader = new XmlTextReader(buff);
				// With no resolver, the reader does not fetch external DTDs or entities.
				reader.XmlResolver = null;
				XmlDocument doc = new XmlDocument();
				doc.Load(reader);
				// The first HUIS element must carry bus1 through bus4. A missing attribute throws
				// here, outside any per-item handler, so the whole load fails.
				XmlNodeList nl = doc.GetElementsByTagName("HUIS");
				XmlNode pagenode = nl.Item(0);
				XmlNamedNodeMap atts = pagenode.Attributes;
				for (int i = 0; i < 4; i++)
					dTabel.mBussen[i] = bool.Parse(atts.GetNamedItem("bus" + (i + 1)).Value);
				nl = doc.GetElementsByTagName("PAGE");
				// Each PAGE's naam attribute picks how its ITEM elements are parsed. Pages with
				// other names add no items but still contribute interfaces.
				for (int p = 0; p < nl.Count; p++)
				{
					atts = nl[0 + p].Attributes;
					string pname = atts.GetNamedItem("naam").Value;
					XmlNodeList il = ((XmlElement)(nl[0 + p])).GetElementsByTagName("ITEM");
					for (int i = 0; i < il.Count; i++)
					{
						atts = il[0 + i].Attributes;
						// A malformed item throws into this empty catch and is skipped, and the
						// remaining items still load.
						try
						{
							switch (pname)
							{
								case "relais":
								case "dimmers":
								case "inputs":
								case "motors":
								case "audio zones":
								case "functions":
									byte cen = Byte.Parse(atts.GetNamedItem("cen").Value);
									int fnc = Int32.Parse(atts.GetNamedItem("fnc").Value);
									int option = Int32.Parse(atts.GetNamedItem("opt").Value);
									short ld = Int16.Parse(atts.GetNamedItem("ld").Value);
									string name = atts.GetNamedItem("name").Value;
									TTDiagDevice dev = null;
									// fnc selects the tile class. Any code not listed falls to
									// TTOnOffDevice, which receives fnc itself.
									switch (fnc)
									{
										case 2:
											dev = new TTDimmer(name, cen, ld, new UpdateCallback(device_Click));
											//DALI-RM : reset properties
											XmlNodeList dimmerList = ((XmlElement)(il[0 + i])).GetElementsByTagName("DIMMER");
											// Only the first DIMMER child is read.
											if (dimmerList.Count > 0)
											{
												var dimmer = new DaliTable(0, 0).ReadNbtDimmer(dimmerList[0]);
												((TTDimmer)dev).DaliDimmer = dimmer.Value; 
											}
											break;
										case 52:
											dev = new TTDigInput(name, cen, ld, new UpdateCallback(device_Click));
											break;
										case 6:
											// Both protection attributes are optional and default
											// to false when absent.
											bool hasSunProtection = false;
											bool hasWindProtection = false;
											var hasSunProtectionNode = atts.GetNamedItem("hasSunProtection");
											if (hasSunProtectionNode != null)
											{
												hasSunProtection = Boolean.Parse(hasSunProtectionNode.Value);
											}
											var hasWindProtectionNode = atts.GetNamedItem("hasWindProtection");
											if (hasWindProtectionNode != null)
											{
												hasWindProtection = Boolean.Parse(hasWindProtectionNode.Value);
											}
											dev = new TTMotor(name, cen, ld, option, hasSunProtection, hasWindProtection, new UpdateCallback(device_Click));
											break;
										case 20:
											dev = new TTAnaInput(name, cen, ld, option, new UpdateCallback(device_Click));
											break;
										case 19:
											dev = new TTCeilingFan(name, cen, ld, new UpdateCallback(device_Click));
											break;
										case 23:
											dev = new TTCalculation(name, cen, ld, new UpdateCallback(device_Click));
											break;
										case 220:
											dev = new TTTunableWhiteFunction(name, cen, ld, new UpdateCallback(device_Click));
											break;
										case 26:
											dev = new TTDayLightCurveFunction(name, cen, ld, new UpdateCallback(device_Click));
											break;
										case 25:
											dev = new TTCLCFunctionDiag(name, cen, ld, new UpdateCallback(device_Click));
											break;
										case 31:
											// Eight source slots are filled from src1 to src8. A
											// missing attribute makes GetNamedItem return null,
											// and reading Value then throws, so that slot is left
											// null.
											string[] sources = new string[8];
											for (int j = 1; j <= 8; j++)
											{
												try
												{
													string source = atts.GetNamedItem("src" + j).Value;
													sources[j - 1] = source;
												}
												catch (Exception)
												{
													sources[j - 1] = null;
												}
											}
											dev = new TTAudioZone(name, cen, ld, sources, new UpdateCallback(device_Click));
											break;
										default:
											dev = new TTOnOffDevice(name, cen, fnc, ld, new UpdateCallback(device_Click));
											break;
									}
									dTabel.AddDevice(dev);
									break;
								case "sensors":
									// These locals were declared in the previous case of the same
									// switch, which shares one scope, so they are only assigned
									// here.
									cen = Byte.Parse(atts.GetNamedItem("cen").Value);
									fnc = Int32.Parse(atts.GetNamedItem("fnc").Value);
									option = Int32.Parse(atts.GetNamedItem("opt").Value);
									ld = Int16.Parse(atts.GetNamedItem("ld").Value);
									name = atts.GetNamedItem("name").Value;
									TTAnaInput ad = null;
									// Options 7 and 102 need min, max, sign, dec and unit. Options
									// 8 and 9 need the pulse and real-time attributes. Any other
									// option uses the short constructor.
									if (option == 7 || option == 102)
									{
										float min = Single.Parse(atts.GetNamedItem("min").Value);
										float max = Single.Parse(atts.GetNamedItem("max").Value);
										int sign = Int32.Parse(atts.GetNamedItem("sign").Value);
										int dec = Int32.Parse(atts.GetNamedItem("dec").Value);
										string unit = atts.GetNamedItem("unit").Value;
										ad = new TTAnaInput(name, cen, ld, option, sign, dec, min, max, unit, new UpdateCallback(device_Click));
									}
									else if (option == 9 || option == 8)
									{
										int pulsperunit = Int32.Parse(atts.GetNamedItem("pulsperunit").Value);
										string unit = atts.GetNamedItem("unit").Value;
										string rtunit = atts.GetNamedItem("rtunit").Value;
										int dec = Int32.Parse(atts.GetNamedItem("dec").Value);
										bool showrt = Boolean.Parse(atts.GetNamedItem("showRealTime").Value);
										int rtunitunit = Int32.Parse(atts.GetNamedItem("rtunitsperunit").Value);
										int timebase = Int32.Parse(atts.GetNamedItem("timebase").Value);
										ad = new TTAnaInput(name, cen, ld, option, pulsperunit, unit, rtunit, dec, showrt, rtunitunit, timebase, new UpdateCallback(device_Click));
									}
									else
										ad = new TTAnaInput(name, cen, ld, option, new UpdateCallback(device_Click));
									dTabel.AddDevice(ad);
									break;
							}
						}
						catch (Exception)
						{
						}
					}
					// Interfaces are read from every page whatever its name. A bad entry is
					// written to the debug output and skipped.
					XmlNodeList interfaceList = ((XmlElement)(nl[0 + p])).GetElementsByTagName("INTERFACE");
					for (int i = 0; i < interfaceList.Count; i++)
					{
						atts = interfaceList[0 + i].Attributes;
						try
						{
							TTInterface dev = null;
							int cen = Int32.Parse(atts.GetNamedItem("centrale").Value);
							int bus = Int32.Parse(atts.GetNamedItem("bus").Value);
							int adres = Int32.Parse(atts.GetNamedItem("adres").Value);
							int tds = Int32.Parse(atts.GetNamedItem("tds").Value);
							int index = Int32.Parse(atts.GetNamedItem("index").Value);
							string name = atts.GetNamedItem("name").Value;
							dev = new TTInterface(cen, bus, adres, tds, index, name);
							dTabel.AddInterface(dev);
						}
						catch (Exception e)
						{
							Debug.WriteLine(e.Message);
						}
					}
				} reader.Close();
			}
			catch (Exception)
			{
				// Any exception not caught per item lands here and nulls dTabel, so the check
				// below reports the failure.
				dTabel = null;
			}
			if (buff != null)
				buff.Close();
			// Shows the generic error text and tears the view down through SetTechGuiInvisible.
			if (dTabel == null)
			{
				MessageBox.Show(RsmText.GetString("msbText27"), "CYLADEX " + RsmPro.GetString("Domotic_System"));
				SetTechGuiInvisible();
			}
		}

		/// <summary>
		/// Replaces the diagnostics panel's content with a horizontal split whose top half is
		/// collapsed. Its lower half holds a vertical split: a fixed 140-pixel left panel and a
		/// right panel that holds pnlItems.
		/// </summary>
		private void DrawMainLayout()
		{
			pnlDiagnostics.Controls.Clear();
			spcDiagnosticsH = new SplitContainer();
			spcDiagnosticsH.Orientation = Orientation.Horizontal;
			spcDiagnosticsH.Panel1Collapsed = true;
			spcDiagnosticsH.Dock = DockStyle.Fill;
			pnlDiagnostics.Controls.Add(spcDiagnosticsH);
			spcDiagnosticsV = new SplitContainer();
			// Kept hidden while its properties are set, then shown once configured.
			spcDiagnosticsV.Visible = false;
			spcDiagnosticsV.Orientation = Orientation.Vertical;
			spcDiagnosticsV.Dock = DockStyle.Fill;
			spcDiagnosticsH.Panel2.Controls.Add(spcDiagnosticsV);
			spcDiagnosticsV.Panel1MinSize = 140;
			spcDiagnosticsV.Panel2MinSize = 1;
			// FixedPanel keeps the left width when the form resizes, and IsSplitterFixed stops the
			// user from dragging it.
			spcDiagnosticsV.FixedPanel = FixedPanel.Panel1;
			spcDiagnosticsV.IsSplitterFixed = true;

			spcDiagnosticsV.Panel1.VerticalScroll.Enabled = true;
			spcDiagnosticsV.Panel1.HorizontalScroll.Enabled = false;
			spcDiagnosticsV.Panel1.AutoScroll = true;
			spcDiagnosticsV.Panel2.AutoScroll = false;

			spcDiagnosticsV.Visible = true;

			spcDiagnosticsV.Panel2.BackColor = System.Drawing.SystemColors.ControlDark;
			spcDiagnosticsV.Panel1.BackColor = System.Drawing.SystemColors.Control;

			pnlLeft = new System.Windows.Forms.Panel();
			pnlLeft.BackColor = System.Drawing.SystemColors.Control;
			pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			pnlLeft.MinimumSize = new Size(10, 10);
			pnlLeft.Width = 10;



			pnlRight = new System.Windows.Forms.Panel();
			pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
			pnlRight.BackColor = System.Drawing.SystemColors.Control;
			pnlRight.MinimumSize = new Size(10, 10);
			pnlRight.Width = 10;

			pnlTopTop = new System.Windows.Forms.Panel();
			pnlTopTop.Dock = System.Windows.Forms.DockStyle.Top;
			pnlTopTop.BackColor = System.Drawing.SystemColors.Control;
			pnlTopTop.MinimumSize = new Size(10, 10);
			pnlTopTop.Height = 10;

			// Matches Panel1MinSize, so the left panel starts at its minimum width.
			spcDiagnosticsV.SplitterDistance = 140;

			// pnlItems fills the right half and scrolls on its own. Teardown clears its controls.
			pnlItems = new ItemPanel();
			pnlItems.Dock = System.Windows.Forms.DockStyle.Fill;
			spcDiagnosticsV.Panel2.Controls.Add(pnlItems);
			pnlItems.AutoScroll = true;
			pnlItems.Refresh();
		}
	}
}
