using System;
using System.Windows.Controls;

namespace GUISOFT.Grafieken
{
    /// <summary>
    /// Year view: one page per calendar year, one point per month, with one label and one
    /// button per month. A button raises MonthButtonClicked with a 1-based index, January being
    /// 1.
    /// </summary>
    public class YearOverviewGraph : OverviewGraph
    {
        public event ButtonClickHandler MonthButtonClicked;

        public YearOverviewGraph()
        {
            mPointCount = 12;
            mSpan = TTGraph.YEAR;
            for (int i = 0; i < 12; i++)
            {
                int index = i + 1;
                AddSpanButton(delegate { if (MonthButtonClicked != null) MonthButtonClicked(index); });
            }
        }

        protected override DateTime GetPointDate(int point)
        {
            return mStartDate.AddMonths(point);
        }

        /// <summary>
        /// Moves the start back to 1 January, so that every page is a calendar year.
        /// </summary>
        public override void SetDates(DateTime endDate, DateTime startDate)
        {
            mEndDate = endDate.Date;
            mStartDate = new DateTime(startDate.Year, 1, 1);
            if (mEndDate < mStartDate) mEndDate = mStartDate;
        }

        /// <summary>
        /// Abbreviated month names in capitals, e.g. "JAN" under an English culture.
        /// </summary>
        protected override void DrawLabels(Grid[] scrollGrid, Grid[] drawGrid)
        {
            for (int i = 0; i < scrollGrid.Length; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    AddLabel(scrollGrid[i], String.Format("{0:MMM}", mStartDate.AddMonths(i * 12 + j)).ToUpper(), j);
                }
            }
            ShadeOddPages(drawGrid);
        }

        protected override double GetLabelWidth()
        {
            return ActualWidth / 12;
        }

        protected override String GetDateText(DateTime begin, DateTime end)
        {
            mLastdateText = begin.Year.ToString();
            return mLastdateText;
        }
    }
}
