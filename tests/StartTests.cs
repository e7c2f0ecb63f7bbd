/*
 * Checks what Form1's first start does with no database: Ui.Run deletes the database file and
 * shows the form, then the test queries sqlite_master for the five expected tables and checks the
 * user list and which view is shown first.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadCreatesTheDatabaseAndTheUserList()
        {
            Ui.Run(ui =>
            {
                List<string> tables = CalendarTests.Rows("select name from sqlite_master where type='table'");
                foreach (string t in new[] { "PROFILE_SET", "USER_SET", "SENSER_DATA_SET", "DAILY_REPORT_DATA", "LANGUAGE_SET" })
                    Assert.Contains(t, tables);
                ComboBox users = ui.Get<ComboBox>("comboBox1");
                // Index 0 holds the entry for adding a user, ahead of any user names.
                Assert.Equal("Add new user", users.Items[0]);
                // No profile yet: the profile view is where the user starts.
                Assert.True(ui.Get<GroupBox>("MY_PROFILE").Visible);
            });
        }
    }
}
