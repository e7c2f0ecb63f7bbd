/*
 * Turns glucose-meter replies into stored readings and drives the profile, settings, calendar and
 * daily-report views of the main window. Serial data enters through DisplayText or one of the two
 * DisplayMyStringArray parsers. Each one rebuilds every record as date, time and value text,
 * parses it with Convert.ToDateTime and passes it to UpdateSensorData, which updates or inserts
 * one sensor row. After a successful download the meter panels close and a queued
 * getSelectValue_byMY_PROFILE_INDEX call refills the calendar. The query methods share the
 * sqliteIndfo parameter dictionary and clear it before filling it. ProfileIndex names the selected
 * profile, with 0 meaning none, and cbEvenCase keeps it, the language and the user list in step.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Calendar.NET;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UsbLibrary;
using Diabetes_Management_APP.myClassFun;

namespace Diabetes_Management_APP
{
    public partial class Form1 : Form
    {
        #region LISTVIW_PrintSelect selectItem function
        /// <summary>
        /// Parses the 9600-baud GALROVIK reply, where each entry is one byte as decimal text. Entries 3
        /// and 4 give the record count, and records start at entry 6, dataLen entries apart.
        /// dataLen is the length of saveRS232_Data capped at 11. All records are sliced before any
        /// is written, so an array too short for the count throws in Array.Copy and nothing is
        /// stored.
        /// </summary>
        private void DisplayMyStringArray9600_GALROVIK(string[] stringValue)
        {
            // ReplaceString1 and ReplaceString2 hold the date and time pieces of the record being
            // handled. They are declared outside the try so the outer error message can show the
            // last pieces built.
            string ReplaceString1 = "";
            string ReplaceString2 = "";
            string testString = "";
            // Becomes true once any record has been passed to UpdateSensorData. Only then do the
            // completion message and the calendar reload run.
            bool syncSuccess = false;
            string statusText = "";
            int recordCount = 0;
            // 將文字分段做處理,每組做何合併,最後寫入資料庫.
            int dataLen = saveRS232_Data.Length > 11 ? 11 : saveRS232_Data.Length;
            string[] testStrings;
            try
            {
                // A reply of six entries or fewer holds no record and is ignored. isShowMeterFlag
                // keeps whatever value it had.
                if (stringValue.Length > 6)
                {
                    //首先算出資料量.
                    recordCount = System.Convert.ToInt32(stringValue[3] + stringValue[4], 10);
                    // string 陣列型態, 11組資料為一組
                    List<string> showString2 = new List<string>();
                    string showString = "";
                    for (int i = 0; i < recordCount; i++)
                    {
                        testStrings = new string[dataLen];
                        // Record i starts at entry 6 + dataLen * i. With dataLen 11, record 0
                        // starts at 6, record 1 at 17 and record 2 at 28.
                        Array.Copy(stringValue, 6 + dataLen * i, testStrings, 0, dataLen);
                        // 取出符合分組的測試資料
                        showString = string.Empty;
                        testString = "-1";
                        // The loop leaves at j == 5, so only entries 0 to 6 of the record copy are
                        // read, whatever the length of stringValue.
                        for (int j = 0; j < stringValue.Length; j++)
                        {
                            if (j == 0)
                            {
                                // Entry 0 is a year within the century. "24" becomes "2024 ".
                                showString += (2000 + System.Convert.ToInt32(testStrings[j], 10)).ToString() + " ";
                                continue;
                            }
                            else if (j == 5)
                            {
                                // The reading is entry 5 times 256 plus entry 6. For example, "1"
                                // and "44" give 300. Rounding a whole number leaves it unchanged.
                                // Entry 6 is read here, so each record copy must hold at least
                                // seven entries.
                                testString = (Math.Round((double)(System.Convert.ToInt32(testStrings[j]) * 256 + System.Convert.ToInt32(testStrings[j + 1])), 1).ToString());
                                showString += testString;
                                // Each record becomes one line such as "2024 5 17 8 30 300": year,
                                // month, day, hour, minute and reading.
                                showString2.Add(showString);
                                break;
                            }
                            showString += System.Convert.ToInt32(testStrings[j], 10).ToString() + " ";
                        }
                    }
                    foreach (string c in showString2)
                    {
                        // The last token is the reading, so the loop below stops one short of it.
                        // Tokens 0 to 2 build "2024/5/17/" and tokens 3 and 4 build "8:30:".
                        testStrings = c.Trim().Split(' ');
                        ReplaceString1 = "";
                        ReplaceString2 = "";
                        for (int i = 0; i < (testStrings.Length - 1); i++)
                        {
                            if (i < 3)
                            {
                                ReplaceString1 += testStrings[i] + "/";
                            }
                            else if (i >= 3 && i < 5)
                            {
                                ReplaceString2 += testStrings[i] + ":";
                                }
                        }
                        try
                        {
                            DateTime checkT = new DateTime();
                            // The trailing separators are cut, and "2024/5/17 8:30" is parsed with
                            // the current culture.
                            checkT = System.Convert.ToDateTime(
                                            ReplaceString1.Substring(0, ReplaceString1.Length - 1) + " " +
                                            ReplaceString2.Substring(0, ReplaceString2.Length - 1));
                            // The parsed time is rewritten in a fixed layout, such as "2024/05/17"
                            // and "08:30". This is the DATE text that calendar1_DayClicked later
                            // matches.
                            String NEW_DATE = checkT.ToString("yyyy/MM/dd");
                            String NEW_TIME = checkT.ToString("HH:mm");
                            if (true)
                            {
                                testString = testStrings[testStrings.Length - 1];
                                // DATE_TIME is rebuilt from the minute-level text, so its seconds
                                // are zero. This makes the TIME_TICK_INDEX key in UpdateSensorData
                                // the same for readings in the same minute.
                                DateTime DATE_TIME = System.Convert.ToDateTime(NEW_DATE + " " + NEW_TIME);
                                this.UpdateSensorData(ProfileIndex, NEW_DATE, NEW_TIME, DATE_TIME, testString,
                                                            myDbSetting.TABLE_SENSER_DATA_SET, "mg/dL");
                                syncSuccess = true;
                            }
                        }
                        catch (Exception UnknownException)
                        {
                            // A failed parse or write drops only this record. The loop goes on
                            // with the next record.
                            MessageBox.Show("Date Time invalid! The data will be dropped!\n" + ReplaceString1 + ReplaceString2, "ERROR");
                        }
                    }

                    if (syncSuccess)
                    {
                        // The chained assignment sets isShowMeterFlag to false and hides both the
                        // picture and the connect panel.
                        pictureBox1.Visible = pl_connectMeter.Visible = isShowMeterFlag = false;
                        // Repaints the form now, so the hidden panels are gone before the modal
                        // message box blocks the thread.
                        this.Update();
                        // BeginInvoke queues the calendar reload on the UI thread, to run after
                        // this handler returns.
                        this.BeginInvoke(
                            new loadValueFromDB(getSelectValue_byMY_PROFILE_INDEX),
                            new Object[] { myDbSetting.TABLE_SENSER_DATA_SET, ProfileIndex });

                        statusText = syncSuccess ? Success : Failure;
                        timer1.Stop();
                        // Frame 1 of the meter GIF replaces frame 0, which is set at load.
                        pictureBox2.Image = gifImage.GetFrame(1);
                        pb_connectMeter.Visible = false;
                        pl_connectMeter.Visible = false;
                        calendar1.Visible = true;

                        MessageBox.Show
                        (
                            Download_Status + statusText, string.Empty, MessageBoxButtons.OK
                        );
                    }
                    // The flag is cleared even when no record was stored. In that case no message
                    // is shown.
                    isShowMeterFlag = false;
                }
            }
            catch (Exception UnknownException)
            {
                // The message also shows the last date and time text built, which helps to find
                // the record that failed.
                MessageBox.Show("error:" + UnknownException.ToString() + ". >>" + ReplaceString1 + " and " + ReplaceString2);
            }
        }
        private void DisplayMyStringArray19200(string[] stringValue)
        {
            string ReplaceString1 = "";
            string ReplaceString2 = "";
            string ReplaceString3 = "";
            string testString = "";
            bool syncSuccess = false;
            string statusText = "";
            // All records are decoded into these lines before any is written. A decoding exception
            // therefore reaches the outer catch before anything is stored.
            List<string> testString3 = new List<string>();


            //完整作法偉從第一筆開始到筆數的位置,資料包.
            UInt16 n_ChecksData_len = 0;
            // n_ChecksData_len is how many records to read. n_PresentData_len is the slot where
            // reading starts, and getNowPosition advances from it.
            UInt16 n_PresentData_len = 0;
            // readStatus is 1 for the OKP layout and 2 for the OK9P layout. It stays 0 for any
            // other reply length.
            int readStatus = 0;
            int readState = 1;
            int now_yearsPosition = 0;
            int getNowPosition = 0;

            try
            {
                // The reply length picks the layout. Any other length leaves both counts at 0, so
                // the loop reads nothing and no message appears.
                if (stringValue.Length == (int)OKP_DESC.OKP_TOTALSIZE)
                {
                    readStatus = 1;
                    // The counts come from the raw bytes in saveRS232_byte, and stringValue is
                    // used only for its length. Each count is one byte here, so it ranges from 0
                    // to 255.
                    n_ChecksData_len = saveRS232_byte[(int)OKP_DESC.CN_OFFSET];
                    n_PresentData_len = saveRS232_byte[(int)OKP_DESC.OG_OFFSET];
                    getNowPosition = n_PresentData_len;
                }
                else if (stringValue.Length == (int)OK9Pplus_DESC.OK9P_TOTALSIZE)
                {
                    readStatus = 2;
                    // Both counts are two bytes with the low byte first. For example, 0x2C then
                    // 0x01 gives 44 + 1 * 256 = 300.
                    n_ChecksData_len = (UInt16)(saveRS232_byte[(int)OK9Pplus_DESC.CN_OFFSET] + saveRS232_byte[(int)OK9Pplus_DESC.CN_OFFSET + 1] * 256);
                    n_PresentData_len = (UInt16)(saveRS232_byte[(int)OK9Pplus_DESC.OG_OFFSET] + saveRS232_byte[(int)OK9Pplus_DESC.OG_OFFSET + 1] * 256);
                    getNowPosition = n_PresentData_len;
                }
                // readState runs from 1 to n_ChecksData_len, so exactly that many records are
                // read. A count of 0 reads none.
                while (readState <= n_ChecksData_len)
                {
                    testString = string.Empty;
                    #region 當前資料的位置, now_yearsPosition
                    if (readStatus == 1)
                    {
                        // The record address is MEM_BEGIN plus the slot times OKP_MEM_LEN. The
                        // post-increment moves the next pass to the following slot.
                        now_yearsPosition = (int)OKP_DESC.MEM_BEGIN + (int)OKP_DESC.OKP_MEM_LEN * (getNowPosition++);
                        // An address past MEM_END is moved back by the fixed amount and rebased on
                        // MEM_BEGIN, so reading continues from the start of the record area.
                        if (now_yearsPosition > (int)OKP_DESC.MEM_END)
                        {
                            now_yearsPosition = now_yearsPosition - 744 + (int)OKP_DESC.MEM_BEGIN;
                        }
                    }
                    else if (readStatus == 2)
                    {
                        // Uses the same slot arithmetic as the OKP layout, with the OK9P record
                        // length and bounds.
                        now_yearsPosition = (int)OK9Pplus_DESC.MEM_BEGIN + (int)OK9Pplus_DESC.OK9P_MEM_LEN * (getNowPosition++);
                        if (now_yearsPosition > (int)OK9Pplus_DESC.MEM_END)
                        {
                            now_yearsPosition = now_yearsPosition - 3024 + (int)OK9Pplus_DESC.MEM_BEGIN;
                        }
                    }
                    #endregion

                    // In byte 0, the low seven bits are the year within the century and the top
                    // bit is the PM flag. For example, 0x98 gives year 24 with pmFlag 1.
                    UInt16 year = (UInt16)(saveRS232_byte[now_yearsPosition + 0] & 127);
                    UInt16 pmFlag = (UInt16)((saveRS232_byte[now_yearsPosition + 0] & 128) >> 7);
                    // Byte 1 packs two nibbles. 0x5C gives 5 from its high nibble and 12 from its
                    // low nibble.
                    UInt16 month = (UInt16)((saveRS232_byte[now_yearsPosition + 1] & 240) >> 4);
                    UInt16 day = (UInt16)(saveRS232_byte[now_yearsPosition + 1] & 15);
                    Byte hour = saveRS232_byte[now_yearsPosition + 2];
                    Byte minute = saveRS232_byte[now_yearsPosition + 3];
                    // Bytes 4 and 5 hold the reading with the high byte first, the opposite order
                    // from the counts. For example, 0x01 then 0x2C gives 300.
                    UInt16 value = (UInt16)(
                                                (saveRS232_byte[now_yearsPosition + 4] << 8) +
                                                saveRS232_byte[now_yearsPosition + 5]
                                           );
                    if (value < (int)GLUCOSE_VAL.LO) value = 0;    // below LO 20 is stored as 0
                    if (value > (int)GLUCOSE_VAL.HI) value = 601; // HI readings are stored as 601
                   
                    // "D2" keeps two digits, so year 5 becomes "2005" rather than "205".
                    testString = testString + "20" + year.ToString("D2") + " ";
                    testString = testString + Convert.ToString(month) + " ";
                    testString = testString + Convert.ToString(hour) + " ";
                    testString = testString + Convert.ToString(day) + " ";
                    testString = testString + Convert.ToString(minute) + " ";
                    // The AM or PM marker lets Convert.ToDateTime read the hour as a 12-hour
                    // value.
                    if (pmFlag == 0) testString += "AM ";
                    else testString += "PM ";
                    testString = testString + Convert.ToString(value);
                    testString3.Add(testString);
                    readState++;
                }
                foreach (string ss in testString3)
                {
                    // The last token is the reading. Tokens 0 to 2 go to the date, 3 and 4 to the
                    // time, and token 5, the marker, to ReplaceString3.
                    string[] s_C = ss.Trim().Split(' ');
                    ReplaceString1 = "";
                    ReplaceString2 = "";
                    ReplaceString3 = "";
                    for (int i = 0; i < (s_C.Length - 1); i++)
                    {
                        if (i < 3)
                        {
                            ReplaceString1 = ReplaceString1 + s_C[i] + "/";
                        }
                        else if (i >= 3 && i < 5)
                        {
                            ReplaceString2 = ReplaceString2 + s_C[i] + ":";
                        }
                        else
                        {
                            ReplaceString3 = s_C[i];
                        }
                    }
                    try
                    {
                        DateTime checkT = new DateTime();
                        // The marker is parsed together with the time. For example, "8:30 PM"
                        // becomes 20:30, which is stored as "20:30".
                        checkT = System.Convert.ToDateTime(
                                        ReplaceString1.Substring(0, ReplaceString1.Length - 1) + " " +
                                        ReplaceString2.Substring(0, ReplaceString2.Length - 1) + " " +
                                        ReplaceString3);
                        String NEW_DATE = checkT.ToString("yyyy/MM/dd");
                        String NEW_TIME = checkT.ToString("HH:mm");
                        if (true)
                        {
                            testString = s_C[s_C.Length - 1];
                            DateTime DATE_TIME = System.Convert.ToDateTime(NEW_DATE + " " + NEW_TIME);
                            this.UpdateSensorData(ProfileIndex, NEW_DATE, NEW_TIME, DATE_TIME, testString,
                                                        myDbSetting.TABLE_SENSER_DATA_SET, "mg/dL");
                            syncSuccess = true;
                        }
                    }
                    catch (Exception UnknownException)
                    {
                        // Only this record is dropped. Debug.Print writes to the debug output only
                        // in builds with DEBUG defined.
                        MessageBox.Show("Date Time invalid! The data will be dropped.\n" + ReplaceString1 + ReplaceString2, "ERROR");
                        Debug.Print("Droped:" + ReplaceString1 + ReplaceString2);
                    }
                }

                if (syncSuccess)
                {
                    pictureBox1.Visible = pl_connectMeter.Visible = isShowMeterFlag = false;
                    this.Update();
                    this.BeginInvoke(
                        new loadValueFromDB(getSelectValue_byMY_PROFILE_INDEX),
                        new Object[] { myDbSetting.TABLE_SENSER_DATA_SET, ProfileIndex });

                    statusText = syncSuccess ? Success : Failure;
                    timer1.Stop();
                    pictureBox2.Image = gifImage.GetFrame(1);
                    pb_connectMeter.Visible = false;
                    pl_connectMeter.Visible = false;
                    calendar1.Visible = true;

                    MessageBox.Show
                    (
                        Download_Status + statusText, string.Empty, MessageBoxButtons.OK
                    );
                }
                // The flag is cleared even when nothing was stored, but the completion message
                // appears only after a successful write.
                isShowMeterFlag = false;
            }
            catch (Exception UnknownException)
            {
                // An error here ends the whole download. Records are written only in the second
                // loop, so rows stored before the error stay.
                MessageBox.Show("error:\n" + UnknownException.ToString());
            }
        }

        /* HEX方式回應Text bar 的顯示 */
        private void DisplayText(byte[] buffer)
        {
            List<string> tokenizer = new List<string>();
            // Becomes true after the first stored row. It decides whether the calendar reloads and
            // whether the status reads Success or Failure.
            bool isData = false;
            // The whole buffer becomes hex text for the tokenizer of whichever port is open, and
            // the 1200-baud port is checked first. There is no per-record catch here. Any
            // exception ends the remaining tokens with an error message, and rows written before it
            // stay.
            string receivedValue = myRS232.ByteArrayToHexString(buffer);

            #region Get Parse Data about (1200/9600/And Galrovik?)
            try
            {
                string ReplaceString1 = "";
                string ReplaceString2 = "";
                string ReplaceString3 = "";
                string ReplaceString5 = "";

                if (myRS232.comport1200.IsOpen)
                {
                    // The 1200-baud tokens are space-separated, with the same layout as the 19200
                    // lines: three date parts, two time parts, the AM or PM marker and the
                    // reading.
                    tokenizer = myRS232.stringToValueBaud1200(receivedValue.Trim());
                    foreach (string a in tokenizer)
                    {
                        string[] Test = a.Trim().Split(' ');
                        ReplaceString1 = "";
                        ReplaceString2 = "";
                        ReplaceString3 = "";

                        for (int i = 0; i < (Test.Length - 1); i++)
                        {
                            if (i < 3)
                            {
                                ReplaceString1 = ReplaceString1 + Test[i] + "/";
                            }
                            else if (i >= 3 && i < 5)
                            {
                                ReplaceString2 = ReplaceString2 + Test[i] + ":";
                            }
                            else
                            {
                                ReplaceString3 = Test[i];
                            }
                        }

                        //按年月日排列
                        DateTime checkT = new DateTime();

                        // The marker in ReplaceString3 makes the parse read a 12-hour time.
                        checkT = System.Convert.ToDateTime(
                                        ReplaceString1.Substring(0, ReplaceString1.Length - 1) + " " +
                                        ReplaceString2.Substring(0, ReplaceString2.Length - 1) + " " + ReplaceString3);
                        String NEW_DATE = checkT.ToString("yyyy/MM/dd");
                        String NEW_TIME = checkT.ToString("HH:mm");

                        // The reading is the last token. It is stored with the fixed unit "mg/dL".
                        ReplaceString5 = Test[Test.Length - 1];
                        DateTime DATE_TIME = System.Convert.ToDateTime(NEW_DATE + " " + NEW_TIME);

                        this.UpdateSensorData(ProfileIndex, NEW_DATE, NEW_TIME, DATE_TIME, ReplaceString5,
                                                    myDbSetting.TABLE_SENSER_DATA_SET, "mg/dL");
                        isData = true;
                    }
                    if (isData)
                    {
                        this.BeginInvoke(
                        new loadValueFromDB(getSelectValue_byMY_PROFILE_INDEX),
                        new Object[] { myDbSetting.TABLE_SENSER_DATA_SET, ProfileIndex });
                    }
                    // In this branch the flag is always cleared, so the completion message always
                    // appears. It shows Failure when no token was stored.
                    isShowMeterFlag = false;
                }
                else if (myRS232.comport9600.IsOpen)
                {
                    // The 9600-baud tokens are comma-separated, and field 0 is skipped.
                    tokenizer = myRS232.stringToValueBaud9600(receivedValue.Trim());
                    foreach (string a in tokenizer)
                    {
                        string[] Test = a.Trim().Split(',');
                        ReplaceString1 = "";
                        ReplaceString2 = "";

                        // For example, "X,2024,5,17,8,30,120,mg/dL" gives the date "2024/5/17",
                        // the time "8:30", the reading 120 and the unit "mg/dL". Fields after 7
                        // overwrite the unit, so the last one wins.
                        for (int i = 1; i < Test.Length; i++)
                        {
                            if (i <= 3)
                            {
                                ReplaceString1 = ReplaceString1 + Test[i] + "/";
                            }
                            else if (i > 3 && i <= 5)
                            {
                                ReplaceString2 = ReplaceString2 + Test[i] + ":";
                            }
                            else if (i == 6)
                            {
                                // ReplaceString5 and ReplaceString3 are not reset for each token,
                                // so a token with no field 6 or 7 reuses the previous token's
                                // reading or unit.
                                ReplaceString5 = Test[i];
                            }
                            else
                            {
                                ReplaceString3 = Test[i];
                            }
                        }
                        ////按年月日排列
                        DateTime checkT = new DateTime();
                        checkT = System.Convert.ToDateTime(
                                        ReplaceString1.Substring(0, ReplaceString1.Length - 1) + " " +
                                        ReplaceString2.Substring(0, ReplaceString2.Length - 1));
                        String NEW_DATE = checkT.ToString("yyyy/MM/dd");
                        String NEW_TIME = checkT.ToString("HH:mm");

                        DateTime DATE_TIME = System.Convert.ToDateTime(NEW_DATE + " " + NEW_TIME);
                        // Here the unit comes from the reply itself. The other paths pass "mg/dL".
                        this.UpdateSensorData(ProfileIndex, NEW_DATE, NEW_TIME, DATE_TIME, ReplaceString5,
                                                    myDbSetting.TABLE_SENSER_DATA_SET, ReplaceString3);
                        isData = true;
                    }
                    if (isData)
                    {
                        this.BeginInvoke(
                        new loadValueFromDB(getSelectValue_byMY_PROFILE_INDEX),
                        new Object[] { myDbSetting.TABLE_SENSER_DATA_SET, ProfileIndex });
                        // In this branch the flag is cleared only when something was stored.
                        // Otherwise it keeps its value, and the completion block below may be
                        // skipped.
                        isShowMeterFlag = false;
                    }
                }
            }
            catch (Exception UnknownException)
            {
                MessageBox.Show("error:\n" + UnknownException.ToString());
                // Clearing the flag after an error makes the completion block run and report
                // Failure or Success, according to isData.
                isShowMeterFlag = false;
            }
            #endregion
            // The meter picture stays visible only while a download is still expected.
            pictureBox1.Visible = isShowMeterFlag;
            if (!isShowMeterFlag)
            {
                // receivedValue is reused here to hold the status text for the message.
                receivedValue = isData ? Success : Failure;
                timer1.Stop();
                pictureBox2.Image = gifImage.GetFrame(1);
                pl_connectMeter.Visible = false;
                pb_connectMeter.Visible = false;
                calendar1.Visible = true;

                MessageBox.Show
                (
                    Download_Status + receivedValue, string.Empty, MessageBoxButtons.OK
                );
            }
        }
        #endregion
        private void myChartButton_Click_1(object sender, EventArgs e)
        {
            // A ProfileIndex of 0 or less means no profile is selected.
            if (ProfileIndex <= 0)
            {
                MessageBox.Show(choiceUserID);
            }
            else
            {
                // setIDFirstResult remembers that a USER_SET row was found. cbEvenCase resets it,
                // so the lookup runs once per selected profile.
                if (!setIDFirstResult)
                {
                    if (!(checksUserSetIndex(myDbSetting.TABLE_USER_SET, this.ProfileIndex.ToString())))
                    {
                        MessageBox.Show(setIDFirst);
                        // Switches to the ID settings view so the user can create the missing
                        // settings before opening the chart.
                        myClass1.showButtonInfo(myIDButton.Tag.ToString(), calendar1, MY_CHART,
                            MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print,
                            comboBox1, myButtonCheck1);
                        return;
                    }
                    else
                    {
                        setIDFirstResult = true;
                    }
                }
                // Both chart info panels are hidden before the chart view is shown.
                this.pl_Chart_showInfo_1.Visible = false;
                this.pl_Chart_showInfo_2.Visible = false;
                myClass1.showButtonInfo(myChartButton.Tag.ToString(), calendar1, MY_CHART,
                                    MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print,
                                    comboBox1, myButtonCheck1);
            }
        }


        private void button2_Click(object sender, EventArgs e)
        {

            // Only Yes does anything. No or closing the box leaves everything unchanged.
            DialogResult get_checkResult = System.Windows.Forms.MessageBox.Show(
                contexString, titleString,
                System.Windows.Forms.MessageBoxButtons.YesNo);

            if (get_checkResult == DialogResult.Yes)
            {
                #region check Input true or false
                // The e-mail text is checked first. If it fails, messageEmail is shown and nothing
                // is saved.
                bool checkEmail = myClass1.checkInputString(this.tx_Email.Text, 0);
                if (!checkEmail)
                {
                    System.Windows.Forms.MessageBox.Show(messageEmail);
                }
                else
                {
                    checkEmail = false;
                    // checkIndex is 1 when either name is empty. Convert.ToBoolean(1) is true, so
                    // the checkID message is shown and nothing is saved.
                    int checkIndex = ((tx_LastName.Text.Length > 0 && tx_FirstName.Text.Length > 0) ? 0 : 1);
                    if (checkEmail || System.Convert.ToBoolean(checkIndex))
                    {
                        if (checkEmail)
                            System.Windows.Forms.MessageBox.Show(checkItem);
                        if (System.Convert.ToBoolean(checkIndex))
                            System.Windows.Forms.MessageBox.Show(checkID);
                    }
                    else
                    {
                        // The bool result of this save-and-lookup, made with the list index in
                        // myUseProfileIndex, decides between the OK and the failure message.
                        checkEmail = this.getSelectName_byMY_PROFILE_INDEX(myDbSetting.TABLE_PROFILE_SET, myUseProfileIndex);
                        if (checkEmail)
                        {
                            // The user list is rebuilt first. Then the language row is written
                            // under the typed name, and the viewer is refreshed.
                            getFirstName_byMY_PROFILE_INDEX(myDbSetting.TABLE_PROFILE_SET, isLanguageEN);
                            addLanguageInfo(myDbSetting.TABLE_LANGUAGE_SET, ProfileIndex, isLanguageEN,
                                            this.tx_FirstName.Text, this.tx_LastName.Text);
                            getSelectNameToViewer_AfterSave();

                            // The first successful save enables the user list, which stays
                            // disabled while no profile exists.
                            if (!cbCanUse)
                            {
                                cbCanUse = true;
                                doChange();
                            }
                            MessageBox.Show(messageOKString);
                        }
                        else
                        {
                            MessageBox.Show(messageFailString);
                        }
                    }
                }
                #endregion
            }
            else if (get_checkResult == DialogResult.No)
            {

            }
        }

        private void addLanguageInfo(String tableName, int ProfileIndex, bool languageString, String FirstName, String LastName)
        {
            bool flag = false;
            int tempIndex = 0;
            // Clearing BloodGlucose_Unit is a side effect that callers must undo by reloading it,
            // as button4_Click does.
            BloodGlucose_Unit = "";
            sqliteIndfo.Clear();
            DataTable testDataTable = null;
            #region compare about two database if exist .
            // Both names are needed. With either one empty, no language row is written.
            if (FirstName.Length > 0 && LastName.Length > 0)
            {
                sqliteIndfo["FirstName"] = FirstName;
                sqliteIndfo["LastName"] = LastName;
                // The values go in as parameters, and only the table name is joined into the SQL.
                // When names are duplicated, the index of the first row returned is used.
                testDataTable = myDB_temp.selectData("select * from " + myDbSetting.TABLE_PROFILE_SET +
                                        " where  FirstName = @FirstName AND LastName=@LastName ;", sqliteIndfo);
                if (testDataTable.Rows.Count > 0)
                {
                    tempIndex = System.Convert.ToInt32(testDataTable.Rows[0]["MY_PROFILE_INDEX"]);
                    flag = true;
                }
            }
            #endregion

            if (flag)
            {
                sqliteIndfo.Clear();
                sqliteIndfo["MY_PROFILE_INDEX"] = tempIndex;
                // The existing-row check uses tableName. Callers here pass TABLE_LANGUAGE_SET, so
                // an existing language row is updated, otherwise one is inserted.
                testDataTable = myDB_temp.selectData("select * from " + tableName +
                                        " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
                if (testDataTable.Rows.Count > 0)
                {
                    // The language comes from the isLanguageEN field as "EN" or "NL".
                    myDB_temp.uploadLanguage(myDbSetting.TABLE_LANGUAGE_SET, tempIndex, (isLanguageEN ? "EN" : "NL"));
                }
                else
                {
                    myDB_temp.insertLanguage(myDbSetting.TABLE_LANGUAGE_SET, tempIndex, (isLanguageEN ? "EN" : "NL"));
                }
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {

            DialogResult get_checkResult = System.Windows.Forms.MessageBox.Show(
                contexString, titleString,
                System.Windows.Forms.MessageBoxButtons.YesNo);

            if (get_checkResult == DialogResult.Yes)
            {
                bool flagDataBase = false;
                // The profile row must be deleted successfully before anything else is removed. If
                // it fails, only the failure message appears.
                if (deleteData(myDbSetting.TABLE_PROFILE_SET, "MY_PROFILE_INDEX", this.ProfileIndex))
                {
                    deleteData(myDbSetting.TABLE_LANGUAGE_SET, "MY_PROFILE_INDEX", this.ProfileIndex);
                    // The USER_SET, daily report and sensor rows are removed only when a USER_SET
                    // row exists. Without one, readings and notes of the deleted profile stay in
                    // their tables.
                    flagDataBase = checksUserSetIndex(myDbSetting.TABLE_USER_SET, this.ProfileIndex.ToString());
                    if (flagDataBase)
                    {
                        flagDataBase = deleteData(myDbSetting.TABLE_USER_SET, "MY_PROFILE_INDEX", this.ProfileIndex);
                        flagDataBase = deleteData(myDbSetting.TABLE_DAILY_REPORT_DATA, "MY_PROFILE_INDEX", this.ProfileIndex);
                        flagDataBase = deleteData(myDbSetting.TABLE_SENSER_DATA_SET, "MY_PROFILE_INDEX", this.ProfileIndex);
                    }
                    // 0 marks that no profile is selected.
                    ProfileIndex = 0;
                    MessageBox.Show(messageDeleteOKString);
                    getFirstName_byMY_PROFILE_INDEX(myDbSetting.TABLE_PROFILE_SET, isLanguageEN);
                    // Index 0 makes cbEvenCase clear the form fields and the calendar entries.
                    this.cbEvenCase(0, null, ref ProfileIndex, ref BloodGlucose_Unit);
                    // This runs after the view switch inside cbEvenCase, so the calendar view is
                    // the last one requested.
                    myClass1.showButtonInfo(myCalendarButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE,
                                MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
                }
                else
                {
                    MessageBox.Show(messageDeleteFailString);
                }
            }
            else
            {

            }
        }

        private bool checksUserSetIndex(string TABLE_NAME, string MY_PROFILE_INDEX)
        {
            bool isFind = false;
            // The shared dictionary is cleared here, so any parameters a caller left in it are
            // lost.
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
            DataTable dataTable = myDB_temp.selectData("select * from " + TABLE_NAME +
                                " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
            // True when at least one row exists for the index.
            if (dataTable.Rows.Count > 0)
                isFind = true;
            return isFind;
        }

        private bool getUserSetInfo(string TABLE_NAME, string MY_PROFILE_INDEX,
                ref string Name, ref string PatintID, ref string Phone, ref string Email)
        {
            bool isFind = false;
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
            DataTable dataTable = myDB_temp.selectData("select * from " + TABLE_NAME +
                                " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
            // When no row is found, the ref arguments keep the values the caller passed in.
            if (dataTable.Rows.Count > 0)
            {
                isFind = true;
                // The literal "USER_SET" selects its columns. Any other table name is read with
                // the profile columns FirstName, LastName and Mobile.
                if (TABLE_NAME == "USER_SET")
                {
                    Name = dataTable.Rows[0]["Name"].ToString();
                    Phone = dataTable.Rows[0]["Phone"].ToString();
                    Email = dataTable.Rows[0]["Email"].ToString();
                }
                else
                {
                    Name = dataTable.Rows[0]["FirstName"].ToString() + " " + dataTable.Rows[0]["LastName"].ToString();
                    Phone = dataTable.Rows[0]["Mobile"].ToString();
                    Email = dataTable.Rows[0]["Email"].ToString();
                }
            }
            return isFind;
        }

        private bool checksUserSetIndex(string TABLE_NAME, string MY_PROFILE_INDEX, int TimeSegmentFilterIndex,
            ref string TimeSegments_Start, ref string TimeSegments_End)
        {
            bool isFind = false;
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
            DataTable dataTable = myDB_temp.selectData("select * from " + TABLE_NAME +
                                                    " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
            // When no row is found, the method returns false and the ref range strings keep the
            // caller's values.
            if (dataTable.Rows.Count > 0)
            {
                isFind = true;
                // Filter values 1 to 8 pick the start and end columns of the matching time
                // segment. 0 or any other value gives the whole day.
                switch (TimeSegmentFilterIndex)
                {
                    // default may come before the cases. The switch still matches cases 1 to 8
                    // first.
                    default:
                        {
                            TimeSegments_Start = "00:00";
                            TimeSegments_End = "23:59";
                            break;
                        }
                    case 1:
                        {
                            TimeSegments_Start = dataTable.Rows[0]["BreakfastBefore"].ToString();
                            TimeSegments_End = dataTable.Rows[0]["BreakfastBeforeTo"].ToString();
                            break;
                        }
                    case 2:
                        {
                            TimeSegments_Start = dataTable.Rows[0]["BreakfastAfter"].ToString();
                            TimeSegments_End = dataTable.Rows[0]["BreakfastAfterTo"].ToString();
                            break;
                        }
                    case 3:
                        {
                            TimeSegments_Start = dataTable.Rows[0]["LunchBefore"].ToString();
                            TimeSegments_End = dataTable.Rows[0]["LunchBeforeTo"].ToString();
                            break;
                        }
                    case 4:
                        {
                            TimeSegments_Start = dataTable.Rows[0]["LunchAfter"].ToString();
                            TimeSegments_End = dataTable.Rows[0]["LunchAfterTo"].ToString();
                            break;
                        }
                    case 5:
                        {
                            TimeSegments_Start = dataTable.Rows[0]["DinnerBefore"].ToString();
                            TimeSegments_End = dataTable.Rows[0]["DinnerBeforeTo"].ToString();
                            break;
                        }
                    case 6:
                        {
                            TimeSegments_Start = dataTable.Rows[0]["DinnerAfter"].ToString();
                            TimeSegments_End = dataTable.Rows[0]["DinnerAfterTo"].ToString();
                            break;
                        }
                    case 7:
                        {
                            TimeSegments_Start = dataTable.Rows[0]["Evening"].ToString();
                            TimeSegments_End = dataTable.Rows[0]["EveningTo"].ToString();
                            break;
                        }
                    case 8:
                        {
                            TimeSegments_Start = dataTable.Rows[0]["SleepStart"].ToString();
                            TimeSegments_End = dataTable.Rows[0]["SleepStartTo"].ToString();
                            break;
                        }
                }
            }
            return isFind;
        }

        private bool checksUserSetIndexForPrint(string TABLE_NAME, string MY_PROFILE_INDEX,
            ref string Name, ref string Birthday, ref string Gender, ref string Mail, ref string Phone, ref string Address,
                ref string Blood_Glucose_Range)
        {
            bool isFind = false;
            #region 先尋找位於Diabetes_PROFILE內的資料.當找到該筆資料時,再進入找在User Set內的精準範圍.
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
            // The profile table is read first. The USER_SET range is looked up only when that
            // profile exists.
            DataTable dataTable = myDB_temp.selectData("select * from " + TABLE_NAME +
                                                     " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
            if (dataTable.Rows.Count > 0)
            {
                isFind = true;
                Name = dataTable.Rows[0]["FirstName"].ToString() + " " + dataTable.Rows[0]["LastName"].ToString();
                Birthday = dataTable.Rows[0]["Birthday"].ToString();
                Gender = dataTable.Rows[0]["Gender_Unit"].ToString();
                Mail = dataTable.Rows[0]["Email"].ToString();
                Phone = dataTable.Rows[0]["HomePhone"].ToString();
                Address = dataTable.Rows[0]["Address"].ToString();

                sqliteIndfo.Clear();
                sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
                dataTable = myDB_temp.selectData("select * from " + myDbSetting.TABLE_USER_SET +
                                                     " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
                if (dataTable.Rows.Count > 0)
                {
                    // The range is written as "from~to", for example "70~180".
                    Blood_Glucose_Range = dataTable.Rows[0]["OverallRange"].ToString() + "~" +
                                        dataTable.Rows[0]["OverallRangeTo"].ToString();
                }
                else
                {
                    // The literal text "null~null" marks a profile without a settings row.
                    Blood_Glucose_Range = "null~null";
                }
            }
            else
            {
                // When no profile is found, every output is set to an empty string.
                Name = "";
                Birthday =  "";
                Gender = "";
                Mail = "";
                Phone = "";
                Address = "";
                Blood_Glucose_Range = "";
            }
            #endregion
            return isFind;
        }

        private void button4_Click(object sender, EventArgs e)
        {

            DialogResult get_checkResult = System.Windows.Forms.MessageBox.Show(
                contexString, titleString,
                System.Windows.Forms.MessageBoxButtons.YesNo);

            if (get_checkResult == DialogResult.Yes)
            {
                bool flagTest = false;
                #region checked email Box null. or time start & to is out of range?
                bool checkEmail = myClass1.checkInputString(this.tx_Email.Text, 0);
                if (!checkEmail)
                {
                    System.Windows.Forms.MessageBox.Show(messageEmail);
                }                
                #endregion
                else
                {
                    // Only -1 is rejected, so a ProfileIndex of 0 still reaches UpdateProcessData.
                    if (ProfileIndex != -1)
                    {
                        flagTest = UpdateProcessData(ProfileIndex, myDbSetting.TABLE_PROFILE_SET);
                        // The language row is written whether or not the update succeeded. When
                        // UpdateProcessData returns false, no message is shown.
                        addLanguageInfo(myDbSetting.TABLE_LANGUAGE_SET, ProfileIndex, isLanguageEN,
                                            this.tx_FirstName.Text, this.tx_LastName.Text);
                        if (flagTest)
                        {
                            // Reload: the ranges may now be in the new unit, addLanguageInfo emptied
                            // BloodGlucose_Unit, and the list shows the name as saved.
                            resetCombox(myDbSetting.TABLE_PROFILE_SET, isLanguageEN, ProfileIndex);
                            // The profile is found again by the "First_Last" key, which refreshes
                            // ProfileIndex and BloodGlucose_Unit from the saved row.
                            getSelectName_byMY_PROFILE_INDEX(myDbSetting.TABLE_PROFILE_SET, myDbSetting.TABLE_USER_SET,
                                tx_FirstName.Text + "_" + tx_LastName.Text, ref ProfileIndex, ref BloodGlucose_Unit);
                            if (!cbCanUse)
                            {
                                cbCanUse = true;
                                doChange();
                            }
                            MessageBox.Show(messageUpdateOKString);
                        }
                    }
                    else
                    {
                        MessageBox.Show(messageEditFailString);
                    }
                }
            }
            else if (get_checkResult == DialogResult.No)
            {

            }
        }


        /** Add or upload MySensorData. */
        // MY_PROFILE_INDEX,DATE,TIME,DATE_TIME,VALUE,getTableSet,BloodGlucose_Unit
        private bool UpdateSensorData(int MY_PROFILE_INDEX, string DATE, string TIME,
            System.DateTime DATE_TIME, string VALUE, string myTableName, string BloodGlucose_Unit)
        {
            bool setResult = false;
            // A MY_PROFILE_INDEX of -1 writes nothing and returns false.
            if (MY_PROFILE_INDEX != -1)
            {
                // The result of getSensorDataSet for this profile, DATE and TIME decides between
                // update and insert.
                setResult = getSensorDataSet(MY_PROFILE_INDEX.ToString(), DATE,
                                                TIME, myDbSetting.TABLE_SENSER_DATA_SET);
                sqliteIndfo.Clear();
                // The key is the profile index text followed by the tick count text. For example,
                // profile 3 gives "3" followed by the ticks. Callers here build DATE_TIME from
                // minute-level text, so readings in the same minute share a key.
                sqliteIndfo["TIME_TICK_INDEX"] = MY_PROFILE_INDEX.ToString() + DATE_TIME.Ticks.ToString();
                sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX.ToString();
                sqliteIndfo["DATE"] = DATE;
                sqliteIndfo["TIME"] = TIME;
                sqliteIndfo["DATE_TIME"] = DATE_TIME;
                sqliteIndfo["VALUE"] = VALUE;
                sqliteIndfo["BloodGlucose_Unit"] = BloodGlucose_Unit;
                if (setResult)
                {
                    // The update finds its row by TIME_TICK_INDEX.
                    myDB_temp.upLoadData(myTableName, sqliteIndfo,
                                                "TIME_TICK_INDEX", sqliteIndfo["TIME_TICK_INDEX"]);
                }
                else
                {
                    myDB_temp.insertData(myTableName, sqliteIndfo);
                }
            }
            // True means the update path was taken. False means an insert, or nothing written for
            // -1.
            return setResult;
        }
    

        #region 表單欄位與啟動

        /// <summary>
        /// A single parameter dictionary reused by every query in the form. Each method clears it
        /// before filling it.
        /// </summary>
        private Dictionary<string, object> sqliteIndfo = new Dictionary<string, object>();
        private myDB myDB_temp = new myDB();
        /// <summary>
        /// The selected profile. 0 means none, and the chart button refuses values of 0 or less.
        /// </summary>
        private int ProfileIndex = 0;
        /// <summary>
        /// The list index of the chosen entry, where index 0 is the add-user entry. button2_Click
        /// passes it on.
        /// </summary>
        private int myUseProfileIndex = 0;
        private string BloodGlucose_Unit = "";
        private bool isLanguageEN = true;
        /// <summary>
        /// While true, the meter picture stays up and the download completion block is skipped.
        /// </summary>
        private bool isShowMeterFlag = false;
        /// <summary>
        /// Caches that the selected profile has a USER_SET row. cbEvenCase resets it.
        /// </summary>
        private bool setIDFirstResult = false;
        /// <summary>
        /// Whether the user list is enabled. doChange applies it to comboBox1.
        /// </summary>
        private bool cbCanUse = false;
        private DateTime startDT = DateTime.Today;
        private DateTime endDT = DateTime.Today;
        private int zoomStep = 0;
        private double[,] axisXZoomSet = new double[10, 2];
        /// <summary>
        /// The limits start at the same LO and HI values that the 19200 parser clamps against.
        /// </summary>
        private int setLL = (int)GLUCOSE_VAL.LO;
        private int setHL = (int)GLUCOSE_VAL.HI;
        private UsbMeter usbmeter = new UsbMeter();
        /// <summary>
        /// Frame 0 is shown at load, and frame 1 after a download finishes.
        /// </summary>
        private GifImage gifImage = new GifImage(Resource1.myMeter_gif);

        // Texts of the current language, set by setLanguageEN / setLanguageHL.
        private string noDataString, choiceUserID, setIDFirst, Meter_is_Connect, myHelp, connect_Meter_Error,
            Success, Failure, Download_Status, is_change, contexString, titleString, messageOKString,
            messageFailString, messageEmail, checkItem, checkID, messageDeleteOKString, messageDeleteFailString,
            messageUpdateOKString, messageEditFailString, sameID, tempHello, mailError, Each_Meal,
            Time_Set, ChoiceIDfirst, UpdateOK, Chart1ToolTip, myVALUE, myDATE_TIME, myBloodGlucose_Unit,
            valueHigh, valueLow, valueQualified, mailbodyString;
        /// <summary>
        /// The text of the list entry used to start a new profile.
        /// </summary>
        private string comboxAddUser = "Add new user";

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            myClass1.aboutPathInfo();
            // The database and its five tables are created before any query in the form runs.
            myDB_temp.creatDB(myDbSetting.MyDB_PATH, myDbSetting.DB_NAME, new string[] {
                myDbSetting.TABLE_PROFILE_SET, myDbSetting.TABLE_USER_SET, myDbSetting.TABLE_SENSER_DATA_SET,
                myDbSetting.TABLE_DAILY_REPORT_DATA, myDbSetting.TABLE_LANGUAGE_SET });
            myClass1.iniMyControal(cb_Frequent_Doing, cb_Frequent_Day, cb_Type, cb_AddUserStatus);
            // The add-user status list starts on its first entry.
            cb_AddUserStatus.SelectedIndex = 0;
            //16個時間選單,每半小時一格
            foreach (ComboBox timeBox in new ComboBox[] { cb_SleepStart, cb_SleepStartTo, cb_BreakfastBefore,
                cb_BreakfastBeforeTo, cb_BreakfastAfter, cb_BreakfastAfterTo, cb_LunchBefore, cb_LunchBeforeTo,
                cb_LunchAfter, cb_LunchAfterTo, cb_DinnerBefore, cb_DinnerBeforeTo, cb_DinnerAfter,
                cb_DinnerAfterTo, cb_Evening, cb_EveningTo })
            {
                timeBox.Items.AddRange(myClass1.iniTimeArray().ToArray());
            }
            // Called with nulls to copy the default radio choices into myDbSetting before any
            // profile is saved.
            rb_Unit_CheckedChanged(null, null);
            radioButton1_Click_1(null, null);
            pictureBox2.Image = gifImage.GetFrame(0);
            // Any saved language other than "NL" starts the form in English.
            applyLanguage(myLanguageSetting.MyLanguage != "NL");
            getFirstName_byMY_PROFILE_INDEX(myDbSetting.TABLE_PROFILE_SET, isLanguageEN);
            // The first list entry is the add-user entry, so the list is enabled only when it
            // holds more than one item.
            cbCanUse = comboBox1.Items.Count > 1;
            doChange();
            // Without any profile the user starts by adding one.
            myClass1.showButtonInfo(cbCanUse ? myCalendarButton.Tag.ToString() : myProfileButton.Tag.ToString(), calendar1, MY_CHART,
                MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
        }

        private void applyLanguage(bool isEN)
        {
            // The texts overwrite the daily report's title (its day) and figures: an open report is
            // filled again, keeping the note being typed.
            DateTime day;
            // The open day is read before the language texts overwrite the label. It counts only
            // when the label parses as a yyyy/MM/dd date and is visible.
            bool dailyOpen = DateTime.TryParseExact(lb_Print_SB.Text, "yyyy/MM/dd", null,
                System.Globalization.DateTimeStyles.None, out day) && lb_Print_SB.Visible;
            // The note being typed is kept because refilling the report reloads the saved note
            // from the database.
            string note = rb_DailyMessage.Text;
            isLanguageEN = isEN;
            if (isEN)
                setLanguageEN(isLanguageEN);
            else
                setLanguageHL(isLanguageEN);
            changeLanguageToCalendar();
            if (dailyOpen)
            {
                // The day is reloaded with the new captions, and the typed note is then put back.
                calendar1_DayClicked(calendar1, day);
                rb_DailyMessage.Text = note;
            }
        }

        //行事曆與列印的語系
        private void changeLanguageToCalendar()
        {
            // The language flag is pushed to the calendar, the print grid and the check button,
            // and to the two language radio buttons.
            calendar1._isLanguageEN = isLanguageEN;
            MY_PrintDGV.isLanguageEN = isLanguageEN;
            myButtonCheck1.isLanguage_EN = isLanguageEN;
            radioButton1.Checked = isLanguageEN;
            radioButton2.Checked = !isLanguageEN;
            // Invalidate makes the calendar redraw in the new language.
            calendar1.Invalidate();
        }

        //使用者清單是否可用
        private void doChange()
        {
            comboBox1.Enabled = cbCanUse;
        }

        private void rb_Unit_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the chosen units into the shared myDbSetting values. At load it runs with
            // null arguments.
            myDbSetting.Weight_Unit = rb_Weight1.Checked ? "pound" : "kg";
            myDbSetting.Height_Unit = rb_Height1.Checked ? "inch" : "cm";
            myDbSetting.Gender_Unit = rb_Gender1.Checked ? "Male" : "Female";
            myDbSetting.Smoker_Unit = rb_Smoker1.Checked ? "No" : "Yes";
            myDbSetting.BloodGlucose_Unit = rb_BG1.Checked ? "mg/dL" : "mmol/L";
        }

        private void myCalendarButton_Click(object sender, EventArgs e)
        {
            myClass1.showButtonInfo(myCalendarButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING,
                lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
        }

        private void myButtonCheck1_Click(object sender, EventArgs e)
        {
            // The Tag holds the next action. "SHOW" shows the list and changes the Tag to
            // "DISABLE". Any other Tag hides the list and changes it back to "SHOW".
            bool show = myButtonCheck1.Tag.ToString() == "SHOW";
            comboBox1.Visible = show;
            myButtonCheck1.Tag = show ? "DISABLE" : "SHOW";
        }

        //使用者自己選的項目
        private void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The index is kept for button2_Click, and the item text is passed as the profile
            // name.
            myUseProfileIndex = comboBox1.SelectedIndex;
            cbEvenCase(comboBox1.SelectedIndex, comboBox1.SelectedItem.ToString(), ref ProfileIndex, ref BloodGlucose_Unit);
        }

        /// <summary>
        /// Index 0 is the "add user" entry: the profile fields are cleared for a new profile.
        /// Any other entry loads that profile, its saved language and its readings.
        /// </summary>
        private void cbEvenCase(int index, string name, ref int profileIndex, ref string unit)
        {
            setIDFirstResult = false;
            // The ID view is emptied first: a profile without settings must not show the previous one's.
            foreach (Control box in MY_ID_SETTING.Controls)
            {
                if (box is TextBox) box.Text = "";
                if (box is ComboBox) ((ComboBox)box).SelectedIndex = -1;
            }
            if (index == 0)
            {
                foreach (TextBox box in new TextBox[] { tx_FirstName, tx_LastName, tx_HomePhone, tx_Mobile, tx_Email,
                    tx_Address, tx_Weight, tx_Height })
                {
                    box.Text = "";
                }
                // The birthday picker is reset to today's date.
                dateTimePicker1.Value = DateTime.Today;
                profileIndex = 0;
                unit = "";
                calendar1.ClearEntries();
                myClass1.showButtonInfo(myProfileButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING,
                    lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
                return;
            }
            getSelectName_byMY_PROFILE_INDEX(myDbSetting.TABLE_PROFILE_SET, myDbSetting.TABLE_USER_SET, name, ref profileIndex, ref unit);
            DataTable language = getProcessUploadInfo(profileIndex.ToString(), myDbSetting.TABLE_LANGUAGE_SET);
            // The language is switched only when a language row exists and differs from the
            // current one. applyLanguage then also refills an open daily report.
            if (language.Rows.Count > 0 && (language.Rows[0]["LANGUAGE"].ToString() == "EN") != isLanguageEN)
            {
                applyLanguage(!isLanguageEN);
            }
            getSelectValue_byMY_PROFILE_INDEX(myDbSetting.TABLE_SENSER_DATA_SET, profileIndex);
            myClass1.showButtonInfo(myCalendarButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING,
                lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
        }

        //讀取量測值到行事曆
        private void getSelectValue_byMY_PROFILE_INDEX(string TABLE_NAME, int MY_PROFILE_INDEX)
        {
            // The entries are cleared first, so a reload replaces the calendar contents instead of
            // adding to them.
            calendar1.ClearEntries();
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
            DataTable dataTable = myDB_temp.selectData("select * from " + TABLE_NAME +
                " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ORDER BY DATE_TIME;", sqliteIndfo);
            foreach (DataRow DR in dataTable.Rows)
            {
                // Rows come in DATE_TIME order. Each entry reads like "08:30 120 mg/dL".
                calendar1.AddEntry(Convert.ToDateTime(DR["DATE_TIME"].ToString()),
                    DR["TIME"] + " " + DR["VALUE"] + " " + DR["BloodGlucose_Unit"]);
            }
            calendar1.Invalidate();
        }

        //點選日期: 當天的報告
        private void calendar1_DayClicked(object sender, DateTime day)
        {
            lb_Print_SB.Text = day.ToString("yyyy/MM/dd");
            DataTable profile = getProcessUploadInfo(ProfileIndex.ToString(), myDbSetting.TABLE_PROFILE_SET);
            // The report uses the profile's unit. When no profile row exists, it falls back to
            // "mg/dL".
            string unit = profile.Rows.Count > 0 ? profile.Rows[0]["BloodGlucose_Unit"].ToString() : "mg/dL";
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = ProfileIndex;
            // The label text is in the same yyyy/MM/dd form as the stored DATE column, so the
            // query matches exactly.
            sqliteIndfo["DATE"] = lb_Print_SB.Text;
            DataTable readings = myDB_temp.selectData("select * from " + myDbSetting.TABLE_SENSER_DATA_SET +
                " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX AND DATE=@DATE ;", sqliteIndfo);
            List<double> values = new List<double>();
            foreach (DataRow DR in readings.Rows)
            {
                // Each value goes to senserValue2Double together with the report unit and the unit
                // its row was stored with.
                values.Add(senserValue2Double(DR["VALUE"].ToString(), unit, DR["BloodGlucose_Unit"].ToString()));
            }
            bool any = values.Count > 0;
            // The average is rounded to one decimal. With no readings, all three boxes show only
            // their captions.
            tx_Daily_Avg.Text = dailyCaption(tx_Daily_Avg) + (any ? Math.Round(myClass1.AVG(values), 1) + " " + unit : "");
            tx_Daily_Max.Text = dailyCaption(tx_Daily_Max) + (any ? values.Max() + " " + unit : "");
            tx_Daily_Min.Text = dailyCaption(tx_Daily_Min) + (any ? values.Min() + " " + unit : "");
            // The same parameters are reused for the note query on the same profile and day.
            DataTable note = myDB_temp.selectData("select * from " + myDbSetting.TABLE_DAILY_REPORT_DATA +
                " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX AND DATE=@DATE ;", sqliteIndfo);
            // With no saved note, the box is emptied.
            rb_DailyMessage.Text = note.Rows.Count > 0 ? note.Rows[0]["MESSAGE_TXT"].ToString() : "";
            myClass1.showButtonInfo("DailyReport", calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING,
                lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
        }

        // The caption the language set, up to its colon.
        private string dailyCaption(TextBox box)
        {
            // The caption is everything up to and including the first colon, plus a space.
            // "Average: 120 mg/dL" gives "Average: ", so refilling replaces the old figure. Text
            // without a colon gives just " ".
            return box.Text.Substring(0, box.Text.IndexOf(':') + 1) + " ";
        }

        #endregion
    }
}
