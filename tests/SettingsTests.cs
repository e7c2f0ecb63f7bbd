/*
 * Tests the ID settings view, where a user's glucose ranges and meal time slots are kept in
 * USER_SET. The first test saves settings once, updates the same row, and checks that choosing
 * another user clears the view and choosing the first again restores it. The second test goes
 * through the cases the view refuses: no chosen user, a bad email, time slots out of order, and
 * ranges that are empty, not a number or not increasing. Each refused save leaves USER_SET empty.
 * The ranges and times come from ProfileSteps, so the expected times follow its half-hour index
 * table.
 */
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// One column is picked from each group: a from value, two to values and three time slots.
        /// This is enough to tell an insert, an update and a conversion apart.
        /// </summary>
        private const string Saved = "select BeforEachMeal||'|'||AfterEachMealTo||'|'||OverallRangeTo||'|'||SleepStart||'|'||LunchBefore||'|'||EveningTo from USER_SET";

        [Fact]
        public void IdSettingsAreSavedOnceThenUpdatedAndComeBackWithTheUser()
        {
            Ui.Run(ui =>
            {
                ProfileSteps.Fill(ui, "Ann", "Lee", "ann@example.com");
                ui.Click("button2");
                ProfileSteps.Choose(ui, 1);
                ui.Click("myIDButton");
                Assert.True(ui.Get<GroupBox>("MY_ID_SETTING").Visible);
                ProfileSteps.Ranges(ui, "80", "130", "100", "180", "70", "250");
                ProfileSteps.Times(ui);
                ui.Messages.Clear();
                ui.Click("bt_UserSetSave");
                Assert.Equal(new[] { ProfileSteps.Text(ui, "UpdateOK") }, ui.Messages);
                // With the ProfileSteps.Times indexes, SleepStart 44 is 22:00, LunchBefore 23 is
                // 11:30 and EveningTo 44 is 22:00.
                Assert.Equal("80|180|250|22:00|11:30|22:00", ProfileSteps.One(Saved));
                // A good save closes the ID view and shows the calendar.
                Assert.True(ui.Get<Calendar.NET.Calendar>("calendar1").Visible);
                Assert.False(ui.Get<GroupBox>("MY_ID_SETTING").Visible);

                ui.Click("myIDButton");
                ui.Get<TextBox>("tx_BeforEachMeal").Text = "90.5";
                // Index 22 is 11:00, which is still after BreakfastAfterTo at index 18, so the
                // save is allowed.
                ui.Get<ComboBox>("cb_LunchBefore").SelectedIndex = 22;
                ui.Click("bt_UserSetSave");
                // Saving again updates the existing row instead of adding a second one.
                Assert.Equal("1", ProfileSteps.One("select count(*) from USER_SET"));
                Assert.Equal("90.5|180|250|22:00|11:00|22:00", ProfileSteps.One(Saved));
                // The row also carries the profile's first name and email, taken from the profile
                // boxes.
                Assert.Equal("Ann|ann@example.com", ProfileSteps.One("select Name||'|'||Email from USER_SET"));

                ProfileSteps.Choose(ui, 0);
                ProfileSteps.Fill(ui, "Bob", "Ray", "bob@example.com");
                ui.Click("button2");
                ProfileSteps.Choose(ui, 2);
                // A user without settings sees none, not the previous user's.
                Assert.Equal("", ui.Get<TextBox>("tx_BeforEachMeal").Text);
                // -1 means nothing is selected, so the view was cleared rather than left showing
                // the first user's values.
                Assert.Equal(-1, ui.Get<ComboBox>("cb_LunchBefore").SelectedIndex);

                ProfileSteps.Choose(ui, 1);
                Assert.Equal("90.5", ui.Get<TextBox>("tx_BeforEachMeal").Text);
                Assert.Equal("250", ui.Get<TextBox>("tx_OverallRangeTo").Text);
                Assert.Equal("11:00", ui.Get<ComboBox>("cb_LunchBefore").SelectedItem);
                // SleepStartTo, which this test never changed, comes back as saved. Index 12 is
                // 06:00.
                Assert.Equal("06:00", ui.Get<ComboBox>("cb_SleepStartTo").SelectedItem);
            });
        }

        [Fact]
        public void IdViewRefusesNoUserABadEmailTimesOutOfOrderAndBadRanges()
        {
            Ui.Run(ui =>
            {
                ui.Click("myIDButton");
                // With no user chosen, the button only shows choiceUserID and the view stays
                // closed.
                Assert.Equal(new[] { ProfileSteps.Text(ui, "choiceUserID") }, ui.Messages);
                Assert.False(ui.Get<GroupBox>("MY_ID_SETTING").Visible);

                ProfileSteps.Fill(ui, "Ann", "Lee", "ann@example.com");
                ui.Click("button2");
                ProfileSteps.Choose(ui, 1);
                // Chart and print send a user without settings to the ID view first.
                foreach (string button in new[] { "myChartButton", "myPrintButton" })
                {
                    // The user is chosen again before each button, so each one starts from the
                    // same state.
                    ProfileSteps.Choose(ui, 1);
                    ui.Messages.Clear();
                    ui.Click(button);
                    Assert.Equal(new[] { ProfileSteps.Text(ui, "setIDFirst") }, ui.Messages);
                    Assert.True(ui.Get<GroupBox>("MY_ID_SETTING").Visible, button);
                }

                ProfileSteps.Ranges(ui, "80", "130", "100", "180", "70", "250");
                ProfileSteps.Times(ui);
                ui.Messages.Clear();
                ui.Get<TextBox>("tx_Email").Text = "ann-at-example";
                // A bad email is refused with mailError before any range or time is looked at.
                ui.Click("bt_UserSetSave");
                ui.Get<TextBox>("tx_Email").Text = "ann@example.com";
                // Index 14 is 07:00, which puts lunch before the breakfast slots, so the save is
                // refused with Time_Set.
                ui.Get<ComboBox>("cb_LunchBefore").SelectedIndex = 14;
                ui.Click("bt_UserSetSave");
                ui.Get<ComboBox>("cb_LunchBefore").SelectedIndex = 23;
                // Index 40, 20:00, puts EveningTo before Evening at index 41, 20:30, which is
                // refused as well.
                ui.Get<ComboBox>("cb_EveningTo").SelectedIndex = 40;
                ui.Click("bt_UserSetSave");
                ui.Get<ComboBox>("cb_EveningTo").SelectedIndex = 44;
                // An empty value, a lone dot, a to value below its from (90 against 100), and an
                // overall to equal to its from (70 and 70) each give Each_Meal.
                ui.Get<TextBox>("tx_AfterEachMealTo").Text = "";
                ui.Click("bt_UserSetSave");
                ui.Get<TextBox>("tx_AfterEachMealTo").Text = ".";
                ui.Click("bt_UserSetSave");
                ui.Get<TextBox>("tx_AfterEachMealTo").Text = "90";
                ui.Click("bt_UserSetSave");
                ui.Get<TextBox>("tx_AfterEachMealTo").Text = "180";
                ui.Get<TextBox>("tx_OverallRangeTo").Text = "70";
                ui.Click("bt_UserSetSave");

                string time = ProfileSteps.Text(ui, "Time_Set"), meal = ProfileSteps.Text(ui, "Each_Meal");
                // Seven saves give seven messages, one for each refusal, in the order they were
                // tried.
                Assert.Equal(new[] { ProfileSteps.Text(ui, "mailError"), time, time, meal, meal, meal, meal }, ui.Messages);
                Assert.Equal("0", ProfileSteps.One("select count(*) from USER_SET"));
                Assert.True(ui.Get<GroupBox>("MY_ID_SETTING").Visible);
            });
        }
    }
}
