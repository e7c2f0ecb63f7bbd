/*
 * Moves diabetes-app profile data between the form's controls and database tables through
 * myDB_temp, using the shared sqliteIndfo collection as the parameter bag for every query, insert
 * and upload. Profile rows are found by FirstName and LastName when loading or adding, and
 * rewritten by MY_PROFILE_INDEX when saving; a per-profile settings table holds glucose ranges and
 * daily time slots. Every helper clears and refills sqliteIndfo, so a nested call wipes what its
 * caller put there, and callers fill the collection only after their nested queries have run. When
 * the chosen blood glucose unit differs from the stored one, saved ranges are converted between
 * mg/dL and mmol/L with a factor of 18.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Diabetes_Management_APP.myClassFun;
namespace Diabetes_Management_APP
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 更新 血壓計 的 記錄
        /// </summary>
        private bool UpdateSensorData(int mySelectProfileIndex ,string myTableName)
        {
            // Writes the form's profile fields over the profile's rows in myTableName and returns
            // the result of the last upLoadData call; it stays false when the index is -1 or no
            // row matches.
            bool resultInsert = false;
            // -1 means no profile is selected, so nothing is read or written.
            if (mySelectProfileIndex != -1)
            {
                DataTable ProcessInfo = getProcessUploadInfo(mySelectProfileIndex.ToString() , myTableName);
                // The row itself is not read; the loop only decides how many times the same values
                // are uploaded, which is zero when the profile has no row in this table.
                foreach (DataRow DR in ProcessInfo.Rows)
                {
                    // Clearing drops the query parameter left by getProcessUploadInfo, so
                    // upLoadData receives only the columns set below.
                    sqliteIndfo.Clear();
                    sqliteIndfo["FirstName"] = tx_FirstName.Text;
                    sqliteIndfo["LastName"] = tx_LastName.Text;
                    sqliteIndfo["HomePhone"] = tx_HomePhone.Text;
                    sqliteIndfo["Mobile"] = tx_Mobile.Text;
                    sqliteIndfo["Email"] = tx_Email.Text;
                    // Birthday is stored as yyyy/MM/dd text, which the profile loader later parses
                    // back with Convert.ToDateTime.
                    sqliteIndfo["Birthday"] = dateTimePicker1.Value.ToString("yyyy/MM/dd");
                    sqliteIndfo["Address"] = tx_Address.Text;
                    sqliteIndfo["Weight"] = tx_Weight.Text;
                    // Unit columns take their values from myDbSetting, not from the form's
                    // controls.
                    sqliteIndfo["Weight_Unit"] = myDbSetting.Weight_Unit;
                    sqliteIndfo["Height"] = tx_Height.Text;
                    sqliteIndfo["Height_Unit"] = myDbSetting.Height_Unit;
                    sqliteIndfo["Gender_Unit"] = myDbSetting.Gender_Unit;
                    sqliteIndfo["Smoker_Unit"] = myDbSetting.Smoker_Unit;
                    sqliteIndfo["BloodGlucose_Unit"] = myDbSetting.BloodGlucose_Unit;
                    // Combo positions are saved as index strings, -1 when nothing is selected, and
                    // the loader turns them back into positions through string2Int.
                    sqliteIndfo["Frequent_Doing"] = cb_Frequent_Doing.SelectedIndex.ToString();
                    sqliteIndfo["Frequent_Day"] = cb_Frequent_Day.SelectedIndex.ToString();
                    sqliteIndfo["Type"] = cb_Type.SelectedIndex;
                    // cb_AddUserStatus must have a selected item, because SelectedItem.ToString()
                    // is called on it.
                    sqliteIndfo["AddUserStatus"] = cb_AddUserStatus.SelectedItem.ToString();
                    // MY_PROFILE_INDEX and the profile index are passed as the key column and
                    // value for the upload.
                    resultInsert = myDB_temp.upLoadData(myTableName, sqliteIndfo, "MY_PROFILE_INDEX", mySelectProfileIndex);
                }
            }
            return resultInsert;
        }

        /// <summary>
        /// Same upload as UpdateSensorData, but each matching row's stored BloodGlucose_Unit is
        /// first compared with the current setting; when they differ and a user-set row exists, the
        /// saved glucose ranges are converted to the new unit before the unit column is
        /// overwritten.
        /// </summary>
        private bool UpdateProcessData(int mySelectProfileIndex,string myTableName)
        {
            bool IsSameUnite = false;
            bool resultInsert = false;
            string DBBloodGlucose_Unit = string.Empty;
            if (mySelectProfileIndex != -1)
            {
                DataTable ProcessInfo = getProcessUploadInfo(mySelectProfileIndex.ToString(), myTableName);
               
                foreach (DataRow DR in ProcessInfo.Rows)
                {
                    DBBloodGlucose_Unit = DR["BloodGlucose_Unit"].ToString();
                    // The setting is upper-cased while Contains is case-sensitive, so the stored
                    // unit counts as the same only when it appears in that upper-case text; an
                    // empty stored unit always counts as the same, since every string contains the
                    // empty string.
                    IsSameUnite = myDbSetting.BloodGlucose_Unit.ToUpper().Contains(DBBloodGlucose_Unit);
                    if(!IsSameUnite)
                    {
                     // This lookup and UpdateAboutMyRange both clear sqliteIndfo, which is why the
                     // collection is refilled only after them.
                     DataTable SetInfo = getProcessUploadInfo(mySelectProfileIndex.ToString(), myDbSetting.TABLE_USER_SET);
                     if (SetInfo.Rows.Count>0)
                     {
                         // Arguments are the old stored unit, then the new setting;
                         // UpdateAboutMyRange converts from the first to the second.
                         UpdateAboutMyRange(mySelectProfileIndex.ToString(),DBBloodGlucose_Unit, myDbSetting.BloodGlucose_Unit);
                     }
                    }
                    sqliteIndfo.Clear();
                    sqliteIndfo["FirstName"] =  tx_FirstName.Text;
                    sqliteIndfo["LastName"] =  tx_LastName.Text;
                    sqliteIndfo["HomePhone"] =  tx_HomePhone.Text;
                    sqliteIndfo["Mobile"] =  tx_Mobile.Text;
                    sqliteIndfo["Email"] =  tx_Email.Text;
                    sqliteIndfo["Birthday"] =  dateTimePicker1.Value.ToString("yyyy/MM/dd");
                    sqliteIndfo["Address"] =  tx_Address.Text;
                    sqliteIndfo["Weight"] =  tx_Weight.Text;
                    sqliteIndfo["Weight_Unit"] =  myDbSetting.Weight_Unit;
                    sqliteIndfo["Height"] =  tx_Height.Text;
                    sqliteIndfo["Height_Unit"] =  myDbSetting.Height_Unit;
                    sqliteIndfo["Gender_Unit"] =  myDbSetting.Gender_Unit;
                    sqliteIndfo["Smoker_Unit"] =  myDbSetting.Smoker_Unit;
                    sqliteIndfo["BloodGlucose_Unit"] =  myDbSetting.BloodGlucose_Unit;
                    sqliteIndfo["Frequent_Doing"] =  cb_Frequent_Doing.SelectedIndex.ToString();
                    sqliteIndfo["Frequent_Day"] =  cb_Frequent_Day.SelectedIndex.ToString();
                    sqliteIndfo["Type"] =  cb_Type.SelectedIndex;
                    sqliteIndfo["AddUserStatus"] =  cb_AddUserStatus.SelectedItem.ToString();
                    // Each matching row triggers the same upload, and only the last result is
                    // returned.
                    resultInsert = myDB_temp.upLoadData(myTableName, sqliteIndfo, "MY_PROFILE_INDEX", mySelectProfileIndex);
                }
            }
            return resultInsert;
        }

       /// <summary>
       /// Rewrites the six glucose range columns of the profile's TABLE_USER_SET row in a new unit
       /// and returns the upload result, or false when that row is missing.
       /// </summary>
       private bool UpdateAboutMyRange(string mySelectProfileIndex, string mySetBloodGlucose_Unit, string mySelectBloodGlucose_Unit)
        {
            
            bool resultInsert = false;

            DataTable SetInfo = getProcessUploadInfo(mySelectProfileIndex, myDbSetting.TABLE_USER_SET);
             if (SetInfo.Rows.Count>0)
             {
                 string BeforEachMeal = double2String(SetInfo.Rows[0]["BeforEachMeal"].ToString(), mySelectBloodGlucose_Unit, mySetBloodGlucose_Unit);
                 string BeforEachMealTo = double2String(SetInfo.Rows[0]["BeforEachMealTo"].ToString(), mySelectBloodGlucose_Unit, mySetBloodGlucose_Unit);
                 string AfterEachMeal = double2String(SetInfo.Rows[0]["AfterEachMeal"].ToString(), mySelectBloodGlucose_Unit, mySetBloodGlucose_Unit);
                 string AfterEachMealTo = double2String(SetInfo.Rows[0]["AfterEachMealTo"].ToString(), mySelectBloodGlucose_Unit, mySetBloodGlucose_Unit);
                 string OverallRange = double2String(SetInfo.Rows[0]["OverallRange"].ToString(), mySelectBloodGlucose_Unit, mySetBloodGlucose_Unit);
                 string OverallRangeTo = double2String(SetInfo.Rows[0]["OverallRangeTo"].ToString(), mySelectBloodGlucose_Unit, mySetBloodGlucose_Unit);
                 // The collection is cleared only after all six values are read, so the upload
                 // carries just these range columns.
                 sqliteIndfo.Clear();
                 sqliteIndfo["BeforEachMeal"] = BeforEachMeal;
                 sqliteIndfo["BeforEachMealTo"] = BeforEachMealTo;
                 sqliteIndfo["AfterEachMeal"] = AfterEachMeal;
                 sqliteIndfo["AfterEachMealTo"] = AfterEachMealTo;
                 sqliteIndfo["OverallRange"] = OverallRange;
                 sqliteIndfo["OverallRangeTo"] = OverallRangeTo;
                 resultInsert = myDB_temp.upLoadData(myDbSetting.TABLE_USER_SET, sqliteIndfo, "MY_PROFILE_INDEX", mySelectProfileIndex);
             }
            return resultInsert;
        }

        /// <summary>
        /// Refreshes each of the profile's rows in myTableName, copying contact columns from its
        /// TABLE_PROFILE_SET record and range and time-slot columns from the form; returns the last
        /// upload result, or false when the index is -1 or no row exists. The table comes first
        /// here, the reverse of the sensor and process updaters.
        /// </summary>
        private bool UpdateUserSetingData(string myTableName,int mySelectProfileIndex)
        {
            bool resultInsert = false;
            if (mySelectProfileIndex != -1)
            {
                DataTable UserSetInfo = getProcessUploadInfo(mySelectProfileIndex.ToString(), myTableName);
                sqliteIndfo.Clear();
                // The key goes in without an @ prefix here, while getProcessUploadInfo and
                // getSensorDataSet use @MY_PROFILE_INDEX; both forms are passed to the same
                // selectData.
                sqliteIndfo["MY_PROFILE_INDEX"] = mySelectProfileIndex;

                // The profile record is read once before the loop, and its first row supplies the
                // contact values for every upload.
                DataTable ds = myDB_temp.selectData("select * from " + myDbSetting.TABLE_PROFILE_SET +
                       " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo); 

                foreach (DataRow DR in UserSetInfo.Rows)
                {
                    // Each upload starts from a collection holding only MY_PROFILE_INDEX plus the
                    // columns set below.
                    sqliteIndfo.Clear();
                    sqliteIndfo["MY_PROFILE_INDEX"] = mySelectProfileIndex;
                    sqliteIndfo["Name"] = ds.Rows[0]["FirstName"].ToString();
                    sqliteIndfo["Phone"] = ds.Rows[0]["HomePhone"].ToString();
                    sqliteIndfo["Mobile"] = ds.Rows[0]["Mobile"].ToString();
                    sqliteIndfo["Fax"] = ds.Rows[0]["Mobile"].ToString();
                    sqliteIndfo["Email"] = ds.Rows[0]["Email"].ToString();
                    sqliteIndfo["Hospital"] = ds.Rows[0]["Address"].ToString();
                    sqliteIndfo["Address"] = ds.Rows[0]["Address"].ToString();

                    // Range boxes are saved as raw text, in whatever unit the form currently
                    // shows.
                    sqliteIndfo["BeforEachMeal"] = tx_BeforEachMeal.Text;
                    sqliteIndfo["BeforEachMealTo"] = tx_BeforEachMealTo.Text;
                    sqliteIndfo["AfterEachMeal"] = tx_AfterEachMeal.Text;
                    sqliteIndfo["AfterEachMealTo"] = tx_AfterEachMealTo.Text;
                    sqliteIndfo["OverallRange"] = tx_OverallRange.Text;
                    sqliteIndfo["OverallRangeTo"] = tx_OverallRangeTo.Text;
                    // Every time-slot combo box needs a selected item, since
                    // SelectedItem.ToString() is called on each one.
                    sqliteIndfo["SleepStart"] = cb_SleepStart.SelectedItem.ToString();
                    sqliteIndfo["SleepStartTo"] = cb_SleepStartTo.SelectedItem.ToString();
                    sqliteIndfo["BreakfastBefore"] = cb_BreakfastBefore.SelectedItem.ToString();
                    sqliteIndfo["BreakfastBeforeTo"] = cb_BreakfastBeforeTo.SelectedItem.ToString();
                    sqliteIndfo["BreakfastAfter"] = cb_BreakfastAfter.SelectedItem.ToString();
                    sqliteIndfo["BreakfastAfterTo"] = cb_BreakfastAfterTo.SelectedItem.ToString();
                    sqliteIndfo["LunchBefore"] = cb_LunchBefore.SelectedItem.ToString();
                    sqliteIndfo["LunchBeforeTo"] = cb_LunchBeforeTo.SelectedItem.ToString();
                    sqliteIndfo["LunchAfter"] = cb_LunchAfter.SelectedItem.ToString();
                    sqliteIndfo["LunchAfterTo"] = cb_LunchAfterTo.SelectedItem.ToString();
                    sqliteIndfo["DinnerBefore"] = cb_DinnerBefore.SelectedItem.ToString();
                    sqliteIndfo["DinnerBeforeTo"] = cb_DinnerBeforeTo.SelectedItem.ToString();
                    sqliteIndfo["DinnerAfter"] = cb_DinnerAfter.SelectedItem.ToString();
                    sqliteIndfo["DinnerAfterTo"] = cb_DinnerAfterTo.SelectedItem.ToString();
                    sqliteIndfo["Evening"] = cb_Evening.SelectedItem.ToString();
                    sqliteIndfo["EveningTo"] = cb_EveningTo.SelectedItem.ToString();
                    resultInsert = myDB_temp.upLoadData(myTableName, sqliteIndfo, "MY_PROFILE_INDEX", mySelectProfileIndex);
                }
            }
            return resultInsert;
        }

        /// <summary>
        /// Process is another name for Sensor
        /// 
        /// 取得 血壓計 設定資料
        /// </summary>
        private DataTable getProcessUploadInfo(string tempSelectIndex ,string TABLE_PROCESS_SET)
        {
            // Returns every row of the given table for one profile index, or null when selectData
            // throws, because the exception is caught and dropped.
            DataTable dataTable = null;
            try
            {


                // Clearing first discards whatever a caller had put in the shared collection, so
                // callers build their own values only after calling this.
                sqliteIndfo.Clear();
                ////設定搜尋 的 參數
                sqliteIndfo["@MY_PROFILE_INDEX"] = tempSelectIndex;

                // The table name is joined into the SQL text, while the index goes in as a
                // parameter.
                dataTable = myDB_temp.selectData("select * from " + TABLE_PROCESS_SET +
                    " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
            }
            catch (Exception)
            {

            }
            return dataTable;

        }

        /// <summary>
        /// 判斷是不是同一筆資料
        /// </summary>
        private bool getSensorDataSet(string tempSelectIndex, string DATE, string TIME, string TABLE_PROCESS_SET)
        {

            // Reports whether the table already holds a row for this profile with the same DATE
            // and TIME; false when none match or the query throws.
            DataTable dataTable = null;
            bool resultsensorData = false;
            try
            {

                sqliteIndfo.Clear();
                ////設定搜尋 的 參數
                sqliteIndfo["@MY_PROFILE_INDEX"] = tempSelectIndex;
                // DATE and TIME must be in the same text form as the stored values, because the
                // query compares them for equality.
                sqliteIndfo["DATE"] = DATE;
                sqliteIndfo["TIME"] = TIME;

                dataTable = myDB_temp.selectData("select * from " + TABLE_PROCESS_SET
                    + " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX AND DATE=@DATE AND TIME=@TIME;", sqliteIndfo);

                // Any count above zero means the entry already exists, however many rows match.
                if (dataTable.Rows.Count > 0)
                {
                 resultsensorData = true;
                }

            }
            catch (Exception)
            {

            }

            return resultsensorData;
        }

        /// <summary>
        /// Profile
        /// 更新 combox
        /// </summary>
        private void resetCombox(string TABLE_NAME, bool inLanguageEN , int ProfileIndex)
        {

            // Reads every row with no filter; the shared collection is passed as it stands, and
            // the query has no placeholders for it.
            DataTable dataTable = myDB_temp.selectData("select * from " + TABLE_NAME + ";", sqliteIndfo);
            if (dataTable.Rows.Count > 0)
            {
                // The list is rebuilt only when the table has rows; with an empty table the combo
                // box keeps its old items and selection.
                comboBox1.Items.Clear();
                comboBox1.Items.Add((comboxAddUser));
                foreach (DataRow DR in dataTable.Rows)
                {
                    // Entries take the form FirstName_LastName after the add-user entry at
                    // position 0, so the profile at row position n sits at combo index n+1, and
                    // the profile loader splits this text on the underscore.
                    comboBox1.Items.Add(DR["FirstName"] + "_" + DR["LastName"]);
                }
                // The selection comes from the myUseProfileIndex field, which must lie between 0
                // and the number of rows or the assignment throws ArgumentOutOfRangeException.
                comboBox1.SelectedIndex=myUseProfileIndex;
            }
            else
            {
                
            }
        }

        private void getFirstName_byMY_PROFILE_INDEX(string TABLE_NAME, bool inLanguageEN)
        {

            // Rebuilds comboBox1 from all rows and always leaves the add-user entry selected, even
            // when the table is empty.
            DataTable dataTable = myDB_temp.selectData("select * from " + TABLE_NAME + ";", sqliteIndfo);
            comboBox1.Items.Clear();
            comboBox1.Items.Add((comboxAddUser));
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataRow DR in dataTable.Rows)
                {
                    comboBox1.Items.Add(DR["FirstName"] + "_" + DR["LastName"]);
                }
                
            }
            else
            {
                
            }
            // Index 0 is the add-user entry; Update then makes the control repaint at once.
            comboBox1.SelectedIndex = 0;
            comboBox1.Update();

        }

        private bool getMySetting_byMY_PROFILE_INDEX(string TABLE_NAME, int MY_PROFILE_INDEX)
        {
            // Either refreshes the profile's existing settings rows or, when checksUserSetIndex
            // returns false, inserts a fresh settings row from the form; returns the update
            // result, or true after an insert.
            bool resultgetSetting = false;
            resultgetSetting = checksUserSetIndex(TABLE_NAME, MY_PROFILE_INDEX.ToString());
            if (resultgetSetting == true)
            {
                resultgetSetting = UpdateUserSetingData(TABLE_NAME, MY_PROFILE_INDEX);
    
            }
            else
            {   
                // A new settings row starts with empty contact columns; UpdateUserSetingData is
                // the path that copies them from the profile record.
                sqliteIndfo.Clear();
                sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
                sqliteIndfo["Name"] = "";
                sqliteIndfo["Phone"] = "";
                sqliteIndfo["Mobile"] = "";
                sqliteIndfo["Fax"] = "";
                sqliteIndfo["Email"] = "";
                sqliteIndfo["Hospital"] = "";
                sqliteIndfo["Address"]="";

                sqliteIndfo["BeforEachMeal"] = tx_BeforEachMeal.Text;
                sqliteIndfo["BeforEachMealTo"] =tx_BeforEachMealTo.Text;
                sqliteIndfo["AfterEachMeal"] = tx_AfterEachMeal.Text;
                sqliteIndfo["AfterEachMealTo"] = tx_AfterEachMealTo.Text;
                sqliteIndfo["OverallRange"] = tx_OverallRange.Text;
                sqliteIndfo["OverallRangeTo"] = tx_OverallRangeTo.Text;
                // As in UpdateUserSetingData, each time-slot combo box must have a selection.
                sqliteIndfo["SleepStart"] = cb_SleepStart.SelectedItem.ToString();
                sqliteIndfo["SleepStartTo"] = cb_SleepStartTo.SelectedItem.ToString();
                sqliteIndfo["BreakfastBefore"] = cb_BreakfastBefore.SelectedItem.ToString();
                sqliteIndfo["BreakfastBeforeTo"] = cb_BreakfastBeforeTo.SelectedItem.ToString();
                sqliteIndfo["BreakfastAfter"] = cb_BreakfastAfter.SelectedItem.ToString();
                sqliteIndfo["BreakfastAfterTo"] = cb_BreakfastAfterTo.SelectedItem.ToString();
                sqliteIndfo["LunchBefore"] = cb_LunchBefore.SelectedItem.ToString();
                sqliteIndfo["LunchBeforeTo"] = cb_LunchBeforeTo.SelectedItem.ToString();
                sqliteIndfo["LunchAfter"] = cb_LunchAfter.SelectedItem.ToString();
                sqliteIndfo["LunchAfterTo"] = cb_LunchAfterTo.SelectedItem.ToString();
                sqliteIndfo["DinnerBefore"] = cb_DinnerBefore.SelectedItem.ToString();
                sqliteIndfo["DinnerBeforeTo"] = cb_DinnerBeforeTo.SelectedItem.ToString();
                sqliteIndfo["DinnerAfter"] = cb_DinnerAfter.SelectedItem.ToString();
                sqliteIndfo["DinnerAfterTo"] = cb_DinnerAfterTo.SelectedItem.ToString();
                sqliteIndfo["Evening"] = cb_Evening.SelectedItem.ToString();
                sqliteIndfo["EveningTo"] = cb_EveningTo.SelectedItem.ToString();
               
                myDB_temp.insertData(TABLE_NAME, sqliteIndfo);
                // True is set after the insert call, whatever that call returns.
                resultgetSetting = true;
            }
            return resultgetSetting;
        }
        private void getSelectNameToViewer_AfterSave()
        {
            // After a save, selects the entry for the name in the form; FindString takes the first
            // item that begins with the text, ignoring case, and a result of -1 leaves the
            // selection unchanged.
            int resultIndex = comboBox1.FindString(tx_FirstName.Text + "_" + tx_LastName.Text);
            if (resultIndex > -1)
            {
                comboBox1.SelectedIndex = resultIndex;
            }
        }

        private bool getSelectName_byMY_PROFILE_INDEX(string TABLE_NAME,int myUseProfileIndex)
        {
            // Adds a new profile only when no row already has the same FirstName and LastName;
            // returns true after the insert and false after showing the duplicate message.
            bool resultInsert = false;

            sqliteIndfo.Clear();
            sqliteIndfo["FirstName"] = tx_FirstName.Text;
            sqliteIndfo["LastName"] = tx_LastName.Text;
            DataTable result = myDB_temp.selectData("select * from " + TABLE_NAME +
         " where  FirstName = @FirstName AND LastName=@LastName ;", sqliteIndfo);

            if (result.Rows.Count > 0)
            {

                // A duplicate name shows the sameID text and nothing is written.
                MessageBox.Show(sameID);
            }
            else
            {
                // FirstName and LastName stay in the collection from the lookup, so the insert
                // includes them without setting them again.
                sqliteIndfo["HomePhone"] = tx_HomePhone.Text;
                sqliteIndfo["Mobile"] = tx_Mobile.Text;
                sqliteIndfo["Email"] = tx_Email.Text;
                sqliteIndfo["Birthday"] = dateTimePicker1.Value.ToString("yyyy/MM/dd");
                sqliteIndfo["Address"] = tx_Address.Text;
                sqliteIndfo["Weight"] = tx_Weight.Text;
                sqliteIndfo["Weight_Unit"] = myDbSetting.Weight_Unit;
                sqliteIndfo["Height"] = tx_Height.Text;
                sqliteIndfo["Height_Unit"] = myDbSetting.Height_Unit;
                sqliteIndfo["Gender_Unit"] = myDbSetting.Gender_Unit;
                sqliteIndfo["Smoker_Unit"] = myDbSetting.Smoker_Unit;
                sqliteIndfo["BloodGlucose_Unit"] = myDbSetting.BloodGlucose_Unit;
                sqliteIndfo["Frequent_Doing"] = cb_Frequent_Doing.SelectedIndex.ToString();
                sqliteIndfo["Frequent_Day"] = cb_Frequent_Day.SelectedIndex.ToString();
                sqliteIndfo["Type"] = cb_Type.SelectedIndex;
                sqliteIndfo["AddUserStatus"] = cb_AddUserStatus.SelectedItem.ToString();
                        resultInsert = true;
                        myDB_temp.insertData(TABLE_NAME, sqliteIndfo);
            }

            return resultInsert;
        }


        /// <summary>
        /// profile
        /// </summary>
        private void getSelectName_byMY_PROFILE_INDEX(string TABLE_NAME, string TABLE_USER_SET,string selectName, ref int myProfileIndex,ref string BloodGlucose_Unit)
        {

            // Loads the profile picked in the combo box into the form: the name is split into
            // first and last, the profile row fills the contact, unit and combo controls, and the
            // settings row for the found index fills the range boxes and time slots. Outputs are
            // reset first, so an empty name or a missing profile leaves myProfileIndex at 0 and
            // BloodGlucose_Unit empty.
            myProfileIndex = 0;
            BloodGlucose_Unit = "";
            sqliteIndfo.Clear();
            if (selectName.Length > 0)
            {
                // selectName must hold an underscore: "First_Last" splits into First and Last, a
                // name without one gives a single part and temp[1] throws, and with extra
                // underscores only the first two parts are used.
                string[] temp = selectName.Trim().Split('_');
                sqliteIndfo["FirstName"] = temp[0];
                sqliteIndfo["LastName"] = temp[1];
                DataTable ds = myDB_temp.selectData("select * from " + TABLE_NAME +
                    " where  FirstName = @FirstName AND LastName=@LastName ;", sqliteIndfo);
                
                // With no match the controls keep their old values.
                if (ds.Rows.Count > 0)
                {

                   

                        tx_FirstName.Text = ds.Rows[0]["FirstName"].ToString();
                        tx_LastName.Text =ds.Rows[0]["LastName"].ToString();
                        tx_HomePhone.Text =ds.Rows[0]["HomePhone"].ToString();
                        tx_Mobile.Text =ds.Rows[0]["Mobile"].ToString();
                        tx_Email.Text =ds.Rows[0]["Email"].ToString();
                        // Convert.ToDateTime parses under the current culture, reading the
                        // yyyy/MM/dd text the save methods write.
                        dateTimePicker1.Value = Convert.ToDateTime(ds.Rows[0]["Birthday"].ToString());
                        tx_Address.Text = ds.Rows[0]["Address"].ToString();
                        // Each unit radio pair below is set by one text test: only the exact
                        // stored text checks the first button, and any other value, empty
                        // included, checks the second.
                        tx_Weight.Text =ds.Rows[0]["Weight"].ToString();
                        //Weight_Unit
                        if (ds.Rows[0]["Weight_Unit"].ToString()== "pound")
                        {
                            rb_Weight1.Checked = true;
                        }
                        else
                        {
                            rb_Weight2.Checked = true;
                        }
                        tx_Height.Text =ds.Rows[0]["Height"].ToString();
                        //Height_Unit
                        if ( ds.Rows[0]["Height_Unit"].ToString()== "inch")
                        {
                            rb_Height1.Checked = true;
                        }
                        else
                        {
                            rb_Height2.Checked = true;
                        }
                        //Gender_Unit
                        if (ds.Rows[0]["Gender_Unit"].ToString() == "Male")
                        {
                            rb_Gender1.Checked = true;
                        }
                        else
                        {
                            rb_Gender2.Checked = true;
                        }
                        //smoker
                        if (ds.Rows[0]["Smoker_Unit"].ToString()== "No")
                        {
                            rb_Smoker1.Checked = true;
                        }
                        else
                        {
                            rb_Smoker2.Checked = true;
                        }
                        //Smoker_Unit
                        if (ds.Rows[0]["Smoker_Unit"].ToString() == "No")
                        {
                            rb_Smoker1.Checked = true;
                        }
                        else
                        {
                            rb_Smoker2.Checked = true;
                        }

                        // The stored unit is handed back through the ref parameter and compared
                        // ignoring case; anything other than mg/dL checks the second glucose
                        // button.
                        BloodGlucose_Unit = ds.Rows[0]["BloodGlucose_Unit"].ToString();
                        if (BloodGlucose_Unit.ToUpper() == "mg/dL".ToUpper())
                        {
                            rb_BG1.Checked = true;
                        }
                        else
                        {
                            rb_BG2.Checked = true;
                        }

                        // Combo positions were saved as index strings; an empty cell gives 0 and
                        // string2Int turns unparsable text into 0, so "2" selects the third item
                        // and "x" the first. The value must be below the item count, or the
                        // assignment throws.
                        string tempFrequent_Doing = ds.Rows[0]["Frequent_Doing"].ToString();
                        int tempFrequent_Doing_INT = 0;
                        if (tempFrequent_Doing.Length > 0)
                            tempFrequent_Doing_INT =
                                string2Int(ds.Rows[0]["Frequent_Doing"].ToString());
                        cb_Frequent_Doing.SelectedIndex = tempFrequent_Doing_INT;

                        tempFrequent_Doing = ds.Rows[0]["Frequent_Day"].ToString();
                        tempFrequent_Doing_INT = 0;
                        if (tempFrequent_Doing.Length > 0)
                            tempFrequent_Doing_INT =
                                string2Int(ds.Rows[0]["Frequent_Day"].ToString());
                        cb_Frequent_Day.SelectedIndex = tempFrequent_Doing_INT;

                        tempFrequent_Doing = ds.Rows[0]["Type"].ToString();
                        tempFrequent_Doing_INT = 0;
                        if (tempFrequent_Doing.Length > 0)
                            tempFrequent_Doing_INT =
                                string2Int(ds.Rows[0]["Type"].ToString());
                        cb_Type.SelectedIndex = tempFrequent_Doing_INT;

                        // FindString returns -1 when no item begins with the stored text, which
                        // leaves the combo box with no selection.
                        cb_AddUserStatus.SelectedIndex = cb_AddUserStatus.FindString(ds.Rows[0]["AddUserStatus"].ToString());


                    // This index links the profile to its settings row and is handed back to the
                    // caller.
                    myProfileIndex = Convert.ToInt32(ds.Rows[0]["MY_PROFILE_INDEX"]);
                   
                }

                // The settings query runs even when no profile matched, then using index 0.
                sqliteIndfo.Clear();
                sqliteIndfo["MY_PROFILE_INDEX"] = myProfileIndex;
                ds = myDB_temp.selectData("select * from " + TABLE_USER_SET + 
                   " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
                if (ds.Rows.Count > 0)
                {
                    // Range values are shown as stored, in the unit they were last saved or
                    // converted to.
                    tx_BeforEachMeal.Text = ds.Rows[0]["BeforEachMeal"].ToString();
                    tx_BeforEachMealTo.Text = ds.Rows[0]["BeforEachMealTo"].ToString();
                    tx_AfterEachMeal.Text = ds.Rows[0]["AfterEachMeal"].ToString();
                    tx_AfterEachMealTo.Text = ds.Rows[0]["AfterEachMealTo"].ToString();
                    tx_OverallRange.Text = ds.Rows[0]["OverallRange"].ToString();
                    tx_OverallRangeTo.Text = ds.Rows[0]["OverallRangeTo"].ToString();
                    // Time slots are restored by prefix search; a stored value that no item begins
                    // with clears the selection.
                    cb_SleepStart.SelectedIndex = cb_SleepStart.FindString(ds.Rows[0]["SleepStart"].ToString());
                    cb_SleepStartTo.SelectedIndex = cb_SleepStartTo.FindString(ds.Rows[0]["SleepStartTo"].ToString());
                    cb_BreakfastBefore.SelectedIndex = cb_BreakfastBefore.FindString(ds.Rows[0]["BreakfastBefore"].ToString());
                    cb_BreakfastBeforeTo.SelectedIndex = cb_BreakfastBeforeTo.FindString(ds.Rows[0]["BreakfastBeforeTo"].ToString());
                    cb_BreakfastAfter.SelectedIndex = cb_BreakfastAfter.FindString(ds.Rows[0]["BreakfastAfter"].ToString());
                    cb_BreakfastAfterTo.SelectedIndex = cb_BreakfastAfterTo.FindString(ds.Rows[0]["BreakfastAfterTo"].ToString());
                    cb_LunchBefore.SelectedIndex = cb_LunchBefore.FindString(ds.Rows[0]["LunchBefore"].ToString());
                    cb_LunchBeforeTo.SelectedIndex = cb_LunchBeforeTo.FindString(ds.Rows[0]["LunchBeforeTo"].ToString());
                    cb_LunchAfter.SelectedIndex = cb_LunchAfter.FindString(ds.Rows[0]["LunchAfter"].ToString());
                    cb_LunchAfterTo.SelectedIndex = cb_LunchAfterTo.FindString(ds.Rows[0]["LunchAfterTo"].ToString());
                    cb_DinnerBefore.SelectedIndex = cb_DinnerBefore.FindString(ds.Rows[0]["DinnerBefore"].ToString());
                    cb_DinnerBeforeTo.SelectedIndex = cb_DinnerBeforeTo.FindString(ds.Rows[0]["DinnerBeforeTo"].ToString());
                    cb_DinnerAfter.SelectedIndex = cb_DinnerAfter.FindString(ds.Rows[0]["DinnerAfter"].ToString());
                    cb_DinnerAfterTo.SelectedIndex = cb_DinnerAfterTo.FindString(ds.Rows[0]["DinnerAfterTo"].ToString());
                    cb_Evening.SelectedIndex = cb_Evening.FindString(ds.Rows[0]["Evening"].ToString());
                    cb_EveningTo.SelectedIndex = cb_EveningTo.FindString(ds.Rows[0]["EveningTo"].ToString());

                }
            }

        }

        /// <summary>
        /// PROFILE 
        /// 控件 設定
        /// </summary>
        private int string2Int(string inputString)
        {
            // Returns the parsed integer, or 0 for null, empty or non-numeric text; "3" gives 3,
            // while "3.5" and "abc" give 0.
            int tempInt = 0;
            if (Int32.TryParse(inputString, out tempInt))
            {

            
            }
            else
            {
                tempInt = 0;
            }

            return tempInt;
        }
        //string2Double
        private string double2String(string inputValue, string setBloodGlucose_Unit, string BloodGlucose_Unit)
        {
            // Converts a glucose reading held as text from the unit in the third argument to the
            // unit in the second and returns text: mmol/L to mg/dL multiplies by 18 and rounds to
            // a whole number, and mg/dL to mmol/L divides by 18 and keeps one decimal. Any unit
            // other than mg/dL, compared ignoring case, is treated as mmol/L.
            string tempDouble = string.Empty;

            if (setBloodGlucose_Unit.ToUpper() == "mg/dL".ToUpper())
            {//選mg/dL
                if (BloodGlucose_Unit.ToUpper() == "mg/dL".ToUpper())
                {
                    // Same-unit values are only parsed and reprinted, which drops formatting such
                    // as trailing zeros: "126.0" comes back as "126".
                    tempDouble = Convert.ToDouble(inputValue).ToString();
                }
                else
                {//mmol/L
                    // Example: 6.1 mmol/L gives 109.8, rounded to "110".
                    tempDouble = Math.Round(Convert.ToDouble(inputValue) * 18, 0).ToString();
                }
            }
            else
            {//選mmol/L
                if (BloodGlucose_Unit.ToUpper() == "mg/dL".ToUpper())
                {
                    // Example: 100 mg/dL gives 5.555..., rounded to "5.6"; Math.Round rounds exact
                    // halves to even, and ToString follows the current culture's decimal
                    // separator.
                    tempDouble = Math.Round(Convert.ToDouble(inputValue) / 18, 1).ToString(); 
                }
                else
                {//mmol/L
                    tempDouble = Convert.ToDouble(inputValue).ToString();
                }
            }

            return tempDouble;
        }


        //string2Double
        private double senserValue2Double(string inputValue, string setBloodGlucose_Unit, string BloodGlucose_Unit)
        {
            // Same conversion as double2String, but it returns the number itself, so the same-unit
            // branches give the parsed value without rounding; for example 99 mg/dL read in mmol/L
            // gives 5.5.
            double  tempDouble=0;

            if (setBloodGlucose_Unit.ToUpper() == "mg/dL".ToUpper())
            {//選mg/dL
                if (BloodGlucose_Unit.ToUpper() == "mg/dL".ToUpper())
                {
                    tempDouble = Convert.ToDouble(inputValue);
                }
                else
                {//mmol/L
                    tempDouble = Math.Round(Convert.ToDouble(inputValue) * 18, 0);
                }
            }
            else
            {//選mmol/L
                if (BloodGlucose_Unit.ToUpper() == "mg/dL".ToUpper())
                {
                    tempDouble = Math.Round(Convert.ToDouble(inputValue) / 18, 1);
                }
                else
                {//mmol/L
                    tempDouble = Convert.ToDouble(inputValue);
                }
            }

            return tempDouble;
        }

    
    }
}
