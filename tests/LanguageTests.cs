/*
 * Tests that a language switch reaches every view of the main form and lasts only as long as it
 * should. AssertFrench reads the form's captions, the first list entry, a message string and the
 * language flags the views carry, and compares them with one language or the other. The first test
 * uses the profile buttons, which write LANGUAGE_SET for the chosen profile, and then starts the
 * app again to see the choice come back. The second test uses the radio buttons, which change only
 * the running session and leave an open day report intact.
 */
using System;
using System.Windows.Forms;
using Diabetes_Management;
using Diabetes_Management_APP.myClassFun;
using Xunit;

namespace Tests
{
    public class LanguageTests
    {
        // The texts, captions and flags every view takes from the language.
        static void AssertFrench(Ui ui, bool french)
        {
            Assert.Equal(french ? "Langue: Français" : "Language: English", ui.Form.Text);
            Assert.Equal(french ? "Sauvegarder" : "Save", ui.Get<Button>("button2").Text);
            Assert.Equal(french ? "Prénom(*)" : "First name(*)", ui.Get<TextBox>("textBox6").Text);
            Assert.Equal(french ? "Ajouter un utilisateur" : "Add new user", ui.Get<ComboBox>("comboBox1").Items[0]);
            Assert.Equal(french ? "Veuillez choisir un utilisateur ou en ajouter un nouveau." : "Pls choice an user or add a new one.",
                ui.Get<string>("choiceUserID"));
            // Each of these buttons holds its own isLanguage_EN, so a view that missed the switch
            // would show up here even when the form's captions are right.
            foreach (string button in new[] { "myCalendarButton", "myPrintButton", "myButtonCheck1" })
                Assert.Equal(!french, ui.Get<myButtonCheck>(button).isLanguage_EN);
            Assert.Equal(!french, ui.Get<Calendar.NET.Calendar>("calendar1")._isLanguageEN);
            // The flag is read from the type rather than from an instance, so it holds whatever
            // the last switch in this process set.
            Assert.Equal(!french, MY_PrintDGV.isLanguageEN);
            Assert.Equal(french, ui.Get<RadioButton>("radioButton2").Checked);
        }

        [Fact]
        public void ProfileLanguageButtonsSwitchAndSaveForTheChosenUser()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Anna", "mg/dL");
                Patient.Add(ui, "Marc", "mg/dL");
                CalendarTests.Choose(ui, "Anna_Moreau");
                ui.Click("myProfileButton");
                // These selections are made before the switch, so the test can later see the same
                // indexes shown with French item texts.
                ui.Get<ComboBox>("cb_Frequent_Doing").SelectedIndex = 2;
                ui.Get<ComboBox>("cb_Frequent_Day").SelectedIndex = 6;
                ui.Get<ComboBox>("cb_Type").SelectedIndex = 2;

                // Only the chosen profile's row turns to NL. Row 2, for the other user, stays EN.
                ui.Click("mBC_changePL");
                Assert.Equal(new[] { "1|NL", "2|EN" }, CalendarTests.Rows("select * from LANGUAGE_SET order by 1"));
                AssertFrench(ui, true);
                // The switch reloads texts without dropping the user chosen in comboBox1.
                Assert.Equal("Anna_Moreau", ui.Get<ComboBox>("comboBox1").SelectedItem);
                Assert.Equal("3-5 par wk", ui.Get<ComboBox>("cb_Frequent_Doing").SelectedItem);
                Assert.Equal("6 ou plus", ui.Get<ComboBox>("cb_Frequent_Day").SelectedItem);
                Assert.Equal("Gestationnel", ui.Get<ComboBox>("cb_Type").SelectedItem);

                // Each user's saved language comes back when that user is chosen.
                CalendarTests.Choose(ui, "Marc_Moreau");
                AssertFrench(ui, false);
                CalendarTests.Choose(ui, "Anna_Moreau");
                AssertFrench(ui, true);
                ui.Click("myProfileButton");
                ui.Click("mBC_changEN");
                // mBC_changEN writes EN back into row 1, and the form goes back to English.
                Assert.Equal(new[] { "1|EN", "2|EN" }, CalendarTests.Rows("select * from LANGUAGE_SET order by 1"));
                AssertFrench(ui, false);
                // Switching back just before the run ends leaves row 1 at NL, and the second run
                // depends on that.
                ui.Click("mBC_changePL");
            });
            // The next start, with profiles saved, lists them and brings Anna's French back.
            Ui.Run(ui =>
            {
                // Until a user is chosen, the form starts in English whatever LANGUAGE_SET holds.
                AssertFrench(ui, false);
                CalendarTests.Choose(ui, "Anna_Moreau");
                AssertFrench(ui, true);
            }, true);
        }

        [Fact]
        public void RadioButtonsSwitchTheSessionOnlyAndKeepAnOpenDayReport()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Anna", "mg/dL");
                DateTime day = new DateTime(2024, 3, 10);
                Patient.Reading(ui, day.AddHours(8), "120", "mg/dL");
                CalendarTests.OpenDay(ui, day);
                // The note is typed but not saved, so the switch below has to keep unsaved text.
                ui.Get<RichTextBox>("rb_DailyMessage").Text = "typed";

                // Unlike mBC_changePL, this radio button changes the language without writing
                // LANGUAGE_SET, as the next asserts show.
                ui.Click("radioButton2");
                AssertFrench(ui, true);
                Assert.Equal(new[] { "1|EN" }, CalendarTests.Rows("select * from LANGUAGE_SET"));
                // The report keeps its day (the key of its note), its figures and the note being typed.
                Assert.Equal("2024/03/10", ui.Get<GroupBox>("lb_Print_SB").Text);
                // Only the label is translated. The figure and the unit stay as they were read.
                Assert.Equal("Moyenne: 120 mg/dL", ui.Get<TextBox>("tx_Daily_Avg").Text);
                Assert.Equal("typed", ui.Get<RichTextBox>("rb_DailyMessage").Text);
                ui.Click("bt_DailySave");
                // The row is profile 1, the day the group box showed, and the note. This shows
                // that saving after the switch still uses the day kept in the caption.
                Assert.Equal(new[] { "1|2024/03/10|typed" }, CalendarTests.Rows("select * from DAILY_REPORT_DATA"));

                ui.Click("radioButton1");
                AssertFrench(ui, false);
                // Going back to English leaves the table untouched as well.
                Assert.Equal(new[] { "1|EN" }, CalendarTests.Rows("select * from LANGUAGE_SET"));
            });
        }
    }
}
