namespace be.cyladex.nbtfile.usercontrols
{
    partial class FncSelector
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbFunction = new System.Windows.Forms.ComboBox();
            this.cmbLoad = new System.Windows.Forms.ComboBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.cmbAction = new System.Windows.Forms.ComboBox();
            this.cmbLevel = new System.Windows.Forms.ComboBox();
            this.btnColor = new System.Windows.Forms.Button();
            this.picColorPrev = new System.Windows.Forms.PictureBox();
            this.btnCondition = new System.Windows.Forms.Button();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.cmbFadeIn = new System.Windows.Forms.ComboBox();
            this.cmbFadeOut = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picColorPrev)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbFunction
            // 
            this.cmbFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFunction.FormattingEnabled = true;
            this.cmbFunction.Location = new System.Drawing.Point(3, 3);
            this.cmbFunction.MaxDropDownItems = 20;
            this.cmbFunction.Name = "cmbFunction";
            this.cmbFunction.Size = new System.Drawing.Size(150, 21);
            this.cmbFunction.TabIndex = 0;
            this.cmbFunction.SelectedIndexChanged += new System.EventHandler(this.cmbFunction_SelectedIndexChanged);
            // 
            // cmbLoad
            // 
            this.cmbLoad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLoad.FormattingEnabled = true;
            this.cmbLoad.Location = new System.Drawing.Point(156, 3);
            this.cmbLoad.MaxDropDownItems = 20;
            this.cmbLoad.Name = "cmbLoad";
            this.cmbLoad.Size = new System.Drawing.Size(286, 21);
            this.cmbLoad.TabIndex = 1;
            this.cmbLoad.SelectedIndexChanged += new System.EventHandler(this.cmbLoad_SelectedIndexChanged);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(445, 2);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(26, 23);
            this.btnNew.TabIndex = 2;
            this.btnNew.Text = "+";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(471, 2);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(26, 23);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "...";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // cmbAction
            // 
            this.cmbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAction.FormattingEnabled = true;
            this.cmbAction.Location = new System.Drawing.Point(3, 30);
            this.cmbAction.MaxDropDownItems = 20;
            this.cmbAction.Name = "cmbAction";
            this.cmbAction.Size = new System.Drawing.Size(150, 21);
            this.cmbAction.TabIndex = 4;
            this.cmbAction.SelectedIndexChanged += new System.EventHandler(this.cmbAction_SelectedIndexChanged);
            // 
            // cmbLevel
            // 
            this.cmbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel.FormattingEnabled = true;
            this.cmbLevel.Location = new System.Drawing.Point(156, 30);
            this.cmbLevel.MaxDropDownItems = 20;
            this.cmbLevel.Name = "cmbLevel";
            this.cmbLevel.Size = new System.Drawing.Size(120, 21);
            this.cmbLevel.TabIndex = 5;
            this.cmbLevel.SelectedIndexChanged += new System.EventHandler(this.cmbLevel_SelectedIndexChanged);
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(156, 29);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(55, 23);
            this.btnColor.TabIndex = 6;
            this.btnColor.Text = "...";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Visible = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // picColorPrev
            // 
            this.picColorPrev.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picColorPrev.Location = new System.Drawing.Point(214, 30);
            this.picColorPrev.Name = "picColorPrev";
            this.picColorPrev.Size = new System.Drawing.Size(62, 21);
            this.picColorPrev.TabIndex = 7;
            this.picColorPrev.TabStop = false;
            this.picColorPrev.Visible = false;
            this.picColorPrev.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnCondition
            // 
            this.btnCondition.Location = new System.Drawing.Point(279, 29);
            this.btnCondition.Name = "btnCondition";
            this.btnCondition.Size = new System.Drawing.Size(40, 23);
            this.btnCondition.TabIndex = 8;
            this.btnCondition.UseVisualStyleBackColor = true;
            this.btnCondition.Visible = false;
            this.btnCondition.Click += new System.EventHandler(this.btnCondition_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "HH:mm:ss";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(279, 30);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(80, 20);
            this.dateTimePicker1.TabIndex = 9;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // cmbFadeIn
            // 
            this.cmbFadeIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFadeIn.FormattingEnabled = true;
            this.cmbFadeIn.Location = new System.Drawing.Point(362, 30);
            this.cmbFadeIn.MaxDropDownItems = 16;
            this.cmbFadeIn.Name = "cmbFadeIn";
            this.cmbFadeIn.Size = new System.Drawing.Size(75, 21);
            this.cmbFadeIn.TabIndex = 10;
            this.cmbFadeIn.SelectedIndexChanged += new System.EventHandler(this.cmbFade_SelectedIndexChanged);
            // 
            // cmbFadeOut
            // 
            this.cmbFadeOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFadeOut.FormattingEnabled = true;
            this.cmbFadeOut.Location = new System.Drawing.Point(440, 30);
            this.cmbFadeOut.MaxDropDownItems = 16;
            this.cmbFadeOut.Name = "cmbFadeOut";
            this.cmbFadeOut.Size = new System.Drawing.Size(75, 21);
            this.cmbFadeOut.TabIndex = 11;
            this.cmbFadeOut.SelectedIndexChanged += new System.EventHandler(this.cmbFade_SelectedIndexChanged);
            // 
            // FncSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbFunction);
            this.Controls.Add(this.cmbLoad);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.cmbAction);
            this.Controls.Add(this.cmbLevel);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.picColorPrev);
            this.Controls.Add(this.btnCondition);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.cmbFadeIn);
            this.Controls.Add(this.cmbFadeOut);
            this.Name = "FncSelector";
            this.Size = new System.Drawing.Size(520, 56);
            ((System.ComponentModel.ISupportInitialize)(this.picColorPrev)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cmbFunction;
        private System.Windows.Forms.ComboBox cmbLoad;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.ComboBox cmbAction;
        private System.Windows.Forms.ComboBox cmbLevel;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.PictureBox picColorPrev;
        private System.Windows.Forms.Button btnCondition;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.ComboBox cmbFadeIn;
        private System.Windows.Forms.ComboBox cmbFadeOut;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
