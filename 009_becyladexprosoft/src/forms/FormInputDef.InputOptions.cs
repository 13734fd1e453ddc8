/*
 * Event handlers of the input-definition form that edit the input selected by mInputNr on the
 * current InputInterface. Checkbox and text-box handlers write straight into the TTButton for that
 * input and ignore the change when there is none. The customize button picks an editor dialog by
 * interface kind. The coupling handlers join the current OLED button with a partner on the
 * selected page. They set both buttons' mCoupled codes, derive matching function and switch sets
 * from the current input's function, and then refill the form's option, function and switch views.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Resources;

//library references
using ComponentFactory.Krypton.Toolkit;

using be.cyladex.prosoft.language;
using be.cyladex.prosoft.classes;
using be.cyladex.prosoft.Properties;
using be.cyladex.prosoft.lcd;
using be.cyladex.prosoft.menu;
using be.cyladex.prosoft.forms;
using be.cyladex.prosoft.frames;
using be.cyladex.prosoft.oled;
using be.cyladex.prosoft.lcd.LcdExplorer;
using be.cyladex.prosoft.base64;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.prosoft.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.databaseObjects;
using be.cyladex.nbtfile.classes;
using be.cyladex.prosoft.aurustft;
using be.cyladex.aurustft.table;
using be.cyladex.prosoft.runtime;
using be.cyladex.aurus_tft;
using be.cyladex.nbtfile.screentables;
using be.cyladex.prosoft.Extensions;
using Newtonsoft.Json;
using be.cyladex.prosoft.Classes;
using be.cyladex.nbtfile.userControls;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.nbtfile;
using be.cyladex.aurus_oled;
using be.cyladex.prosoft.forms.InputDefForms.FrmInputDef;
using be.cyladex.nbtfile.utilities;

namespace be.cyladex.prosoft.forms
{
	public partial class FormInputDef : System.Windows.Forms.Form
	{
		#region events

        /// <summary>
        /// Reads the function set shown by the selector whose Edit button was pressed. It passes
        /// that set's function, load and centrale, together with the workspace DOIP table and
        /// FrmList, to FunctionSelectorButtonHandler.TryHandle_Edit_Press.
        /// </summary>
        private void fncSelector_Edit_Button_Clicked(FncSelector sender)
        {
            TTFncSet fncSet = sender.GetTTFncSet();
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, FrmList, fncSet.mFnc, fncSet.Load, fncSet.mCentrale);
        }

		/// <summary>
		/// Opens the editor that matches InputInterface.Kind. The three TDS kinds share FormServus
		/// and differ only in the title, which comes from RsmInt. Any kind not listed falls through
		/// to the LCD editor.
		/// </summary>
		private void btnCustomize_Click(object sender, EventArgs e)
		{
			switch (InputInterface.Kind)
			{
				case Interfaces.TDS12110:
					ShowFormServus(RsmInt.GetString("TDS12110"));
					break;
				case Interfaces.TDS12061_MINI:
					ShowFormServus(RsmInt.GetString("TDS12061"));
					break;
				case Interfaces.TDS14050_BABE:
					ShowFormServus(RsmInt.GetString("TDS14050"));
					break;
                case Interfaces.AURUS_4_TEMP:
                    ShowFormAURUS_4_TEMP((AURUS_4_TEMP_Interface)InputInterface);
                    break;
				case Interfaces.AURUS_2_DIR:            
				case Interfaces.AURUS:
                    // AURUS_2_DIR and AURUS share the OLED editor, which opens on the tab that is
                    // selected here. Afterwards every tab caption is rewritten from
                    // mPages[i].mName, so the tabs show the page names as they stand after the
                    // dialog. Because the loop indexes mPages by tab index, mPages needs an entry
                    // for each tab page.
                    FormOLED frmOLED = new FormOLED(FrmList.FrmMain, (AURUS_OLED_Interface)InputInterface, sensorzones, audiozones, tbcAurusOLED.SelectedIndex);
                    frmOLED.ShowDialog();
                    for (int i = 0; i < tbcAurusOLED.TabPages.Count; i++)
                        tbcAurusOLED.TabPages[i].Text = ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[i].mName;
                    break;
				case Interfaces.AURUS_TFT:
                    // The touch-screen dialog works on the result of Clone. The form's
                    // InputInterface is replaced by the dialog's GetInterface result only when the
                    // dialog closes with OK.
                    AURUS_TFT_Interface aurus_tftINterface = (AURUS_TFT_Interface)((AURUS_TFT_Interface)InputInterface).Clone();
					ScreenVisualiser screenvisualiser = new ScreenVisualiser(WorkspaceContext.Current.DoipTableManager.DoipTable);
					screenvisualiser.init(aurus_tftINterface.GetScreenTable(WorkspaceContext.Current.DoipTableManager));
					FormTouchScreen frmTouchScreen = new FormTouchScreen(screenvisualiser, aurus_tftINterface, FrmList.FrmMain);
					frmTouchScreen.ShowDialog();
                    if (frmTouchScreen.DialogResult == DialogResult.OK)
                        this.InputInterface = frmTouchScreen.GetInterface();
					break;
				default:
					// The LCD editor gets the interface and the sensors of the DOIP table, and
					// nothing is read back from it after it closes.
					FormLCD frmLCD = new FormLCD(InputInterface, WorkspaceContext.Current.DoipTableManager.DoipTable.Sensors);
					frmLCD.ShowDialog();
					break;
			}
		}

		/// <summary>
		/// Shows FormServus modally for mKey and the interface kind. mInit is set to true before
		/// ShowDialog, so the value is already in place when the dialog runs.
		/// </summary>
		private void ShowFormServus(string title)
		{
            FormServus frmServus = new FormServus(mKey, FrmList, InputInterface.GetKind(), title);
			frmServus.mInit = true;
			frmServus.ShowDialog();
		}

		/// <summary>
		/// This handler and the next ones follow one pattern: they look up the button for mInputNr
		/// and copy one checkbox into it. A null button means the input has no button, and the
		/// checkbox change is then not stored anywhere.
		/// </summary>
		private void chbRemoteControl_CheckedChanged(object sender, System.EventArgs e)
		{
			TTButton button = InputInterface.GetButtonForKey(mInputNr);
			if (button != null)
				button.EnableRemote = inputDescription.chbRemoteControl.Checked;
		}

       /// <summary>
       /// Copies the button-enable checkbox into EnableButton.
       /// </summary>
       private void chbButtonControl_CheckedChanged(object sender, System.EventArgs e)
        {
            TTButton button = InputInterface.GetButtonForKey(mInputNr);
            if (button != null)
                button.EnableButton = inputDescription.chbButtonEnable.Checked;
        }

        /// <summary>
        /// Copies the invert checkbox into Invert.
        /// </summary>
        private void chbInputInverted_CheckedChanged(object sender, System.EventArgs e)
        {
            TTButton button = InputInterface.GetButtonForKey(mInputNr);
            if (button != null)
                button.Invert = inputDescription.chbInvertInput.Checked;
        }

        /// <summary>
        /// Stores the edge-triggered checkbox state as IsBistable on the button, when a button
        /// exists.
        /// </summary>
        private void chbEdgeTriggered_CheckedChanged(object sender, System.EventArgs e)
        {
            TTButton btn = InputInterface.GetButtonForKey(mInputNr);
			
            if (btn != null)
                btn.IsBistable = inputDescription.chbEdgeTriggered.Checked;

            // Takes the tab visibility from the stored IsBistable when a button exists, and
            // otherwise from the checkbox. The two agree whenever the assignment above ran.
            ShowHidExtraFunctionsTab(btn != null ? btn.IsBistable : inputDescription.chbEdgeTriggered.Checked);
            // Both dual function selectors are laid out again from the checkbox state, whether or
            // not a button exists.
            dualFncSelectorButton.SetLayout(InputInterface, inputDescription.chbEdgeTriggered.Checked);
            dualFncSelectorExtra.SetLayout(InputInterface, inputDescription.chbEdgeTriggered.Checked);
        }

        /// <summary>
        /// Acts only when the pulse box becomes checked; unchecking it changes nothing here.
        /// </summary>
        private void chbPulseSensor_CheckedChanged(object sender, System.EventArgs e)
        {
            if (inputDescription.chbPulse.Checked)
            {
                // The version warning is shown only for the two TDS12116 kinds, and the conversion
                // below goes ahead either way.
                if (InputInterface.Kind == Interfaces.TDS12116Basic || InputInterface.Kind == Interfaces.TDS12116)
                {
                    MessageBox.Show("The software in the TDS12116, must be V112 or higher, use 'Diagnostics', 'Interfaces' to check the software version. \nIf no version information is available in 'Diagnostics', the TDS12116 is running an older version.", "CYLADEX Domotic system");
                }
                // Deletes the input's button first, so the input no longer carries button data.
                // Then the input is switched to the sensor definition and sensor type index 1 is
                // selected.
                InputInterface.DeleteButtonForKey(mInputNr);
                SetActiveInput(mInputNr, DefForm.SENSOR);
                cmbSensorType.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// The horizontal and vertical checkboxes share CoupleButtons, which receives true for
        /// horizontal.
        /// </summary>
        private void chbCoupleHorizontal_CheckedChanged(object sender, System.EventArgs e)
        {
            CoupleButtons(true);
        }
        #endregion

        /// <summary>
        /// Vertical coupling goes through the same routine with false.
        /// </summary>
        private void chbCoupleVertical_CheckedChanged(object sender, EventArgs e)
        {
            CoupleButtons(false);
        }
        /// <summary>
        /// Couples the current input with the partner given by getOledCoupleNr on the page selected
        /// in tbcAurusOLED, or uncouples them. Buttons are addressed on the page by key % 8, so a
        /// page has eight slots. When checked, the routine sets the mCoupled codes, clears the
        /// partner's text and images, and builds left/right function and switch sets from the
        /// current input's function. It then refreshes the form.
        /// </summary>
        private void CoupleButtons(bool coupleHorizontal)
        {
            // Picks the checkbox whose state decides between coupling and uncoupling.
            CheckBox chb = inputDescription.chbCoupleVertical;
            if (coupleHorizontal)
                chb = inputDescription.chbCoupleHorizontal;

            // Returns while the form is still loading, and while this routine is reverting its own
            // checkbox. Setting Checked below raises this handler again, and mButtonChanged stops
            // that nested call.
            if (InitForm || mButtonChanged)
                return;

            // key is the partner input; key % 8 is the partner's slot on the page.
            int key = getOledCoupleNr();

            if (chb.Checked)
            {
                // Asks for confirmation only when the partner already has a function in either of
                // its two sets, the default one or the one fetched with false.
                if (InputInterface.GetFncSet(key).mFnc != 0 || InputInterface.GetFncSet(key, false).mFnc != 0)
                {
                    // The message shows the partner's button number as (key % 8) + 1; for example,
                    // key 13 gives 6. The literal \n sequences in the resource text become real
                    // line breaks.
                    if (MessageBox.Show(string.Format(FrmList.FrmMain.RsmText.GetString("msbText63").Replace("\\n", "\n"), (key % 8) + 1), "CYLADEX " + FrmList.FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // On No the checkbox is flipped back between setting and clearing
                        // mButtonChanged, so the nested handler call returns at once and nothing
                        // is coupled.
                        mButtonChanged = true;
                        chb.Checked = !chb.Checked;
                        mButtonChanged = false;
                        return;
                    }
                }
                // leftRight is true when the current input is the first member of the pair.
                // Horizontally that means an even mInputNr, so 6 is first and 7 is not. Vertically
                // it means a slot 0 to 3; for example, mInputNr 10 gives slot 2, which is first,
                // while 13 gives slot 5, which is not.
                bool leftRight;
                if (coupleHorizontal)
                {
                    if (mInputNr % 2 == 0)
                        leftRight = true;
                    else
                        leftRight = false;
                }
                else
                {
                    if ((mInputNr % 8) < 4)
                        leftRight = true;
                    else
                        leftRight = false;
                }
                // The second member of the pair gets mCoupled 3: the partner when leftRight is
                // true, otherwise the current slot.
                if (leftRight)
                    ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[key % 8].mCoupled = 3;
                else
                    ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled = 3;

                // The first member gets 1 for horizontal or 2 for vertical coupling. For example,
                // horizontal coupling with mInputNr 4 puts 1 on slot 4 and 3 on the partner's
                // slot. After this, the partner's text, image name and arrow name are emptied,
                // whichever side it is on.
                if (coupleHorizontal & leftRight) //1=left to right
                    ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled = 1;
                else if (coupleHorizontal && !leftRight)
                    ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[key % 8].mCoupled = 1;
                else if (!coupleHorizontal & leftRight)
                    ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled = 2;
                else if (!coupleHorizontal && !leftRight)
                    ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[key % 8].mCoupled = 2;

                ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[key % 8].mText.Clear();
                ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[key % 8].mImageName = null;
                ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[key % 8].mArrowName = null;

                // The source set is the current input's default set. The code falls back to the
                // second set only when the default has no function and a load other than -1.
                TTFncSet FncSetOle = InputInterface.GetFncSet(mInputNr);
                if (FncSetOle.mFnc == 0 && FncSetOle.Load != -1)
                    FncSetOle = InputInterface.GetFncSet(mInputNr, false);


                // The four sets start freshly constructed, and a case that assigns only some of
                // them leaves the rest in that state. stoppedDirect marks cases whose existing
                // switch sets are kept rather than overwritten.
                TTFncSet leftFNC = new TTFncSet();
                TTFncSet leftSwitch = new TTFncSet();
                TTFncSet rightFNC = new TTFncSet();
                TTFncSet rightSwitch = new TTFncSet();
                bool stoppedDirect = false;

                // Sets are derived only when the source has a function and its load is not -1.
                // Otherwise only the mCoupled codes and the cleared partner remain before the
                // refresh.
                if (FncSetOle.mFnc != 0 && FncSetOle.Load != -1)
                {
                    // Each supported function code maps to a fixed template of left/right function
                    // and switch sets that reuse the source's function, load and centrale.
                    // Function codes not listed leave all four sets as constructed.
                    switch (FncSetOle.mFnc)
                    {
                        case 220:
                            
                            // Takes the warm-white Kelvin value of the dimmer in tcDimmers that
                            // matches function, load and centrale. First requires such a dimmer to
                            // exist.
                            short kelvin = WorkspaceContext.Current.DoipTableManager.DoipTable.tcDimmers.Where(x => x.Value.Fnc == FncSetOle.mFnc && x.Value.Load == FncSetOle.Load && x.Value.Centrale == FncSetOle.mCentrale).Select(x => x.Value.GetWarmWhiteKelvin()).First();
                            // Turns the short into two bytes with the high byte first on a
                            // little-endian machine. For example, 2700 (0x0A8C) becomes 0x0A,
                            // 0x8C, and these two bytes are placed into both left and right
                            // function sets.
                            byte[] kelvinbyte = BitConverter.GetBytes(kelvin).Take(2).Reverse().ToArray();

                            // Only the sets built for codes 220 and 217 are flagged
                            // PrefilledByInterface.
                            leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 230, 0, 49, 0, kelvinbyte[0], kelvinbyte[1], 0) { PrefilledByInterface = true };
                            leftSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 19, 255, 0) { PrefilledByInterface = true };
                            rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 43, 255, 49, 0, kelvinbyte[0], kelvinbyte[1], 100) { PrefilledByInterface = true };
                            rightSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 18, 255, 0) { PrefilledByInterface = true };
                            break;

                        case 217:
                            // Finds the matching RGB dimmer. When IsHorizontalCouplingAvailable
                            // returns false, the break leaves all four sets as constructed, and
                            // those sets are still written to both inputs below.
                            TTRGBDimmerBase rgbdimmer = WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers.Select(x => x.Value).FirstOrDefault(x => x.Fnc == FncSetOle.mFnc && FncSetOle.Load == x.Load && FncSetOle.mCentrale == x.Centrale);
                            if (!rgbdimmer.IsHorizontalCouplingAvailable())
                            {
                                break;
                            }
                            leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 231, 0, 49, 0, 0, 0) { PrefilledByInterface = true };
                            leftSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 19, 255, 0) { PrefilledByInterface = true };
                            rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 231, 255, 49, 255, 0, 0) { PrefilledByInterface = true };
                            rightSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 18, 255, 0) { PrefilledByInterface = true };
                            break;

                        // Codes 2, 6, 8 and 19 build all four sets with fixed act values, and the
                        // switch sets get mAutoFilled later.
                        case 2:
                            leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 40, 0, 49);
                            leftSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 19, 255, 0);
                            rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 43, 255, 49);
                            rightSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 18, 255, 0);
                            break;
                        case 6:
                            leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 8, 255, 0);
                            leftSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 10, 255, 0);
                            rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 7, 255, 0);
                            rightSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 9, 255, 0);
                            break;
                        case 20:
                            // With act 51, both sides get the same act and no switch sets are
                            // built. Any other act builds all four sets.
                            if (FncSetOle.Act == 51)
                            {
                                leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 51, 255, 0);
                                rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 51, 255, 0);
                            }
                            else
                            {
                                leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 22, 255, 0);
                                rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 21, 255, 0);
                                leftSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 25, 255, 0);
                                rightSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 26, 255, 0);
                            }
                            break;
                        case 31:
                            // Only acts 32/33 or 88/89 produce sets, and these keep the existing
                            // switch sets. Any other act leaves all four sets as constructed, and
                            // stoppedDirect stays false.
                            if (FncSetOle.Act == 32 || FncSetOle.Act == 33)
                            {
                                leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 33, 255, 0);
                                rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 32, 255, 0);
                                stoppedDirect = true;
                            }
                            else if (FncSetOle.Act == 88 || FncSetOle.Act == 89)
                            {
                                leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 89, 255, 0);
                                rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 88, 255, 0);
                                stoppedDirect = true;
                            }
                            break;
                        case 30:
                            // The current input keeps a clone of its own set on its side, while
                            // GetCoupledLCDFncSet derives the partner's set from it. Code 30 is
                            // absent from the vertical swap, so this holds in both directions.
                            stoppedDirect = true;
                            if (leftRight)
                            { leftFNC = FncSetOle.Clone(); rightFNC = GetCoupledLCDFncSet(leftFNC); } else { rightFNC = FncSetOle.Clone(); leftFNC = GetCoupledLCDFncSet(rightFNC); }
                            break;
                        case 14:
                            stoppedDirect = true;
                            // Code 14 uses the fixed loads 122 and 121 instead of the source load.
                            leftFNC = new TTFncSet(FncSetOle.mFnc, 122, FncSetOle.mCentrale, 0, 255, 0);
                            rightFNC = new TTFncSet(FncSetOle.mFnc, 121, FncSetOle.mCentrale, 0, 255, 0);
                            break;
                        case 19:
                            leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 11, 255, 0);
                            leftSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 13, 0, 0);
                            rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 10, 255, 0);
                            rightSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 13, 4, 0);
                            break;
                        case 8:
                            leftFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 0, 0, 0);
                            leftSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 19, 255, 0);
                            rightFNC = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 255, 255, 0);
                            rightSwitch = new TTFncSet(FncSetOle.mFnc, FncSetOle.Load, FncSetOle.mCentrale, 18, 255, 0);
                            break;
                    }

                    // For vertical coupling, the left and right roles of the listed codes are
                    // exchanged, so the first slot receives what horizontal coupling gives the
                    // second. Code 217 is swapped only when IsHorizontalCouplingAvailable returns
                    // true.
                    if (!coupleHorizontal)// swap
                    {
                        switch (FncSetOle.mFnc)
                        {
                            case 217:
                                TTRGBDimmerBase rgbdimmer = WorkspaceContext.Current.DoipTableManager.DoipTable.rgbDimmers.Select(x => x.Value).FirstOrDefault(x => x.Fnc == FncSetOle.mFnc && FncSetOle.Load == x.Load && FncSetOle.mCentrale == x.Centrale);
                                if (!rgbdimmer.IsHorizontalCouplingAvailable())
                                {
                                    break;
                                }
                                TTFncSet temp1 = leftFNC.Clone();
                                TTFncSet temp2 = leftSwitch.Clone();
                                leftFNC = rightFNC;
                                leftSwitch = rightSwitch;
                                rightFNC = temp1;
                                rightSwitch = temp2;
                                break;
                            case 2:
                            case 6:
                            case 8:
                            case 14:
                            case 19:
                            case 20:
                            case 31:
                            case 220:
                                TTFncSet temp1tws = leftFNC.Clone();
                                TTFncSet temp2tws = leftSwitch.Clone();
                                leftFNC = rightFNC;
                                leftSwitch = rightSwitch;
                                rightFNC = temp1tws;
                                rightSwitch = temp2tws;
                                break;
                        }
                    }
                    // Marks both switch sets as auto-filled unless existing switch sets are being
                    // kept. This also applies to sets left as constructed, such as code 20 with
                    // act 51.
                    if (!stoppedDirect)
                    {
                        leftSwitch.mAutoFilled = true;
                        rightSwitch.mAutoFilled = true;
                    }
                    // The first member gets the left sets and the partner the right ones. The
                    // current input is first when leftRight is true, and the partner is first
                    // otherwise. Both buttons' coupled layouts then take the device name, icon and
                    // device from leftFNC.
                    if (leftRight)
                    {
                        InputInterface.SetFncSet(mInputNr, true, leftFNC, WorkspaceContext.Current.DoipTableManager.DoipTable);
                        InputInterface.SetFncSet(key, true, rightFNC, WorkspaceContext.Current.DoipTableManager.DoipTable);

                        // With stoppedDirect, the switch sets already stored on both inputs are
                        // read back, so the layouts show them unchanged.
                        if (stoppedDirect)
                        {
                            leftSwitch = InputInterface.GetFncSet(mInputNr, false);
                            rightSwitch = InputInterface.GetFncSet(key, false);
                        }
                        else
                        {
                            InputInterface.SetFncSet(mInputNr, false, leftSwitch, WorkspaceContext.Current.DoipTableManager.DoipTable);
                            InputInterface.SetFncSet(key, false, rightSwitch, WorkspaceContext.Current.DoipTableManager.DoipTable);
                        }
                        ((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(mInputNr).SetCoupledLayout(leftFNC, leftSwitch, GetDeviceName(leftFNC), GetOledIcon(leftFNC), GetDevice(leftFNC));
                        ((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(key).SetCoupledLayout(rightFNC, rightSwitch, GetDeviceName(leftFNC), GetOledIcon(leftFNC), GetDevice(leftFNC));

                    }
                    else
                    {
                        // Mirror of the branch above for a current input that is second in the
                        // pair. Here the partner's layout call also receives the current input's
                        // button.
                        InputInterface.SetFncSet(mInputNr, true, rightFNC, WorkspaceContext.Current.DoipTableManager.DoipTable);
                        InputInterface.SetFncSet(key, true, leftFNC, WorkspaceContext.Current.DoipTableManager.DoipTable);

                        if (stoppedDirect)
                        {
                            leftSwitch = InputInterface.GetFncSet(key, false);
                            rightSwitch = InputInterface.GetFncSet(mInputNr, false);
                        }
                        else
                        {
                            InputInterface.SetFncSet(mInputNr, false, rightSwitch, WorkspaceContext.Current.DoipTableManager.DoipTable);
                            InputInterface.SetFncSet(key, false, leftSwitch, WorkspaceContext.Current.DoipTableManager.DoipTable);
                        }
                        ((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(mInputNr).SetCoupledLayout(rightFNC, rightSwitch, GetDeviceName(leftFNC), GetOledIcon(leftFNC), GetDevice(leftFNC));
                        ((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(key).SetCoupledLayout(leftFNC, leftSwitch, GetDeviceName(leftFNC), GetOledIcon(leftFNC), ((AURUS_OLED_Interface)InputInterface).mOledTable.getButton(mInputNr), GetDevice(leftFNC));
                    }
                }
            }
            else
            {
                ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[mInputNr % 8].mCoupled = 0;
                ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[tbcAurusOLED.SelectedIndex].mButtons[key % 8].mCoupled = 0;
            }
            // Reached both after coupling and after unchecking. Unchecking only resets both
            // mCoupled values to 0 and leaves every function set as it was. The views are refilled
            // from the interface in either case.
            SetButtonOptions();
            FillFunctionData();
            FillSwitchData(mInputNr);
        }

        /// <summary>
        /// Leave handlers store the text when focus moves away, not on each keystroke, and do
        /// nothing without a button.
        /// </summary>
        private void txbInfo_Leave(object sender, System.EventArgs e)
        {
            TTButton button = InputInterface.GetButtonForKey(mInputNr);
            if (button != null)
                button.Comment = inputDescription.txbDescription.Text;
        }

        /// <summary>
        /// Stores the bottom engraving text on the button.
        /// </summary>
        private void txbEngraveBottom_Leave(object sender, System.EventArgs e)
        {
            TTButton button = InputInterface.GetButtonForKey(mInputNr);
            if (button != null)
                button.EngravingBottom = inputDescription.txbEngraveBottom.Text;
        }

        /// <summary>
        /// Stores the top engraving text on the button.
        /// </summary>
        private void txbEngraveTop_Leave(object sender, System.EventArgs e)
        {
            TTButton button = InputInterface.GetButtonForKey(mInputNr);
            if (button != null)
                button.EngravingTop = inputDescription.txbEngraveTop.Text;
        }


        /// <summary>
        /// Shows or hides the selector's two function rows. With info false, the whole description
        /// panel is hidden and engraving is ignored. With info true, only the engraving controls
        /// are toggled and the panel's own visibility is left as it is.
        /// </summary>
        private void SetButtonGroupBoxVisibility(bool kort, bool lang, bool info, bool engraving)
        {
            dualFncSelectorButton.ShowShort = kort;
            dualFncSelectorButton.ShowLong = lang;
            if (!info)
            {
                inputDescription.Visible = false;
            }
            else
            {
                inputDescription.txbEngraveTop.Visible = engraving;
                inputDescription.txbEngraveBottom.Visible = engraving;
                inputDescription.lblEngravingTop.Visible = engraving;
                inputDescription.lblEngravingBottom.Visible = engraving;
            }
        }
        /// <summary>
        /// Returns the next load in the interface's reserved audio-zone range as AudZoneStart plus
        /// the zones already present. For example, a start of 100 with 3 zones gives 103. It throws
        /// when no range starts at 1 or above. It returns -1 when the value exceeds 4095, or when
        /// the DOIP table already holds an audio zone under the key built from the central unit and
        /// that value.
        /// </summary>
        private short GetNextReservedAudioZoneLoad(InputInterface inputInterface)
        {
            if (inputInterface.AudZoneStart < 1)
                throw new Exception("No range reserved");
            int next = inputInterface.mAudZones.Count + inputInterface.AudZoneStart;
            if (next > 4095)
                return -1;
            int key = TTAudioZone.GenerateLookUpKey((byte)inputInterface.Address.CentralUnit , next);
            if (WorkspaceContext.Current.DoipTableManager.DoipTable.audiozones.ContainsKey(key))
                return -1;
            return (short)next;
        }
    }
}
