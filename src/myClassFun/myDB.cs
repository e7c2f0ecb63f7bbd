/*
 * Creates and accesses one SQLite database file for the application. A caller first calls creatDB,
 * which builds the folder and file path into db_String and, only when that file does not yet
 * exist, creates it and adds tables whose column layouts are chosen by table name. Every other
 * public method reads db_String, opens a fresh connection for that one call, hands a command to
 * SQLiteHelper or runs its own DELETE, and then closes it, so no connection or transaction is
 * shared between calls. db_String is the only state, and it must be set before any read or write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;

namespace Diabetes_Management_APP.myClassFun
{
   

    /// <summary>
    /// An instance is tied to whichever file db_String names, so two instances can point at
    /// different database files.
    /// </summary>
    class myDB
    {
        /// <summary>
        /// Stays null until creatDB or the setter assigns it; every connection string in the class
        /// is built from it.
        /// </summary>
        private string db_String_;

        /// <summary>
        /// Setting this directly skips creating the directory and tables, which lets a caller point
        /// the instance at a database file that already exists.
        /// </summary>
        public string db_String
        {
            get { return db_String_; }
            set { db_String_ = value; }
        }

        /// <summary>
        /// Sets the path and then creates each listed table. Any exception from either step is
        /// caught and dropped, so after a failure db_String may be set while the file or some
        /// tables are absent. For example, ("C:\\data", "app.db", {"PROFILE_SET", "USER_SET"})
        /// leaves db_String as C:\data\app.db, with two tables in a new file.
        /// </summary>
        public void creatDB(string filePath, string db_Name, string[] myTableArray)
        {
            try
            {
                // This must run before iniDB, because iniDB reads db_String to find the file.
                iniDbName(filePath, db_Name);
                iniDB(myTableArray);


            }
            catch (Exception s)
            {
                string d = s.ToString();
            }
                
        }

        /// <summary>
        /// Single-table form of creatDB. An empty table name still creates the file but adds no
        /// table, because createTable skips empty names.
        /// </summary>
        public void creatDB(string filePath, string db_Name, string myTableArray)
        {
            try
            {
                iniDbName(filePath, db_Name);
                iniDB(myTableArray);
            }
            catch (Exception s)
            {
                string d = s.ToString();
            }
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders. If db_Name is a
        /// rooted path, Path.Combine returns db_Name alone and filePath is ignored.
        /// </summary>
        private void iniDbName(string filePath, string db_Name)
        {
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            db_String = Path.Combine(filePath, db_Name);
        }
        /// <summary>
        /// Does its work only when the database file is missing. For an existing file nothing
        /// happens, even if some listed tables are not in it, so adding a table to an existing
        /// database needs another route.
        /// </summary>
        private void iniDB(string[] myTableString)
        {
          
            try
            {
                if (!System.IO.File.Exists(db_String))
                {
                    // Opening a connection in TestConnection is what creates the empty file, since
                    // System.Data.SQLite creates a missing file on open by default. If the open
                    // fails, the method ends without creating anything.
                    if (TestConnection("data source=" + db_String))
                    {
                        using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
                        {
                            using (SQLiteCommand cmd = new SQLiteCommand())
                            {
                                cmd.Connection = conn;
                                conn.Open();
                                // One helper on one open connection serves all the tables in the
                                // loop.
                                SQLiteHelper sh = new SQLiteHelper(cmd);

                                // Each name is passed as a one-element array. Because the catch
                                // sits outside the loop, an exception on one table skips every
                                // table after it.
                                foreach (var tables in myTableString)
                                {
                                        createTable(sh, new string[] { tables });
                                        


                                }
                                    conn.Close();
                                
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception ends up here and is discarded, such as the NullReferenceException
                // that createTable raises for a null table name.
                int tet = 0;
            }
        }

        /// <summary>
        /// Single-table counterpart of the iniDB above, with the same rule that nothing happens
        /// when the file already exists.
        /// </summary>
        private void iniDB(string  TABLE_PROCESS_SET)
        {
            try
            {
                if (!System.IO.File.Exists(db_String))
                {
                    if (TestConnection("data source=" + db_String))
                    {
                        using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
                        {
                            using (SQLiteCommand cmd = new SQLiteCommand())
                            {
                                cmd.Connection = conn;
                                conn.Open();
                               SQLiteHelper sh = new SQLiteHelper(cmd);

                                createTable(sh, new string[] { TABLE_PROCESS_SET });
                                
                                conn.Close();
                            }
                        }
                    }


                }
            }
            catch (Exception NN)
            {
                int ss = 0;
            }
        }

        /// <summary>
        /// The parameter is a complete connection string, not a path, and it hides the db_String
        /// property inside this method.
        /// </summary>
        private bool TestConnection(string db_String)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(db_String))
                {
                    conn.Open();
                    conn.Close();
                }
                return true;
            }
            catch (Exception err)
            {
                // Any exception, such as an invalid path or a locked file, becomes false, and the
                // caller then skips table creation.
                return false;
            }

           

        }

        /// <summary>
        /// Opens and closes a connection to db_String without running any command. It has no catch,
        /// so a failed open throws to the caller.
        /// </summary>
        public void testDD(string tableName)
        {
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();


                    conn.Close();
                }
            }


        }
            

        private void createTable(SQLiteHelper sh,string[]  tableNames)
        {
            foreach (string tableName  in tableNames)
            {

                // Empty names are skipped. A null name throws here, because Length is read on
                // null.
                if (tableName.Length > 0)
                {

                    SQLiteTable tb = new SQLiteTable(tableName);

                    // The switch has no default case, so an unrecognised name reaches
                    // sh.CreateTable with no columns added.
                    switch (tableName)
                    {
                        case "PROFILE_SET":
                            // Only PROFILE_SET builds MY_PROFILE_INDEX with the longer
                            // SQLiteColumn constructor. The other tables declare a plain integer
                            // MY_PROFILE_INDEX, which is how their rows refer to a profile.
                            tb.Columns.Add(new SQLiteColumn("MY_PROFILE_INDEX", System.Data.SQLite.ColType.Integer, true, true, false, ""));
                            tb.Columns.Add(new SQLiteColumn("FirstName", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("LastName", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("HomePhone", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Mobile", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Email", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Birthday", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Weight", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Weight_Unit", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Gender_Unit", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Height", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Height_Unit", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Smoker_Unit", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("BloodGlucose_Unit", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Address", ColType.Text));                            
                            tb.Columns.Add(new SQLiteColumn("Frequent_Doing", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Frequent_Day", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Type", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("AddUserStatus", ColType.Text));
                            
                            break;
                        case "USER_SET":
                            // USER_SET stores each setting as a pair, X and XTo. The sample row in
                            // myHomeSqliteInfo fills the first three pairs with numeric range
                            // bounds and the rest with HH:mm start and end times.
                            tb.Columns.Add(new SQLiteColumn("MY_PROFILE_INDEX", System.Data.SQLite.ColType.Integer));
                            tb.Columns.Add(new SQLiteColumn("Name", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Phone", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Mobile", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Fax", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Email", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Hospital", ColType.Text));                            
                            tb.Columns.Add(new SQLiteColumn("Address", ColType.Text));



                            tb.Columns.Add(new SQLiteColumn("BeforEachMeal", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("BeforEachMealTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("AfterEachMeal", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("AfterEachMealTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("OverallRange", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("OverallRangeTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("SleepStart", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("SleepStartTo", ColType.Text));

                            tb.Columns.Add(new SQLiteColumn("BreakfastBefore", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("BreakfastBeforeTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("BreakfastAfter", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("BreakfastAfterTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("LunchBefore", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("LunchBeforeTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("LunchAfter", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("LunchAfterTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("DinnerBefore", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("DinnerBeforeTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("DinnerAfter", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("DinnerAfterTo", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("Evening", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("EveningTo", ColType.Text));


                            break;
                        case "SENSER_DATA_SET":
                            // TIME_TICK_INDEX is stored as text. DATE_TIME is the only DateTime
                            // column, and DATE and TIME repeat its parts as separate text fields.
                            tb.Columns.Add(new SQLiteColumn("TIME_TICK_INDEX", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("MY_PROFILE_INDEX", System.Data.SQLite.ColType.Integer));
                            tb.Columns.Add(new SQLiteColumn("DATE", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("TIME", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("DATE_TIME", ColType.DateTime));
                            tb.Columns.Add(new SQLiteColumn("VALUE", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("BloodGlucose_Unit", ColType.Text));
                            break;

                        case "DAILY_REPORT_DATA":
                            tb.Columns.Add(new SQLiteColumn("MY_PROFILE_INDEX", System.Data.SQLite.ColType.Integer));
                            tb.Columns.Add(new SQLiteColumn("DATE", ColType.Text));
                            tb.Columns.Add(new SQLiteColumn("MESSAGE_TXT", ColType.Text));                           
                            break;

                        case "LANGUAGE_SET":
                            tb.Columns.Add(new SQLiteColumn("MY_PROFILE_INDEX", System.Data.SQLite.ColType.Integer));
                            tb.Columns.Add(new SQLiteColumn("LANGUAGE", ColType.Text));
                            break;
                    }
                    // Runs for every non-empty name, whether or not the switch recognised it.
                    sh.CreateTable(tb);
                }
                
                
            }
        }

        /// <summary>
        /// Builds one sample row for a known table name and inserts it through insertData. Any
        /// other name leaves insertStatus false, so nothing is written. The PROFILE_SET row sets no
        /// MY_PROFILE_INDEX and leaves that value to the column definition, and the
        /// DAILY_REPORT_DATA row has no DATE.
        /// </summary>
        private void myHomeSqliteInfo(string TABLE_NAME)
        {
            Dictionary<string, object> kvParam = new Dictionary<string, object>();
            kvParam.Clear();



            bool insertStatus = false;

            switch (TABLE_NAME)
            {
                case "USER_SET":

                    insertStatus = true;
                    kvParam["MY_PROFILE_INDEX"] = 1;
                    kvParam["Name"] = "sample";
                    kvParam["Phone"] = "6585";
                    kvParam["Mobile"] = "67868";
                    kvParam["Fax"] = "86876";
                    kvParam["Email"] = "sample.user@mail.example";
                    kvParam["Hospital"] = "dfgdh";
                    kvParam["Address"] = "dhd";

                    kvParam["BeforEachMeal"] = "10";
                    kvParam["BeforEachMealTo"] = "100";
                    kvParam["AfterEachMeal"] = "10";
                    kvParam["AfterEachMealTo"] = "100";
                    kvParam["OverallRange"] = "10";
                    kvParam["OverallRangeTo"] = "100";
                    kvParam["SleepStart"] = "22:00";
                    kvParam["SleepStartTo"] = "06:00";
                    kvParam["BreakfastBefore"] = "06:00";
                    kvParam["BreakfastBeforeTo"] = "07:00";
                    kvParam["BreakfastAfter"] = "07:00";
                    kvParam["BreakfastAfterTo"] = "08:00";
                    kvParam["LunchBefore"] = "11:00";
                    kvParam["LunchBeforeTo"] = "13:00";
                    kvParam["LunchAfter"] = "13:00";
                    kvParam["LunchAfterTo"] = "14:00";
                    kvParam["DinnerBefore"] = "17:00";
                    kvParam["DinnerBeforeTo"] = "19:00";
                    kvParam["DinnerAfter"] = "19:00";
                    kvParam["DinnerAfterTo"] = "21:00";
                    kvParam["Evening"] = "21:00";
                    kvParam["EveningTo"] = "22:00";



                    break;
                case "PROFILE_SET":

                    insertStatus = true;
                    kvParam["FirstName"] = "sample";
                    kvParam["LastName"] = "Test1";
                    kvParam["HomePhone"] = "132";
                    kvParam["Mobile"] = "4";
                    kvParam["Email"] = "sample.user@mail.example";
                    kvParam["Birthday"] = "6";
                    kvParam["Weight"] = "7";
                    kvParam["Weight_Unit"] = "8";                   
                    kvParam["Height"] = "7";
                    kvParam["Height_Unit"] = "8";
                    kvParam["Gender_Unit"] = "10";
                    kvParam["Smoker_Unit"] = "12";
                    kvParam["BloodGlucose_Unit"] = "mg/dL";
                    kvParam["Address"] = "14";
                    kvParam["Frequent_Doing"] = "0 WK";
                    kvParam["Frequent_Day"] = "1";
                    kvParam["Type"] = "Type I Diabetes";
                    kvParam["AddUserStatus"] = "Home";

                    break;

                case "SENSER_DATA_SET":
                    insertStatus = true;
                    // The current local time as a count of 100-nanosecond ticks, written as a
                    // decimal string, so later rows get larger values.
                    kvParam["TIME_TICK_INDEX"] = System.DateTime.Now.Ticks.ToString();
                    kvParam["MY_PROFILE_INDEX"] = 1;
                    kvParam["DATE"] = "2017/4/5";
                    kvParam["TIME"] = "12:30";
                    // Convert.ToDateTime parses the text by the current culture's rules, so this
                    // line can throw under a culture that reads dates in a different order.
                    kvParam["DATE_TIME"] = Convert.ToDateTime("2017/4/5 12:30");
                    kvParam["VALUE"] = "130.77";
                    kvParam["BloodGlucose_Unit"] = "mg/dL";
                    break;

                case "DAILY_REPORT_DATA":
                    insertStatus = true;
                    kvParam["MY_PROFILE_INDEX"] = 1;
                    kvParam["MESSAGE_TXT"] = "NL";
                    break;
                case "LANGUAGE_SET":
                    insertStatus = true;
                    kvParam["MY_PROFILE_INDEX"] = 1;
                    kvParam["LANGUAGE"] = "EN";
                    break;
            }

            // Writes only when the switch matched one of the five table names.
            if (insertStatus)
                insertData(TABLE_NAME, kvParam);

        }


        /// <summary>
        /// Always adds a new row rather than changing one. uploadLanguage is the method that
        /// changes the language of existing rows.
        /// </summary>
        public void insertLanguage(string tableName,int ProfileIndex, string languageString)
        {
            Dictionary<string, object> kvParam = new Dictionary<string, object>();
            kvParam.Clear();
            kvParam["MY_PROFILE_INDEX"] = ProfileIndex;
            kvParam["LANGUAGE"] = languageString;
            insertData(tableName, kvParam);

        }

        /// <summary>
        /// Sets LANGUAGE in the rows whose MY_PROFILE_INDEX equals ProfileIndex. Its first
        /// parameter is the table name, passed through unchanged.
        /// </summary>
        public void uploadLanguage(string TABLE_LANGUAGE_SET, int ProfileIndex, string languageString)
        {
            Dictionary<string, object> kvParamUpdate = new Dictionary<string, object>();
            kvParamUpdate.Clear();
            kvParamUpdate["LANGUAGE"] = languageString;


            Dictionary<string, object> kvParamCondition = new Dictionary<string, object>();
            kvParamCondition["MY_PROFILE_INDEX"] = ProfileIndex;
            upLoadData(TABLE_LANGUAGE_SET, kvParamUpdate, kvParamCondition);
        }


        /// <summary>
        /// Writes to columns ITEM_NAME, ITEM_PHONE, ITEM_ADDRESS and MODIFY_TIME, so the target
        /// table must have these columns. None of the tables that createTable defines has them.
        /// </summary>
        public void insertInputData(string tableName, string inputITEM_NAME_string, string inputITEM_PHONE_string, string inputITEM_ADDRESS_richtxt)
        {
            Dictionary<string, object> kvParam = new Dictionary<string, object>();
            kvParam.Clear();

            kvParam["ITEM_NAME"] = inputITEM_NAME_string;
            kvParam["ITEM_PHONE"] = inputITEM_PHONE_string;
            kvParam["ITEM_ADDRESS"] = inputITEM_ADDRESS_richtxt;
            // Gives a 14-digit, 24-hour stamp, for example 5 minutes 9 seconds past 2 pm ends in
            // 140509, so stamps in this format sort in time order as plain text.
            kvParam["MODIFY_TIME"] = System.DateTime.Now.ToString("yyyyMMddHHmmss");

            insertData(tableName, kvParam);


        }

        // When inserting new data to database
        public void insertData(string tableName, Dictionary<string, object> dic)
        {

            // Nothing here catches exceptions, so a missing table or unknown column reaches the
            // caller.
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    SQLiteHelper sh = new SQLiteHelper(cmd);
                    sh.Insert(tableName, dic);

                    conn.Close();
                }
            }
        }


     //When taking data from database
        public DataTable selectData(string sql, Dictionary<string, object> dic)
        {

            // This empty table is returned only if it is not replaced; normally sh.Select's result
            // replaces it.
            DataTable dt = new DataTable();

            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    SQLiteHelper sh = new SQLiteHelper(cmd);
                    // Passes the SQL text and the values in dic to SQLiteHelper.Select. Any
                    // exception propagates to the caller.
                    dt = sh.Select(sql, dic);
                    conn.Close();
                }
            }


            return dt;
        }

        // Select all data from database
        public DataTable selectData(string sql)
        {

            DataTable dt = new DataTable();

            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    SQLiteHelper sh = new SQLiteHelper(cmd);
                    // Runs the SQL text as given, with no parameters.
                    dt = sh.Select(sql);
                    conn.Close();
                }
            }


            return dt;
        }

        /// <summary>
        /// Updates the rows where column name equals value. Whenever it returns, the result is
        /// true, because an exception from Update propagates before the return and the false branch
        /// never comes back to the caller.
        /// </summary>
        public bool upLoadData(string tableName, Dictionary<string, object> dicData, string name, object value)
        {
            bool update = false;
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    SQLiteHelper sh = new SQLiteHelper(cmd);
                    sh.Update(tableName, dicData, name, value);
                    conn.Close();
                    update = true;
                }
            }

            return update;
        }

        public void upLoadData(string tableName, Dictionary<string, object> dicData)
        {

            // A new, empty condition dictionary is passed to Update, so no row filter comes from
            // the caller.
            Dictionary<string, object> dicCondition = new Dictionary<string, object>();
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    SQLiteHelper sh = new SQLiteHelper(cmd);
                    sh.Update(tableName, dicData, dicCondition);
                    conn.Close();
                }
            }


        }

        /// <summary>
        /// The keys in dicData give the columns to set and their new values; dicCondition gives the
        /// column and value pairs that select the rows to update.
        /// </summary>
        public void upLoadData(string tableName, Dictionary<string, object> dicData, Dictionary<string, object> dicCondition)
        {
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    SQLiteHelper sh = new SQLiteHelper(cmd);
                    sh.Update(tableName, dicData, dicCondition);
                    conn.Close();
                }
            }


        }



        /// <summary>
        /// The condition is appended verbatim as SQL after WHERE, for example "MY_PROFILE_INDEX =
        /// 2". An empty condition leaves "DELETE FROM t WHERE ", which SQLite rejects at Prepare
        /// with a syntax error that reaches the caller.
        /// </summary>
        public void deleteData(string tableName, string  condition)
        {
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();

                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("DELETE FROM " + tableName);
                    strSql.Append(" WHERE ");

                    strSql.Append(condition);

                    cmd.CommandText = strSql.ToString();
                    cmd.Prepare();

                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }



        public int DeleteSeleteItem(string tableName, string colName, object colvalue)
        {
            int result = -1;
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {

                    cmd.CommandText = "DELETE FROM " + tableName + " WHERE " + colName + " = @V";
                    cmd.Prepare();
                    // The value is always bound as text, so an integer 3 is sent as "3". SQLite
                    // applies the column's numeric affinity to text when comparing, so it still
                    // matches an INTEGER column. A null colvalue throws here, outside the try.
                    cmd.Parameters.Add(new SQLiteParameter("@V", colvalue.ToString()));
                    try
                    {
                        result = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        string ddd = ex.ToString();
                    }
                }
                conn.Close();
            }
            return result;
        }

        public int DeleteLang(string tableName, string index)
        {
            int result = -1;
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + db_String + ";"))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "DELETE FROM " + tableName + " WHERE MY_PROFILE_INDEX = @I";
                    cmd.Prepare();
                    cmd.Parameters.Add(new SQLiteParameter("@I", index));
                    try
                    {
                        result = cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        int tet = 0;
                    }
                }
                conn.Close();
            }
            return result;
        }
        





    }
}
