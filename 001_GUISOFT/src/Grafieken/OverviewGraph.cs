using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using Cyladex.SmartLogic;

namespace GUISOFT.Grafieken
{
    /// <summary>
    /// A bar chart over time that shows one page at a time. A page holds mPointCount points
    /// (e.g. the seven days of a week) with a label row under it; the pages run on from
    /// mStartDate to mEndDate and the arrow buttons move between them. Each point shows the data
    /// of its period: a bar from the lowest minimum to the highest maximum for line data, a bar
    /// from 0 to the total for block and on/off data. A subclass says how long a point is, where
    /// the pages start and what the labels say, and may put span buttons over the label row.
    /// </summary>
    public abstract class OverviewGraph : UserControl
    {
        #region members
        /// <summary>
        /// Points on one page; a point is a day unless GetPointDate says otherwise.
        /// </summary>
        protected int mPointCount;
        protected DateTime mStartDate;
        protected DateTime mEndDate;

        protected Brush mLabelBrush;
        protected Brush mLabelTextBrush;
        protected Brush mLabelBorderBrush;
        /// <summary>
        /// Height of the label row and of the span buttons over it.
        /// </summary>
        protected double btnHeight = 30;
        protected double mLabelWidth;
        protected double mWidthPerDay;
        protected String mLastdateText = "";

        /// <summary>
        /// TTGraph.TYPE_LINE, TYPE_BLOCK or TYPE_ONOFF.
        /// </summary>
        public int mType = TTGraph.TYPE_LINE;
        /// <summary>
        /// Set for sensors only; it formats the values with the sensor's unit.
        /// </summary>
        public Sensor mSensor;

        /// <summary>
        /// Which view this is (TTGraph.DAY, WEEK, MONTH or YEAR), passed with DateChanged.
        /// </summary>
        protected int mSpan;
        /// <summary>
        /// Holds the span buttons of a subclass in equal columns over the label row.
        /// </summary>
        protected UniformGrid mSpanButtonGrid;

        /// <summary>
        /// The series given to SetData; null until data has been given.
        /// </summary>
        protected SortedList<DateTime, Double>[] mData;
        protected double mMinValue;
        protected double mMaxValue;
        #endregion members

        #region variables
        /// <summary>
        /// Space kept free above the highest and below the lowest value.
        /// </summary>
        private const double CHART_MARGIN = 10;

        private int mPage;
        /// <summary>
        /// False until the user or SetPrevDates chose a page; until then the page with today is
        /// shown.
        /// </summary>
        private bool mPageChosen;
        private Canvas mViewport;
        private StackPanel mStrip;
        private TextBlock mLoading;
        private TextBlock mMaxLabel;
        private TextBlock mMinLabel;
        private Button mPrevButton;
        private Button mNextButton;
        #endregion variables

        public event DateChangedHandler DateChanged;

        protected OverviewGraph()
        {
            mLabelBrush = new SolidColorBrush(Color.FromRgb(64, 64, 64));
            mLabelTextBrush = Brushes.White;
            mLabelBorderBrush = Brushes.Gray;
            Background = Brushes.White;

            Grid root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(btnHeight) });

            // The pages stand side by side in the strip; the viewport shows one page of it.
            mViewport = new Canvas { ClipToBounds = true };
            Grid.SetRowSpan(mViewport, 2);
            mStrip = new StackPanel { Orientation = Orientation.Horizontal };
            mViewport.Children.Add(mStrip);
            root.Children.Add(mViewport);

            mSpanButtonGrid = new UniformGrid { Rows = 1 };
            Grid.SetRow(mSpanButtonGrid, 1);
            root.Children.Add(mSpanButtonGrid);

            mMaxLabel = new TextBlock { Margin = new Thickness(34, 2, 0, 0), HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Foreground = Brushes.Gray };
            mMinLabel = new TextBlock { Margin = new Thickness(34, 0, 0, 2), HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Bottom, Foreground = Brushes.Gray };
            root.Children.Add(mMaxLabel);
            root.Children.Add(mMinLabel);

            mPrevButton = new Button { Content = "<", Width = 30, Height = 30, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center };
            mPrevButton.Click += delegate { mPageChosen = true; ShowPage(mPage - 1); };
            mNextButton = new Button { Content = ">", Width = 30, Height = 30, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center };
            mNextButton.Click += delegate { mPageChosen = true; ShowPage(mPage + 1); };
            root.Children.Add(mPrevButton);
            root.Children.Add(mNextButton);

            mLoading = new TextBlock { Text = "Loading...", FontSize = 16, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };
            root.Children.Add(mLoading);

            Content = root;
            // A hidden graph has no size and draws nothing; it draws once it gets one.
            SizeChanged += delegate { Redraw(); };
        }

        #region abstract methods
        /// <summary>
        /// Takes the range of the data, end first; a subclass moves the start to the start of a
        /// page.
        /// </summary>
        public abstract void SetDates(DateTime endDate, DateTime startDate);

        /// <summary>
        /// Fills the label row of every page (scrollGrid) and may add backgrounds to the chart
        /// area of the pages (drawGrid); both arrays hold one grid per page, the first page
        /// starting at mStartDate.
        /// </summary>
        protected abstract void DrawLabels(Grid[] scrollGrid, Grid[] drawGrid);

        protected abstract double GetLabelWidth();

        /// <summary>
        /// The text for the range label of a page that shows begin to end (both days shown).
        /// </summary>
        protected abstract String GetDateText(DateTime begin, DateTime end);
        #endregion abstract methods

        #region public methods
        /// <summary>
        /// Takes one series for block and on/off data, two (minimums, maximums) for line data.
        /// May be called from any thread; the drawing is done on the graph's own dispatcher.
        /// </summary>
        public void SetData(SortedList<DateTime, Double>[] series)
        {
            Dispatcher.BeginInvoke(new Action(delegate
            {
                mData = series;
                mLoading.Visibility = Visibility.Collapsed;
                Redraw();
            }));
        }

        public void ShowLoadingIndicator()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(ShowLoadingIndicator));
                return;
            }
            mLoading.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the page with first, the first day another view showed. After a span button
        /// (spanClicked) that page is always shown; otherwise a page that already overlaps first
        /// to last stays. A first outside the data shows the page with today.
        /// </summary>
        public void SetPrevDates(DateTime first, DateTime last, bool spanClicked)
        {
            if (first < mStartDate || first > mEndDate)
            {
                mPageChosen = false;
                ShowPage(PageOf(DateTime.Today));
                return;
            }
            int page = PageOf(first);
            if (!spanClicked && mPageChosen && PageFirst(mPage) <= last.Date && PageLast(mPage) >= first.Date)
                page = mPage;
            mPageChosen = true;
            ShowPage(page);
        }
        #endregion public methods

        #region page layout
        /// <summary>
        /// The start of a point, counted over all pages from mStartDate.
        /// </summary>
        protected virtual DateTime GetPointDate(int point)
        {
            return mStartDate.AddDays(point);
        }

        /// <summary>
        /// Enough pages to reach mEndDate, at least one.
        /// </summary>
        protected int GetPageCount()
        {
            int pages = 1;
            while (GetPointDate(pages * mPointCount) <= mEndDate)
                pages++;
            return pages;
        }

        private int PageOf(DateTime date)
        {
            int pages = GetPageCount();
            int page = 0;
            while (page < pages - 1 && GetPointDate((page + 1) * mPointCount) <= date)
                page++;
            return page;
        }

        private DateTime PageFirst(int page)
        {
            return GetPointDate(page * mPointCount).Date;
        }

        private DateTime PageLast(int page)
        {
            return GetPointDate((page + 1) * mPointCount).AddDays(-1).Date;
        }

        /// <summary>
        /// Moves the strip to the page and tells the range it shows.
        /// </summary>
        private void ShowPage(int page)
        {
            int pages = GetPageCount();
            if (page >= pages) page = pages - 1;
            if (page < 0) page = 0;
            mPage = page;
            Canvas.SetLeft(mStrip, -mPage * ActualWidth);
            mPrevButton.IsEnabled = mPage > 0;
            mNextButton.IsEnabled = mPage < pages - 1;

            DateTime first = PageFirst(mPage);
            DateTime last = PageLast(mPage);
            if (DateChanged != null)
                DateChanged(GetDateText(first, last), first, last, mSpan);
        }

        /// <summary>
        /// Builds every page again: label rows, backgrounds and the data.
        /// </summary>
        protected void Redraw()
        {
            mStrip.Children.Clear();
            double width = ActualWidth;
            double height = ActualHeight;
            if (width <= 0 || height <= btnHeight || mPointCount <= 0)
                return;

            int pages = GetPageCount();
            Grid[] scrollGrid = new Grid[pages];
            Grid[] drawGrid = new Grid[pages];
            mLabelWidth = GetLabelWidth();
            for (int i = 0; i < pages; i++)
            {
                Grid page = new Grid { Width = width, Height = height };
                page.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                page.RowDefinitions.Add(new RowDefinition { Height = new GridLength(btnHeight) });
                drawGrid[i] = new Grid();
                scrollGrid[i] = new Grid();
                Grid.SetRow(scrollGrid[i], 1);
                page.Children.Add(drawGrid[i]);
                page.Children.Add(scrollGrid[i]);
                mStrip.Children.Add(page);
            }
            DrawLabels(scrollGrid, drawGrid);
            mWidthPerDay = width / mPointCount;

            if (mData != null)
            {
                ComputeRange();
                DrawData(drawGrid, height - btnHeight);
                mMaxLabel.Text = FormatValue(mMaxValue);
                mMinLabel.Text = FormatValue(mMinValue);
            }
            else
            {
                mMaxLabel.Text = "";
                mMinLabel.Text = "";
            }

            if (!mPageChosen)
                mPage = PageOf(DateTime.Today);
            ShowPage(mPage);
        }

        /// <summary>
        /// Adds one label of the label row, in the given column of mLabelWidth.
        /// </summary>
        protected void AddLabel(Grid scrollGrid, String text, int column)
        {
            var lbl = new Label();
            lbl.HorizontalAlignment = HorizontalAlignment.Left;
            lbl.VerticalAlignment = VerticalAlignment.Bottom;
            lbl.Background = mLabelBrush;
            lbl.Foreground = mLabelTextBrush;
            lbl.HorizontalContentAlignment = HorizontalAlignment.Center;
            lbl.VerticalContentAlignment = VerticalAlignment.Center;
            lbl.Content = text;
            lbl.FontSize = 11;
            lbl.BorderThickness = new Thickness(0, 0, 1, 0);
            lbl.BorderBrush = mLabelBorderBrush;
            lbl.Height = btnHeight;
            lbl.Width = mLabelWidth;
            lbl.Margin = new Thickness(mLabelWidth * column, 0, 0, 0);
            lbl.Padding = new Thickness(0);
            scrollGrid.Children.Add(lbl);
        }

        /// <summary>
        /// Gives every second page a light grey background so that pages alternate in shade.
        /// </summary>
        protected void ShadeOddPages(Grid[] drawGrid)
        {
            var brush = new SolidColorBrush(Color.FromArgb(255, 240, 240, 240));
            for (int i = 1; i < drawGrid.Length; i += 2)
            {
                drawGrid[i].Children.Add(new Grid { Background = brush });
            }
        }

        /// <summary>
        /// Adds a see-through button to the span button row; the buttons share the row in equal
        /// columns, the first one over the first label.
        /// </summary>
        protected Button AddSpanButton(RoutedEventHandler click)
        {
            Button button = new Button { Background = Brushes.Transparent, BorderBrush = Brushes.Transparent, Height = btnHeight };
            button.Click += click;
            mSpanButtonGrid.Children.Add(button);
            return button;
        }
        #endregion page layout

        #region data
        /// <summary>
        /// The value range over all series. Bars of block and on/off data start at 0, so 0 is
        /// always inside their range.
        /// </summary>
        protected virtual void ComputeRange()
        {
            bool any = false;
            double min = 0;
            double max = 0;
            foreach (SortedList<DateTime, Double> series in mData)
            {
                if (series == null) continue;
                foreach (double v in series.Values)
                {
                    if (!any)
                    {
                        min = v;
                        max = v;
                        any = true;
                    }
                    min = Math.Min(min, v);
                    max = Math.Max(max, v);
                }
            }
            if (mType != TTGraph.TYPE_LINE)
            {
                min = Math.Min(0, min);
                max = Math.Max(0, max);
            }
            if (!any)
            {
                min = 0;
                max = 1;
            }
            if (max <= min) max = min + 1;
            mMinValue = min;
            mMaxValue = max;
        }

        protected double GetY(double value, double chartHeight)
        {
            return CHART_MARGIN + (1 - (value - mMinValue) / (mMaxValue - mMinValue)) * (chartHeight - 2 * CHART_MARGIN);
        }

        /// <summary>
        /// One bar per point. Line data has the minimums in the first series and the maximums in
        /// the second; block and on/off totals of a period add up.
        /// </summary>
        protected virtual void DrawData(Grid[] drawGrid, double chartHeight)
        {
            Brush fill = new SolidColorBrush(Color.FromRgb(0, 120, 215));
            SortedList<DateTime, Double> firstSeries = mData.Length > 0 ? mData[0] : null;
            SortedList<DateTime, Double> secondSeries = mData.Length > 1 ? mData[1] : null;
            if (firstSeries == null) return;

            for (int i = 0; i < drawGrid.Length; i++)
            {
                Canvas canvas = new Canvas();
                for (int p = 0; p < mPointCount; p++)
                {
                    int point = i * mPointCount + p;
                    DateTime from = GetPointDate(point);
                    DateTime to = GetPointDate(point + 1);
                    List<double> values = GetValues(firstSeries, from, to);
                    if (values.Count == 0) continue;

                    double low;
                    double high;
                    if (mType == TTGraph.TYPE_LINE && secondSeries != null)
                    {
                        List<double> maxima = GetValues(secondSeries, from, to);
                        if (maxima.Count == 0) continue;
                        low = Min(values);
                        high = Max(maxima);
                    }
                    else
                    {
                        low = 0;
                        high = 0;
                        foreach (double v in values) high += v;
                    }

                    double yLow = GetY(low, chartHeight);
                    double yHigh = GetY(high, chartHeight);
                    Rectangle bar = new Rectangle();
                    bar.Fill = fill;
                    bar.Width = Math.Max(1, mWidthPerDay * 0.6);
                    bar.Height = Math.Max(1, Math.Abs(yLow - yHigh));
                    bar.ToolTip = mType == TTGraph.TYPE_LINE && secondSeries != null ? FormatValue(low) + " - " + FormatValue(high) : FormatValue(high);
                    Canvas.SetLeft(bar, p * mWidthPerDay + mWidthPerDay * 0.2);
                    Canvas.SetTop(bar, Math.Min(yLow, yHigh));
                    canvas.Children.Add(bar);
                }
                drawGrid[i].Children.Add(canvas);
            }
        }

        /// <summary>
        /// The values logged from (included) to (excluded).
        /// </summary>
        protected static List<double> GetValues(SortedList<DateTime, Double> series, DateTime from, DateTime to)
        {
            List<double> values = new List<double>();
            for (int k = LowerBound(series.Keys, from); k < series.Count && series.Keys[k] < to; k++)
                values.Add(series.Values[k]);
            return values;
        }

        /// <summary>
        /// The index of the first key not before date (Count when there is none).
        /// </summary>
        protected static int LowerBound(IList<DateTime> keys, DateTime date)
        {
            int low = 0;
            int high = keys.Count;
            while (low < high)
            {
                int mid = (low + high) / 2;
                if (keys[mid] < date) low = mid + 1;
                else high = mid;
            }
            return low;
        }

        private static double Min(List<double> values)
        {
            double min = values[0];
            foreach (double v in values) min = Math.Min(min, v);
            return min;
        }

        private static double Max(List<double> values)
        {
            double max = values[0];
            foreach (double v in values) max = Math.Max(max, v);
            return max;
        }

        /// <summary>
        /// Sensor values with the sensor's unit; on/off totals are hours on.
        /// </summary>
        protected virtual String FormatValue(double value)
        {
            if (mSensor != null)
                return mSensor.GetDisplayVal(value);
            if (mType == TTGraph.TYPE_ONOFF)
                return Math.Round(value, 1) + " h";
            return Math.Round(value, 1).ToString();
        }
        #endregion data
    }
}
