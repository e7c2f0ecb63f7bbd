using System.Collections.Generic;
using System.Data.SQLite;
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
                List<string> tables = new List<string>();
                using (SQLiteConnection conn = new SQLiteConnection("data source=" + Ui.DbFile))
                {
                    conn.Open();
                    SQLiteCommand cmd = new SQLiteCommand("select name from sqlite_master where type='table'", conn);
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                        while (r.Read()) tables.Add(r.GetString(0));
                }
                foreach (string t in new[] { "PROFILE_SET", "USER_SET", "SENSER_DATA_SET", "DAILY_REPORT_DATA", "LANGUAGE_SET" })
                    Assert.Contains(t, tables);
                ComboBox users = ui.Get<ComboBox>("comboBox1");
                Assert.Equal("Add new user", users.Items[0]);
                // No profile yet: the profile view is where the user starts.
                Assert.True(ui.Get<GroupBox>("MY_PROFILE").Visible);
            });
        }
    }
}
