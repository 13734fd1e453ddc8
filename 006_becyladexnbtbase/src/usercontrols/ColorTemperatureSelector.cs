/*
 * A WinForms user control for picking a color temperature in kelvin, either by clicking the
 * embedded ColorTemperatureGradient or by typing a number and pressing Return. Every change goes
 * through the ColorTemperatureInKelvin setter. The setter rounds the value with CohersNewColor,
 * then OnColorTemperatureInKelvinChange refreshes the text box and the preview panel and pushes
 * the value back into the gradient, and only then is PropertyChanged raised. Selections made on
 * the gradient come back in through its PropertyChanged handler. If the gradient reports the value
 * it was just given, the setter's equality check ends that round trip. The strip above the
 * gradient paints its labels from the gradient's KalvinGradientStops and ReferencePoints.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using be.cyladex.nbtbase.Extensions;

namespace be.cyladex.nbtbase.usercontrols
{
    public class ColorTemperatureSelector : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Brush used by pnlLabel_Paint for the stop labels. Brush has no equality operator, so
        /// only assigning a different instance raises PropertyChanged and repaints the label strip
        /// at once.
        /// </summary>
        public Brush KelvinLabelBrush
        {
            get { return _kelvinLabelBrush; }
            set
            {
                if (_kelvinLabelBrush == value) return;
                _kelvinLabelBrush = value;
                FirePropertyChangedEvent("KelvinLabelBrush");
                pnlLabel.Refresh();
            }
        }
        private Brush _kelvinLabelBrush = new SolidBrush(Color.Black);

        /// <summary>
        /// All three formats sit on the bottom edge (LineAlignment Far). The first label is
        /// left-aligned in the strip, the last is right-aligned, and middle labels start at their
        /// reference point's X.
        /// </summary>
        private StringFormat _firstKelvinLabel = new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Far };
        private StringFormat _lastKelvinLabel = new StringFormat() { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Far };
        private StringFormat _middleKelvinLabels = new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Far };

        #region Fields

        private int _colorTemperatureInKelvin;
        /// <summary>
        /// A value of 0 turns rounding off, because CohersNewColor then returns its input
        /// unchanged.
        /// </summary>
        public int RoundLastFiguresUnit = 2;    //Number of last figures that needs to be rounded to nearest(100Kelvin => 2 last figure needs to be rounded to nearest so if value is 2345 it will be 2300)

        /// <summary>
        /// RGB form of the current temperature. Its setter also keeps
        /// GrayScaleColorTemperatureInKelvinAsColor in step, so either color can be shown without
        /// recomputing it.
        /// </summary>
        private Color _colorTemperatureInKelvinAsColor;

        private IContainer components = null;
        #endregion

        #region TableLayout components

        private TableLayoutPanel tableLayoutPanel1;
        private ColorTemperatureGradient colorTemperatureGradient;

        private Panel pnlDetail;
        private Panel pnlPreview;
        private TextBox txtColorTemperature;
        private Label lblSelectedColor;
        private Panel pnlLabel;
        #endregion

        #region Properties
        /// <summary>
        /// The early return compares the incoming value before rounding. With 2300 stored, setting
        /// 2345 still gets through, is rounded back to 2300, and still refreshes the child controls
        /// and raises PropertyChanged.
        /// </summary>
        public int ColorTemperatureInKelvin
        {
            get { return _colorTemperatureInKelvin; }
            set
            {
                if (_colorTemperatureInKelvin == value) return;

                _colorTemperatureInKelvin = CohersNewColor(value);
                OnColorTemperatureInKelvinChange();
                FirePropertyChangedEvent("ColorTemperatureInKelvin");
            }
        }

        /// <summary>
        /// Each new color also recomputes the gray-scale copy through GetGrayScaleColor.
        /// OnEnabledChanged and OnColorTemperatureInKelvinChange choose between the two colors by
        /// Enabled.
        /// </summary>
        private Color ColorTemperatureInKelvinAsColor
        {
            get { return _colorTemperatureInKelvinAsColor; }
            set
            {
                if (_colorTemperatureInKelvinAsColor == value) return;

                _colorTemperatureInKelvinAsColor = value;
                GrayScaleColorTemperatureInKelvinAsColor = _colorTemperatureInKelvinAsColor.GetGrayScaleColor();
            }
        }

        private Color GrayScaleColorTemperatureInKelvinAsColor { get; set; }

        #endregion

      

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// DoubleBuffered cuts flicker while repainting. The gradient is subscribed only after
        /// InitializeComponent, because that method creates it.
        /// </summary>
        public ColorTemperatureSelector()
        {
            DoubleBuffered = true;
            this.InitializeComponent();

            colorTemperatureGradient.Enabled = Enabled;
            colorTemperatureGradient.PropertyChanged +=new PropertyChangedEventHandler(ColorTemperatureGradient_PropertyChanged);
        }
        /// <summary>
        /// Rounds the last RoundLastFiguresUnit decimal digits to the nearest multiple of
        /// 10^RoundLastFiguresUnit, with ties going up. With unit 2: 2345 keeps "45", and 45 &lt;
        /// 50 gives 2300. 2378 gives 2378 - 78 + 100 = 2400. 2350 gives 2400. A value with fewer
        /// digits than the unit is read whole, so 42 gives 0.
        /// </summary>
        private int CohersNewColor(int value)
        {
            if (RoundLastFiguresUnit == 0) return value;
            char[] numberAsChar = value.ToString().ToCharArray();

            var lastfiguresAsArray = numberAsChar.Skip(Math.Max(0, numberAsChar.Count() - this.RoundLastFiguresUnit)).ToArray();
            string lastFigures = new string(lastfiguresAsArray);

            var lastFiguresAsInteger = int.Parse(lastFigures);

            // The step is 10^unit, for example 100 for unit 2. Integer division makes the halfway
            // point 50.
            var minimumNewValue = (int)Math.Pow(10, this.RoundLastFiguresUnit);
            if (int.Parse(lastFigures) < minimumNewValue / 2) return value - lastFiguresAsInteger;
            return value - lastFiguresAsInteger + minimumNewValue;


        }
        /// <summary>
        /// Text that equals the current value, or that is not an integer, is ignored without
        /// feedback. Anything else is clamped to the gradient's range and then goes through the
        /// setter, so it is rounded as well.
        /// </summary>
        private void SetNewColorTemperatureFromTextBox()
        {
            if (txtColorTemperature.Text == ColorTemperatureInKelvin.ToString()) return;
            int newColor;
            if (!int.TryParse(txtColorTemperature.Text, out newColor)) return;

            //make sure we're never out of the allowed range
            if (newColor < colorTemperatureGradient.GetMinimumKelvinValue())
            {
                ColorTemperatureInKelvin = colorTemperatureGradient.GetMinimumKelvinValue();
            }
            else
                if (newColor > colorTemperatureGradient.GetMaxiumKelvinValue())
                {
                    ColorTemperatureInKelvin = colorTemperatureGradient.GetMaxiumKelvinValue();
                }
                else
                    ColorTemperatureInKelvin = newColor;

        }

        /// <summary>
        /// Only the gradient stores the range. SetNewColorTemperatureFromTextBox reads it back for
        /// clamping.
        /// </summary>
        public void SetMinimumMaxumKelvinRange(int minimumKelvin, int maximumKelvin)
        {
            colorTemperatureGradient.SetMinimumMaxumKelvinRange(minimumKelvin, maximumKelvin);
        }

        /// <summary>
        /// When disabled, the text is blanked and the preview turns gray. Re-enabling restores the
        /// text from the gradient's value. base.OnEnabledChanged runs last, so EnabledChanged
        /// subscribers see the child controls already updated.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {

            txtColorTemperature.Enabled = Enabled;
            colorTemperatureGradient.Enabled = Enabled;

            colorTemperatureGradient.Refresh();

            if (Enabled)
            {
                pnlPreview.BackColor = ColorTemperatureInKelvinAsColor;
                txtColorTemperature.Text = colorTemperatureGradient.ColorTemperatureInKelvin.ToString();
            }
            else
            {
                pnlPreview.BackColor = GrayScaleColorTemperatureInKelvinAsColor;
                txtColorTemperature.Text = null;
            }

            base.OnEnabledChanged(e);
        }
        
        #region EventHandlers

        /// <summary>
        /// Gradient selections are fed into the setter, which rounds them. A "ReferencePoints"
        /// change repaints the label strip, because middle labels are placed from those points.
        /// </summary>
        private void ColorTemperatureGradient_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ColorTemperatureInKelvin")
                ColorTemperatureInKelvin = colorTemperatureGradient.ColorTemperatureInKelvin;

            if (e.PropertyName == "ReferencePoints")
                pnlLabel.Refresh();
        }
       

        /// <summary>
        /// The gradient is updated last, after the text and the colors, so anything it reports back
        /// finds this control's state already consistent.
        /// </summary>
        private void OnColorTemperatureInKelvinChange()
        {
            txtColorTemperature.Text = ColorTemperatureInKelvin.ToString();
            ColorTemperatureInKelvinAsColor = IntegerEx.ToRGBColorfromTemperature(ColorTemperatureInKelvin);
            if (Enabled)
                pnlPreview.BackColor = ColorTemperatureInKelvinAsColor;
            else
                pnlPreview.BackColor = GrayScaleColorTemperatureInKelvinAsColor;

            colorTemperatureGradient.ColorTemperatureInKelvin = ColorTemperatureInKelvin;
        }

        /// <summary>
        /// Does nothing until the gradient has both stops and reference points. ReferencePoints
        /// must have at least as many entries as KalvinGradientStops. Example with stops {2000,
        /// 4000, 6500}: "2000" is drawn at the left edge, "6500" at the right edge, and "4000" from
        /// ReferencePoints[1].X. A single stop is drawn as the first label only.
        /// </summary>
        private void pnlLabel_Paint(object sender, PaintEventArgs e)
        {
            if (colorTemperatureGradient.KalvinGradientStops == null) return;
            if (colorTemperatureGradient.ReferencePoints == null) return;

            for (int c = 0; c < colorTemperatureGradient.KalvinGradientStops.Length; c++)
            {
                if (c == 0)
                    e.Graphics.DrawString(colorTemperatureGradient.KalvinGradientStops[c].ToString(), this.Font, KelvinLabelBrush, e.ClipRectangle, _firstKelvinLabel);
                else
                    if (c == colorTemperatureGradient.KalvinGradientStops.Length - 1)
                        e.Graphics.DrawString(colorTemperatureGradient.KalvinGradientStops[c].ToString(), this.Font, KelvinLabelBrush, e.ClipRectangle, _lastKelvinLabel);
                    else
                        e.Graphics.DrawString(colorTemperatureGradient.KalvinGradientStops[c].ToString(), this.Font, KelvinLabelBrush, colorTemperatureGradient.ReferencePoints[c].X, e.ClipRectangle.Height, _middleKelvinLabels);
            }
        }

        /// <summary>
        /// Only Return commits typed text, and other keystrokes never change the value. Input is
        /// ignored while the control is disabled.
        /// </summary>
        private void txtColorTemperature_KeyDown(object sender, KeyEventArgs e)
        {
            if (!Enabled) return;
            if (e.KeyCode == Keys.Return)
                SetNewColorTemperatureFromTextBox();
        }
        #endregion

        #region Events

        private void FirePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged == null) return;
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Component Designer code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.pnlDetail = new System.Windows.Forms.Panel();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.txtColorTemperature = new System.Windows.Forms.TextBox();
            this.lblSelectedColor = new System.Windows.Forms.Label();
            this.colorTemperatureGradient = new ColorTemperatureGradient();
            this.pnlLabel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlDetail.SuspendLayout();
            this.SuspendLayout();


            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pnlDetail, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.colorTemperatureGradient, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlLabel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(472, 135);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pnlDetail
            // 
            this.pnlDetail.Controls.Add(this.pnlPreview);
            this.pnlDetail.Controls.Add(this.txtColorTemperature);
            this.pnlDetail.Controls.Add(this.lblSelectedColor);
            this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetail.Location = new System.Drawing.Point(3, 67);
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.Size = new System.Drawing.Size(466, 65);
            this.pnlDetail.TabIndex = 0;
            // 
            // pnlPreview
            // 
            this.pnlPreview.Location = new System.Drawing.Point(392, 12);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(71, 33);
            this.pnlPreview.TabIndex = 2;
            // 
            // txtColorTemperature
            // 
            this.txtColorTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtColorTemperature.Location = new System.Drawing.Point(173, 20);
            this.txtColorTemperature.Name = "txtColorTemperature";
            this.txtColorTemperature.Size = new System.Drawing.Size(77, 22);
            this.txtColorTemperature.TabIndex = 1;
            this.txtColorTemperature.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtColorTemperature_KeyDown);
            // 
            // lblSelectedColor
            // 
            this.lblSelectedColor.AutoSize = true;
            this.lblSelectedColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedColor.Location = new System.Drawing.Point(3, 23);
            this.lblSelectedColor.Name = "lblSelectedColor";
            this.lblSelectedColor.Size = new System.Drawing.Size(134, 16);
            this.lblSelectedColor.TabIndex = 0;
            this.lblSelectedColor.Text = "Color temperature (K)";
            // 
            // colorTemperatureGradient
            // 
            this.colorTemperatureGradient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorTemperatureGradient.LeftLabel = "warm tones";
            this.colorTemperatureGradient.Location = new System.Drawing.Point(1, 21);
            this.colorTemperatureGradient.Margin = new System.Windows.Forms.Padding(1);
            this.colorTemperatureGradient.Name = "colorTemperatureGradient";
            this.colorTemperatureGradient.RightLabel = "cool tones";
            this.colorTemperatureGradient.SelectionViewWidth = 16;
            this.colorTemperatureGradient.Size = new System.Drawing.Size(470, 42);
            this.colorTemperatureGradient.TabIndex = 0;
            // 
            //pnlLabel 
            this.pnlLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLabel.Location = new System.Drawing.Point(0, 0);
            this.pnlLabel.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLabel.Name = "pnlLabel";
            this.pnlLabel.Size = new System.Drawing.Size(472, 20);
            this.pnlLabel.TabIndex = 1;
            this.pnlLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLabel_Paint);


            // 
            // TemperatureControlSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TemperatureControlSelector";
            this.Size = new System.Drawing.Size(472, 135);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlDetail.ResumeLayout(false);
            this.pnlDetail.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
