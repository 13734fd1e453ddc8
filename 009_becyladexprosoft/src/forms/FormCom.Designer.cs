#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace be.cyladex.prosoft.forms
{
    partial class FormCom
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormCom));
            this.groupBox1 = new GroupBox();
            this.tlpConnections = new TableLayoutPanel();
            this.pnlConnectionType = new Panel();
            this.rbRemoteConnection = new RadioButton();
            this.rdbUSBCom = new RadioButton();
            this.rdbIpCom = new RadioButton();
            this.btnConnect = new Button();
            this.btnDisconnect = new Button();
            this.btnTransmit = new Button();
            this.pnlBottom = new Panel();
            this.panel1 = new Panel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.pnlConnectionType.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tlpConnections);
            this.groupBox1.Controls.Add(this.pnlConnectionType);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tlpConnections
            // 
            resources.ApplyResources(this.tlpConnections, "tlpConnections");
            this.tlpConnections.BackColor = Color.White;
            this.tlpConnections.Name = "tlpConnections";
            // 
            // pnlConnectionType
            // 
            resources.ApplyResources(this.pnlConnectionType, "pnlConnectionType");
            this.pnlConnectionType.Controls.Add(this.rbRemoteConnection);
            this.pnlConnectionType.Controls.Add(this.rdbUSBCom);
            this.pnlConnectionType.Controls.Add(this.rdbIpCom);
            this.pnlConnectionType.Name = "pnlConnectionType";
            // 
            // rbRemoteConnection
            // 
            resources.ApplyResources(this.rbRemoteConnection, "rbRemoteConnection");
            this.rbRemoteConnection.Name = "rbRemoteConnection";
            this.rbRemoteConnection.TabStop = true;
            this.rbRemoteConnection.UseVisualStyleBackColor = true;
            this.rbRemoteConnection.CheckedChanged += new EventHandler(this.rdbIpCom_CheckedChanged);
            // 
            // rdbUSBCom
            // 
            resources.ApplyResources(this.rdbUSBCom, "rdbUSBCom");
            this.rdbUSBCom.Checked = true;
            this.rdbUSBCom.Name = "rdbUSBCom";
            this.rdbUSBCom.TabStop = true;
            this.rdbUSBCom.UseVisualStyleBackColor = true;
            // 
            // rdbIpCom
            // 
            resources.ApplyResources(this.rdbIpCom, "rdbIpCom");
            this.rdbIpCom.Name = "rdbIpCom";
            this.rdbIpCom.TabStop = true;
            this.rdbIpCom.UseVisualStyleBackColor = true;
            this.rdbIpCom.CheckedChanged += new EventHandler(this.rdbIpCom_CheckedChanged);
            // 
            // btnConnect
            // 
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
            // 
            // btnDisconnect
            // 
            resources.ApplyResources(this.btnDisconnect, "btnDisconnect");
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new EventHandler(this.btnDisconnect_Click);
            // 
            // btnTransmit
            // 
            resources.ApplyResources(this.btnTransmit, "btnTransmit");
            this.btnTransmit.Name = "btnTransmit";
            this.btnTransmit.UseVisualStyleBackColor = true;
            this.btnTransmit.Click += new EventHandler(this.btnTransmit_Click);
            // 
            // pnlBottom
            // 
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Controls.Add(this.panel1);
            this.pnlBottom.Controls.Add(this.flowLayoutPanel2);
            this.pnlBottom.Controls.Add(this.flowLayoutPanel1);
            this.pnlBottom.Name = "pnlBottom";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.btnTransmit);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.btnConnect);
            this.flowLayoutPanel1.Controls.Add(this.btnDisconnect);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // FormCom
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pnlBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCom";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.FormClosed += new FormClosedEventHandler(this.FormCom_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlConnectionType.ResumeLayout(false);
            this.pnlConnectionType.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GroupBox groupBox1;
        public RadioButton rdbIpCom;
        public RadioButton rdbUSBCom;
        
        private Button btnConnect;
        private Button btnDisconnect;
        private Button btnTransmit;
        private Panel pnlBottom;
        private Panel pnlConnectionType;
        private TableLayoutPanel tlpConnections;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel panel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private RadioButton rbRemoteConnection;
    }
}
