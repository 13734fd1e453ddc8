using System;
using System.Windows.Controls;

namespace GUISOFT.Grafieken
{
    /// <summary>
    /// Month view: pages of five weeks, one point per day, with one label and one button per
    /// week. A button raises WeekButtonClicked with a 1-based index, the first week being 1.
    /// </summary>
    public class MonthOverviewGraph : OverviewGraph
    {
        private const int WEEKS = 5;

        public event ButtonClickHandler WeekButtonClicked;

        public MonthOverviewGraph()
        {
            mPointCount = WEEKS * 7;
            mSpan = TTGraph.MONTH;
            for (int i = 0; i < WEEKS; i++)
            {
                int index = i + 1;
                AddSpanButton(delegate { if (WeekButtonClicked != null) WeekButtonClicked(index); });
            }
        }

        /// <summary>
        /// Moves the start back to Monday, so that every page starts on a Monday.
        /// </summary>
        public override void SetDates(DateTime endDate, DateTime startDate)
        {
            mEndDate = endDate.Date;
            mStartDate = startDate.Date;
            while (mStartDate.DayOfWeek != DayOfWeek.Monday) mStartDate = mStartDate.AddDays(-1);
            if (mEndDate < mStartDate) mEndDate = mStartDate;
        }

        /// <summary>
        /// Each label shows the Monday of its week, e.g. "3/6".
        /// </summary>
        protected override void DrawLabels(Grid[] scrollGrid, Grid[] drawGrid)
        {
            var dt = mStartDate;
            for (int i = 0; i < scrollGrid.Length; i++)
            {
                for (int j = 0; j < WEEKS; j++)
                {
                    AddLabel(scrollGrid[i], dt.Day + "/" + dt.Month, j);
                    dt = dt.AddDays(7);
                }
            }
            ShadeOddPages(drawGrid);
        }

        protected override double GetLabelWidth()
        {
            return ActualWidth / WEEKS;
        }

        protected override String GetDateText(DateTime begin, DateTime end)
        {
            mLastdateText = begin.ToShortDateString() + " - " + end.ToShortDateString();
            return mLastdateText;
        }
    }
}
