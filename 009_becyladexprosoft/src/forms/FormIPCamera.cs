/*
 * Edits one video door phone entry of the DOIP table in a dialog, working on a copy so that the
 * table changes only when OK is pressed. The constructor calls makeTempIPCamera to create a fresh
 * entry (key -1) or clone an existing one. It then wires the function selector and binds the text
 * boxes, radio buttons and Enabled states to that copy. OKButton_Click stores the copy in the
 * table, marks the workspace unsaved, refreshes the parent list and closes. Other handlers open
 * room selection, function editing and a test video viewer using the copy's values.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.Classes;
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    public class FormIPCamera : Form
    {
        #region fields

        private FormList mFormList;
        /// <summary>
        /// Key of the edited entry in videoDoorPhones. -1 means a new entry not yet in the table;
        /// after the first save it holds the copy's Load.
        /// </summary>
        private short mKey;
        private OKCancelPanel okCancelPanel1;
        private System.Windows.Forms.TableLayoutPanel tlpMainContent;
        private System.Windows.Forms.GroupBox grbGeneral;
        private System.Windows.Forms.TextBox txbName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.GroupBox grbVideoSettings;
        private System.Windows.Forms.Button btnTestVideo;
        private System.Windows.Forms.TextBox txbPassword;
        private System.Windows.Forms.TextBox txbUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblAuthentication;
        private System.Windows.Forms.RadioButton rdbServerStreaming;
        private System.Windows.Forms.Label lblVideoMode;
        private System.Windows.Forms.RadioButton rdbStillImage;
        private System.Windows.Forms.TextBox txbUrl;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.GroupBox grbPhoneSettings;
        private System.Windows.Forms.Label lblCallID;
        private System.Windows.Forms.GroupBox grbDoorSettings;
        private System.Windows.Forms.TextBox txbDtmfTalk;
        private System.Windows.Forms.Label lblDtmfTalk;
        private System.Windows.Forms.TextBox txbCallID;
        private System.Windows.Forms.Label lblFunction;
        private System.Windows.Forms.TextBox txbDtmfDoor;
        private System.Windows.Forms.Label lblDtmfDoor;
        private FncSelector fncSelector1;
        private System.Windows.Forms.Button btnRooms;
        private System.Windows.Forms.Panel pnlExtraCameraProperties;
        private System.Windows.Forms.TextBox txbDTMFStopCode;
        private System.Windows.Forms.Label lblDtmfStopTalk;
        private System.Windows.Forms.TextBox txbCloudAccessPort;
        private System.Windows.Forms.Label lblCloudAccessPort;

        /// <summary>
        /// Working copy that every binding reads and writes. The table entry is replaced by it only
        /// on OK.
        /// </summary>
        private TTVideoDoorPhone mIPCamera = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        public FormIPCamera(FormList formList, short key)
        {
            InitializeComponent();
            // Routes Enter and Esc to the panel's buttons.
            this.AcceptButton = this.okCancelPanel1.OKButton;
            this.CancelButton = this.okCancelPanel1.CancelButton;

            //alg settings
            this.okCancelPanel1.OKButton.Click += new EventHandler(this.OKButton_Click);

            mFormList = formList;

            // Must run before the selector setup and bindings below, since all of them read
            // mIPCamera.
            makeTempIPCamera(key);

            //FncSelector changes must be attached after the databindings are made 
            //dus the attachment to the events and the method shouldn't be done in its constructor. 
            this.fncSelector1.setParentFnc(155);
            this.fncSelector1.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
            this.fncSelector1.Changed += new FncSelectorHandler(this.fncSelector1_Changed);
            this.fncSelector1.TableChanged += new FncSelectorHandler(this.fncSelector1_TableChanged);
            this.fncSelector1.New_Button_Clicked += new FncSelectorHandler(this.fncSelector_New_Button_Clicked);
            this.fncSelector1.Edit_Button_Clicked += new FncSelectorHandler(this.fncSelector_Edit_Button_Clicked);
            // Shows the copy's current function set in the selector.
            this.fncSelector1.setFncSet(mIPCamera.mFncSet, -1);

            // general
            txbName.DataBindings.Add("Text", mIPCamera, "Name");

            // Video Settings
            txbUrl.DataBindings.Add("Text", mIPCamera, "Url", false, DataSourceUpdateMode.OnPropertyChanged);
            txbCloudAccessPort.DataBindings.Add("Text", mIPCamera, "CloudPort");
            // The two radio buttons bind to separate properties. Each writes its own Checked state
            // back into the copy.
            rdbStillImage.DataBindings.Add("Checked", mIPCamera, "IsStillImage");
            rdbServerStreaming.DataBindings.Add("Checked", mIPCamera, "IsJpegStream");
            txbUserName.DataBindings.Add("Text", mIPCamera, "UserName");
            txbPassword.DataBindings.Add("Text", mIPCamera, "PassWord");

            //Phone Settings         
            txbCallID.DataBindings.Add("Text", mIPCamera, "CallID", false, DataSourceUpdateMode.OnPropertyChanged);
            txbDtmfDoor.DataBindings.Add("Text", mIPCamera, "DTMFDoor");
            txbDtmfTalk.DataBindings.Add("Text", mIPCamera, "DTMFTalk");
            txbDTMFStopCode.DataBindings.Add("Text", mIPCamera, "DTMFStop");

            // These Enabled bindings only read from the copy. The user never changes Enabled, so
            // nothing is written back.
            this.btnTestVideo.DataBindings.Add("Enabled", mIPCamera, "HasCamera");
            this.pnlExtraCameraProperties.DataBindings.Add("Enabled", mIPCamera, "HasCamera");
            this.grbDoorSettings.DataBindings.Add("Enabled", mIPCamera, "HasPhoneOrCamera");
            this.txbDtmfTalk.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            this.txbDTMFStopCode.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            this.txbDtmfDoor.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            this.lblDtmfTalk.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            this.lblDtmfDoor.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            this.lblDtmfStopTalk.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            // Mono's bindings do not follow the working copy's PropertyChanged, so the enabled
            // states are read again whenever it changes.
            mIPCamera.PropertyChanged += delegate { ReadEnabledStates(); };
        }

        /// <summary>
        /// Re-reads only the Enabled binding of each listed control, leaving Text bindings
        /// untouched so half-typed input is not overwritten. The array must name every control that
        /// gets an Enabled binding in the constructor, or that control stops following the copy.
        /// </summary>
        private void ReadEnabledStates()
        {
            foreach (Control control in new Control[] { btnTestVideo, pnlExtraCameraProperties, grbDoorSettings, txbDtmfTalk, txbDTMFStopCode, txbDtmfDoor, lblDtmfTalk, lblDtmfDoor, lblDtmfStopTalk })
            {
                foreach (Binding binding in control.DataBindings)
                {
                    if (binding.PropertyName == "Enabled")
                        binding.ReadValue();
                }
            }
        }
        private void OKButton_Click(object sender, EventArgs e)
        {
            // Moving focus makes the focused text box validate, so its value reaches the copy
            // before it is stored.
            okCancelPanel1.OKButton.Focus();

            if (mKey == -1)
            {
                // A new entry is stored under its own Load. mKey takes that value so FillDataGrid
                // gets the new entry's key rather than -1.
                WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones.Add(mIPCamera.Load, mIPCamera);
                mKey = mIPCamera.Load;
            }
            else
                WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones[mKey] = mIPCamera;

            // Flags the workspace as changed, then rebuilds the parent list with the saved key.
            mFormList.FrmMain.SetSaved(false);
            mFormList.FillDataGrid(mKey);

            //after adding/editing close the form
            this.Close();
        }

        private void makeTempIPCamera(short key)
        {
            // An existing entry is cloned so that edits stay out of the table until OK. Cancelling
            // leaves the stored entry as it was.
            if (key == -1)
                mIPCamera = WorkspaceContext.Current.DoipTableManager.DoipTable.CreateIPCamera();
            else
                mIPCamera = (TTVideoDoorPhone)WorkspaceContext.Current.DoipTableManager.DoipTable.videoDoorPhones[key].Clone();
            
            mKey = key;
        }

        private void fncSelector1_Changed(object sender)
        {
            // Replaces the copy's function set with the selector's current choice; this reaches
            // the table only on OK.
            mIPCamera.mFncSet = fncSelector1.GetTTFncSet();
        }
        private void fncSelector1_TableChanged(object sender)
        {
            // Reloads the selector's lists from the DOIP table after it reports a table change.
            fncSelector1.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
        }
        private void fncSelector_New_Button_Clicked(FncSelector sender)
        {
            // Opens creation of a new function of the selected function's kind, through a fresh
            // FormList on the same main form.
            FunctionSelectorButtonHandler.Handle_New_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, new FormList(mFormList.FrmMain), sender.GetTTFncSet().mFnc);
        }
        private void fncSelector_Edit_Button_Clicked(FncSelector sender)
        {
            TTFncSet selectedFncSet = sender.GetTTFncSet();
            // Passes the selected set's function, Load and mCentrale so the matching entry can be
            // opened for editing.
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, new FormList(mFormList.FrmMain), selectedFncSet.mFnc, selectedFncSet.Load, selectedFncSet.mCentrale);
        }
        private void btnRooms_Click(object sender, EventArgs e)
        {
            // The dialog receives the copy's Room; no result from it is read back here.
            FormSelectRoom frmSelectRoom = new FormSelectRoom(mIPCamera.Room, WorkspaceContext.Current.DoipTableManager.DoipTable.rooms);
            frmSelectRoom.ShowDialog();
        }

        private void btnTestVideo_Click(object sender, EventArgs e)
        {
            // Runs before the URL, credentials and codec are read from the copy and handed to the
            // viewer.
            mIPCamera.CheckUrl();

            btnTestVideo.Focus();

            be.cyladex.mjpg.Camera cam = new be.cyladex.mjpg.Camera();
            // The viewer's two warning events are hooked before setCamera and ShowDialog, so
            // warnings raised while it runs are shown.
            cam.LargeUrlEvent += new be.cyladex.mjpg.LargeUrlHandler(cam_LargeUrlEvent);
            cam.LargeImageEvent += new be.cyladex.mjpg.LargeImageHandler(cam_LargeImageEvent);
            cam.setCamera(mIPCamera.Url, mIPCamera.UserName, mIPCamera.PassWord, mIPCamera.getCodec());
            cam.ShowDialog();
        }

        /// <summary>
        /// Shows a localized warning from the parent list's resources when the viewer raises
        /// LargeUrlEvent.
        /// </summary>
        private void cam_LargeUrlEvent()
        {
            TTMessageBox.Show(mFormList.Rsm.GetString("msbText9"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Same as above, with a different resource text, for LargeImageEvent.
        /// </summary>
        private void cam_LargeImageEvent()
        {
            TTMessageBox.Show(mFormList.Rsm.GetString("msbText8"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four group boxes in a fixed-size table above the OK/Cancel panel. Text, sizes
        /// and positions come from the form's resources. The password box masks its input, and the
        /// function selector is set up with layout "Service" and its level, delay and fade options
        /// off.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIPCamera));
            this.okCancelPanel1 = new be.cyladex.nbtbase.usercontrols.OKCancelPanel();
            this.tlpMainContent = new System.Windows.Forms.TableLayoutPanel();
            this.grbGeneral = new System.Windows.Forms.GroupBox();
            this.btnRooms = new System.Windows.Forms.Button();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.grbVideoSettings = new System.Windows.Forms.GroupBox();
            this.pnlExtraCameraProperties = new System.Windows.Forms.Panel();
            this.btnTestVideo = new System.Windows.Forms.Button();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.lblVideoMode = new System.Windows.Forms.Label();
            this.txbUserName = new System.Windows.Forms.TextBox();
            this.rdbStillImage = new System.Windows.Forms.RadioButton();
            this.lblPassword = new System.Windows.Forms.Label();
            this.rdbServerStreaming = new System.Windows.Forms.RadioButton();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblAuthentication = new System.Windows.Forms.Label();
            this.txbUrl = new System.Windows.Forms.TextBox();
            this.lblUrl = new System.Windows.Forms.Label();
            this.grbPhoneSettings = new System.Windows.Forms.GroupBox();
            this.txbDTMFStopCode = new System.Windows.Forms.TextBox();
            this.lblDtmfStopTalk = new System.Windows.Forms.Label();
            this.txbDtmfTalk = new System.Windows.Forms.TextBox();
            this.lblDtmfTalk = new System.Windows.Forms.Label();
            this.txbCallID = new System.Windows.Forms.TextBox();
            this.lblCallID = new System.Windows.Forms.Label();
            this.grbDoorSettings = new System.Windows.Forms.GroupBox();
            this.lblFunction = new System.Windows.Forms.Label();
            this.txbDtmfDoor = new System.Windows.Forms.TextBox();
            this.lblDtmfDoor = new System.Windows.Forms.Label();
            this.lblCloudAccessPort = new System.Windows.Forms.Label();
            this.txbCloudAccessPort = new System.Windows.Forms.TextBox();
            this.fncSelector1 = new be.cyladex.nbtfile.usercontrols.FncSelector();
            this.tlpMainContent.SuspendLayout();
            this.grbGeneral.SuspendLayout();
            this.grbVideoSettings.SuspendLayout();
            this.pnlExtraCameraProperties.SuspendLayout();
            this.grbPhoneSettings.SuspendLayout();
            this.grbDoorSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.CancelVisible = true;
            this.okCancelPanel1.Name = "okCancelPanel1";
            this.okCancelPanel1.OKButtonText = "OK";
            // 
            // tlpMainContent
            // 
            resources.ApplyResources(this.tlpMainContent, "tlpMainContent");
            this.tlpMainContent.Controls.Add(this.grbGeneral, 0, 0);
            this.tlpMainContent.Controls.Add(this.grbVideoSettings, 0, 1);
            this.tlpMainContent.Controls.Add(this.grbPhoneSettings, 0, 2);
            this.tlpMainContent.Controls.Add(this.grbDoorSettings, 0, 3);
            this.tlpMainContent.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpMainContent.Name = "tlpMainContent";
            // 
            // grbGeneral
            // 
            resources.ApplyResources(this.grbGeneral, "grbGeneral");
            this.grbGeneral.Controls.Add(this.btnRooms);
            this.grbGeneral.Controls.Add(this.txbName);
            this.grbGeneral.Controls.Add(this.lblName);
            this.grbGeneral.Name = "grbGeneral";
            this.grbGeneral.TabStop = false;
            // 
            // btnRooms
            // 
            resources.ApplyResources(this.btnRooms, "btnRooms");
            this.btnRooms.Name = "btnRooms";
            this.btnRooms.UseVisualStyleBackColor = true;
            this.btnRooms.Click += new System.EventHandler(this.btnRooms_Click);
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // grbVideoSettings
            // 
            resources.ApplyResources(this.grbVideoSettings, "grbVideoSettings");
            this.grbVideoSettings.Controls.Add(this.txbCloudAccessPort);
            this.grbVideoSettings.Controls.Add(this.lblCloudAccessPort);
            this.grbVideoSettings.Controls.Add(this.pnlExtraCameraProperties);
            this.grbVideoSettings.Controls.Add(this.txbUrl);
            this.grbVideoSettings.Controls.Add(this.lblUrl);
            this.grbVideoSettings.Name = "grbVideoSettings";
            this.grbVideoSettings.TabStop = false;
            // 
            // pnlExtraCameraProperties
            // 
            this.pnlExtraCameraProperties.Controls.Add(this.btnTestVideo);
            this.pnlExtraCameraProperties.Controls.Add(this.txbPassword);
            this.pnlExtraCameraProperties.Controls.Add(this.lblVideoMode);
            this.pnlExtraCameraProperties.Controls.Add(this.txbUserName);
            this.pnlExtraCameraProperties.Controls.Add(this.rdbStillImage);
            this.pnlExtraCameraProperties.Controls.Add(this.lblPassword);
            this.pnlExtraCameraProperties.Controls.Add(this.rdbServerStreaming);
            this.pnlExtraCameraProperties.Controls.Add(this.lblUserName);
            this.pnlExtraCameraProperties.Controls.Add(this.lblAuthentication);
            resources.ApplyResources(this.pnlExtraCameraProperties, "pnlExtraCameraProperties");
            this.pnlExtraCameraProperties.Name = "pnlExtraCameraProperties";
            // 
            // btnTestVideo
            // 
            resources.ApplyResources(this.btnTestVideo, "btnTestVideo");
            this.btnTestVideo.Name = "btnTestVideo";
            this.btnTestVideo.UseVisualStyleBackColor = true;
            this.btnTestVideo.Click += new System.EventHandler(this.btnTestVideo_Click);
            // 
            // txbPassword
            // 
            resources.ApplyResources(this.txbPassword, "txbPassword");
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.UseSystemPasswordChar = true;
            // 
            // lblVideoMode
            // 
            resources.ApplyResources(this.lblVideoMode, "lblVideoMode");
            this.lblVideoMode.Name = "lblVideoMode";
            // 
            // txbUserName
            // 
            resources.ApplyResources(this.txbUserName, "txbUserName");
            this.txbUserName.Name = "txbUserName";
            // 
            // rdbStillImage
            // 
            resources.ApplyResources(this.rdbStillImage, "rdbStillImage");
            this.rdbStillImage.Name = "rdbStillImage";
            this.rdbStillImage.TabStop = true;
            this.rdbStillImage.UseVisualStyleBackColor = true;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // rdbServerStreaming
            // 
            resources.ApplyResources(this.rdbServerStreaming, "rdbServerStreaming");
            this.rdbServerStreaming.Name = "rdbServerStreaming";
            this.rdbServerStreaming.TabStop = true;
            this.rdbServerStreaming.UseVisualStyleBackColor = true;
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // lblAuthentication
            // 
            resources.ApplyResources(this.lblAuthentication, "lblAuthentication");
            this.lblAuthentication.Name = "lblAuthentication";
            // 
            // txbUrl
            // 
            resources.ApplyResources(this.txbUrl, "txbUrl");
            this.txbUrl.Name = "txbUrl";
            // 
            // lblUrl
            // 
            resources.ApplyResources(this.lblUrl, "lblUrl");
            this.lblUrl.Name = "lblUrl";
            // 
            // grbPhoneSettings
            // 
            resources.ApplyResources(this.grbPhoneSettings, "grbPhoneSettings");
            this.grbPhoneSettings.Controls.Add(this.txbDTMFStopCode);
            this.grbPhoneSettings.Controls.Add(this.lblDtmfStopTalk);
            this.grbPhoneSettings.Controls.Add(this.txbDtmfTalk);
            this.grbPhoneSettings.Controls.Add(this.lblDtmfTalk);
            this.grbPhoneSettings.Controls.Add(this.txbCallID);
            this.grbPhoneSettings.Controls.Add(this.lblCallID);
            this.grbPhoneSettings.Name = "grbPhoneSettings";
            this.grbPhoneSettings.TabStop = false;
            // 
            // txbDTMFStopCode
            // 
            resources.ApplyResources(this.txbDTMFStopCode, "txbDTMFStopCode");
            this.txbDTMFStopCode.Name = "txbDTMFStopCode";
            // 
            // lblDtmfStopTalk
            // 
            resources.ApplyResources(this.lblDtmfStopTalk, "lblDtmfStopTalk");
            this.lblDtmfStopTalk.Name = "lblDtmfStopTalk";
            // 
            // txbDtmfTalk
            // 
            resources.ApplyResources(this.txbDtmfTalk, "txbDtmfTalk");
            this.txbDtmfTalk.Name = "txbDtmfTalk";
            // 
            // lblDtmfTalk
            // 
            resources.ApplyResources(this.lblDtmfTalk, "lblDtmfTalk");
            this.lblDtmfTalk.Name = "lblDtmfTalk";
            // 
            // txbCallID
            // 
            resources.ApplyResources(this.txbCallID, "txbCallID");
            this.txbCallID.Name = "txbCallID";
            // 
            // lblCallID
            // 
            resources.ApplyResources(this.lblCallID, "lblCallID");
            this.lblCallID.Name = "lblCallID";
            // 
            // grbDoorSettings
            // 
            resources.ApplyResources(this.grbDoorSettings, "grbDoorSettings");
            this.grbDoorSettings.Controls.Add(this.fncSelector1);
            this.grbDoorSettings.Controls.Add(this.lblFunction);
            this.grbDoorSettings.Controls.Add(this.txbDtmfDoor);
            this.grbDoorSettings.Controls.Add(this.lblDtmfDoor);
            this.grbDoorSettings.Name = "grbDoorSettings";
            this.grbDoorSettings.TabStop = false;
            // 
            // lblFunction
            // 
            resources.ApplyResources(this.lblFunction, "lblFunction");
            this.lblFunction.Name = "lblFunction";
            // 
            // txbDtmfDoor
            // 
            resources.ApplyResources(this.txbDtmfDoor, "txbDtmfDoor");
            this.txbDtmfDoor.Name = "txbDtmfDoor";
            // 
            // lblDtmfDoor
            // 
            resources.ApplyResources(this.lblDtmfDoor, "lblDtmfDoor");
            this.lblDtmfDoor.Name = "lblDtmfDoor";
            // 
            // lblCloudAccessPort
            // 
            resources.ApplyResources(this.lblCloudAccessPort, "lblCloudAccessPort");
            this.lblCloudAccessPort.Name = "lblCloudAccessPort";
            // 
            // txbCloudAccessPort
            // 
            resources.ApplyResources(this.txbCloudAccessPort, "txbCloudAccessPort");
            this.txbCloudAccessPort.Name = "txbCloudAccessPort";
            // 
            // fncSelector1
            // 
            this.fncSelector1.ColorVisible = true;
            this.fncSelector1.DelayVisible = false;
            this.fncSelector1.FadeEnabled = false;
            this.fncSelector1.LayOut = "Service";
            this.fncSelector1.LevelVisible = false;
            resources.ApplyResources(this.fncSelector1, "fncSelector1");
            this.fncSelector1.Name = "fncSelector1";
            // 
            // FormIPCamera
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMainContent);
            this.Controls.Add(this.okCancelPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormIPCamera";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tlpMainContent.ResumeLayout(false);
            this.tlpMainContent.PerformLayout();
            this.grbGeneral.ResumeLayout(false);
            this.grbGeneral.PerformLayout();
            this.grbVideoSettings.ResumeLayout(false);
            this.grbVideoSettings.PerformLayout();
            this.pnlExtraCameraProperties.ResumeLayout(false);
            this.pnlExtraCameraProperties.PerformLayout();
            this.grbPhoneSettings.ResumeLayout(false);
            this.grbPhoneSettings.PerformLayout();
            this.grbDoorSettings.ResumeLayout(false);
            this.grbDoorSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
