using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Cyladex.SmartLogic;

namespace GUISOFT.Grafieken
{
    /// <summary>
    /// Day view of every logged value: one page per day, the points are the hours. Line data is
    /// drawn as a line, block data (quarter-hour counts) as thin bars, on/off data as steps that
    /// start from the state logged last before the day.
    /// </summary>
    public class ExactGraph : OverviewGraph
    {
        /// <summary>
        /// Function of an on/off item; dimmers (2 and 13) log levels 0..255.
        /// </summary>
        public byte mFunction;

        private const int LABELS_PER_DAY = 4;

        public ExactGraph()
        {
            mPointCount = 24;
            mSpan = TTGraph.DAY;
        }

        protected override DateTime GetPointDate(int point)
        {
            return mStartDate.AddHours(point);
        }

        public override void SetDates(DateTime endDate, DateTime startDate)
        {
            mStartDate = startDate.Date;
            mEndDate = endDate.Date;
            if (mEndDate < mStartDate) mEndDate = mStartDate;
        }

        /// <summary>
        /// The one series of this view; null (nothing logged) shows an empty chart.
        /// </summary>
        public void SetData(SortedList<DateTime, Double> series)
        {
            SetData(new[] { series ?? new SortedList<DateTime, Double>() });
        }

        /// <summary>
        /// Four labels per day, every six hours; the first one carries the day.
        /// </summary>
        protected override void DrawLabels(Grid[] scrollGrid, Grid[] drawGrid)
        {
            for (int i = 0; i < scrollGrid.Length; i++)
            {
                DateTime day = mStartDate.AddDays(i);
                for (int j = 0; j < LABELS_PER_DAY; j++)
                {
                    DateTime dt = day.AddHours(j * 24 / LABELS_PER_DAY);
                    String text = j == 0 ? String.Format("{0:ddd} ", dt).ToUpper() + dt.Day + "/" + dt.Month : dt.ToString("HH:mm");
                    AddLabel(scrollGrid[i], text, j);
                }
            }
        }

        protected override double GetLabelWidth()
        {
            return ActualWidth / LABELS_PER_DAY;
        }

        protected override String GetDateText(DateTime begin, DateTime end)
        {
            mLastdateText = begin.ToLongDateString();
            return mLastdateText;
        }

        private bool IsDimmer()
        {
            return mFunction == 2 || mFunction == 13;
        }

        protected override void ComputeRange()
        {
            base.ComputeRange();
            if (mType == TTGraph.TYPE_ONOFF && IsDimmer())
            {
                mMinValue = 0;
                mMaxValue = 255;
            }
        }

        protected override void DrawData(Grid[] drawGrid, double chartHeight)
        {
            SortedList<DateTime, Double> series = mData.Length > 0 ? mData[0] : null;
            if (series == null) return;
            Brush stroke = new SolidColorBrush(Color.FromRgb(0, 120, 215));

            for (int i = 0; i < drawGrid.Length; i++)
            {
                DateTime from = GetPointDate(i * mPointCount);
                DateTime to = GetPointDate((i + 1) * mPointCount);
                int k = LowerBound(series.Keys, from);
                Canvas canvas = new Canvas();
                Polyline line = new Polyline { Stroke = stroke, StrokeThickness = 2 };

                if (mType == TTGraph.TYPE_ONOFF)
                {
                    double lastY = 0;
                    bool started = false;
                    if (k > 0)
                    {
                        lastY = GetY(series.Values[k - 1], chartHeight);
                        line.Points.Add(new Point(0, lastY));
                        started = true;
                    }
                    for (; k < series.Count && series.Keys[k] < to; k++)
                    {
                        double x = (series.Keys[k] - from).TotalHours * mWidthPerDay;
                        double y = GetY(series.Values[k], chartHeight);
                        if (started) line.Points.Add(new Point(x, lastY));
                        line.Points.Add(new Point(x, y));
                        lastY = y;
                        started = true;
                    }
                    // The last state lasts until the end of the day, or until now for today.
                    DateTime end = DateTime.Now < to ? DateTime.Now : to;
                    if (started && end > from)
                        line.Points.Add(new Point((end - from).TotalHours * mWidthPerDay, lastY));
                }
                else
                {
                    for (; k < series.Count && series.Keys[k] < to; k++)
                    {
                        double x = (series.Keys[k] - from).TotalHours * mWidthPerDay;
                        double y = GetY(series.Values[k], chartHeight);
                        if (mType == TTGraph.TYPE_BLOCK)
                        {
                            // A quarter-hour count: a bar a quarter of an hour wide.
                            double y0 = GetY(0, chartHeight);
                            Rectangle bar = new Rectangle { Fill = stroke, Width = Math.Max(1, mWidthPerDay / 4), Height = Math.Max(1, Math.Abs(y0 - y)), ToolTip = FormatValue(series.Values[k]) };
                            Canvas.SetLeft(bar, x);
                            Canvas.SetTop(bar, Math.Min(y0, y));
                            canvas.Children.Add(bar);
                        }
                        else
                            line.Points.Add(new Point(x, y));
                    }
                }
                if (line.Points.Count > 0)
                    canvas.Children.Add(line);
                drawGrid[i].Children.Add(canvas);
            }
        }

        /// <summary>
        /// On/off states show as ON and OFF, dimmer levels as a percentage.
        /// </summary>
        protected override String FormatValue(double value)
        {
            if (mType == TTGraph.TYPE_ONOFF)
            {
                if (IsDimmer())
                    return Sensor.ConvertDimValToPerc((int)value) + "%";
                return value == 0 ? "OFF" : "ON";
            }
            return base.FormatValue(value);
        }
    }
}
