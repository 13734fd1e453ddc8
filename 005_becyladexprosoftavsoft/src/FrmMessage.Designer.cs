namespace be.cyladex.prosoft.avsoft
{
  partial class FrmMessage
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label LblProgress;
    public System.Windows.Forms.Timer TmrProgress;
    public System.Windows.Forms.ProgressBar BarProgress;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMessage));
      this.TmrProgress = new System.Windows.Forms.Timer(this.components);
      this.panel1 = new System.Windows.Forms.Panel();
      this.BarProgress = new System.Windows.Forms.ProgressBar();
      this.LblProgress = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // TmrProgress
      // 
      this.TmrProgress.Tick += new System.EventHandler(this.TmrProgress_Tick);
      // 
      // panel1
      // 
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel1.Controls.Add(this.BarProgress);
      this.panel1.Controls.Add(this.LblProgress);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // BarProgress
      // 
      resources.ApplyResources(this.BarProgress, "BarProgress");
      this.BarProgress.Maximum = 90;
      this.BarProgress.Name = "BarProgress";
      // 
      // LblProgress
      // 
      resources.ApplyResources(this.LblProgress, "LblProgress");
      this.LblProgress.Name = "LblProgress";
      // 
      // FrmMessage
      // 
      resources.ApplyResources(this, "$this");
      this.ControlBox = false;
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "FrmMessage";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.FrmMessage_Load);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
