/*
 * Shows a borderless status form with a message from the resource table and a timer-driven
 * progress bar; a right click raises CancelCommunicationEvent. Val counts timer ticks from -10 and
 * drives both the bar and the border colour. ShowReadyToRecord and ShowCodeReceived marshal onto
 * the UI thread through Invoke, while the other Show methods set controls directly and need a
 * UI-thread caller.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using be.cyladex.resources.Resources;

namespace be.cyladex.prosoft.avsoft
{
  public partial class FrmMessage : Form
  {
    private ResourceManager RmTxt;
    /// <summary>
    /// Starting at -10 delays the bar by ten ticks: tick 6 gives Val -4, which turns the border
    /// red, and tick 11 gives Val 1, the first bar value.
    /// </summary>
    public int Val = -10;

    public event EventHandler CancelCommunicationEvent;

    public FrmMessage()
    {
      InitializeComponent();
			
			RmTxt = new ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(ProsoftNames).Assembly);

      MouseClick += new MouseEventHandler(FrmMessage_MouseClick);
    }

    private void FrmMessage_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        if (CancelCommunicationEvent != null) CancelCommunicationEvent(this, new EventArgs());
      }

    }

    protected override void Dispose(bool disposing)
    {
      // Stopped first so no further Tick touches controls during disposal.
      TmrProgress.Stop();
      base.Dispose(disposing);
    }

    private void FrmMessage_Load(object sender, EventArgs e)
    {

    }

    private void TmrProgress_Tick(object sender, EventArgs e)
    {
      Val++;
      // The bounds keep the value under the designer Maximum of 90, so from tick 100 on the bar
      // stays at 89.
      if (Val < 90 && Val > 0) BarProgress.Value = Val;

      Application.DoEvents();
      Refresh();

    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;

      Pen p;
      if (Val > -5)
        p = new Pen(Color.Red, 10);
      else
        p = new Pen(Color.Black, 3);

      Point[] vertices = new Point[5];

      vertices[0] = new Point(0, 0);
      vertices[1] = new Point(this.Size.Width, 0);
      vertices[2] = new Point(this.Size.Width, this.Size.Height);
      vertices[3] = new Point(0, this.Size.Height);
      vertices[4] = new Point(0, 0);
      g.DrawLines(p, vertices);
    }

    internal void ShowReadyToRecord()
    {
      // Invoke blocks the calling thread until the UI thread has run this.
      this.Invoke(new Action(() =>
      {
        TmrProgress.Enabled = true;
        LblProgress.Text = RmTxt.GetString("press_remote_control_nownow");
        ShowForm();
      }));
    }

		internal void ShowConnectingToInterface()
		{
			LblProgress.Text = RmTxt.GetString("connecting_to_interface");
			ShowForm();
		}

		private void ShowForm()
		{
			Show();
			Application.DoEvents();
		}

    internal void ShowCodeReceived()
    {
      this.Invoke(new Action(() =>
      {        
        LblProgress.Text = RmTxt.GetString("received_code");
        ShowForm();
      }));
    }

    internal void ShowSavingIRDB()
    {
      // Only shortens the tick period; it does not start the timer.
      TmrProgress.Interval = 20;
      LblProgress.Font = new Font("Arial", 12, FontStyle.Bold);
      LblProgress.Text = RmTxt.GetString("saving_database") + "  custom.irdb";
    }
  }
}
