namespace be.cyladex.prosoft.cardsoft
{
    partial class UsersOverviewVisual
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
            this.lblSummary = new System.Windows.Forms.Label();
            this.lsvOverview = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colGroup = new System.Windows.Forms.ColumnHeader();
            this.colCard = new System.Windows.Forms.ColumnHeader();
            this.colAccess = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lblSummary
            // 
            this.lblSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblSummary.Location = new System.Drawing.Point(0, 0);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.lblSummary.Size = new System.Drawing.Size(640, 26);
            this.lblSummary.TabIndex = 0;
            this.lblSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lsvOverview
            // 
            this.lsvOverview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colGroup,
            this.colCard,
            this.colAccess});
            this.lsvOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsvOverview.FullRowSelect = true;
            this.lsvOverview.GridLines = true;
            this.lsvOverview.HideSelection = false;
            this.lsvOverview.Location = new System.Drawing.Point(0, 26);
            this.lsvOverview.MultiSelect = false;
            this.lsvOverview.Name = "lsvOverview";
            this.lsvOverview.ShowGroups = true;
            this.lsvOverview.Size = new System.Drawing.Size(640, 374);
            this.lsvOverview.TabIndex = 1;
            this.lsvOverview.UseCompatibleStateImageBehavior = false;
            this.lsvOverview.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 180;
            // 
            // colGroup
            // 
            this.colGroup.Text = "Group / reader";
            this.colGroup.Width = 140;
            // 
            // colCard
            // 
            this.colCard.Text = "Card";
            this.colCard.Width = 100;
            // 
            // colAccess
            // 
            this.colAccess.Text = "Access";
            this.colAccess.Width = 400;
            // 
            // UsersOverviewVisual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lsvOverview);
            this.Controls.Add(this.lblSummary);
            this.Name = "UsersOverviewVisual";
            this.Size = new System.Drawing.Size(640, 400);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.ListView lsvOverview;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colGroup;
        private System.Windows.Forms.ColumnHeader colCard;
        private System.Windows.Forms.ColumnHeader colAccess;
    }
}
