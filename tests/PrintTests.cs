/*
 * Tests the print view: what it exports for a chosen range and time segment, and how transformDT
 * turns stored readings into rows for display. Export points the save dialog at a fresh temporary
 * path, clicks bt_Export and returns the lines written there. The first test adds readings on
 * several days in both units, then exports with the range preselected when the panel opens and
 * again with a custom range and one time segment. The second test builds a reading table by hand
 * and checks the converted unit and the Lo/Hi labels, once for an mg/dL profile and once for an
 * mmol/L profile.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PrintTests
    {
        static string[] Export(Ui ui)
        {
            // A new GUID in the name keeps runs from reading each other's files or an old export.
            string file = Path.Combine(Path.GetTempPath(), "export" + Guid.NewGuid().ToString("N") + ".xls");
            // The path is handed over before the click, so the export that bt_Export starts writes
            // to it.
            Patient.SaveAs(file);
            ui.Click("bt_Export");
            string[] lines = File.ReadAllLines(file);
            // The lines are already in memory, so the file can be removed before returning.
            File.Delete(file);
            return lines;
        }

        [Fact]
        public void ExportWritesTheChosenRangeAndSegmentWithTheHeader()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Anna", "mg/dL");
                // Ranges are set first because a user without ID settings is sent to the ID view
                // instead of the print panel.
                Patient.SetRanges(ui);
                DateTime today = DateTime.Today;
                // The reading 20 days back falls outside last week. The mmol/L reading is exported
                // as 108, which is 6.0 × 18, and 15 mg/dL is exported as Lo.
                Patient.Reading(ui, today.AddDays(-20).AddHours(7), "120", "mg/dL");
                Patient.Reading(ui, today.AddDays(-3).AddHours(6.5), "75", "mg/dL");
                Patient.Reading(ui, today.AddDays(-3).AddHours(12), "6.0", "mmol/L");
                Patient.Reading(ui, today.AddDays(-2).AddHours(9), "15", "mg/dL");
                ui.Click("myPrintButton");
                Assert.True(ui.Get<Panel>("MY_pl_print").Visible);

                // Last week, checked when the panel opens.
                string d3 = today.AddDays(-3).ToString("yyyy/MM/dd"), d2 = today.AddDays(-2).ToString("yyyy/MM/dd");
                // A tab-separated header, then rows numbered from 1 in time order, all in the
                // profile's unit.
                Assert.Equal(new[] { "No\tMeasured Time\tUnit\tValue", "1\t" + d3 + " 06:30\tmg/dL\t75",
                    "2\t" + d3 + " 12:00\tmg/dL\t108", "3\t" + d2 + " 09:00\tmg/dL\tLo" }, Export(ui));

                // A custom range (the date picker selects it) and the breakfast-before segment, 06:00-07:30.
                ui.Get<DateTimePicker>("dateTimePicker2").Value = today.AddMonths(-1);
                // Setting the picker is enough to check radioButton4; the test never clicks it.
                Assert.True(ui.Get<RadioButton>("radioButton4").Checked);
                // With segment 1 the 12:00 and 09:00 readings drop out, and the 07:00 reading from
                // 20 days back now falls inside the month-long range.
                ui.Get<ComboBox>("cb_PrintTimeSegment").SelectedIndex = 1;
                Assert.Equal(new[] { "No\tMeasured Time\tUnit\tValue", "1\t" + today.AddDays(-20).ToString("yyyy/MM/dd") + " 07:00\tmg/dL\t120",
                    "2\t" + d3 + " 06:30\tmg/dL\t75" }, Export(ui));

                // button6 closes the panel and shows the calendar again.
                ui.Click("button6");
                Assert.True(ui.Get<Control>("calendar1").Visible);
            });
        }

        [Fact]
        public void RowsAreShownInTheProfilesUnitWithLoAndHiOutsideThePlausibleRange()
        {
            Ui.Run(ui =>
            {
                DataTable readings = new DataTable();
                // Only the three columns transformDT reads are built. Every row shares one time,
                // so the value column is the only thing that differs.
                foreach (string column in new[] { "VALUE", "DATE_TIME", "BloodGlucose_Unit" }) readings.Columns.Add(column);
                foreach (string[] r in new[] { new[] { "6.0", "mmol/L" }, new[] { "100", "mg/dL" }, new[] { "19", "mg/dL" }, new[] { "15", "mg/dL" },
                    new[] { "650", "mg/dL" }, new[] { "1.0", "mmol/L" }, new[] { "34", "mmol/L" } })
                    readings.Rows.Add(r[0], "2024-03-10 19:05:00", r[1]);

                // The first entry is the unit and the rest follow the input rows in order. For
                // example, 6.0 mmol/L shows as 108 mg/dL, 100 mg/dL as 5.6 mmol/L, and 19 mg/dL as
                // Lo in mg/dL but as 1.1 in mmol/L.
                string[][] expected = {
                    new[] { "mg/dL", "108", "100", "Lo", "Lo", "Hi", "Lo", "Hi" },
                    new[] { "mmol/L", "6", "5.6", "1.1", "Lo", "Hi", "Lo", "Hi" } };
                foreach (string[] unit in expected)
                {
                    Patient.Add(ui, unit[0] == "mg/dL" ? "Anna" : "Marc", unit[0]);
                    // transformDT is called directly, not through the UI, so the test copies
                    // ProfileIndex into sqliteIndfo itself so that the call reads the profile just
                    // added.
                    ui.Get<System.Collections.Generic.Dictionary<string, object>>("sqliteIndfo")["MY_PROFILE_INDEX"] = ui.Get<int>("ProfileIndex");
                    DataTable rows = (DataTable)ui.Call("transformDT", readings, true);
                    Assert.Equal(new[] { "Date Time", "Blood glucose unit", "Value" }, rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                    // The stored date with dashes and seconds comes back with slashes and minutes
                    // only, next to the profile's unit.
                    Assert.All(rows.Rows.Cast<DataRow>(), r => Assert.Equal(new object[] { "2024/03/10 19:05", unit[0] }, r.ItemArray.Take(2)));
                    Assert.Equal(unit.Skip(1), rows.Rows.Cast<DataRow>().Select(r => (string)r[2]));
                }
            });
        }
    }
}
