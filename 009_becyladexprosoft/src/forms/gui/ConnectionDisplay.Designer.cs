using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms.gui
{
    partial class ConnectionDisplay
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblName = new Label();
            this.lblIp = new Label();
            this.txtIp = new TextBox();
            this.lblPort = new Label();
            this.txtPort = new TextBox();
            this.btnActions = new Button();
            this.lblStatus = new Label();
            this.lblTables = new Label();
            this.clbTables = new CheckedListBox();
            this.cmsActions = new ContextMenuStrip(this.components);
            this.tsmLogs = new ToolStripMenuItem();
            this.tsmCheckSD = new ToolStripMenuItem();
            this.cmsActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.lblName.Location = new Point(6, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(340, 18);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "A:";
            // 
            // lblIp
            // 
            this.lblIp.Location = new Point(6, 33);
            this.lblIp.Name = "lblIp";
            this.lblIp.Size = new Size(70, 18);
            this.lblIp.TabIndex = 1;
            this.lblIp.Text = "IP address";
            // 
            // txtIp
            // 
            this.txtIp.Location = new Point(78, 30);
            this.txtIp.Name = "txtIp";
            this.txtIp.Size = new Size(130, 20);
            this.txtIp.TabIndex = 2;
            this.txtIp.Leave += new System.EventHandler(this.txtAddress_Leave);
            // 
            // lblPort
            // 
            this.lblPort.Location = new Point(216, 33);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new Size(34, 18);
            this.lblPort.TabIndex = 3;
            this.lblPort.Text = "Port";
            // 
            // txtPort
            // 
            this.txtPort.Location = new Point(252, 30);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new Size(56, 20);
            this.txtPort.TabIndex = 4;
            this.txtPort.Leave += new System.EventHandler(this.txtAddress_Leave);
            // 
            // btnActions
            // 
            this.btnActions.Enabled = false;
            this.btnActions.Location = new Point(314, 29);
            this.btnActions.Name = "btnActions";
            this.btnActions.Size = new Size(32, 22);
            this.btnActions.TabIndex = 5;
            this.btnActions.Text = "...";
            this.btnActions.UseVisualStyleBackColor = true;
            this.btnActions.Click += new System.EventHandler(this.btnActions_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.Location = new Point(6, 58);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(340, 32);
            this.lblStatus.TabIndex = 6;
            // 
            // lblTables
            // 
            this.lblTables.Location = new Point(354, 6);
            this.lblTables.Name = "lblTables";
            this.lblTables.Size = new Size(250, 18);
            this.lblTables.TabIndex = 7;
            this.lblTables.Text = "Tables on the central unit";
            // 
            // clbTables
            // 
            this.clbTables.BorderStyle = BorderStyle.FixedSingle;
            this.clbTables.FormattingEnabled = true;
            this.clbTables.IntegralHeight = false;
            this.clbTables.Location = new Point(354, 28);
            this.clbTables.Name = "clbTables";
            this.clbTables.SelectionMode = SelectionMode.None;
            this.clbTables.Size = new Size(250, 62);
            this.clbTables.TabIndex = 8;
            this.clbTables.ItemCheck += new ItemCheckEventHandler(this.clbTables_ItemCheck);
            // 
            // cmsActions
            // 
            this.cmsActions.Items.AddRange(new ToolStripItem[] {
            this.tsmLogs,
            this.tsmCheckSD});
            this.cmsActions.Name = "cmsActions";
            this.cmsActions.Size = new Size(180, 48);
            // 
            // tsmLogs
            // 
            this.tsmLogs.Name = "tsmLogs";
            this.tsmLogs.Size = new Size(179, 22);
            this.tsmLogs.Text = "Download logs...";
            this.tsmLogs.Click += new System.EventHandler(this.tsmLogs_Click);
            // 
            // tsmCheckSD
            // 
            this.tsmCheckSD.Name = "tsmCheckSD";
            this.tsmCheckSD.Size = new Size(179, 22);
            this.tsmCheckSD.Text = "Check SD card";
            this.tsmCheckSD.Click += new System.EventHandler(this.tsmCheckSD_Click);
            // 
            // ConnectionDisplay
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblIp);
            this.Controls.Add(this.txtIp);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.btnActions);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblTables);
            this.Controls.Add(this.clbTables);
            this.Margin = new Padding(3);
            this.Name = "ConnectionDisplay";
            this.Size = new Size(610, 96);
            this.cmsActions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label lblName;
        private Label lblIp;
        private TextBox txtIp;
        private Label lblPort;
        private TextBox txtPort;
        private Button btnActions;
        private Label lblStatus;
        private Label lblTables;
        private CheckedListBox clbTables;
        private ContextMenuStrip cmsActions;
        private ToolStripMenuItem tsmLogs;
        private ToolStripMenuItem tsmCheckSD;
    }
}
