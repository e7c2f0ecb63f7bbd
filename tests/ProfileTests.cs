/*
 * Tests the profile view: saving, loading, modifying and deleting a user, the checks that refuse a
 * save, and the key filters on numeric boxes. ProfileSteps does what a user would do: it fills
 * name boxes, picks from the user list, enters ranges and meal times, and reads a single value
 * straight from the SQLite file. Tests write some rows directly with One, for settings or readings
 * the test does not enter through the UI, and then check that choosing the user loads them. Every
 * message is compared with the form's own string fields through Text, so the expected texts follow
 * the current language.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>What a user does in the profile and ID views, and a look into the database.</summary>
    internal static class ProfileSteps
    {
        public static void Fill(Ui ui, string first, string last, string email)
        {
            // These are the three boxes that the save checks shown below depend on: a name in both
            // name boxes and a well-formed email.
            ui.Get<TextBox>("tx_FirstName").Text = first;
            ui.Get<TextBox>("tx_LastName").Text = last;
            ui.Get<TextBox>("tx_Email").Text = email;
        }

        /// <summary>Opens the user list with "Choose ID" and picks an entry, as a user does.</summary>
        public static void Choose(Ui ui, int item)
        {
            // Clicking myButtonCheck1 opens the list first. Without it the pick would be made
            // outside the ID view.
            ui.Click("myButtonCheck1");
            ComboBox list = ui.Get<ComboBox>("comboBox1");
            list.SelectedIndex = item;
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted in WinForms,
            // so the handler is invoked by hand and the queued messages are pumped after it.
            ui.Call("comboBox1_SelectionChangeCommitted", list, EventArgs.Empty);
            ui.Pump();
        }

        public static void Ranges(Ui ui, params string[] six)
        {
            // The values are read in pairs of from and to: before each meal, after each meal, then
            // overall. The caller must pass at least six values.
            string[] boxes = { "tx_BeforEachMeal", "tx_BeforEachMealTo", "tx_AfterEachMeal", "tx_AfterEachMealTo", "tx_OverallRange", "tx_OverallRangeTo" };
            for (int i = 0; i < boxes.Length; i++) ui.Get<TextBox>(boxes[i]).Text = six[i];
        }

        /// <summary>Sleep 22:00–06:00, then each meal slot half an hour after the last.</summary>
        public static void Times(Ui ui)
        {
            string[] combos = { "cb_SleepStart", "cb_SleepStartTo", "cb_BreakfastBefore", "cb_BreakfastBeforeTo", "cb_BreakfastAfter",
                "cb_BreakfastAfterTo", "cb_LunchBefore", "cb_LunchBeforeTo", "cb_LunchAfter", "cb_LunchAfterTo", "cb_DinnerBefore",
                "cb_DinnerBeforeTo", "cb_DinnerAfter", "cb_DinnerAfterTo", "cb_Evening", "cb_EveningTo" };
            // Entries go in half-hour steps from 00:00, so index i is i × 30 minutes. For example,
            // 44 is 22:00, 12 is 06:00 and 23 is 11:30. The sleep slot wraps past midnight, and
            // each later slot is at or after the one before.
            int[] index = { 44, 12, 13, 14, 15, 18, 23, 24, 25, 28, 35, 36, 37, 40, 41, 44 };
            for (int i = 0; i < combos.Length; i++) ui.Get<ComboBox>(combos[i]).SelectedIndex = index[i];
        }

        public static string One(string sql, params object[] values)
        {
            // Each call opens its own connection to the test database, so it sees whatever the
            // form committed before it.
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + Ui.DbFile))
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand(sql, conn);
                // Values bind positionally as @p0, @p1 and so on, in the order passed.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                object result = cmd.ExecuteScalar();
                // ExecuteScalar gives the first column of the first row. Inserts and empty results
                // have no value, so null is returned.
                return result == null ? null : result.ToString();
            }
        }

        public static string Text(Ui ui, string message)
        {
            // Reads the named string member of the form, so messages are compared in the form's
            // current language.
            return ui.Get<string>(message);
        }
    }

    public class ProfileTests
    {
        [Fact]
        public void AddedProfileIsListedAndChoosingItLoadsProfileSettingsLanguageAndReadings()
        {
            Ui.Run(ui =>
            {
                Assert.True(ui.Get<GroupBox>("MY_PROFILE").Visible);
                // French is chosen before saving, so the new profile's LANGUAGE_SET row is written
                // as NL.
                ui.Click("radioButton2");
                ProfileSteps.Fill(ui, "Ann", "Lee", "ann@example.com");
                ui.Get<TextBox>("tx_HomePhone").Text = "5551234";
                ui.Get<TextBox>("tx_Mobile").Text = "0612345678";
                ui.Get<TextBox>("tx_Address").Text = "1 Main St";
                ui.Get<TextBox>("tx_Weight").Text = "70";
                ui.Get<TextBox>("tx_Height").Text = "65";
                ui.Get<DateTimePicker>("dateTimePicker1").Value = new DateTime(1980, 5, 17);
                foreach (string rb in new[] { "rb_Weight1", "rb_Height1", "rb_Gender2", "rb_Smoker2", "rb_BG2" })
                    ui.Get<RadioButton>(rb).Checked = true;
                ui.Get<ComboBox>("cb_Frequent_Day").SelectedIndex = 2;
                ui.Get<ComboBox>("cb_Frequent_Doing").SelectedIndex = 3;
                ui.Get<ComboBox>("cb_Type").SelectedIndex = 1;
                // The expected row below shows the radio choices stored as words (pound, inch,
                // Female, Yes, mmol/L), the three combos stored as their indexes, and
                // AddUserStatus set to Home User.
                ui.Click("button2");

                // The save first asks, then confirms. These are the only two messages.
                Assert.Equal(new[] { ProfileSteps.Text(ui, "contexString"), ProfileSteps.Text(ui, "messageOKString") }, ui.Messages);
                Assert.Equal("Ann|Lee|5551234|0612345678|ann@example.com|1980/05/17|1 Main St|70|pound|65|inch|Female|Yes|mmol/L|2|3|1|Home User",
                    ProfileSteps.One("select FirstName||'|'||LastName||'|'||HomePhone||'|'||Mobile||'|'||Email||'|'||Birthday||'|'||Address||'|'||" +
                        "Weight||'|'||Weight_Unit||'|'||Height||'|'||Height_Unit||'|'||Gender_Unit||'|'||Smoker_Unit||'|'||BloodGlucose_Unit||'|'||" +
                        "Frequent_Day||'|'||Frequent_Doing||'|'||Type||'|'||AddUserStatus from PROFILE_SET"));
                Assert.Equal("NL", ProfileSteps.One("select LANGUAGE from LANGUAGE_SET where MY_PROFILE_INDEX = 1"));
                ComboBox list = ui.Get<ComboBox>("comboBox1");
                // Item 0 is the add-new-user entry, so the first saved profile lands at index 1 as
                // first name, underscore, last name.
                Assert.Equal("Ann_Lee", list.Items[1]);
                Assert.True(list.Enabled);

                // Settings and a reading are inserted straight into the tables, so loading is
                // tested apart from the ID view's save.
                ProfileSteps.One("insert into USER_SET (MY_PROFILE_INDEX, BeforEachMeal, OverallRangeTo, Evening) values (1, '5', '10', '20:30')");
                ProfileSteps.One("insert into SENSER_DATA_SET (MY_PROFILE_INDEX, DATE, TIME, DATE_TIME, VALUE, BloodGlucose_Unit) " +
                    "values (1, '2026/01/05', '08:30', '2026-01-05 08:30:00', '6.1', 'mmol/L')");
                // The session goes back to English first, so the later check that isLanguageEN is
                // false shows the saved NL row being loaded.
                ui.Click("radioButton1");
                ProfileSteps.Choose(ui, 0);
                // Picking item 0 clears the form for a new user and keeps the profile view open.
                Assert.Equal("", ui.Get<TextBox>("tx_FirstName").Text);
                Assert.True(ui.Get<GroupBox>("MY_PROFILE").Visible);

                ProfileSteps.Choose(ui, 1);
                Assert.Equal(1, ui.Get<int>("ProfileIndex"));
                foreach (KeyValuePair<string, string> box in new Dictionary<string, string> { { "tx_FirstName", "Ann" }, { "tx_LastName", "Lee" },
                    { "tx_HomePhone", "5551234" }, { "tx_Mobile", "0612345678" }, { "tx_Email", "ann@example.com" }, { "tx_Address", "1 Main St" },
                    { "tx_Weight", "70" }, { "tx_Height", "65" }, { "tx_BeforEachMeal", "5" }, { "tx_OverallRangeTo", "10" } })
                    Assert.Equal(box.Value, ui.Get<TextBox>(box.Key).Text);
                Assert.Equal(new DateTime(1980, 5, 17), ui.Get<DateTimePicker>("dateTimePicker1").Value.Date);
                foreach (string rb in new[] { "rb_Weight1", "rb_Height1", "rb_Gender2", "rb_Smoker2", "rb_BG2" })
                    Assert.True(ui.Get<RadioButton>(rb).Checked, rb);
                Assert.Equal(new[] { 2, 3, 1 }, new[] { ui.Get<ComboBox>("cb_Frequent_Day").SelectedIndex,
                    ui.Get<ComboBox>("cb_Frequent_Doing").SelectedIndex, ui.Get<ComboBox>("cb_Type").SelectedIndex });
                Assert.Equal("20:30", ui.Get<ComboBox>("cb_Evening").SelectedItem);
                Assert.False(ui.Get<bool>("isLanguageEN"));
                Assert.True(ui.Get<Calendar.NET.Calendar>("calendar1").Visible);
                // The calendar shows the reading as time, value and unit under its day.
                Assert.Equal(new[] { "08:30 6.1 mmol/L" }, CalendarTests.Entries(ui)[new DateTime(2026, 1, 5)]);
            });
        }

        [Fact]
        public void ModifyRewritesTheProfileAndConvertsTheSavedRangesWhenTheUnitChanges()
        {
            Ui.Run(ui =>
            {
                ProfileSteps.Fill(ui, "Ann", "Lee", "ann@example.com");
                ui.Click("button2");
                // The ranges are stored in mg/dL, and the unit switch below converts them.
                ProfileSteps.One("insert into USER_SET (MY_PROFILE_INDEX, BeforEachMeal, BeforEachMealTo, AfterEachMeal, AfterEachMealTo, " +
                    "OverallRange, OverallRangeTo) values (1, '99', '126', '100', '180', '72', '250')");
                ProfileSteps.Choose(ui, 1);
                ui.Get<TextBox>("tx_FirstName").Text = "Anna";
                ui.Get<TextBox>("tx_Weight").Text = "71";
                ui.Get<RadioButton>("rb_BG2").Checked = true;
                ui.Messages.Clear();
                // This is button4, which modifies the profile, unlike button2, which adds one.
                // Messages are cleared so that index 1 is the result after the confirmation.
                ui.Click("button4");

                const string bounds = "select BeforEachMeal||'|'||BeforEachMealTo||'|'||AfterEachMeal||'|'||AfterEachMealTo||'|'||OverallRange||'|'||OverallRangeTo from USER_SET";
                Assert.Equal(ProfileSteps.Text(ui, "messageUpdateOKString"), ui.Messages[1]);
                Assert.Equal("Anna|71|mmol/L", ProfileSteps.One("select FirstName||'|'||Weight||'|'||BloodGlucose_Unit from PROFILE_SET"));
                // Each value is divided by 18 and rounded to one place: 99 gives 5.5, 100 gives
                // 5.6 and 250 gives 13.9.
                Assert.Equal("5.5|7|5.6|10|4|13.9", ProfileSteps.One(bounds));
                // The ID view and the list follow what was saved.
                Assert.Equal("5.5", ui.Get<TextBox>("tx_BeforEachMeal").Text);
                Assert.Equal("Anna_Lee", ui.Get<ComboBox>("comboBox1").Items[1]);

                ui.Get<RadioButton>("rb_BG1").Checked = true;
                ui.Click("button4");
                // Converting back multiplies by 18, so 5.6 comes back as 101, not the 100 first
                // stored: 5.6 × 18 is 100.8. The other five return exactly.
                Assert.Equal("99|126|101|180|72|250", ProfileSteps.One(bounds));
                Assert.Equal("mg/dL", ProfileSteps.One("select BloodGlucose_Unit from PROFILE_SET"));
            });
        }

        [Fact]
        public void DeleteAfterConfirmingRemovesTheProfileWithItsLanguageSettingsNotesAndReadings()
        {
            Ui.Run(ui =>
            {
                ProfileSteps.Fill(ui, "Ann", "Lee", "ann@example.com");
                ui.Click("button2");
                ProfileSteps.Choose(ui, 0);
                ProfileSteps.Fill(ui, "Bob", "Ray", "bob@example.com");
                ui.Click("button2");
                // One row goes into each related table for profile 1, and profile 2 gets a reading
                // too, so the test can show that only the chosen profile's rows go.
                ProfileSteps.One("insert into USER_SET (MY_PROFILE_INDEX, BeforEachMeal) values (1, '80')");
                ProfileSteps.One("insert into DAILY_REPORT_DATA values (1, '2026/01/05', 'felt fine')");
                foreach (int p in new[] { 1, 2 })
                    ProfileSteps.One("insert into SENSER_DATA_SET (MY_PROFILE_INDEX, DATE, TIME, DATE_TIME, VALUE, BloodGlucose_Unit) " +
                        "values (@p0, '2026/01/05', '08:30', '2026-01-05 08:30:00', '112', 'mg/dL')", p);
                ProfileSteps.Choose(ui, 1);

                // ui.Answer sets the reply to the confirmation dialog. With No, nothing is
                // removed.
                ui.Answer = DialogResult.No;
                ui.Click("button3");
                Assert.Equal("2", ProfileSteps.One("select count(*) from PROFILE_SET"));

                ui.Answer = DialogResult.Yes;
                ui.Click("button3");
                // Every table keyed by MY_PROFILE_INDEX loses profile 1's rows. The table name is
                // in the text so that a failure shows which table.
                foreach (string table in new[] { "PROFILE_SET", "LANGUAGE_SET", "USER_SET", "DAILY_REPORT_DATA", "SENSER_DATA_SET" })
                    Assert.Equal(table + " 0", table + " " + ProfileSteps.One("select count(*) from " + table + " where MY_PROFILE_INDEX = 1"));
                // The remaining profile keeps its own language row and reading.
                Assert.Equal("Bob|1|1", ProfileSteps.One("select FirstName||'|'||(select count(*) from LANGUAGE_SET)||'|'||" +
                    "(select count(*) from SENSER_DATA_SET) from PROFILE_SET"));
                ComboBox list = ui.Get<ComboBox>("comboBox1");
                Assert.Equal(new object[] { "Add new user", "Bob_Ray" }, list.Items.Cast<object>());
                // After a delete, both the list and ProfileIndex go back to 0, so no user is
                // chosen.
                Assert.Equal(0, list.SelectedIndex);
                Assert.Equal(0, ui.Get<int>("ProfileIndex"));
            });
        }

        [Fact]
        public void SaveRefusesABadEmailAnEmptyNameAndAnExistingName()
        {
            Ui.Run(ui =>
            {
                // An email without @ and then an empty last name are each refused before anything
                // is written.
                ProfileSteps.Fill(ui, "Ann", "Lee", "ann.example.com");
                ui.Click("button2");
                ProfileSteps.Fill(ui, "Ann", "", "ann@example.com");
                ui.Click("button2");
                Assert.Equal("0", ProfileSteps.One("select count(*) from PROFILE_SET"));

                ProfileSteps.Fill(ui, "Ann", "Lee", "ann@example.com");
                ui.Click("button2");
                // The form is reset to the add-new entry before a second user with the same name
                // is entered; only the email differs.
                ProfileSteps.Choose(ui, 0);
                ProfileSteps.Fill(ui, "Ann", "Lee", "other@example.com");
                ui.Click("button2");
                Assert.Equal("1", ProfileSteps.One("select count(*) from PROFILE_SET"));
                Func<string, string> text = name => ProfileSteps.Text(ui, name);
                string ask = text("contexString");
                // Each attempt begins with the same question. A bad email gives messageEmail, a
                // missing name gives checkID, and a repeated name gives sameID followed by
                // messageFailString.
                Assert.Equal(new[] { ask, text("messageEmail"), ask, text("checkID"), ask, text("messageOKString"),
                    ask, text("sameID"), text("messageFailString") }, ui.Messages);
            });
        }

        [Fact]
        public void KeyFiltersLetOnlyDigitsIntoWeightAndHeightAndOneDotIntoTheRanges()
        {
            Ui.Run(ui =>
            {
                // OnKeyPress is protected, so it is reached by reflection to run the form's key
                // filters exactly as a key press would.
                MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
                Func<string, string, string> type = (name, keys) =>
                {
                    TextBox box = ui.Get<TextBox>(name);
                    box.Text = "";
                    foreach (char c in keys)
                    {
                        KeyPressEventArgs e = new KeyPressEventArgs(c);
                        keyPress.Invoke(box, new object[] { e });
                        // When the filter lets a key through, the lambda types it itself, and a
                        // backspace removes the last character. This stands in for what the
                        // TextBox would do with the key.
                        if (!e.Handled) box.Text = c == '\b' ? box.Text.Substring(0, box.Text.Length - 1) : box.Text + c;
                    }
                    return box.Text;
                };
                // Weight takes digits only, so the letter and the dot are dropped: 7x0.5 becomes
                // 705.
                Assert.Equal("705", type("tx_Weight", "7x0.5"));
                // In height, the letter and the minus are dropped and the backspace passes: 1, 6,
                // 5, then backspace leaves 16.
                Assert.Equal("16", type("tx_Height", "1a6-5\b"));
                foreach (string range in new[] { "tx_BeforEachMeal", "tx_BeforEachMealTo", "tx_AfterEachMeal", "tx_AfterEachMealTo", "tx_OverallRange", "tx_OverallRangeTo" })
                    Assert.Equal(range + " 6.55", range + " " + type(range, "6.5.a5,"));
            });
        }
    }
}
