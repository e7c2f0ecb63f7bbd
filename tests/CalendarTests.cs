/*
 * xUnit tests of the calendar view and the day report, driven through the form's own event
 * handlers. The static helpers read rows straight from the database file, open a day, choose a
 * user in comboBox1, and read calendar1's private entries field by reflection; ChartTests and
 * DownloadTests use them as well. The tests check that Save and Exit need a chosen user and that
 * the day report averages readings in the profile's unit. They also check that the report keeps
 * one note row per day, that the calendar lists only the chosen user's readings in time order, and
 * that the wheel moves by a month.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class CalendarTests
    {
        /// <summary>A table's rows straight from the database file, each as "col|col|...".</summary>
        internal static List<string> Rows(string sql)
        {
            List<string> rows = new List<string>();
            // A separate connection per call reads what is in the file, whatever the form's own
            // command holds open.
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + Ui.DbFile))
            {
                conn.Open();
                using (SQLiteDataReader r = new SQLiteCommand(sql, conn).ExecuteReader())
                    while (r.Read())
                    {
                        string[] values = new string[r.FieldCount];
                        // Convert.ToString gives an empty string for DBNull, so a NULL column
                        // shows as nothing between bars, e.g. "1||x".
                        for (int i = 0; i < values.Length; i++) values[i] = Convert.ToString(r.GetValue(i));
                        rows.Add(string.Join("|", values));
                    }
            }
            return rows;
        }

        // A click on the day, as calendar1 reports it.
        internal static void OpenDay(Ui ui, DateTime day)
        {
            ui.Call("calendar1_DayClicked", ui.Get<Control>("calendar1"), day);
        }

        internal static void Choose(Ui ui, string user)
        {
            ComboBox users = ui.Get<ComboBox>("comboBox1");
            // FindStringExact gives -1 for a name not in the list, which leaves nothing selected.
            // SelectionChangeCommitted is raised only by user actions, not by setting
            // SelectedIndex in code, so the handler is called directly.
            users.SelectedIndex = users.FindStringExact(user);
            ui.Call("comboBox1_SelectionChangeCommitted", users, EventArgs.Empty);
        }

        // What calendar1 shows on each day.
        internal static Dictionary<DateTime, List<string>> Entries(Ui ui)
        {
            // GetField gives null if the private field is renamed, and the call then throws. Keys
            // are whole days at midnight, as the tests compare them with DateTime values that have
            // no time.
            return (Dictionary<DateTime, List<string>>)typeof(Calendar.NET.Calendar)
                .GetField("entries", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui.Get<Control>("calendar1"));
        }

        [Fact]
        public void DayReportShowsTheDaysFiguresAndKeepsItsNote()
        {
            Ui.Run(ui =>
            {
                DateTime day = new DateTime(2024, 3, 10);
                RichTextBox note = ui.Get<RichTextBox>("rb_DailyMessage");

                // No user chosen yet: Save and Exit refuse and nothing is stored.
                OpenDay(ui, day);
                note.Text = "nobody's note";
                ui.Click("bt_DailySave");
                ui.Click("bt_DailyExit");
                Assert.Equal(new[] { "Pls choice an user or add a new one.", "Pls choice an user or add a new one." }, ui.Messages);
                Assert.True(ui.Get<GroupBox>("lb_Print_SB").Visible);
                Assert.Empty(Rows("select * from DAILY_REPORT_DATA"));

                Patient.Add(ui, "Anna", "mg/dL");
                // The day's readings are 95, 180 and 140 mg/dL: (95 + 180 + 140) / 3 = 138.33,
                // shown as 138.3. The 300 on the next day counts in neither the average nor the
                // maximum.
                Patient.Reading(ui, day.AddHours(7.5), "95", "mg/dL");
                Patient.Reading(ui, day.AddHours(12.25), "10.0", "mmol/L");
                Patient.Reading(ui, day.AddHours(19.75), "140", "mg/dL");
                Patient.Reading(ui, day.AddDays(1).AddHours(8), "300", "mg/dL");
                ui.Click("myCalendarButton");
                OpenDay(ui, day);
                Assert.True(ui.Get<GroupBox>("lb_Print_SB").Visible);
                Assert.Equal("2024/03/10", ui.Get<GroupBox>("lb_Print_SB").Text);
                // 10.0 mmol/L is 180 mg/dL, the profile's unit.
                Assert.Equal("Average: 138.3 mg/dL", ui.Get<TextBox>("tx_Daily_Avg").Text);
                Assert.Equal("Maximum: 180 mg/dL", ui.Get<TextBox>("tx_Daily_Max").Text);
                Assert.Equal("Minimum: 95 mg/dL", ui.Get<TextBox>("tx_Daily_Min").Text);
                // A day with no saved note opens with an empty note box.
                Assert.Equal("", note.Text);

                // Save inserts the note and returns to the calendar; the day shows it again.
                note.Text = "Pizza at lunch";
                ui.Click("bt_DailySave");
                Assert.True(ui.Get<Control>("calendar1").Visible);
                OpenDay(ui, day);
                Assert.Equal("Pizza at lunch", note.Text);
                // A second save updates the same row; Exit keeps what was saved.
                note.Text = "Pizza at lunch, walked";
                ui.Click("bt_DailySave");
                OpenDay(ui, day);
                note.Text = "not kept";
                ui.Click("bt_DailyExit");
                Assert.True(ui.Get<Control>("calendar1").Visible);
                // One row (id 1, date as yyyy/MM/dd text, note) shows that the second save updated
                // rather than inserted, and that Exit wrote nothing.
                Assert.Equal(new[] { "1|2024/03/10|Pizza at lunch, walked" }, Rows("select * from DAILY_REPORT_DATA"));

                // A day without readings or note.
                OpenDay(ui, day.AddDays(2));
                // With no readings, the label keeps its prefix and shows no number.
                Assert.Equal("Average: ", ui.Get<TextBox>("tx_Daily_Avg").Text);
                Assert.Equal("", note.Text);
            });
        }

        [Fact]
        public void CalendarShowsTheChosenUsersReadingsOnTheirDays()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Anna", "mg/dL");
                Patient.Reading(ui, new DateTime(2024, 2, 28, 7, 30, 0), "95", "mg/dL");
                Patient.Reading(ui, new DateTime(2024, 3, 1, 21, 5, 0), "7.5", "mmol/L");
                // Added after the 21:05 reading yet listed first, so each day's entries are
                // ordered by time. The mmol/L reading keeps its own unit in the calendar rather
                // than the profile's.
                Patient.Reading(ui, new DateTime(2024, 3, 1, 8, 0, 0), "110", "mg/dL");
                Patient.Add(ui, "Marc", "mmol/L");
                Patient.Reading(ui, new DateTime(2024, 3, 1, 9, 0, 0), "6.2", "mmol/L");

                Choose(ui, "Anna_Moreau");
                Assert.True(ui.Get<Control>("calendar1").Visible);
                Dictionary<DateTime, List<string>> days = Entries(ui);
                Assert.Equal(new[] { new DateTime(2024, 2, 28), new DateTime(2024, 3, 1) }, days.Keys);
                Assert.Equal(new[] { "07:30 95 mg/dL" }, days[new DateTime(2024, 2, 28)]);
                Assert.Equal(new[] { "08:00 110 mg/dL", "21:05 7.5 mmol/L" }, days[new DateTime(2024, 3, 1)]);

                Choose(ui, "Marc_Moreau");
                // Choosing another user replaces the entries; Anna's 28 February day is gone.
                Assert.Equal(new[] { new DateTime(2024, 3, 1) }, Entries(ui).Keys);
                Assert.Equal(new[] { "09:00 6.2 mmol/L" }, Entries(ui)[new DateTime(2024, 3, 1)]);
                Choose(ui, "Add new user");
                Assert.Empty(Entries(ui));

                // The wheel over the calendar: down shows the next month, up the previous one.
                Calendar.NET.Calendar calendar = ui.Get<Calendar.NET.Calendar>("calendar1");
                DateTime shown = calendar.CalendarDate;
                // A negative delta moves forward one month. Two positive ones then go from shown +
                // 1 back to shown - 1.
                ui.Call("CalendarMouseWheel", calendar, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                Assert.Equal(shown.AddMonths(1), calendar.CalendarDate);
                ui.Call("CalendarMouseWheel", calendar, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                ui.Call("CalendarMouseWheel", calendar, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(shown.AddMonths(-1), calendar.CalendarDate);
            });
        }
    }
}
