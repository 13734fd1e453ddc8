using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GUISOFT.Grafieken
{
    public partial class TTGraph
    {
        /// <summary>
        /// A row of radio buttons (day, week, month, year) with the range label, over the four
        /// views of which only the checked one is visible. The day view is shown first.
        /// </summary>
        private void InitializeComponent()
        {
            Background = Brushes.White;
            BorderBrush = Brushes.Gray;
            BorderThickness = new Thickness(1);

            Grid root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            rdbDay = new RadioButton { Content = "Day", Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            rdbWeek = new RadioButton { Content = "Week", Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            rdbMonth = new RadioButton { Content = "Month", Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            rdbYear = new RadioButton { Content = "Year", Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            lblInterval = new Label { FontWeight = FontWeights.Bold, Margin = new Thickness(16, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            header.Children.Add(rdbDay);
            header.Children.Add(rdbWeek);
            header.Children.Add(rdbMonth);
            header.Children.Add(rdbYear);
            header.Children.Add(lblInterval);
            root.Children.Add(header);

            mExactGraph = new ExactGraph();
            mWeekGraph = new WeekOverviewGraph();
            mMonthGraph = new MonthOverviewGraph();
            mYearGraph = new YearOverviewGraph();
            foreach (OverviewGraph graph in new OverviewGraph[] { mExactGraph, mWeekGraph, mMonthGraph, mYearGraph })
            {
                graph.Visibility = Visibility.Collapsed;
                graph.Margin = new Thickness(4);
                Grid.SetRow(graph, 1);
                root.Children.Add(graph);
                graph.DateChanged += mExactGraph_DateChanged;
            }
            mExactGraph.IsVisibleChanged += mExactGraph_IsVisibleChanged;
            mWeekGraph.IsVisibleChanged += mWeekGraph_IsVisibleChanged;
            mMonthGraph.IsVisibleChanged += mMonthGraph_IsVisibleChanged;
            mYearGraph.IsVisibleChanged += mYearGraph_IsVisibleChanged;
            mYearGraph.MonthButtonClicked += mYearGraph_MonthButtonClicked;
            mMonthGraph.WeekButtonClicked += mMonthGraph_WeekButtonClicked;
            mWeekGraph.DayButtonClicked += mWeekGraph_DayButtonClicked;

            rdbDay.Checked += rdb_Checked;
            rdbWeek.Checked += rdb_Checked;
            rdbMonth.Checked += rdb_Checked;
            rdbYear.Checked += rdb_Checked;

            Content = root;
            rdbDay.IsChecked = true;
        }

        /// <summary>
        /// Shows the view of the checked radio button and collapses the others.
        /// </summary>
        private void rdb_Checked(object sender, RoutedEventArgs e)
        {
            mExactGraph.Visibility = rdbDay.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            mWeekGraph.Visibility = rdbWeek.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            mMonthGraph.Visibility = rdbMonth.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            mYearGraph.Visibility = rdbYear.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
