/*
 * Rebuilds the form's clickable switch, sensor and audio buttons so they sit over the picture of
 * whichever interface is selected in cmbInterfaces. SetButtons hides the optional controls, calls
 * ClearButtons, then switches on the selected CmbObject's Index. Each case fills the shared lists
 * mSwitchButtons, mSensorButtons and mAudioButtons through the Make* helpers, then sets sizes and
 * locations. Most coordinates pass through GetWidth and GetHeigth, and some cases measure from
 * picInterface's Left and Top or branch on InputInterface.Orientation. A few cases also show
 * btnCustomize, btnVertical, btnHorizontal or the tbcAurusOLED tab control, and the whole rebuild
 * runs between SuspendLayout and ResumeLayout.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using be.cyladex.nbtfile;
using be.cyladex.nbtbase;
using be.cyladex.communication;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip.interfaces;

using be.cyladex.pspro.classes;
using be.cyladex.pspro.messages;
using be.cyladex.prosoft.classes;

using System.Resources;

using com.quavenor.aurus.table;
using com.quavenor.aurus;
using com.cyladex.oled.table;
using com.quavenor.oled;
using com.quavenor.dali.table;

using com.cyladex.av.table;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading;

namespace be.cyladex.prosoft.forms
{
    public partial class FormInputDef : System.Windows.Forms.Form
    {
        /// <summary>
        /// Chooses the button set and arrangement from the Index of the CmbObject selected in
        /// cmbInterfaces. It must run after a selection exists, because every case reads that item
        /// through a direct cast. Each case must call a Make* helper before indexing into the
        /// lists. For example, mSwitchButtons[7] needs MakeSwitchButtons to have given the list at
        /// least eight entries. Index values with no case fall to the default eight-button column.
        /// </summary>
        private void SetButtons()
        {
            // Suspending layout lets the many Location and Size changes below apply as one batch.
            // ResumeLayout at the end then performs a single layout pass instead of one per
            // property change.
            this.SuspendLayout();
            btnCustomize.Visible = false;//custom text button, manualy made visible for some interfaces
            // The OLED tab control is hidden for every interface and made visible again only in
            // the case 48 and 62 branch.
            tbcAurusOLED.Visible = false;
            // Clearing first keeps buttons made for the previously selected interface from staying
            // in the lists or on the form alongside the new set.
            ClearButtons();
            // SelectedItem is cast straight to CmbObject. A selected item of another type raises
            // InvalidCastException, and an empty selection raises NullReferenceException on Index.
            switch (((CmbObject)cmbInterfaces.SelectedItem).Index)
            {
                // Two staggered columns of eight buttons. Even indexes sit at x 77 and odd indexes
                // at x 178, with the odd column starting 30 units higher. Each column steps 34
                // units, so button 0 is at (77, 89), button 1 at (178, 59) and button 2 at (77,
                // 123).
                case 17:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(178), GetHeigth(161));
                    mSwitchButtons[6].Location = new Point(GetWidth(77), GetHeigth(191));
                    mSwitchButtons[5].Location = new Point(GetWidth(178), GetHeigth(127));
                    mSwitchButtons[4].Location = new Point(GetWidth(77), GetHeigth(157));
                    mSwitchButtons[3].Location = new Point(GetWidth(178), GetHeigth(93));
                    mSwitchButtons[2].Location = new Point(GetWidth(77), GetHeigth(123));
                    mSwitchButtons[1].Location = new Point(GetWidth(178), GetHeigth(59));
                    mSwitchButtons[0].Location = new Point(GetWidth(77), GetHeigth(89));
                    SetSwitchButtonSize(47, 25);
                    break;
                // Same staggered two-column shape as case 17, moved down by 132 units: button 0 is
                // at y 221 instead of 89. SetButtonNumber is called over indexes 0 to 7 with 9 as
                // its last argument.
                case 18:
                    MakeSwitchButtons(8);
                    SetButtonNumber(mSwitchButtons, 0, 7, 9);
                    mSwitchButtons[7].Location = new Point(GetWidth(178), GetHeigth(293));
                    mSwitchButtons[6].Location = new Point(GetWidth(77), GetHeigth(323));
                    mSwitchButtons[5].Location = new Point(GetWidth(178), GetHeigth(259));
                    mSwitchButtons[4].Location = new Point(GetWidth(77), GetHeigth(289));
                    mSwitchButtons[3].Location = new Point(GetWidth(178), GetHeigth(225));
                    mSwitchButtons[2].Location = new Point(GetWidth(77), GetHeigth(255));
                    mSwitchButtons[1].Location = new Point(GetWidth(178), GetHeigth(191));
                    mSwitchButtons[0].Location = new Point(GetWidth(77), GetHeigth(221));
                    SetSwitchButtonSize(47, 25);
                    break;
                // Two staggered columns at x 99 and 191 with a 30-unit step, the odd column 28
                // units higher. SetButtonNumber gets 17 here; across cases 18, 19 and 20 that
                // argument rises by 8 (9, 17, 25), the same as the eight buttons each of them
                // creates.
                case 19:
                    MakeSwitchButtons(8);
                    SetButtonNumber(mSwitchButtons, 0, 7, 17);
                    mSwitchButtons[7].Location = new Point(GetWidth(191), GetHeigth(166));
                    mSwitchButtons[6].Location = new Point(GetWidth(99), GetHeigth(194));
                    mSwitchButtons[5].Location = new Point(GetWidth(191), GetHeigth(136));
                    mSwitchButtons[4].Location = new Point(GetWidth(99), GetHeigth(164));
                    mSwitchButtons[3].Location = new Point(GetWidth(191), GetHeigth(106));
                    mSwitchButtons[2].Location = new Point(GetWidth(99), GetHeigth(134));
                    mSwitchButtons[1].Location = new Point(GetWidth(191), GetHeigth(76));
                    mSwitchButtons[0].Location = new Point(GetWidth(99), GetHeigth(104));
                    SetSwitchButtonSize(47, 25);
                    break;
                // Repeats case 19's columns shifted 120 units lower: button 0 moves from y 104 to
                // 224. SetButtonNumber gets 25.
                case 20:
                    MakeSwitchButtons(8);
                    SetButtonNumber(mSwitchButtons, 0, 7, 25);
                    mSwitchButtons[7].Location = new Point(GetWidth(191), GetHeigth(286));
                    mSwitchButtons[6].Location = new Point(GetWidth(99), GetHeigth(314));
                    mSwitchButtons[5].Location = new Point(GetWidth(191), GetHeigth(256));
                    mSwitchButtons[4].Location = new Point(GetWidth(99), GetHeigth(284));
                    mSwitchButtons[3].Location = new Point(GetWidth(191), GetHeigth(226));
                    mSwitchButtons[2].Location = new Point(GetWidth(99), GetHeigth(254));
                    mSwitchButtons[1].Location = new Point(GetWidth(191), GetHeigth(196));
                    mSwitchButtons[0].Location = new Point(GetWidth(99), GetHeigth(224));
                    SetSwitchButtonSize(47, 25);
                    break;
                // One row at y 190 laid out right to left. Button 7 is leftmost at x 69 and button
                // 0 rightmost at x 251, in 26-unit steps. With a width of 25, neighbours are 1
                // unit apart.
                case 55:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(69), GetHeigth(190));
                    mSwitchButtons[6].Location = new Point(GetWidth(95), GetHeigth(190));
                    mSwitchButtons[5].Location = new Point(GetWidth(121), GetHeigth(190));
                    mSwitchButtons[4].Location = new Point(GetWidth(147), GetHeigth(190));
                    mSwitchButtons[3].Location = new Point(GetWidth(173), GetHeigth(190));
                    mSwitchButtons[2].Location = new Point(GetWidth(199), GetHeigth(190));
                    mSwitchButtons[1].Location = new Point(GetWidth(225), GetHeigth(190));
                    mSwitchButtons[0].Location = new Point(GetWidth(251), GetHeigth(190));
                    SetSwitchButtonSize(25, 25);
                    break;
                // Tall 25 by 52 buttons in one row at y 185. Buttons 7 down to 2 run from x 4 to x
                // 134 in 26-unit steps, then buttons 1 and 0 jump to x 230 and 256, which leaves a
                // wide gap between the two groups.
                case 56:
                    MakeSwitchButtons(8);
                    SetButtonNumber(mSwitchButtons, 0, 7, 9);
                    mSwitchButtons[7].Location = new Point(GetWidth(4), GetHeigth(185));
                    mSwitchButtons[6].Location = new Point(GetWidth(30), GetHeigth(185));
                    mSwitchButtons[5].Location = new Point(GetWidth(56), GetHeigth(185));
                    mSwitchButtons[4].Location = new Point(GetWidth(82), GetHeigth(185));
                    mSwitchButtons[3].Location = new Point(GetWidth(108), GetHeigth(185));
                    mSwitchButtons[2].Location = new Point(GetWidth(134), GetHeigth(185));
                    mSwitchButtons[1].Location = new Point(GetWidth(230), GetHeigth(185));
                    mSwitchButtons[0].Location = new Point(GetWidth(256), GetHeigth(185));
                    SetSwitchButtonSize(25, 52);
                    break;
                // Only four switch buttons, so indexes 0 to 3 are the only valid ones in this
                // case. They run right to left from x 113 down to x 35 in 26-unit steps, and
                // SetButtonNumber is given the range 0 to 3 with 17.
                case 57:
                    MakeSwitchButtons(4);
                    SetButtonNumber(mSwitchButtons, 0, 3, 17);
                    mSwitchButtons[3].Location = new Point(GetWidth(35), GetHeigth(175));
                    mSwitchButtons[2].Location = new Point(GetWidth(61), GetHeigth(175));
                    mSwitchButtons[1].Location = new Point(GetWidth(87), GetHeigth(175));
                    mSwitchButtons[0].Location = new Point(GetWidth(113), GetHeigth(175));
                    SetSwitchButtonSize(25, 52);
                    break;
                // The whole layout for this index is done by SetButtonsForAURUS_1.
                case 61:
                    SetButtonsForAURUS_1();
                    break;
                // Eight 32-unit square switches and one sensor button, placed relative to
                // picInterface. Buttons 2 to 7 form a column at picInterface.Left + 267 in 34-unit
                // steps. The offsets 160 + 69, +35, +1, -33, -67 and -101 give y 229, 195, 161,
                // 127, 93 and 59 when picInterface.Top is 0. The offset is added before GetWidth
                // and GetHeigth are applied.
                case 50:
                    MakeSwitchButtons(8);
                    MakeSensorButtons(1);
                    SetSwitchButtonSize(32, 32);
                    // Both orientation buttons are made visible, and the branch below reads
                    // InputInterface.Orientation to pick where the two remaining switches go.
                    btnVertical.Visible = true;
                    btnHorizontal.Visible = true;
                    mSensorButtons[0].Size = new Size(GetWidth(32), GetHeigth(32));
                    mSensorButtons[0].Text = "";
                    // The sensor shows an image from the RsmPic resources, and its text is blanked
                    // so only the picture appears.
                    mSensorButtons[0].Image = (Image)RsmPic.GetObject("TDS12021_temperature");
                    // Only buttons 0 and 1 differ between orientations. In orientation 0 they sit
                    // side by side at y 184; otherwise they are stacked at x 150. The column of
                    // buttons 2 to 7 and the sensor position are written the same way in both
                    // branches.
                    if (InputInterface.Orientation == 0)
                    {
                        mSwitchButtons[7].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 64 + 4 + 1));
                        mSwitchButtons[6].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 32 + 2 + 1));
                        mSwitchButtons[5].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 1));
                        mSwitchButtons[4].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 32 - 1));
                        mSwitchButtons[3].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 64 - 2 - 1));
                        mSwitchButtons[2].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 96 - 4 - 1));

                        mSwitchButtons[1].Location = new Point(GetWidth(181), GetHeigth(184));
                        mSwitchButtons[0].Location = new Point(GetWidth(119), GetHeigth(184));

                        // 160 - 83 - 32 - 24 works out to 21 and 160 + 83 - 32 to 211. The sensor
                        // therefore lands at picInterface.Left + 21, picInterface.Top + 211 before
                        // scaling, and cases 52 and 59 use the same formula.
                        mSensorButtons[0].Location = new Point(GetWidth(picInterface.Left + 160 - 83 - 32 - 24), GetHeigth(picInterface.Top + 160 + 83 - 32));
                    }
                    else
                    {
                        mSwitchButtons[7].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 64 + 4 + 1));
                        mSwitchButtons[6].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 32 + 2 + 1));
                        mSwitchButtons[5].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 1));
                        mSwitchButtons[4].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 32 - 1));
                        mSwitchButtons[3].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 64 - 2 - 1));
                        mSwitchButtons[2].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 96 - 4 - 1));

                        // In the non-zero orientation the two buttons form a vertical pair at x
                        // 150, with button 0 above at y 152 and button 1 below at y 215.
                        mSwitchButtons[1].Location = new Point(GetWidth(150), GetHeigth(215));
                        mSwitchButtons[0].Location = new Point(GetWidth(150), GetHeigth(152));

                        mSensorButtons[0].Location = new Point(GetWidth(picInterface.Left + 160 - 83 - 32 - 24), GetHeigth(picInterface.Top + 160 + 83 - 32));
                    }
                    break;
                // Like case 50 but with two sensors and an extra sense button from
                // MakeAurusSenseBtn. That call receives values already passed through GetWidth and
                // GetHeigth rather than raw design units.
                case 52:
                    MakeSwitchButtons(8);
                    MakeSensorButtons(2);
                    SetSwitchButtonSize(32, 32);
                    MakeAurusSenseBtn(GetWidth(147), GetHeigth(181), GetWidth(38), GetHeigth(38));
                    mSensorButtons[0].Size = new Size(GetWidth(32), GetHeigth(32));
                    mSensorButtons[0].Text = "";
                    mSensorButtons[0].Image = (Image)RsmPic.GetObject("TDS12021_temperature");

                    // The second sensor gets its own image key from RsmPic, and its text is also
                    // cleared so only the picture shows.
                    mSensorButtons[1].Size = new Size(GetWidth(32), GetHeigth(32));
                    mSensorButtons[1].Text = "";
                    mSensorButtons[1].Image = (Image)RsmPic.GetObject("TDS12025_light");

                    mSwitchButtons[7].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 64 + 4 + 1));
                    mSwitchButtons[6].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 32 + 2 + 1));
                    mSwitchButtons[5].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 + 1));
                    // Buttons 4, 3 and 2 here leave out the trailing -1 used in case 50. With Top
                    // 0 the column reads 229, 195, 161, 128, 94, 60, so the step between buttons 5
                    // and 4 is 33 and the others are 34.
                    mSwitchButtons[4].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 32));
                    mSwitchButtons[3].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 64 - 2));
                    mSwitchButtons[2].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(picInterface.Top + 160 - 96 - 4));

                    mSwitchButtons[1].Location = new Point(GetWidth(186), GetHeigth(184));
                    mSwitchButtons[0].Location = new Point(GetWidth(114), GetHeigth(184));

                    mSensorButtons[0].Location = new Point(GetWidth(picInterface.Left + 160 - 83 - 32 - 24), GetHeigth(picInterface.Top + 160 + 83 - 32));
                    // The second sensor sits 37 units (32 plus 5) above the first, in the same
                    // column at picInterface.Left + 21.
                    mSensorButtons[1].Location = new Point(GetWidth(picInterface.Left + 160 - 83 - 32 - 24), GetHeigth(picInterface.Top + 160 + 83 - 32 - 32 - 5));
                    break;
                // Layout for this index comes entirely from SetButtonsForAURUS_4_S.
                case 53:
                    SetButtonsForAURUS_4_S();
                    break;
                // Reuses the case 53 layout, then adds the custom-text button below it at y 292.
                // The case order matters: the helper runs first and btnCustomize is positioned
                // afterwards.
                case 54:
                    SetButtonsForAURUS_4_S();
                    btnCustomize.Visible = true;
                    btnCustomize.Size = new Size(GetWidth(154), GetHeigth(32));
                    btnCustomize.Location = new Point(GetWidth(89), GetHeigth(292));
                    break;
                // Eight switches and one sensor with orientation handling. In orientation 0,
                // buttons 4 to 7 form a column at picInterface.Left + 267 with y offsets 40, 74,
                // 108 and 142, a 34-unit step. Buttons 0 to 3 make a fixed 2 by 2 grid at x 112
                // and 189, y 144 and 222.
                case 47:
                    MakeSwitchButtons(8);
                    MakeSensorButtons(1);
                    SetSwitchButtonSize(32, 32);
                    btnVertical.Visible = true;
                    btnHorizontal.Visible = true;
                    mSensorButtons[0].Size = new Size(GetWidth(32), GetHeigth(32));
                    mSensorButtons[0].Text = "";
                    mSensorButtons[0].Image = (Image)RsmPic.GetObject("TDS12021_temperature");
                    if (InputInterface.Orientation == 0)
                    {
                        mSwitchButtons[7].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(142 + picInterface.Top));
                        mSwitchButtons[6].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(108 + picInterface.Top));
                        mSwitchButtons[5].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(74 + picInterface.Top));
                        mSwitchButtons[4].Location = new Point(GetWidth(picInterface.Left + 267), GetHeigth(40 + picInterface.Top));

                        mSwitchButtons[3].Location = new Point(GetWidth(189), GetHeigth(222));
                        mSwitchButtons[2].Location = new Point(GetWidth(112), GetHeigth(222));
                        mSwitchButtons[1].Location = new Point(GetWidth(189), GetHeigth(144));
                        mSwitchButtons[0].Location = new Point(GetWidth(112), GetHeigth(144));

                        // 280 - 32 puts the sensor's top 32 units above offset 280 from
                        // picInterface.Top, the same as its height, and its x is picInterface.Left
                        // + 21.
                        mSensorButtons[0].Location = new Point(GetWidth(picInterface.Left + 160 - 83 - 32 - 24), GetHeigth(picInterface.Top + 280 - 32));
                    }
                    else
                    {
                        // In the other orientation, buttons 4 to 7 become a row at
                        // picInterface.Top + 21. The x offsets are 146, 180, 214 and 248 from
                        // picInterface.Left, again 34 apart, with button 7 rightmost. The 2 by 2
                        // grid of buttons 0 to 3 does not change.
                        mSwitchButtons[7].Location = new Point(GetWidth(picInterface.Left + 280 - 32), GetHeigth(picInterface.Top + 160 - 83 - 32 - 24));
                        mSwitchButtons[6].Location = new Point(GetWidth(picInterface.Left + 280 - 64 - 2), GetHeigth(picInterface.Top + 160 - 83 - 32 - 24));
                        mSwitchButtons[5].Location = new Point(GetWidth(picInterface.Left + 280 - 96 - 4), GetHeigth(picInterface.Top + 160 - 83 - 32 - 24));
                        mSwitchButtons[4].Location = new Point(GetWidth(picInterface.Left + 280 - 128 - 6), GetHeigth(picInterface.Top + 160 - 83 - 32 - 24));

                        mSwitchButtons[3].Location = new Point(GetWidth(189), GetHeigth(222));
                        mSwitchButtons[2].Location = new Point(GetWidth(112), GetHeigth(222));
                        mSwitchButtons[1].Location = new Point(GetWidth(189), GetHeigth(144));
                        mSwitchButtons[0].Location = new Point(GetWidth(112), GetHeigth(144));

                        // The sensor moves to picInterface.Left + 248, picInterface.Top + 267 for
                        // this orientation.
                        mSensorButtons[0].Location = new Point(GetWidth(picInterface.Left + 280 - 32), GetHeigth(picInterface.Top + 267));
                    }
                    break;
                // Both indexes share one block. It shows the OLED tabs, creates 32 switch buttons
                // and one sensor, and places them as four banks of eight.
                case 48:
                case 62:
                    {
                        tbcAurusOLED.Visible = true;

                        MakeSwitchButtons(32);
                        MakeSensorButtons(1);
                        SetSwitchButtonSize(32, 32);
                        // Labels repeat 1 to 8 within each bank of eight: a % 8 + 1 gives index 13
                        // the label 6 (13 % 8 = 5, plus 1).
                        for (int a = 0; a < 32; a++)
                        {
                            mSwitchButtons[a].Text = "" + (a % 8 + 1);
                        }
                        mSensorButtons[0].Size = new Size(GetWidth(32), GetHeigth(32));

                        btnVertical.Visible = true;
                        btnHorizontal.Visible = true;
                        mSensorButtons[0].Text = "";
                        mSensorButtons[0].Image = (Image)RsmPic.GetObject("TDS12021_temperature");
                        // btnCustomize is shown here without a size, which is set inside each
                        // orientation branch below.
                        btnCustomize.Visible = true;

                        if (InputInterface.Orientation == 0)
                        {
                            // Every bank b puts its eight buttons on the same eight coordinates,
                            // so buttons 0, 8, 16 and 24 overlap exactly. The grid is two columns
                            // at x 103 and 197 and four rows from y 119 in 43-unit steps.
                            for (int b = 0; b < 4; b++)
                            {
                                mSwitchButtons[8 * b + 7].Location = new Point(GetWidth(197), GetHeigth(248));
                                mSwitchButtons[8 * b + 6].Location = new Point(GetWidth(103), GetHeigth(248));
                                mSwitchButtons[8 * b + 5].Location = new Point(GetWidth(197), GetHeigth(205));
                                mSwitchButtons[8 * b + 4].Location = new Point(GetWidth(103), GetHeigth(205));
                                mSwitchButtons[8 * b + 3].Location = new Point(GetWidth(197), GetHeigth(162));
                                mSwitchButtons[8 * b + 2].Location = new Point(GetWidth(103), GetHeigth(162));
                                mSwitchButtons[8 * b + 1].Location = new Point(GetWidth(197), GetHeigth(119));
                                mSwitchButtons[8 * b + 0].Location = new Point(GetWidth(103), GetHeigth(119));
                            }

                            mSensorButtons[0].Location = new Point(GetWidth(20), GetHeigth(322));
                            btnCustomize.Size = new Size(GetWidth(154), GetHeigth(32));
                            btnCustomize.Location = new Point(GetWidth(89), GetHeigth(322));
                        }
                        else
                        {
                            // In the other orientation each bank becomes two rows of four. The x
                            // values are 85, 129, 173 and 217 (a 44-unit step), the rows are y 136
                            // and 231, and all four banks again share the same spots.
                            for (int c = 0; c < 4; c++)
                            {
                                mSwitchButtons[8 * c + 7].Location = new Point(GetWidth(217), GetHeigth(231));
                                mSwitchButtons[8 * c + 6].Location = new Point(GetWidth(173), GetHeigth(231));
                                mSwitchButtons[8 * c + 5].Location = new Point(GetWidth(129), GetHeigth(231));
                                mSwitchButtons[8 * c + 4].Location = new Point(GetWidth(85), GetHeigth(231));
                                mSwitchButtons[8 * c + 3].Location = new Point(GetWidth(217), GetHeigth(136));
                                mSwitchButtons[8 * c + 2].Location = new Point(GetWidth(173), GetHeigth(136));
                                mSwitchButtons[8 * c + 1].Location = new Point(GetWidth(129), GetHeigth(136));
                                mSwitchButtons[8 * c + 0].Location = new Point(GetWidth(85), GetHeigth(136));
                            }

                            mSensorButtons[0].Location = new Point(GetWidth(258), GetHeigth(300));
                            btnCustomize.Size = new Size(GetWidth(146), GetHeigth(40));
                            btnCustomize.Location = new Point(GetWidth(95), GetHeigth(179));
                        }

                        // Each tab takes the name of the matching OLED page. The cast requires
                        // InputInterface to be an AURUS_OLED_Interface, and mPages needs at least
                        // as many entries as tbcAurusOLED has tab pages.
                        for (int i = 0; i < tbcAurusOLED.TabPages.Count; i++)
                            tbcAurusOLED.TabPages[i].Text = ((AURUS_OLED_Interface)InputInterface).mOledTable.mPages[i].mName;

                        // The tab-change handler is called directly with null sender and null
                        // arguments. It runs once for the current tab after the buttons exist, so
                        // it must not depend on either argument.
                        tbcAurusOLED_SelectedIndexChanged(null, null);
                        break;
                    }
                // An image from RsmPic goes on switches 0 through 7. The grid has rows at y 142
                // (buttons 0 to 2), y 189 (3 to 5) and y 236 (6 and 7 at the outer x 114 and 186).
                // x steps by 36 with a 30-unit width.
                case 8:
                    MakeSwitchButtons(8);
                    SetButtonImage(mSwitchButtons, 0, 7, (Image)RsmPic.GetObject("toetsled"));
                    SetSwitchButtonSize(30, 42);
                    mSwitchButtons[7].Location = new Point(GetWidth(186), GetHeigth(236));
                    mSwitchButtons[6].Location = new Point(GetWidth(114), GetHeigth(236));
                    mSwitchButtons[5].Location = new Point(GetWidth(186), GetHeigth(189));
                    mSwitchButtons[4].Location = new Point(GetWidth(150), GetHeigth(189));
                    mSwitchButtons[3].Location = new Point(GetWidth(114), GetHeigth(189));
                    mSwitchButtons[2].Location = new Point(GetWidth(186), GetHeigth(142));
                    mSwitchButtons[1].Location = new Point(GetWidth(150), GetHeigth(142));
                    mSwitchButtons[0].Location = new Point(GetWidth(114), GetHeigth(142));
                    break;
                // Buttons 3 to 7 repeat case 8's lower grid one unit higher (188 and 235 instead
                // of 189 and 236), and only they receive the image. Buttons 0 to 2 move to a
                // separate column at x 40, y 141, 188 and 235.
                case 5:
                    MakeSwitchButtons(8);
                    SetButtonImage(mSwitchButtons, 3, 7, (Image)RsmPic.GetObject("toetsled"));
                    SetSwitchButtonSize(30, 42);
                    mSwitchButtons[7].Location = new Point(GetWidth(186), GetHeigth(235));
                    mSwitchButtons[6].Location = new Point(GetWidth(114), GetHeigth(235));
                    mSwitchButtons[5].Location = new Point(GetWidth(186), GetHeigth(188));
                    mSwitchButtons[4].Location = new Point(GetWidth(150), GetHeigth(188));
                    mSwitchButtons[3].Location = new Point(GetWidth(114), GetHeigth(188));
                    mSwitchButtons[2].Location = new Point(GetWidth(40), GetHeigth(235));
                    mSwitchButtons[1].Location = new Point(GetWidth(40), GetHeigth(188));
                    mSwitchButtons[0].Location = new Point(GetWidth(40), GetHeigth(141));
                    // The custom-text button is placed at y 137, above the five-button grid that
                    // starts at y 188.
                    btnCustomize.Visible = true;
                    btnCustomize.Size = new Size(GetWidth(140), GetHeigth(35));
                    btnCustomize.Location = new Point(GetWidth(98), GetHeigth(137));
                    break;
                // Staggered pairs: even indexes alternate between x 105 and 119, and odd indexes
                // between x 162 and 176, with rows 22 units apart from y 157 to 223. Each row
                // shifts 14 units right, then back, and the 51 by 21 size leaves a 1-unit vertical
                // gap.
                case 51:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(176), GetHeigth(223));
                    mSwitchButtons[6].Location = new Point(GetWidth(119), GetHeigth(223));
                    mSwitchButtons[5].Location = new Point(GetWidth(162), GetHeigth(201));
                    mSwitchButtons[4].Location = new Point(GetWidth(105), GetHeigth(201));
                    mSwitchButtons[3].Location = new Point(GetWidth(176), GetHeigth(179));
                    mSwitchButtons[2].Location = new Point(GetWidth(119), GetHeigth(179));
                    mSwitchButtons[1].Location = new Point(GetWidth(162), GetHeigth(157));
                    mSwitchButtons[0].Location = new Point(GetWidth(105), GetHeigth(157));
                    SetSwitchButtonSize(51, 21);
                    btnCustomize.Visible = true;
                    btnCustomize.Size = new Size(GetWidth(154), GetHeigth(32));
                    btnCustomize.Location = new Point(GetWidth(89), GetHeigth(300));
                    break;
                // Two rows of four at y 161 and 219, x from 74 in 33-unit steps. The custom button
                // at y 182 with height 35 spans 182 to 217, between the upper row's bottom (161 +
                // 19 = 180) and the lower row's top at 219.
                case 43:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(173), GetHeigth(219));
                    mSwitchButtons[6].Location = new Point(GetWidth(140), GetHeigth(219));
                    mSwitchButtons[5].Location = new Point(GetWidth(107), GetHeigth(219));
                    mSwitchButtons[4].Location = new Point(GetWidth(74), GetHeigth(219));
                    mSwitchButtons[3].Location = new Point(GetWidth(173), GetHeigth(161));
                    mSwitchButtons[2].Location = new Point(GetWidth(140), GetHeigth(161));
                    mSwitchButtons[1].Location = new Point(GetWidth(107), GetHeigth(161));
                    mSwitchButtons[0].Location = new Point(GetWidth(74), GetHeigth(161));
                    SetSwitchButtonSize(32, 19);
                    btnCustomize.Visible = true;
                    btnCustomize.Size = new Size(GetWidth(130), GetHeigth(35));
                    btnCustomize.Location = new Point(GetWidth(75), GetHeigth(182));
                    break;
                // The image goes on switches 0 to 4 only. Buttons 0 to 2 share row y 156 and
                // buttons 3 and 4 share y 200 at x 106 and 198. Buttons 5 to 7 sit apart in a row
                // at y 300, x 182, 225 and 268.
                case 16:
                    MakeSwitchButtons(8);
                    SetButtonImage(mSwitchButtons, 0, 4, (Image)RsmPic.GetObject("toetsled"));
                    SetSwitchButtonSize(32, 42);
                    mSwitchButtons[7].Location = new Point(GetWidth(268), GetHeigth(300));
                    mSwitchButtons[6].Location = new Point(GetWidth(225), GetHeigth(300));
                    mSwitchButtons[5].Location = new Point(GetWidth(182), GetHeigth(300));
                    mSwitchButtons[4].Location = new Point(GetWidth(198), GetHeigth(200));
                    mSwitchButtons[3].Location = new Point(GetWidth(106), GetHeigth(200));
                    mSwitchButtons[2].Location = new Point(GetWidth(198), GetHeigth(156));
                    mSwitchButtons[1].Location = new Point(GetWidth(152), GetHeigth(156));
                    mSwitchButtons[0].Location = new Point(GetWidth(106), GetHeigth(156));
                    break;
                // The image covers switches 3 to 7. Buttons 0 to 2 form a row at y 50, x 30, 73
                // and 116, which is 43 apart. Buttons 3 to 5 sit at y 152 and buttons 6 and 7 at y
                // 203, both at the outer x 188 and 290.
                case 26:
                    MakeSwitchButtons(8);
                    SetButtonImage(mSwitchButtons, 3, 7, (Image)RsmPic.GetObject("toetsled"));
                    SetSwitchButtonSize(32, 44);
                    mSwitchButtons[7].Location = new Point(GetWidth(290), GetHeigth(203));
                    mSwitchButtons[6].Location = new Point(GetWidth(188), GetHeigth(203));
                    mSwitchButtons[5].Location = new Point(GetWidth(290), GetHeigth(152));
                    mSwitchButtons[4].Location = new Point(GetWidth(240), GetHeigth(152));
                    mSwitchButtons[3].Location = new Point(GetWidth(188), GetHeigth(152));
                    mSwitchButtons[2].Location = new Point(GetWidth(116), GetHeigth(50));
                    mSwitchButtons[1].Location = new Point(GetWidth(73), GetHeigth(50));
                    mSwitchButtons[0].Location = new Point(GetWidth(30), GetHeigth(50));
                    btnCustomize.Visible = true;
                    btnCustomize.Size = new Size(GetWidth(140), GetHeigth(41));
                    btnCustomize.Location = new Point(GetWidth(6), GetHeigth(178));
                    break;
                // A three-by-three grid missing its bottom centre. x is 107, 148 and 189 and y is
                // 127, 168 and 209, a 41-unit step with 35-unit squares, so the gap is 6. Buttons
                // 6 and 7 take the two bottom corners.
                case 1:
                    MakeSwitchButtons(8);
                    SetSwitchButtonSize(35, 35);
                    mSwitchButtons[7].Location = new Point(GetWidth(189), GetHeigth(209));
                    mSwitchButtons[6].Location = new Point(GetWidth(107), GetHeigth(209));
                    mSwitchButtons[5].Location = new Point(GetWidth(189), GetHeigth(168));
                    mSwitchButtons[4].Location = new Point(GetWidth(148), GetHeigth(168));
                    mSwitchButtons[3].Location = new Point(GetWidth(107), GetHeigth(168));
                    mSwitchButtons[2].Location = new Point(GetWidth(189), GetHeigth(127));
                    mSwitchButtons[1].Location = new Point(GetWidth(148), GetHeigth(127));
                    mSwitchButtons[0].Location = new Point(GetWidth(107), GetHeigth(127));
                    break;
                // Same missing-centre grid as case 1 with 42 by 23 buttons. x steps 44 from 75 and
                // y steps 27 from 161.
                case 38:
                    MakeSwitchButtons(8);
                    SetSwitchButtonSize(42, 23);
                    mSwitchButtons[7].Location = new Point(GetWidth(163), GetHeigth(215));
                    mSwitchButtons[6].Location = new Point(GetWidth(75), GetHeigth(215));
                    mSwitchButtons[5].Location = new Point(GetWidth(163), GetHeigth(188));
                    mSwitchButtons[4].Location = new Point(GetWidth(119), GetHeigth(188));
                    mSwitchButtons[3].Location = new Point(GetWidth(75), GetHeigth(188));
                    mSwitchButtons[2].Location = new Point(GetWidth(163), GetHeigth(161));
                    mSwitchButtons[1].Location = new Point(GetWidth(119), GetHeigth(161));
                    mSwitchButtons[0].Location = new Point(GetWidth(75), GetHeigth(161));
                    break;
                // Two narrow columns at x 211 and 248, four rows from y 160 in 20-unit steps. With
                // a height of 19 the rows are 1 unit apart.
                case 39:
                    MakeSwitchButtons(8);
                    SetButtonNumber(mSwitchButtons, 0, 7, 9);
                    SetSwitchButtonSize(35, 19);
                    mSwitchButtons[7].Location = new Point(GetWidth(248), GetHeigth(220));
                    mSwitchButtons[6].Location = new Point(GetWidth(211), GetHeigth(220));
                    mSwitchButtons[5].Location = new Point(GetWidth(248), GetHeigth(200));
                    mSwitchButtons[4].Location = new Point(GetWidth(211), GetHeigth(200));
                    mSwitchButtons[3].Location = new Point(GetWidth(248), GetHeigth(180));
                    mSwitchButtons[2].Location = new Point(GetWidth(211), GetHeigth(180));
                    mSwitchButtons[1].Location = new Point(GetWidth(248), GetHeigth(160));
                    mSwitchButtons[0].Location = new Point(GetWidth(211), GetHeigth(160));
                    break;
                // Differs from case 39 only in the left column, at x 206 instead of 211.
                case 44:
                    MakeSwitchButtons(8);
                    SetButtonNumber(mSwitchButtons, 0, 7, 9);
                    SetSwitchButtonSize(35, 19);
                    mSwitchButtons[7].Location = new Point(GetWidth(248), GetHeigth(220));
                    mSwitchButtons[6].Location = new Point(GetWidth(206), GetHeigth(220));
                    mSwitchButtons[5].Location = new Point(GetWidth(248), GetHeigth(200));
                    mSwitchButtons[4].Location = new Point(GetWidth(206), GetHeigth(200));
                    mSwitchButtons[3].Location = new Point(GetWidth(248), GetHeigth(180));
                    mSwitchButtons[2].Location = new Point(GetWidth(206), GetHeigth(180));
                    mSwitchButtons[1].Location = new Point(GetWidth(248), GetHeigth(160));
                    mSwitchButtons[0].Location = new Point(GetWidth(206), GetHeigth(160));
                    break;
                // The image covers switches 0 to 5. Two rows of three at y 178 use 28-unit steps
                // (x 58 to 114 and 184 to 240), and buttons 6 and 7 sit lower at y 302. Here the
                // size is set after the locations, which does not move them.
                case 6:
                    MakeSwitchButtons(8);
                    SetButtonImage(mSwitchButtons, 0, 5, (Image)RsmPic.GetObject("toetsled"));
                    mSwitchButtons[7].Location = new Point(GetWidth(274), GetHeigth(302));
                    mSwitchButtons[6].Location = new Point(GetWidth(242), GetHeigth(302));
                    mSwitchButtons[5].Location = new Point(GetWidth(240), GetHeigth(178));
                    mSwitchButtons[4].Location = new Point(GetWidth(212), GetHeigth(178));
                    mSwitchButtons[3].Location = new Point(GetWidth(184), GetHeigth(178));
                    mSwitchButtons[2].Location = new Point(GetWidth(114), GetHeigth(178));
                    mSwitchButtons[1].Location = new Point(GetWidth(86), GetHeigth(178));
                    mSwitchButtons[0].Location = new Point(GetWidth(58), GetHeigth(178));
                    SetSwitchButtonSize(26, 38);
                    break;
                // Three indexes share one layout and differ only in button 0. Buttons 1 to 7 fill
                // rows at y 280, 303 and 326 on x 42, 67 and 92, with button 1 in the top row's
                // middle.
                case 29:
                case 32:
                case 33:
                    MakeSwitchButtons(8);
                    btnCustomize.Visible = true;
                    btnCustomize.Size = new Size(GetWidth(159), GetHeigth(41));
                    btnCustomize.Location = new Point(GetWidth(146), GetHeigth(258));
                    SetSwitchButtonSize(18, 18);
                    // Index 33 keeps button 0 at the shared 18 by 18 size; 29 and 32 widen it to
                    // 26.
                    if (((CmbObject)cmbInterfaces.SelectedItem).Index != 33) mSwitchButtons[0].Size = new Size(GetWidth(26), GetHeigth(18));
                    // Index 32 puts button 0 at (124, 146) and 29 at (84, 120). Index 33 places it
                    // at (42, 280), completing the top row of the grid beside buttons 1 and 2.
                    if (((CmbObject)cmbInterfaces.SelectedItem).Index == 32) mSwitchButtons[0].Location = new Point(GetWidth(124), GetHeigth(146));
                    else if (((CmbObject)cmbInterfaces.SelectedItem).Index == 29) mSwitchButtons[0].Location = new Point(GetWidth(84), GetHeigth(120));
                    else mSwitchButtons[0].Location = new Point(GetWidth(42), GetHeigth(280));
                    mSwitchButtons[7].Location = new Point(GetWidth(92), GetHeigth(326));
                    mSwitchButtons[6].Location = new Point(GetWidth(42), GetHeigth(326));
                    mSwitchButtons[5].Location = new Point(GetWidth(92), GetHeigth(303));
                    mSwitchButtons[4].Location = new Point(GetWidth(67), GetHeigth(303));
                    mSwitchButtons[3].Location = new Point(GetWidth(42), GetHeigth(303));
                    mSwitchButtons[2].Location = new Point(GetWidth(92), GetHeigth(280));
                    mSwitchButtons[1].Location = new Point(GetWidth(67), GetHeigth(280));
                    break;
                // One wide switch whose caption is read from the RsmInt resources. Its x is 70
                // units right of picInterface.Left.
                case 25:
                case 35:
                    MakeSwitchButtons(1);
                    mSwitchButtons[0].Text = RsmInt.GetString("DoorFunction");
                    mSwitchButtons[0].Location = new Point(GetWidth(picInterface.Left + 70), GetHeigth(186));
                    SetSwitchButtonSize(180, 25);
                    break;
                // A grid with columns at x 172, 202 and 232 (30 apart) and rows at y 204, 244 and
                // 284 (40 apart). Buttons 6 and 7 fill only the left two columns of the bottom
                // row.
                case 13:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(202), GetHeigth(284));
                    mSwitchButtons[6].Location = new Point(GetWidth(172), GetHeigth(284));
                    mSwitchButtons[5].Location = new Point(GetWidth(232), GetHeigth(244));
                    mSwitchButtons[4].Location = new Point(GetWidth(202), GetHeigth(244));
                    mSwitchButtons[3].Location = new Point(GetWidth(172), GetHeigth(244));
                    mSwitchButtons[2].Location = new Point(GetWidth(232), GetHeigth(204));
                    mSwitchButtons[1].Location = new Point(GetWidth(202), GetHeigth(204));
                    mSwitchButtons[0].Location = new Point(GetWidth(172), GetHeigth(204));
                    SetSwitchButtonSize(26, 38);
                    break;
                // One row at y 65 laid out right to left. Button 0 is at x 22 and each next index
                // is 36 further right, up to button 7 at 274; a width of 34 leaves 2 units between
                // buttons.
                case 24:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(274), GetHeigth(65));
                    mSwitchButtons[6].Location = new Point(GetWidth(238), GetHeigth(65));
                    mSwitchButtons[5].Location = new Point(GetWidth(202), GetHeigth(65));
                    mSwitchButtons[4].Location = new Point(GetWidth(166), GetHeigth(65));
                    mSwitchButtons[3].Location = new Point(GetWidth(130), GetHeigth(65));
                    mSwitchButtons[2].Location = new Point(GetWidth(94), GetHeigth(65));
                    mSwitchButtons[1].Location = new Point(GetWidth(58), GetHeigth(65));
                    mSwitchButtons[0].Location = new Point(GetWidth(22), GetHeigth(65));
                    SetSwitchButtonSize(34, 24);
                    break;
                // These indexes create no buttons. After ClearButtons the lists stay empty and
                // btnCustomize stays hidden.
                case 45:
                case 49:
                case 241:
                case 256:
                    break;
                // Only sensor buttons: two at y 95, with button 1 left of button 0.
                // SetSenorButtonSize gives them 18 by 24.
                case 58:
                    MakeSensorButtons(2);
                    mSensorButtons[0].Location = new Point(GetWidth(227), GetHeigth(95));
                    mSensorButtons[1].Location = new Point(GetWidth(201), GetHeigth(95));
                    SetSenorButtonSize(18, 24);
                    break;
                // Two sensors on one row at y 86, button 0 at x 158 and button 1 at x 224.
                case 21:
                    MakeSensorButtons(2);
                    mSensorButtons[1].Location = new Point(GetWidth(224), GetHeigth(86));
                    mSensorButtons[0].Location = new Point(GetWidth(158), GetHeigth(86));
                    SetSenorButtonSize(38, 20);
                    break;
                // Index 12 makes four sensors and index 11 makes eight. The right column is placed
                // only for index 11, because indexes 4 to 7 would be out of range in the
                // four-entry list.
                case 11:
                case 12:
                    if (((CmbObject)cmbInterfaces.SelectedItem).Index == 12) MakeSensorButtons(4);
                    else MakeSensorButtons(8);
                    if (((CmbObject)cmbInterfaces.SelectedItem).Index != 12)
                    {
                        // The right column at x 244 runs bottom to top: button 4 at y 310 up to
                        // button 7 at y 196. This is the reverse of the left column below, where
                        // button 0 is at the top.
                        mSensorButtons[4].Location = new Point(GetWidth(244), GetHeigth(310));
                        mSensorButtons[5].Location = new Point(GetWidth(244), GetHeigth(272));
                        mSensorButtons[6].Location = new Point(GetWidth(244), GetHeigth(234));
                        mSensorButtons[7].Location = new Point(GetWidth(244), GetHeigth(196));
                    }
                    // The left column at x 62 steps 38 units from y 196 down to 310. With a height
                    // of 34 the gap is 4.
                    mSensorButtons[3].Location = new Point(GetWidth(62), GetHeigth(310));
                    mSensorButtons[2].Location = new Point(GetWidth(62), GetHeigth(272));
                    mSensorButtons[1].Location = new Point(GetWidth(62), GetHeigth(234));
                    mSensorButtons[0].Location = new Point(GetWidth(62), GetHeigth(196));
                    SetSenorButtonSize(22, 34);
                    break;
                // One 32 by 32 sensor at the same picInterface-relative spot as case 50's sensor
                // (Left + 21, Top + 211). No image or text is set for it here.
                case 59:
                    MakeSensorButtons(1);
                    mSensorButtons[0].Size = new Size(GetWidth(32), GetHeigth(32));
                    mSensorButtons[0].Location = new Point(GetWidth(picInterface.Left + 160 - 83 - 32 - 24), GetHeigth(picInterface.Top + 160 + 83 - 32));
                    break;
                // Eight narrow sensors in two rows of four, 15 units apart, the same as their
                // width, so neighbours touch. Buttons 4 to 7 sit at y 75 from x 173, and buttons 0
                // to 3 at y 302 from x 170.
                case 246:
                case 247:
                    MakeSensorButtons(8);
                    mSensorButtons[4].Location = new Point(GetWidth(173), GetHeigth(75));
                    mSensorButtons[5].Location = new Point(GetWidth(188), GetHeigth(75));
                    mSensorButtons[6].Location = new Point(GetWidth(203), GetHeigth(75));
                    mSensorButtons[7].Location = new Point(GetWidth(218), GetHeigth(75));
                    mSensorButtons[3].Location = new Point(GetWidth(215), GetHeigth(302));
                    mSensorButtons[2].Location = new Point(GetWidth(200), GetHeigth(302));
                    mSensorButtons[1].Location = new Point(GetWidth(185), GetHeigth(302));
                    mSensorButtons[0].Location = new Point(GetWidth(170), GetHeigth(302));
                    SetSenorButtonSize(15, 25);
                    break;
                // One row at y 275 where x = 100 + 15 × index, e.g. button 3 at 145. With a width
                // of 15 the buttons touch.
                case 258:
                    MakeSensorButtons(8);
                    mSensorButtons[7].Location = new Point(GetWidth(205), GetHeigth(275));
                    mSensorButtons[6].Location = new Point(GetWidth(190), GetHeigth(275));
                    mSensorButtons[5].Location = new Point(GetWidth(175), GetHeigth(275));
                    mSensorButtons[4].Location = new Point(GetWidth(160), GetHeigth(275));
                    mSensorButtons[3].Location = new Point(GetWidth(145), GetHeigth(275));
                    mSensorButtons[2].Location = new Point(GetWidth(130), GetHeigth(275));
                    mSensorButtons[1].Location = new Point(GetWidth(115), GetHeigth(275));
                    mSensorButtons[0].Location = new Point(GetWidth(100), GetHeigth(275));
                    SetSenorButtonSize(15, 25);
                    break;
                // Sensors on one row at y 325 using the 22 + 36 × index spacing of case 24, e.g.
                // button 5 at x 202.
                case 42:
                    MakeSensorButtons(8);
                    mSensorButtons[7].Location = new Point(GetWidth(274), GetHeigth(325));
                    mSensorButtons[6].Location = new Point(GetWidth(238), GetHeigth(325));
                    mSensorButtons[5].Location = new Point(GetWidth(202), GetHeigth(325));
                    mSensorButtons[4].Location = new Point(GetWidth(166), GetHeigth(325));
                    mSensorButtons[3].Location = new Point(GetWidth(130), GetHeigth(325));
                    mSensorButtons[2].Location = new Point(GetWidth(94), GetHeigth(325));
                    mSensorButtons[1].Location = new Point(GetWidth(58), GetHeigth(325));
                    mSensorButtons[0].Location = new Point(GetWidth(22), GetHeigth(325));
                    SetSenorButtonSize(34, 22);
                    break;
                // top starts at 320 and is changed to 52 only for index 31. Index 31 also gets the
                // SetButtonNumber call and index 30 does not.
                case 30:
                case 31:
                    int top = 320;
                    MakeSwitchButtons(8);
                    // The same eight controls are added to mSensorButtons, so each button appears
                    // in both lists and code working through either list reaches them.
                    for (int i = 0; i < mSwitchButtons.Count; i++) mSensorButtons.Add(mSwitchButtons[i]);
                    if (((CmbObject)cmbInterfaces.SelectedItem).Index == 31)
                    {
                        SetButtonNumber(mSwitchButtons, 0, 7, 9);
                        top = 52;
                    }
                    // Two groups of four at 16-unit steps, the same as the button width: buttons 0
                    // to 3 from x 148 to 196 and buttons 4 to 7 from 220 to 268. The 24-unit jump
                    // between 196 and 220 separates the groups.
                    mSwitchButtons[7].Location = new Point(GetWidth(268), GetHeigth(top));
                    mSwitchButtons[6].Location = new Point(GetWidth(252), GetHeigth(top));
                    mSwitchButtons[5].Location = new Point(GetWidth(236), GetHeigth(top));
                    mSwitchButtons[4].Location = new Point(GetWidth(220), GetHeigth(top));
                    mSwitchButtons[3].Location = new Point(GetWidth(196), GetHeigth(top));
                    mSwitchButtons[2].Location = new Point(GetWidth(180), GetHeigth(top));
                    mSwitchButtons[1].Location = new Point(GetWidth(164), GetHeigth(top));
                    mSwitchButtons[0].Location = new Point(GetWidth(148), GetHeigth(top));
                    SetSwitchButtonSize(16, 34);
                    break;
                // Sixteen switches that are also added to mSensorButtons, as in cases 30 and 31. x
                // rises by 8 per index from 114, and y alternates 260 for even and 294 for odd
                // indexes. With a width of 16 neighbours overlap sideways but sit in different
                // rows.
                case 63:
                    MakeSwitchButtons(16);
                    for (int i = 0; i < mSwitchButtons.Count; i++) mSensorButtons.Add(mSwitchButtons[i]);
                    mSwitchButtons[15].Location = new Point(GetWidth(234), GetHeigth(294));
                    mSwitchButtons[14].Location = new Point(GetWidth(226), GetHeigth(260));
                    mSwitchButtons[13].Location = new Point(GetWidth(218), GetHeigth(294));
                    mSwitchButtons[12].Location = new Point(GetWidth(210), GetHeigth(260));

                    mSwitchButtons[11].Location = new Point(GetWidth(202), GetHeigth(294));
                    mSwitchButtons[10].Location = new Point(GetWidth(194), GetHeigth(260));
                    mSwitchButtons[9].Location = new Point(GetWidth(186), GetHeigth(294));
                    mSwitchButtons[8].Location = new Point(GetWidth(178), GetHeigth(260));

                    mSwitchButtons[7].Location = new Point(GetWidth(170), GetHeigth(294));
                    mSwitchButtons[6].Location = new Point(GetWidth(162), GetHeigth(260));
                    mSwitchButtons[5].Location = new Point(GetWidth(154), GetHeigth(294));
                    mSwitchButtons[4].Location = new Point(GetWidth(146), GetHeigth(260));

                    mSwitchButtons[3].Location = new Point(GetWidth(138), GetHeigth(294));
                    mSwitchButtons[2].Location = new Point(GetWidth(130), GetHeigth(260));
                    mSwitchButtons[1].Location = new Point(GetWidth(122), GetHeigth(294));
                    mSwitchButtons[0].Location = new Point(GetWidth(114), GetHeigth(260));
                    SetSwitchButtonSize(16, 34);
                    break;
                // One column at x 60 where y = 156 + 24 × index (button 7 at 324). A height of 18
                // leaves 6 units between buttons.
                case 9:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(60), GetHeigth(324));
                    mSwitchButtons[6].Location = new Point(GetWidth(60), GetHeigth(300));
                    mSwitchButtons[5].Location = new Point(GetWidth(60), GetHeigth(276));
                    mSwitchButtons[4].Location = new Point(GetWidth(60), GetHeigth(252));
                    mSwitchButtons[3].Location = new Point(GetWidth(60), GetHeigth(228));
                    mSwitchButtons[2].Location = new Point(GetWidth(60), GetHeigth(204));
                    mSwitchButtons[1].Location = new Point(GetWidth(60), GetHeigth(180));
                    mSwitchButtons[0].Location = new Point(GetWidth(60), GetHeigth(156));
                    SetSwitchButtonSize(30, 18);
                    break;
                // Four switches in a row at y 305, x = 138 + 21 × index, with a 17-unit width.
                case 244:
                    MakeSwitchButtons(4);
                    mSwitchButtons[3].Location = new Point(GetWidth(201), GetHeigth(305));
                    mSwitchButtons[2].Location = new Point(GetWidth(180), GetHeigth(305));
                    mSwitchButtons[1].Location = new Point(GetWidth(159), GetHeigth(305));
                    mSwitchButtons[0].Location = new Point(GetWidth(138), GetHeigth(305));
                    SetSwitchButtonSize(17, 25);
                    break;
                // Buttons 0 to 3 form a row at y 310 with the same 21-unit step as case 244,
                // starting at x 136. Buttons 4 to 7 form a 2 by 2 block at x 247 and 270, y 229
                // and 260, with odd indexes in the right column.
                case 245:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(270), GetHeigth(260));
                    mSwitchButtons[6].Location = new Point(GetWidth(247), GetHeigth(260));
                    mSwitchButtons[5].Location = new Point(GetWidth(270), GetHeigth(229));
                    mSwitchButtons[4].Location = new Point(GetWidth(247), GetHeigth(229));

                    mSwitchButtons[3].Location = new Point(GetWidth(199), GetHeigth(310));
                    mSwitchButtons[2].Location = new Point(GetWidth(178), GetHeigth(310));
                    mSwitchButtons[1].Location = new Point(GetWidth(157), GetHeigth(310));
                    mSwitchButtons[0].Location = new Point(GetWidth(136), GetHeigth(310));
                    SetSwitchButtonSize(17, 25);
                    break;
                // One column at x 78 where y = 160 + 22 × index. A height of 18 leaves a 4-unit
                // gap.
                case 10:
                case 34:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(78), GetHeigth(314));
                    mSwitchButtons[6].Location = new Point(GetWidth(78), GetHeigth(292));
                    mSwitchButtons[5].Location = new Point(GetWidth(78), GetHeigth(270));
                    mSwitchButtons[4].Location = new Point(GetWidth(78), GetHeigth(248));
                    mSwitchButtons[3].Location = new Point(GetWidth(78), GetHeigth(226));
                    mSwitchButtons[2].Location = new Point(GetWidth(78), GetHeigth(204));
                    mSwitchButtons[1].Location = new Point(GetWidth(78), GetHeigth(182));
                    mSwitchButtons[0].Location = new Point(GetWidth(78), GetHeigth(160));
                    SetSwitchButtonSize(30, 18);
                    break;
                // No buttons for these indexes either; the form keeps only what ClearButtons left.
                case 46:
                case 60:
                case 240:
                    break;
                case 14:
                case 15:
                case 27:
                case 36:
                case 37:
                case 40:
                case 41:
                    // All seven indexes share one horizontal row of audio buttons. Only the count,
                    // the letter captions and the height change. height stays 22 unless index 40
                    // or 41 sets it to 26.
                    int height = 22;
                    if (((CmbObject)cmbInterfaces.SelectedItem).Index == 15)
                    {
                        MakeAudioButtons(1);
                    }
                    else if (((CmbObject)cmbInterfaces.SelectedItem).Index == 14)
                    {
                        // Index 14 gets six unlabelled audio buttons and index 15 a single one; 36
                        // and 37 reach the final else and get eight.
                        MakeAudioButtons(6);
                    }
                    else if (((CmbObject)cmbInterfaces.SelectedItem).Index == 27)
                    {
                        MakeAudioButtons(4);
                        mAudioButtons[0].Text = "A";
                        mAudioButtons[1].Text = "B";
                        mAudioButtons[2].Text = "C";
                        mAudioButtons[3].Text = "D";
                    }
                    else if (((CmbObject)cmbInterfaces.SelectedItem).Index == 40)
                    {
                        MakeAudioButtons(8);
                        mAudioButtons[0].Text = "A";
                        mAudioButtons[1].Text = "B";
                        mAudioButtons[2].Text = "C";
                        mAudioButtons[3].Text = "D";
                        mAudioButtons[4].Text = "E";
                        mAudioButtons[5].Text = "F";
                        mAudioButtons[6].Text = "G";
                        mAudioButtons[7].Text = "H";
                        height = 26;
                    }
                    else if (((CmbObject)cmbInterfaces.SelectedItem).Index == 41)
                    {
                        MakeAudioButtons(7);
                        mAudioButtons[0].Text = "I";
                        mAudioButtons[1].Text = "J";
                        mAudioButtons[2].Text = "K";
                        mAudioButtons[3].Text = "L";
                        mAudioButtons[4].Text = "M";
                        mAudioButtons[5].Text = "N";
                        mAudioButtons[6].Text = "O";
                        height = 26;
                    }
                    else
                    {
                        MakeAudioButtons(8);
                    }
                    SetAudioButtonSize(34, height);
                    // Buttons are spaced 36 units apart from x 22 with a width of 34, so each gap
                    // is 2. For example, button 3 lands at x 22 + 108 = 130 and y 68.
                    for (int i = 0; i < mAudioButtons.Count; i++) mAudioButtons[i].Location = new Point(GetWidth(22 + 36 * i), GetHeigth(68));
                    break;
                // Audio buttons form a column at x 294 with y from 144 in 26-unit steps. The
                // switch grid fills from the bottom up: 0 to 2 at y 328, 3 to 5 at 301, and 6 and
                // 7 at 274, on x 56, 94 and 132.
                case 22:
                    MakeAudioButtons(4);
                    MakeSwitchButtons(8);
                    mAudioButtons[3].Location = new Point(GetWidth(294), GetHeigth(222));
                    mAudioButtons[2].Location = new Point(GetWidth(294), GetHeigth(196));
                    mAudioButtons[1].Location = new Point(GetWidth(294), GetHeigth(170));
                    mAudioButtons[0].Location = new Point(GetWidth(294), GetHeigth(144));
                    SetAudioButtonSize(29, 22);
                    mSwitchButtons[0].Location = new Point(GetWidth(56), GetHeigth(328));
                    mSwitchButtons[1].Location = new Point(GetWidth(94), GetHeigth(328));
                    mSwitchButtons[2].Location = new Point(GetWidth(132), GetHeigth(328));
                    mSwitchButtons[3].Location = new Point(GetWidth(56), GetHeigth(301));
                    mSwitchButtons[4].Location = new Point(GetWidth(94), GetHeigth(301));
                    mSwitchButtons[5].Location = new Point(GetWidth(132), GetHeigth(301));
                    mSwitchButtons[6].Location = new Point(GetWidth(56), GetHeigth(274));
                    mSwitchButtons[7].Location = new Point(GetWidth(94), GetHeigth(274));
                    SetSwitchButtonSize(30, 22);
                    break;
                // A grid on x 58, 96 and 134 filled from the bottom: buttons 0 to 2 at y 229, 3 to
                // 5 at 202, and 6 and 7 at 175.
                case 23:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(96), GetHeigth(175));
                    mSwitchButtons[6].Location = new Point(GetWidth(58), GetHeigth(175));
                    mSwitchButtons[5].Location = new Point(GetWidth(134), GetHeigth(202));
                    mSwitchButtons[4].Location = new Point(GetWidth(96), GetHeigth(202));
                    mSwitchButtons[3].Location = new Point(GetWidth(58), GetHeigth(202));
                    mSwitchButtons[2].Location = new Point(GetWidth(134), GetHeigth(229));
                    mSwitchButtons[1].Location = new Point(GetWidth(96), GetHeigth(229));
                    mSwitchButtons[0].Location = new Point(GetWidth(58), GetHeigth(229));
                    SetSwitchButtonSize(29, 22);
                    break;
                // A grid on x 132, 164 and 196 filled from the top: buttons 0 to 2 at y 144, 3 to
                // 5 at 173, and 6 and 7 at 202 in the left two columns.
                case 28:
                    MakeSwitchButtons(8);
                    mSwitchButtons[7].Location = new Point(GetWidth(164), GetHeigth(202));
                    mSwitchButtons[6].Location = new Point(GetWidth(132), GetHeigth(202));
                    mSwitchButtons[5].Location = new Point(GetWidth(196), GetHeigth(173));
                    mSwitchButtons[4].Location = new Point(GetWidth(164), GetHeigth(173));
                    mSwitchButtons[3].Location = new Point(GetWidth(132), GetHeigth(173));
                    mSwitchButtons[2].Location = new Point(GetWidth(196), GetHeigth(144));
                    mSwitchButtons[1].Location = new Point(GetWidth(164), GetHeigth(144));
                    mSwitchButtons[0].Location = new Point(GetWidth(132), GetHeigth(144));
                    SetSwitchButtonSize(28, 24);
                    break;
                // Any index without its own case gets eight 75 by 27 buttons in a column 33 units
                // apart from y 78. These locations are set directly without GetWidth or GetHeigth,
                // and button 7 sits at x 22 while the others are at 21.
                default:
                    MakeSwitchButtons(8);
                    SetSwitchButtonSize(75, 27);
                    mSwitchButtons[7].Location = new Point(22, 309);
                    mSwitchButtons[6].Location = new Point(21, 276);
                    mSwitchButtons[5].Location = new Point(21, 243);
                    mSwitchButtons[4].Location = new Point(21, 210);
                    mSwitchButtons[3].Location = new Point(21, 177);
                    mSwitchButtons[2].Location = new Point(21, 144);
                    mSwitchButtons[1].Location = new Point(21, 111);
                    mSwitchButtons[0].Location = new Point(21, 78);
                    break;
            }
            // Applies all the pending size and location changes in one layout pass.
            this.ResumeLayout();
        }
    }
}
