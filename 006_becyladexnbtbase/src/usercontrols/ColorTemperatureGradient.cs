using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.Extensions;

namespace be.cyladex.nbtbase.usercontrols
{
    /// <summary>
    /// A horizontal strip running from warm (minimum kelvin, left) to cool (maximum kelvin, right)
    /// with a marker at the current value. Pressing or dragging the left mouse button moves the
    /// marker and sets ColorTemperatureInKelvin, clamped to the range. A disabled strip is drawn
    /// in grey.
    /// </summary>
    public class ColorTemperatureGradient : UserControl, INotifyPropertyChanged
    {
        // Step sizes tried for the labelled stops, smallest first; the first one that gives at most
        // MaximumStopIntervals intervals over the range is used.
        private static readonly int[] _stopSteps = { 100, 200, 250, 500, 1000, 2000, 2500, 5000, 10000 };
        private const int MaximumStopIntervals = 5;
        // Space between the strip and the edge of the control, left free for the marker frame.
        private const int StripMargin = 3;

        private int _minimumKelvin = 2700;
        private int _maximumKelvin = 6500;
        private int _colorTemperatureInKelvin = 2700;
        private string _leftLabel;
        private string _rightLabel;
        private int _selectionViewWidth = 10;

        public event PropertyChangedEventHandler PropertyChanged;

        public ColorTemperatureGradient()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            UpdateReferencePoints();
        }

        #region Properties

        /// <summary>
        /// The value is stored as given; only the marker position is clamped to the range.
        /// </summary>
        public int ColorTemperatureInKelvin
        {
            get { return _colorTemperatureInKelvin; }
            set
            {
                if (_colorTemperatureInKelvin == value) return;
                _colorTemperatureInKelvin = value;
                Invalidate();
                FirePropertyChangedEvent("ColorTemperatureInKelvin");
            }
        }

        /// <summary>
        /// The kelvin values labelled above the strip: the minimum, the round values in between that
        /// leave room for their labels at the current width, and the maximum.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int[] KalvinGradientStops { get; private set; }

        /// <summary>
        /// For each entry of KalvinGradientStops, the point on the top edge of this control where that
        /// kelvin value lies.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point[] ReferencePoints { get; private set; }

        public string LeftLabel
        {
            get { return _leftLabel; }
            set { _leftLabel = value; Invalidate(); }
        }

        public string RightLabel
        {
            get { return _rightLabel; }
            set { _rightLabel = value; Invalidate(); }
        }

        /// <summary>
        /// Width in pixels of the marker. Half of it is kept free at both ends so the marker stays
        /// whole at the minimum and the maximum.
        /// </summary>
        public int SelectionViewWidth
        {
            get { return _selectionViewWidth; }
            set
            {
                _selectionViewWidth = Math.Max(2, value);
                UpdateReferencePoints();
                Invalidate();
            }
        }

        #endregion

        public int GetMinimumKelvinValue()
        {
            return _minimumKelvin;
        }

        public int GetMaxiumKelvinValue()
        {
            return _maximumKelvin;
        }

        public void SetMinimumMaxumKelvinRange(int minimumKelvin, int maximumKelvin)
        {
            _minimumKelvin = minimumKelvin;
            _maximumKelvin = maximumKelvin;
            UpdateReferencePoints();
            Invalidate();
        }

        #region Position and stops

        private int TrackWidth
        {
            get { return Math.Max(1, ClientSize.Width - _selectionViewWidth); }
        }

        private int KelvinToX(int kelvin)
        {
            int clamped = Math.Max(_minimumKelvin, Math.Min(_maximumKelvin, kelvin));
            return _selectionViewWidth / 2 + (int)Math.Round((double)(clamped - _minimumKelvin) * TrackWidth / (_maximumKelvin - _minimumKelvin));
        }

        private int XToKelvin(int x)
        {
            int kelvin = _minimumKelvin + (int)Math.Round((double)(x - _selectionViewWidth / 2) * (_maximumKelvin - _minimumKelvin) / TrackWidth);
            return Math.Max(_minimumKelvin, Math.Min(_maximumKelvin, kelvin));
        }

        /// <summary>
        /// Recomputes the stops for the range, width and font, and their points, and tells listeners
        /// so they can move their labels.
        /// </summary>
        private void UpdateReferencePoints()
        {
            int range = _maximumKelvin - _minimumKelvin;
            int step = _stopSteps[_stopSteps.Length - 1];
            foreach (int candidate in _stopSteps)
            {
                if (range / candidate <= MaximumStopIntervals) { step = candidate; break; }
            }

            // A label of a round value starts at its point; the first label ends a label width after
            // the left edge and the last one starts a label width before the right edge. Round values
            // whose label would run into those are left out.
            int labelWidth = TextRenderer.MeasureText(_maximumKelvin.ToString(), Font).Width + 4;
            var stops = new List<int> { _minimumKelvin };
            for (int kelvin = (_minimumKelvin / step + 1) * step; kelvin < _maximumKelvin; kelvin += step)
            {
                int x = KelvinToX(kelvin);
                if (x >= labelWidth && x <= ClientSize.Width - 2 * labelWidth)
                    stops.Add(kelvin);
            }
            stops.Add(_maximumKelvin);

            KalvinGradientStops = stops.ToArray();
            ReferencePoints = Array.ConvertAll(KalvinGradientStops, kelvin => new Point(KelvinToX(kelvin), 0));
            FirePropertyChangedEvent("ReferencePoints");
        }

        #endregion

        #region Painting and mouse

        protected override void OnSizeChanged(EventArgs e)
        {
            UpdateReferencePoints();
            base.OnSizeChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            UpdateReferencePoints();
            base.OnFontChanged(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle strip = new Rectangle(0, StripMargin, ClientSize.Width, ClientSize.Height - 2 * StripMargin);
            if (strip.Width <= 0 || strip.Height <= 0) return;

            using (Pen pen = new Pen(Color.Black))
            {
                // One vertical line per pixel column, in the colour of the kelvin value at that column.
                for (int x = strip.Left; x < strip.Right; x++)
                {
                    Color color = IntegerEx.ToRGBColorfromTemperature(XToKelvin(x));
                    pen.Color = Enabled ? color : color.GetGrayScaleColor();
                    g.DrawLine(pen, x, strip.Top, x, strip.Bottom - 1);
                }

                // Short ticks at the labelled stops.
                pen.Color = Color.FromArgb(120, Color.Black);
                foreach (Point point in ReferencePoints)
                    g.DrawLine(pen, point.X, strip.Top, point.X, strip.Top + 4);
            }

            Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
            Rectangle textArea = Rectangle.Inflate(strip, -(_selectionViewWidth + 2), 0);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
            if (!string.IsNullOrEmpty(_leftLabel))
                TextRenderer.DrawText(g, _leftLabel, Font, textArea, textColor, flags | TextFormatFlags.Left);
            if (!string.IsNullOrEmpty(_rightLabel))
                TextRenderer.DrawText(g, _rightLabel, Font, textArea, textColor, flags | TextFormatFlags.Right);

            // The marker is a frame, dark outside and light inside, so the colour below it stays visible.
            Rectangle marker = new Rectangle(KelvinToX(_colorTemperatureInKelvin) - _selectionViewWidth / 2, 0, _selectionViewWidth - 1, ClientSize.Height - 1);
            using (Pen outer = new Pen(Enabled ? Color.Black : SystemColors.GrayText, 1))
            using (Pen inner = new Pen(Color.White, 2))
            {
                g.DrawRectangle(inner, Rectangle.Inflate(marker, -2, -2));
                g.DrawRectangle(outer, marker);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                ColorTemperatureInKelvin = XToKelvin(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if ((e.Button & MouseButtons.Left) != 0)
                ColorTemperatureInKelvin = XToKelvin(e.X);
        }

        #endregion

        private void FirePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged == null) return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
