/*
 * Test helpers that enter a user's profile, ID settings and readings through the form, plus the
 * chart tests built on them. Patient.Add fills the profile form, saves it and then chooses the
 * user. SetRanges must run before the chart opens, or the chart asks for ID settings first.
 * AddReadings spreads readings over meal windows, non-meal times, Lo/Hi values and a day past the
 * range. The tests check the pie counts and statistics, the exported image, a single time segment,
 * the trend line with its band and wheel zoom, and the empty-range message.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Tests
{
    /// <summary>A user's profile, ID settings and readings, entered as the program takes them.</summary>
    internal static class Patient
    {
        // Profile form, Save, then the user chosen in the list.
        public static void Add(Ui ui, string first, string unit)
        {
            ComboBox users = ui.Get<ComboBox>("comboBox1");
            // Setting the index in code does not raise SelectionChangeCommitted, so the handler is
            // called by hand, as in Choose.
            users.SelectedIndex = 0;
            ui.Call("comboBox1_SelectionChangeCommitted", users, EventArgs.Empty);
            ui.Get<TextBox>("tx_FirstName").Text = first;
            ui.Get<TextBox>("tx_LastName").Text = "Moreau";
            ui.Get<TextBox>("tx_Email").Text = "anna@example.org";
            ui.Get<TextBox>("tx_HomePhone").Text = "0123456789";
            ui.Get<TextBox>("tx_Address").Text = "12 rue des Lilas";
            ui.Get<DateTimePicker>("dateTimePicker1").Value = new DateTime(1980, 5, 2);
            ui.Get<RadioButton>("rb_Gender2").Checked = true;
            // Any unit text other than "mg/dL" selects rb_BG2.
            ui.Get<RadioButton>(unit == "mg/dL" ? "rb_BG1" : "rb_BG2").Checked = true;
            ui.Click("button2");
            // Every profile has the last name Moreau, so the list entry is the first name plus
            // "_Moreau", e.g. "Anna_Moreau".
            CalendarTests.Choose(ui, first + "_Moreau");
        }

        // ID settings in mg/dL: before meals 80-130, after 90-180, overall 70-200; breakfast 06:00-07:30 /
        // 08:00-09:30, lunch 11:00-12:00 / 12:30-14:00, dinner 17:30-18:30 / 19:00-20:30, evening 21:00-23:30.
        public static void SetRanges(Ui ui)
        {
            ProfileSteps.Ranges(ui, "80", "130", "90", "180", "70", "200");
            string[] times = { "cb_SleepStart", "00:00", "cb_SleepStartTo", "05:30", "cb_BreakfastBefore", "06:00", "cb_BreakfastBeforeTo", "07:30",
                "cb_BreakfastAfter", "08:00", "cb_BreakfastAfterTo", "09:30", "cb_LunchBefore", "11:00", "cb_LunchBeforeTo", "12:00",
                "cb_LunchAfter", "12:30", "cb_LunchAfterTo", "14:00", "cb_DinnerBefore", "17:30", "cb_DinnerBeforeTo", "18:30",
                "cb_DinnerAfter", "19:00", "cb_DinnerAfterTo", "20:30", "cb_Evening", "21:00", "cb_EveningTo", "23:30" };
            // The array holds name/value pairs: the name sits at an even index i and its value at
            // i + 1, so the loop steps by 2.
            for (int i = 0; i < times.Length; i += 2) ui.Get<ComboBox>(times[i]).SelectedItem = times[i + 1];
            ui.Click("bt_UserSetSave");
        }

        // One reading as the meter download stores it.
        public static void Reading(Ui ui, DateTime when, string value, string unit)
        {
            // The reading goes in as date text, time text, the DateTime itself, and the value as
            // typed, e.g. "10.0". The table name matches the one DownloadTests queries.
            ui.Call("UpdateSensorData", ui.Get<int>("ProfileIndex"), when.ToString("yyyy/MM/dd"), when.ToString("HH:mm"), when, value, "SENSER_DATA_SET", unit);
        }

        /// <summary>Answers the next save dialog with this file name, as a user types it and clicks Save.</summary>
        public static void SaveAs(string file)
        {
            // Call this before the click that opens the dialog, which blocks until it is answered.
            // The WinForms timer ticks through the dialog's message loop every 100 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the open forms first, since clicking Save closes the form and
                // changes Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList())
                {
                    timer.Stop();
                    // The file name goes into the first control that is exactly a ComboBox, not a
                    // subclass, with the editable DropDown style.
                    f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }
            };
            timer.Start();
        }
    }

    public class ChartTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 10);

        // Meal-window readings (counted in the pie), readings outside the windows, and Lo/Hi ones.
        static void AddReadings(Ui ui)
        {
            Patient.Reading(ui, Day.AddHours(6.5), "75", "mg/dL");          // breakfast before: low
            Patient.Reading(ui, Day.AddHours(8.5), "190", "mg/dL");         // breakfast after: high
            Patient.Reading(ui, Day.AddHours(11.5), "110", "mg/dL");        // lunch before: normal
            Patient.Reading(ui, Day.AddHours(13), "150", "mg/dL");          // lunch after: normal
            Patient.Reading(ui, Day.AddDays(1).AddHours(18), "140", "mg/dL");   // dinner before: high
            Patient.Reading(ui, Day.AddDays(1).AddHours(19.5), "85", "mg/dL");  // dinner after: low
            Patient.Reading(ui, Day.AddDays(1).AddHours(3), "100", "mg/dL");    // sleep: not in the pie
            Patient.Reading(ui, Day.AddDays(2).AddHours(22), "210", "mg/dL");   // evening: not in the pie
            Patient.Reading(ui, Day.AddDays(2).AddHours(7), "6.0", "mmol/L");   // breakfast before, 108 mg/dL: normal
            Patient.Reading(ui, Day.AddDays(2).AddHours(12), "130", "mg/dL");   // lunch before, on both bounds: normal
            Patient.Reading(ui, Day.AddDays(3).AddHours(9), "15", "mg/dL");     // Lo: left out
            Patient.Reading(ui, Day.AddDays(3).AddHours(13.5), "650", "mg/dL"); // Hi: left out
            Patient.Reading(ui, Day.AddDays(5).AddHours(7), "99", "mg/dL");     // after the range
        }

        internal static void View(Ui ui, int type, int segment, DateTime from, DateTime to)
        {
            // The dates and both list indexes must be set before the click, which reads them. Type
            // 0 is the pie and 2 the trend; segment 0 is the whole day and 1 is breakfast before.
            ui.Get<DateTimePicker>("dt_Day_Form").Value = from;
            ui.Get<DateTimePicker>("dt_Day_To").Value = to;
            ui.Get<ComboBox>("cb_ChartType").SelectedIndex = type;
            ui.Get<ComboBox>("cb_TimeSegments").SelectedIndex = segment;
            ui.Click("bt_SetChart_View");
        }

        static string Text(Ui ui, string label) { return ui.Get<Label>(label).Text; }

        [Fact]
        public void PieCountsMealReadingsAgainstTheirRangesWithStatistics()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Anna", "mg/dL");
                Patient.SetRanges(ui);
                AddReadings(ui);
                ui.Click("myChartButton");
                Assert.True(ui.Get<GroupBox>("MY_CHART").Visible);
                // Day to Day + 3 leaves out the reading on Day + 5. The Day + 3 readings are only
                // Lo/Hi ones, so counted readings fall on 3 days.
                View(ui, 0, 0, Day, Day.AddDays(3));

                // 75 190 110 150 140 85 108 130 in mg/dL: high 2, low 2, normal 4.
                Series pie = ui.Get<Chart>("chart1").Series[0];
                Assert.Equal(SeriesChartType.Pie, pie.ChartType);
                // Points are in the order high, low, normal. High: 190 after a meal (over 180) and
                // 140 before one (over 130). Low: 75 (under 80) and 85 (under 90).
                Assert.Equal(new double[] { 2, 2, 4 }, pie.Points.Select(p => p.YValues[0]));
                string[] labels = { "lb_Chart_High_text", "lb_Chart_Low_text", "lb_Chart_Quakified_text", "lb_Chart_Total_text", "lb_Chart_Days_text",
                    "lb_Chart_Average_text", "lb_Chart_Max_text", "lb_Chart_Min_text", "lb_Chart_Standard_text", "lb_Chart_Name_text" };
                // The statistics cover only the 8 pie readings, not the sleep 100 or evening 210.
                // 988 / 8 = 123.5. The squared deviations sum to 9696, and 9696 / 8 = 1212, whose
                // root is 34.81, so the deviation divides by n, not n - 1.
                Assert.Equal(new[] { "2", "2", "4", "8", "3", "123.5", "190", "75", "34.81", "Anna Moreau" }, labels.Select(l => Text(ui, l)));
                Assert.True(ui.Get<Panel>("pl_Chart_showInfo_2").Visible);

                // The exported image holds the drawn chart, not only the group box frame.
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "chart" + Guid.NewGuid().ToString("N") + ".png");
                Patient.SaveAs(file);
                ui.Click("bt_Chart_mail");
                using (Bitmap image = new Bitmap(file))
                {
                    Chart chart = ui.Get<Chart>("chart1");
                    // The chart's Left and Top are used directly as image coordinates, so the
                    // image is taken to be the size of MY_CHART. The pixel is 60 px left of the
                    // chart's centre.
                    Color centre = image.GetPixel(chart.Left + chart.Width / 2 - 60, chart.Top + chart.Height / 2);
                    Assert.NotEqual(ui.Get<GroupBox>("MY_CHART").BackColor.ToArgb(), centre.ToArgb());
                }
                System.IO.File.Delete(file);
            });
        }

        [Fact]
        public void TimeSegmentAndTrendChartKeepToTheChosenReadings()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Anna", "mg/dL");
                Patient.SetRanges(ui);
                AddReadings(ui);
                ui.Click("myChartButton");

                // Breakfast before (06:00-07:30): 75 low and 108 normal.
                View(ui, 0, 1, Day, Day.AddDays(3));
                Assert.Equal(new[] { "0", "1", "1", "2" }, new[] { "lb_Chart_High_text", "lb_Chart_Low_text", "lb_Chart_Quakified_text", "lb_Chart_Total_text" }.Select(l => Text(ui, l)));

                // Trend over the whole day: every plausible reading in time order, in mg/dL, over the 70-200 band.
                View(ui, 2, 0, Day, Day.AddDays(3));
                Chart chart = ui.Get<Chart>("chart1");
                // All but the Lo 15, the Hi 650 and the reading after the range appear, in time
                // order. This includes the sleep 100 and the evening 210 that the pie leaves out.
                Assert.Equal(new double[] { 75, 190, 110, 150, 100, 140, 85, 108, 130, 210 }, chart.Series[0].Points.Select(p => p.YValues[0]));
                StripLine band = chart.ChartAreas[0].AxisY.StripLines.Single();
                // The strip starts at 70 and is 130 wide, so it covers 70 to 200, the overall
                // range.
                Assert.Equal(new double[] { 70, 130 }, new[] { band.IntervalOffset, band.StripWidth });
                Assert.False(ui.Get<Panel>("pl_Chart_showInfo_2").Visible);

                // Zooming in with the wheel halves the visible time range; zooming out restores it.
                Axis x = chart.ChartAreas[0].AxisX;
                double width = x.ScaleView.ViewMaximum - x.ScaleView.ViewMinimum;
                // Delta 120 at the chart's horizontal centre zooms in, and -120 zooms back out;
                // widths are compared to 6 decimal places.
                ui.Call("Chart1MouseWheel", chart, new MouseEventArgs(MouseButtons.None, 0, chart.Width / 2, 100, 120));
                Assert.Equal(width / 2, x.ScaleView.ViewMaximum - x.ScaleView.ViewMinimum, 6);
                ui.Call("Chart1MouseWheel", chart, new MouseEventArgs(MouseButtons.None, 0, chart.Width / 2, 100, -120));
                Assert.Equal(width, x.ScaleView.ViewMaximum - x.ScaleView.ViewMinimum, 6);

                // A pie after the trend shows its unit title again.
                View(ui, 0, 0, Day, Day.AddDays(3));
                // The trend view leaves the unit title hidden until a pie is drawn again.
                Assert.True(chart.Titles[0].Visible);
            });
        }

        [Fact]
        public void ChartAsksForIdSettingsFirstAndReportsAnEmptyRange()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Anna", "mg/dL");
                ui.Messages.Clear();
                ui.Click("myChartButton");
                // Before any ID settings, opening the chart gives this one message and shows the
                // ID settings box instead.
                Assert.Equal(new[] { "Pls setting ID First." }, ui.Messages);
                Assert.True(ui.Get<GroupBox>("MY_ID_SETTING").Visible);

                Patient.SetRanges(ui);
                AddReadings(ui);
                ui.Click("myChartButton");
                ui.Messages.Clear();
                // The nine days before Day hold no readings, so the chart leaves the pie series
                // empty and reports it.
                View(ui, 0, 0, Day.AddDays(-9), Day.AddDays(-1));
                Assert.Equal(new[] { "No data" }, ui.Messages);
                Assert.Empty(ui.Get<Chart>("chart1").Series[0].Points);
            });
        }
    }
}
