/*
 * Overview graph that pages through time one Monday-to-Sunday week at a time, with seven points
 * per page. SetDates aligns the range to whole weeks; DrawLabels gives each scroll grid seven day
 * labels and shades every other draw grid. The seven day buttons raise DayButtonClicked with 1 for
 * Monday through 7 for Sunday, which TTGraph uses to drill down into the day view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GUISOFT.Grafieken
{
    public partial class WeekOverviewGraph : OverviewGraph 
    {
        protected Button btnMonday;
        protected Button btnTuesday;
        protected Button btnWednesday;
        protected Button btnThursday;
        protected Button btnFriday;
        protected Button btnSaturday;
        protected Button btnSunday;
        
        public event ButtonClickHandler DayButtonClicked;

        public WeekOverviewGraph()
        {
            // Set before InitializeComponent, so the point count is already seven while the
            // control is built.
            mPointCount = 7;
            InitializeComponent();
        }

        /// <summary>
        /// The start moves back to the Monday on or before it, and the end moves forward until it
        /// is at least 7 days after that start. For example, a Wednesday start with an end the next
        /// day gives the previous Monday through the following Monday.
        /// </summary>
        public override void SetDates(DateTime endDate, DateTime startDate)
        {
            try
            {
                mEndDate = endDate.Date;
                mStartDate = startDate.Date;
                while (mStartDate.DayOfWeek != DayOfWeek.Monday) mStartDate = mStartDate.Subtract(new TimeSpan(1, 0, 0, 0));
                while ((mEndDate.Subtract(mStartDate).TotalDays < 7)) mEndDate = mEndDate.AddDays(1);
            }
            catch (Exception)
            {
                be.cyladex.logger.TTLogger.Log("Exception in weak overview graph while setting dates");
            }
        }

        protected override void DrawLabels(Grid[] scrollGrid, Grid[] drawGrid)
        {
            try
            {

                // The date keeps running across scroll grids, so grid i labels days 7i to 7i+6
                // counted from the aligned start.
                var dt = mStartDate.Date;
                for (int i = 0; i < scrollGrid.Length; i++)
                {
                    for (int j = 0; j < 7; j++)
                    {
                        var lbl = new Label();

                        lbl.HorizontalAlignment = HorizontalAlignment.Left;
                        lbl.VerticalAlignment = VerticalAlignment.Bottom;

                        lbl.Background = mLabelBrush;
                        lbl.Foreground = mLabelTextBrush;

                        lbl.HorizontalContentAlignment = HorizontalAlignment.Center;
                        lbl.VerticalContentAlignment = VerticalAlignment.Center;
                        
                        // For example, "MON 8/1": the abbreviated day name in upper case, then
                        // day/month. The day name follows the current culture.
                        lbl.Content = String.Format("{0:ddd} ",dt).ToUpper() + dt.Day + "/" + dt.Month;

                        lbl.FontSize = 11;

                        lbl.BorderThickness = new Thickness(0, 0, 1, 0);
                        lbl.BorderBrush = mLabelBorderBrush;
                        lbl.Height = btnHeight;
                        lbl.Width = mLabelWidth;
                        // Labels sit side by side, with label j offset by j label widths.
                        lbl.Margin = new Thickness(mLabelWidth * j, 0, 0, 0);
                        lbl.Padding = new Thickness(0);

                        scrollGrid[i].Children.Add(lbl);

                        dt = dt.AddDays(1);
                    }
                }
    
                // Width per day is the control width split over the seven points.
                mWidthPerDay = this.ActualWidth/mPointCount;
    
                var brush = new SolidColorBrush(Color.FromArgb(255, 240, 240, 240));
                // Only odd-indexed draw grids get a light gray fill, which gives alternating
                // shaded columns.
                for (int i = 1; i < drawGrid.Length; i += 2 )
                {
                    var gr = new Grid();

                    gr.VerticalAlignment = VerticalAlignment.Stretch;
                    gr.HorizontalAlignment = HorizontalAlignment.Stretch;
                    gr.Background = brush;
                    
                    drawGrid[i].Children.Add(gr);
                }
            }
            catch (Exception)
            {
                be.cyladex.logger.TTLogger.Log("Exception in weak overview graph while drawing labels");
            }
        }

        /// <summary>
        /// Seven labels fill the control width.
        /// </summary>
        protected override double GetLabelWidth()
        {
            return this.ActualWidth / 7;
        }

        protected override String GetDateText(DateTime begin, DateTime end)
        {
            // The returned text is also kept in mLastdateText.
            mLastdateText = begin.ToShortDateString() + " - " + end.ToShortDateString();
            return mLastdateText;
        }


        protected void btnMonday_Click(object sender, RoutedEventArgs e)
        {
            // The index is 1 for Monday up to 7 for Sunday. With no subscriber the click does
            // nothing.
            if (DayButtonClicked != null) DayButtonClicked(1);
        }

        protected void btnTuesday_Click(object sender, RoutedEventArgs e)
        {
            if (DayButtonClicked != null) DayButtonClicked(2);
        }

        protected void btnWednesday_Click(object sender, RoutedEventArgs e)
        {
            if (DayButtonClicked != null) DayButtonClicked(3);
        }

        protected void btnThursday_Click(object sender, RoutedEventArgs e)
        {
            if (DayButtonClicked != null) DayButtonClicked(4);
        }

        protected void btnFriday_Click(object sender, RoutedEventArgs e)
        {
            if (DayButtonClicked != null) DayButtonClicked(5);
        }

        protected void btnSaturday_Click(object sender, RoutedEventArgs e)
        {
            if (DayButtonClicked != null) DayButtonClicked(6);
        }

        protected void btnSunday_Click( object sender, RoutedEventArgs e)
        {
            if (DayButtonClicked != null) DayButtonClicked(7);
        }

    }
}
