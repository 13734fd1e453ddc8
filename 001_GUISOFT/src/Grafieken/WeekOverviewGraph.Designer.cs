namespace GUISOFT.Grafieken
{
    public partial class WeekOverviewGraph
    {
        /// <summary>
        /// Puts the day buttons over the day labels, Monday first, and wires them.
        /// </summary>
        private void InitializeComponent()
        {
            mSpan = TTGraph.WEEK;
            btnMonday = AddSpanButton(btnMonday_Click);
            btnTuesday = AddSpanButton(btnTuesday_Click);
            btnWednesday = AddSpanButton(btnWednesday_Click);
            btnThursday = AddSpanButton(btnThursday_Click);
            btnFriday = AddSpanButton(btnFriday_Click);
            btnSaturday = AddSpanButton(btnSaturday_Click);
            btnSunday = AddSpanButton(btnSunday_Click);
        }
    }
}
