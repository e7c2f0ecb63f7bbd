/*
 * Code behind the main form's report screen. One handler parses the meter's hex buffer into
 * records of text. The date-range radio buttons and the two pickers set the shared startDT and
 * endDT. The print and export handlers read startDT and endDT to query the current profile's
 * readings, reshape them with transformDT, put them in dataGridView1, and then hand the grid to
 * MY_PrintDGV or to ToXls. The chart is captured by GetControlImage for printing or for saving as
 * an image file. The rest filters numeric key input and turns mouse-wheel moves into chart zoom
 * steps or calendar paging.
 */
#region 引用

using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Runtime.InteropServices;

using System.Drawing.Printing;
using Excel = Microsoft.Office.Interop.Excel;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Diabetes_Management_APP.myClassFun;

#endregion

namespace Diabetes_Management_APP
{
    /// <summary>
    /// Description of Form1.
    /// </summary>
    public partial class Form1 : Form
    {
        #region 可重複用到的Function

        /// <summary>
        /// Parses saveRS232_Data as a run of hex tokens. The first two tokens give the record
        /// count, and each record after them is takeCnt tokens long. Each record becomes one line
        /// of text in savelist. Any exception, whether from a bad hex token, a record running past
        /// the end of split, or the end-flag check, drops into the empty catch and stops parsing.
        /// Lines already added stay in savelist.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            string temp = string.Empty;
            int howmany = 0;
            // The record width is 10 tokens, or the buffer's character length when that is
            // shorter. With fewer than 6 tokens per record, the j == 5 branch is never reached and
            // the value stays "-1".
            int takeCnt = (saveRS232_Data.Length > 10) ? 10 : saveRS232_Data.Length;
            List<string> savelist = new List<string>();
            string[] sectionB = null;
            string hcl = "";
            // Tokens come from splitting on myRS232.spliteFilter, and empty pieces are removed.
            // The token indexes below therefore count only non-empty pieces.
            string[] split = saveRS232_Data.ToString().Split(myRS232.spliteFilter, StringSplitOptions.RemoveEmptyEntries);
             
            try
            {
                // This runs before any parsing and inside the try, so an exception from it skips
                // the whole parse.
                myRS232.check1200ByteIsEndFlag(saveRS232_Data.ToString());

                // At least three tokens are needed: two for the count and at least one of data.
                if (split.Length > 2)
                {
                    // The count is stored low byte first, so the two tokens are joined in reverse
                    // order. For example, split[0] = "05" and split[1] = "00" give "0005", which
                    // is 5 records.
                    howmany = Convert.ToInt32(split[1] + split[0], 16);

                    for (int i = 0; i < howmany; i++)
                    {
                        sectionB = new string[takeCnt];
                        // Record i starts at token 2 + takeCnt * i. With takeCnt 10, record 0 is
                        // tokens 2 to 11 and record 1 is tokens 12 to 21. A count larger than the
                        // tokens present makes Array.Copy throw, which the catch absorbs.
                        Array.Copy(split, 2 + takeCnt * i, sectionB, 0, takeCnt);

                        temp = string.Empty;
                        // Both values are reset for every record, so a record with no token 5
                        // still ends with "-1".
                        hcl = "-1";

                        for (int j = 0; j < sectionB.Length; j++)
                        {
                            if (j == 0)
                            {
                                // Token 0 is written in decimal with a literal "20" in front. For
                                // example, "18" hex is 24, which is written as "2024 ".
                                temp = temp + "20" + Convert.ToInt32(sectionB[j], 16).ToString() + " ";
                            }
                            else if (j == 5)
                            {
                                // Tokens 5 and 6 form one big-endian number, which is divided by
                                // 18 and rounded to one decimal place. For example, "00" and "B4"
                                // give 0x00B4 = 180, and 180 / 18.0 = 10, which prints as "10".
                                // The j++ skips token 6 so that it is not also written as a plain
                                // number.
                                hcl = Math.Round(Convert.ToInt32(sectionB[j] + sectionB[j + 1], 16) / 18.0, 1).ToString();
                                j++;
                            }
                            else if (j == 7)
                            {
                                // Token 7 is a marker byte: 0xAA writes "AM", and any other value
                                // writes "PM".
                                temp = temp + (Convert.ToInt32(sectionB[j], 16) == 0xaa ? "AM " : "PM ");
                            }
                            else if (j == 8)
                            {
                                // Token 8 and every later token in the record are ignored.
                                break;
                            }
                            else
                            {
                                temp = temp + Convert.ToInt32(sectionB[j], 16).ToString() + " ";
                            }
                        }
                        // The value goes last. For example, tokens 18 03 0F 0A 1E 00 B4 AA produce
                        // the line "2024 3 15 10 30 AM 10".
                        temp += hcl;
                        savelist.Add(temp);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // The flag is cleared whether parsing finished or stopped in the catch.
            isShowMeterFlag = false;
        }
        #endregion

        private void radioButton1_Click_1(object sender, EventArgs e)
        {
            // Formatting as "yyyy/MM/dd" and then parsing again drops the time of day, so both
            // ends of the range fall at midnight.
            startDT = Convert.ToDateTime(System.DateTime.Now.AddDays(-7).ToString("yyyy/MM/dd"));
            endDT = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"));
        }

        private void radioButton2_Click_1(object sender, EventArgs e)
        {
            startDT = Convert.ToDateTime(System.DateTime.Now.AddMonths(-1).ToString("yyyy/MM/dd"));
            endDT = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"));
        }

        private void radioButton3_Click(object sender, EventArgs e)
        {
            startDT = Convert.ToDateTime(System.DateTime.Now.AddYears(-1).ToString("yyyy/MM/dd"));
            endDT = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy/MM/dd"));
        }

        private void radioButton4_Click(object sender, EventArgs e)
        {
            // The custom range takes the pickers' values as they are, including any time of day
            // they hold.
            startDT = dateTimePicker2.Value;
            endDT = dateTimePicker3.Value;
        }

        private void bt_Print_Click(object sender, EventArgs e)
        {
            string strSQLCommand = "";
            string Day_Form = "", Day_Form_To = "", TimeSegments_Start = "", TimeSegments_End = "";
            string MyCustomControl_PatientName = string.Empty, MyCustomControl_MedicalRecordNumber = string.Empty, MyCustomControl_PhysiciansName = string.Empty;
            string MyCustomControl_Font_Size = string.Empty, MyCustomControl_Color_R = string.Empty, MyCustomControl_Color_G = string.Empty, MyCustomControl_Color_B = string.Empty;

            // The selected index of the time-segment combo box picks which stored segment
            // checksUserSetIndex looks up for this profile.
            int selectPrintIndex = cb_PrintTimeSegment.SelectedIndex;

            // Returns true when a segment exists, and then fills TimeSegments_Start and
            // TimeSegments_End. On false, the query below has no time-of-day filter.
            bool isSelect = checksUserSetIndex(myDbSetting.TABLE_USER_SET, Convert.ToString(ProfileIndex),
                selectPrintIndex, ref TimeSegments_Start, ref TimeSegments_End);

            bool isExist = checksUserSetIndexForPrint(myDbSetting.TABLE_PROFILE_SET,
                            Convert.ToString(ProfileIndex), ref MyCustomControl_PatientName, ref MyCustomControl_MedicalRecordNumber, ref MyCustomControl_PhysiciansName,
                            ref MyCustomControl_Font_Size, ref MyCustomControl_Color_R, ref MyCustomControl_Color_G, ref MyCustomControl_Color_B);


            Day_Form = startDT.ToString("yyyy/MM/dd");
            Day_Form_To = endDT.ToString("yyyy/MM/dd");

            // sqliteIndfo is a form-level parameter dictionary. It is cleared so that time-segment
            // keys from an earlier call do not carry over. transformDT reads it again for
            // MY_PROFILE_INDEX, so it must be filled before that call.
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = ProfileIndex.ToString();
            sqliteIndfo["Day_Form"] = Day_Form;
            sqliteIndfo["Day_Form_To"] = Day_Form_To;

            if (isSelect)
            {
                sqliteIndfo["TimeSegments_Start"] = TimeSegments_Start;
                sqliteIndfo["TimeSegments_End"] = TimeSegments_End;

                // BETWEEN includes both ends, so readings on the start and end dates are included,
                // and so are readings at the segment's bounds. The dates are bound as "yyyy/MM/dd"
                // text.
                strSQLCommand = "select DATE_TIME,BloodGlucose_Unit,VALUE from " + myDbSetting.TABLE_SENSER_DATA_SET
                        + " where "
                        + " MY_PROFILE_INDEX = @MY_PROFILE_INDEX"
                        + " AND (DATE BETWEEN @Day_Form AND @Day_Form_To)"
                        + " AND (TIME BETWEEN @TimeSegments_Start AND @TimeSegments_End)"
                        + " ORDER BY DATE_TIME;";
            }
            else
            {
                // The column order differs from the other query, but transformDT reads columns by
                // name, so the order has no effect.
                strSQLCommand = "select VALUE,DATE_TIME,BloodGlucose_Unit from " + myDbSetting.TABLE_SENSER_DATA_SET
                        + " where "
                        + " MY_PROFILE_INDEX = @MY_PROFILE_INDEX"
                        + " AND (DATE BETWEEN @Day_Form AND @Day_Form_To)"
                        + " ORDER BY DATE_TIME;";
            }

            DataTable d1 = myDB_temp.selectData(strSQLCommand, sqliteIndfo);

            // The grid is the source of the printout, so it must be rebound before printing. Rows
            // come out in DATE_TIME order.
            dataGridView1.DataSource = transformDT(d1, isLanguageEN);

            // The patient, record-number, physician, font and color strings come from the profile
            // lookup above. They are passed as strings even when the lookup returned nothing, in
            // which case they stay empty.
            MY_PrintDGV.Print_DataGridView(dataGridView1, MyCustomControl_PatientName, MyCustomControl_MedicalRecordNumber, MyCustomControl_PhysiciansName, MyCustomControl_Font_Size,
                MyCustomControl_Color_R, MyCustomControl_Color_G, MyCustomControl_Color_B);
        }

        /// <summary>
        /// Builds a three-column, all-text table from the queried readings, ready for display,
        /// print or export. Each value is converted and formatted through double2String and then
        /// checkBloodGlucose_Unit. If the profile row is not found, the table keeps its columns but
        /// gets no rows.
        /// </summary>
        private DataTable transformDT(DataTable dtDataTable, bool isLanguageEN)
        {
            string valueText = string.Empty;

            DataTable result = new DataTable();

            //加入表頭欄位格式
            result.Columns.Add(myDATE_TIME, typeof(String));
            result.Columns.Add(myBloodGlucose_Unit, typeof(String));
            result.Columns.Add(myVALUE, typeof(String));

            // This uses the shared sqliteIndfo, which the caller has already filled. Only
            // MY_PROFILE_INDEX appears in this statement.
            DataTable t1 = myDB_temp.selectData("select * from " + myDbSetting.TABLE_PROFILE_SET + " where "
                                       + " MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);

            if (t1.Rows.Count > 0)
            {
                //一筆資料一筆資料讀取內容
                foreach (DataRow mRow in dtDataTable.Rows)
                {
                    // The reading value is passed with the profile's unit and
                    // the row's own unit, and the unit column below shows the profile's unit
                    // rather than the stored row's.
                    valueText = double2String(mRow["VALUE"].ToString(), t1.Rows[0]["BloodGlucose_Unit"].ToString(), mRow["BloodGlucose_Unit"].ToString());
                    checkBloodGlucose_Unit(t1.Rows[0]["BloodGlucose_Unit"].ToString(), Convert.ToDouble(valueText), out valueText);

                    // DATE_TIME is parsed and rewritten as "yyyy/MM/dd HH:mm", which drops the
                    // seconds.
                    result.Rows.Add(DateTime.Parse(mRow["DATE_TIME"].ToString()).ToString("yyyy/MM/dd HH:mm"), t1.Rows[0]["BloodGlucose_Unit"].ToString(), valueText);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the same query and grid fill as bt_Print_Click, then writes the grid to an Excel
        /// file. No file is written if the save dialog is cancelled.
        /// </summary>
        private void bt_Export_Click(object sender, EventArgs e)
        {
            string strSQLCommand = "";
            string Day_Form = "", Day_Form_To = "", TimeSegments_Start = "", TimeSegments_End = "";
            string MyCustomControl_PatientName = string.Empty, MyCustomControl_MedicalRecordNumber = string.Empty, MyCustomControl_PhysiciansName = string.Empty;
            string MyCustomControl_Font_Size = string.Empty, MyCustomControl_Color_R = string.Empty, MyCustomControl_Color_G = string.Empty, MyCustomControl_Color_B = string.Empty;

            int selectPrintIndex = cb_PrintTimeSegment.SelectedIndex;

            bool isSelect = checksUserSetIndex(myDbSetting.TABLE_USER_SET, Convert.ToString(ProfileIndex),
                selectPrintIndex, ref TimeSegments_Start, ref TimeSegments_End);

            bool isExist = checksUserSetIndexForPrint(myDbSetting.TABLE_PROFILE_SET,
                            Convert.ToString(ProfileIndex), ref MyCustomControl_PatientName, ref MyCustomControl_MedicalRecordNumber, ref MyCustomControl_PhysiciansName,
                            ref MyCustomControl_Font_Size, ref MyCustomControl_Color_R, ref MyCustomControl_Color_G, ref MyCustomControl_Color_B);

            Day_Form = startDT.ToString("yyyy/MM/dd");
            Day_Form_To = endDT.ToString("yyyy/MM/dd");

            // This is cleared for the same reason as in printing: stale segment keys must not stay
            // in the shared dictionary that transformDT reads.
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = ProfileIndex.ToString();
            sqliteIndfo["Day_Form"] = Day_Form;
            sqliteIndfo["Day_Form_To"] = Day_Form_To;

            if (isSelect)
            {
                sqliteIndfo["TimeSegments_Start"] = TimeSegments_Start;
                sqliteIndfo["TimeSegments_End"] = TimeSegments_End;

                strSQLCommand = "select DATE_TIME,BloodGlucose_Unit,VALUE from " + myDbSetting.TABLE_SENSER_DATA_SET
                        + " where "
                        + " MY_PROFILE_INDEX = @MY_PROFILE_INDEX"
                        + " AND (DATE BETWEEN @Day_Form AND @Day_Form_To)"
                        + " AND (TIME BETWEEN @TimeSegments_Start AND @TimeSegments_End)"
                        + " ORDER BY DATE_TIME;";

            }
            else
            {
                strSQLCommand = "select VALUE,DATE_TIME,BloodGlucose_Unit from " + myDbSetting.TABLE_SENSER_DATA_SET
                       + " where "
                       + " MY_PROFILE_INDEX = @MY_PROFILE_INDEX"
                       + " AND (DATE BETWEEN @Day_Form AND @Day_Form_To)"
                       + " ORDER BY DATE_TIME;";
            }

            DataTable d1 = myDB_temp.selectData(strSQLCommand, sqliteIndfo);

            // ToXls reads cell values from dataGridView1, not from d1. The grid must therefore be
            // rebound here before the dialog opens.
            dataGridView1.DataSource = transformDT(d1, isLanguageEN);

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "Excel Documents (*.xls)|*.xls";
            // The suggested name is today's date as eight digits (year, month, day) plus ".xls".
            // The user can change it.
            saveFileDialog1.FileName = DateTime.Today.ToString("yyyyMMdd") + ".xls";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ToXls(dataGridView1, saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Writes the grid as tab-separated text. The first line holds a "No" column followed by
        /// every column's header text. Each line ends with "\r\n" and every field, the last
        /// included, is followed by a tab.
        /// </summary>
        private void ToCsV(DataGridView dGV, string filename)
        {
            string stOutput = "";
            // Export titles:
            string sHeaders = "No\t";
            for (int j = 0; j < dGV.Columns.Count; j++)
                sHeaders = sHeaders + dGV.Columns[j].HeaderText + "\t";
            stOutput += sHeaders + "\r\n";
            // Export data.
            for (int i = 0; i < dGV.RowCount - 1; i++)
            {
                // Each line starts with a 1-based row number. The loop above stops at RowCount -
                // 1, so the grid's last row is not written.
                string stLine = Convert.ToString(i + 1) + "\t";
                for (int j = 0; j < dGV.Rows[i].Cells.Count; j++)
                    stLine = stLine + Convert.ToString(dGV.Rows[i].Cells[j].Value) + "\t";
                stOutput += stLine + "\r\n";
            }
            // Passing false overwrites any existing file rather than appending to it.
            StreamWriter objSw = new StreamWriter(filename, false);
            objSw.Write(stOutput);
            objSw.Close();
            MessageBox.Show("Export to " + filename + ".", "File");
        }

        /// <summary>
        /// Builds a new workbook through Excel automation. Row 1 holds four fixed headers, then
        /// each grid row fills one sheet row, with its row number in column 1. The four headers
        /// match transformDT's three columns plus the number column.
        /// </summary>
        private void ToXls(DataGridView dGV, string filename)
        {
            Excel.Application objApp;
            Excel.Workbook objBook;
            Excel.Worksheet objSheet;
            object objOpt = System.Reflection.Missing.Value;
            objApp = new Excel.ApplicationClass();
            if (objApp == null)
            {
                MessageBox.Show("Excel is not properly installed!!");
                return;
            }
            objBook = objApp.Workbooks.Add(System.Reflection.Missing.Value);
            objSheet = (Excel.Worksheet)objBook.ActiveSheet;
            // Export titles:
            objSheet.Cells[1, 1] = "No";
            objSheet.Cells[1, 2] = "Measured Time";
            objSheet.Cells[1, 3] = "Unit";
            objSheet.Cells[1, 4] = "Value";
            // Export data. The grid has no new-row line (AllowUserToAddRows is off), so every row is
            // a reading.
            for (int i = 0; i < dGV.RowCount; i++)
            {
                // Excel cells are 1-based. Grid row i goes to sheet row i + 2, below the header,
                // and grid column j goes to sheet column j + 2, after "No".
                objSheet.Cells[i + 2, 1] = i + 1;
                for (int j = 0; j < dGV.Rows[i].Cells.Count; j++)
                    objSheet.Cells[i + 2, j + 2] = dGV.Rows[i].Cells[j].Value;
            }

            objSheet.Columns.AutoFit();
            objSheet.Columns.HorizontalAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            // The workbook is saved in the older .xls binary format, which matches the dialog's
            // filter, with exclusive access mode.
            objBook.SaveAs(filename, Excel.XlFileFormat.xlWorkbookNormal, objOpt, objOpt, objOpt, objOpt, Excel.XlSaveAsAccessMode.xlExclusive, objOpt, objOpt, objOpt, objOpt, objOpt);
            // The workbook is closed with changes saved and Excel is quit before the confirmation
            // message, so the file is complete when the message shows.
            objBook.Close(true, objOpt, objOpt);
            objApp.Quit();
            //生成成功提示
            MessageBox.Show("Export to " + filename + ".", "File");
        }
        #region 日期起始日調整
        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            // Changing either picker selects the custom-range radio button and copies both pickers
            // into the range. Editing only one date still takes the other picker's current value.
            radioButton4.Checked = true;

            startDT = dateTimePicker2.Value;
            endDT = dateTimePicker3.Value;
        }

        private void dateTimePicker3_ValueChanged(object sender, EventArgs e)
        {
            radioButton4.Checked = true;

            startDT = dateTimePicker2.Value;
            endDT = dateTimePicker3.Value;
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // With no profile chosen (ProfileIndex of 0 or less), only the choiceUserID message is
            // shown.
            if (ProfileIndex > 0)
            {
                // The calendar button's Tag is passed as text together with the form's panels and
                // controls, and myClass1.showButtonInfo uses them to switch the view.
                myClass1.showButtonInfo(myCalendarButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
            }
            else {
                MessageBox.Show(choiceUserID);
            }

        }

        private void bt_PrintChart_Click(object sender, EventArgs e)
        {
            printDocument.DocumentName = "Print Chart";
            // PaperSize measures in hundredths of an inch: A4 is 827 by 1169. RawKind is set to A4
            // so the printer picks that paper; Mono lays the page out from the size itself.
            PaperSize psize = new PaperSize("A4", 827, 1169);
            psize.RawKind = (int)PaperKind.A4;
            printDocument.DefaultPageSettings.PaperSize = psize;
            // The handlers are removed before they are added, so repeated clicks leave exactly one
            // subscription each. Without this, each page would be drawn once for every earlier
            // click.
            printDocument.BeginPrint -= new PrintEventHandler(printDocument_BeginPrint);
            printDocument.PrintPage -= new PrintPageEventHandler(printDocument_PrintPage);
            printDocument.BeginPrint += new PrintEventHandler(printDocument_BeginPrint);
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);

            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = printDocument;
            // The print dialog, then page setup, then preview must each return OK. Cancelling any
            // one of them ends the call without printing.
            if (DialogResult.OK == printDialog.ShowDialog())
            {
                PageSetupDialog pageSetupDialog = new PageSetupDialog();
                pageSetupDialog.Document = printDocument;
                if (DialogResult.OK == pageSetupDialog.ShowDialog())
                {
                    // Mono's print dialog leaves the document a printing controller that Mono's preview
                    // prints with instead of previewing; its preview's print button is hooked up as the
                    // printed report's is.
                    printDocument.PrintController = new StandardPrintController();
                    PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
                    printPreviewDialog.Document = printDocument;
                    MY_PrintDGV.printFromPreviewToolBar(printPreviewDialog, printDocument);
                    // Printing happens only when the preview dialog closes with OK. Closing it any
                    // other way prints nothing here.
                    if (DialogResult.OK == printPreviewDialog.ShowDialog())
                        printDocument.Print();
                }
            }
        }

        //PrintPageEventArgs:包含打印頁面事件的事件數據。
        private void Print_Page(object o, PrintPageEventArgs e)
        {
            //獲取Graphics 對象
            Bitmap newBitmap = myClass1.Resize(GetControlImage(MY_CHART), 1);
            // Draws the chart capture, passed through myClass1.Resize with a factor of 1, at
            // offset 10,10 with no fitting to the page.
            e.Graphics.DrawImage(newBitmap, 10, 10);
        }

        //獲取控制項的圖像
        private Bitmap GetControlImage(Control ctl)
        {
            // The caller owns the returned bitmap and must dispose it. Child captures made in the
            // loop below are disposed as soon as they are drawn.
            Bitmap MyBitmap = new Bitmap(ctl.Width, ctl.Height);
            ctl.DrawToBitmap(MyBitmap, new Rectangle(0, 0, ctl.Width, ctl.Height));
            // Mono's DrawToBitmap draws the control without its children, so each visible child is
            // drawn over it at its place, the bottom of the z-order first.
            for (int i = ctl.Controls.Count - 1; i >= 0; i--)
                if (ctl.Controls[i].Visible)
                    using (Bitmap part = GetControlImage(ctl.Controls[i]))
                    using (Graphics g = Graphics.FromImage(MyBitmap)) g.DrawImage(part, ctl.Controls[i].Location);
            // Children are drawn after the parent, so they cover it. Hidden children are left out.
            return MyBitmap;
        }
        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
        }
        //頁面繪列印圖像
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The chart is drawn 50 units in from the graphics origin, a pixel a unit, shrunk to fit
            // the page when it is wider or taller.
            Bitmap chart = GetControlImage(MY_CHART);
            // Taking the minimum with 1 means the chart can shrink but is never enlarged. The 100
            // units are 50 of margin on each side. For example, with page bounds of 827 by 1169
            // and a 1000 by 600 chart, the ratios are 0.727 and 1.78, so the scale is 0.727 and
            // the chart is drawn at about 727 by 436.
            float scale = Math.Min(1f, Math.Min((e.PageBounds.Width - 100f) / chart.Width, (e.PageBounds.Height - 100f) / chart.Height));
            e.Graphics.DrawImage(chart, 50, 50, chart.Width * scale, chart.Height * scale);
        }
        #endregion

        private void bt_Chart_mail_Click(object sender, EventArgs e)
        {
            string fileName = string.Empty; ;

            SaveFileDialog dlgSave = new SaveFileDialog();

            dlgSave.FileName = String.Empty;
            dlgSave.Filter = "Image Files(*.png,*.jpg,*.bmp)|*.png;*.jpg;*.bmp";
            dlgSave.Title = "Save File";

            // An empty name or a cancelled dialog skips saving and the message, but the button is
            // still re-enabled below.
            if ((dlgSave.ShowDialog() == DialogResult.OK) && (dlgSave.FileName != ""))
            {
                // The capture is disposed when the using block ends, after whichever branch saved
                // it.
                using (Bitmap b = GetControlImage(MY_CHART))
                {
                    fileName = dlgSave.FileName;

                    // Save with 90% quality for JPEGs.
                    switch (Path.GetExtension(fileName).ToUpper())
                    {
                        // The extension is upper-cased, so matching ignores case. PNG is saved
                        // through its encoder with the same quality parameter as JPEG.
                        case ".PNG":
                            {
                                ImageCodecInfo pngEncoder = GetEncoder(ImageFormat.Png);

                                // Create an Encoder object based on the GUID
                                // for the Quality parameter category.
                                System.Drawing.Imaging.Encoder myEncoder;
                                myEncoder = System.Drawing.Imaging.Encoder.Quality;
                                // Create an EncoderParameters object. 
                                // An EncoderParameters object has an array of EncoderParameter
                                // objects. In this case, there is only one
                                // EncoderParameter object in the array.
                                EncoderParameters myEncoderParameters;
                                myEncoderParameters = new EncoderParameters(1);
                                EncoderParameter myEncoderParameter;
                                myEncoderParameter = new EncoderParameter(myEncoder, 90L);
                                myEncoderParameters.Param[0] = myEncoderParameter;

                                b.Save(fileName, pngEncoder, myEncoderParameters);
                                break;
                            }
                        case ".BMP":
                            {
                                b.Save(fileName, ImageFormat.Bmp);
                                break;
                            }
                        // ".jpg" and ".jpeg" share the JPEG path.
                        case ".JPG":
                        case ".JPEG":
                            {
                                ImageCodecInfo jpegEncoder = GetEncoder(ImageFormat.Jpeg);
                                // Create an Encoder object based on the GUID
                                // for the Quality parameter category.
                                System.Drawing.Imaging.Encoder myEncoder;
                                myEncoder = System.Drawing.Imaging.Encoder.Quality;
                                // Create an EncoderParameters object. 
                                // An EncoderParameters object has an array of EncoderParameter
                                // objects. In this case, there is only one
                                // EncoderParameter object in the array.
                                EncoderParameters myEncoderParameters;
                                myEncoderParameters = new EncoderParameters(1);
                                EncoderParameter myEncoderParameter;
                                myEncoderParameter = new EncoderParameter(myEncoder, 90L);
                                myEncoderParameters.Param[0] = myEncoderParameter;

                                b.Save(fileName, jpegEncoder, myEncoderParameters);
                                break;
                            }
                        // Any other extension is still written with the PNG encoder under the name
                        // the user typed.
                        default:
                            {
                                ImageCodecInfo pngEncoder = GetEncoder(ImageFormat.Png);

                                // Create an Encoder object based on the GUID
                                // for the Quality parameter category.
                                System.Drawing.Imaging.Encoder myEncoder;
                                myEncoder = System.Drawing.Imaging.Encoder.Quality;
                                // Create an EncoderParameters object. 
                                // An EncoderParameters object has an array of EncoderParameter
                                // objects. In this case, there is only one
                                // EncoderParameter object in the array.
                                EncoderParameters myEncoderParameters;
                                myEncoderParameters = new EncoderParameters(1);
                                EncoderParameter myEncoderParameter;
                                myEncoderParameter = new EncoderParameter(myEncoder, 90L);
                                myEncoderParameters.Param[0] = myEncoderParameter;

                                b.Save(fileName, pngEncoder, myEncoderParameters);
                                break;
                            }
                    }
                }
                MessageBox.Show(messageOKString);
            }
            bt_Chart_mail.Enabled = true;
        }
        #region 圖片存檔型態
        private System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {//取得Encoder型態
            // Looks for the codec whose FormatID equals the format's Guid. It returns null if the
            // list has none.
            System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();

            foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }
        #endregion

        #region 限制輸入數字

        private void tx_HomePhone_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void tx_Mobile_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void tx_Weight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the digits 0 to 9 and backspace (char 8) get through. Setting Handled keeps any
            // other typed character out of the box. The single | and & evaluate both sides but
            // give the same result as || and &&.
            if ((e.KeyChar < '0' | e.KeyChar > '9') & e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_Height_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' | e.KeyChar > '9') & e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_Setting_Phone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The phone, mobile and fax setting boxes use the same digits-and-backspace filter as
            // weight and height.
            if ((e.KeyChar < '0' | e.KeyChar > '9') & e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_Setting_Mobile_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' | e.KeyChar > '9') & e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_Setting_Fax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' | e.KeyChar > '9') & e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_BeforEachMeal_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows digits, backspace and a single '.'. A point is rejected once the box's text
            // already holds one. For example, with "5.2" in the box, typing '.' is suppressed,
            // while in "52" it is accepted.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '.' || ((TextBox)sender).Text.IndexOf(e.KeyChar) >= 0) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_BeforEachMealTo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '.' || ((TextBox)sender).Text.IndexOf(e.KeyChar) >= 0) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_AfterEachMeal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '.' || ((TextBox)sender).Text.IndexOf(e.KeyChar) >= 0) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_AfterEachMealTo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '.' || ((TextBox)sender).Text.IndexOf(e.KeyChar) >= 0) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_OverallRange_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '.' || ((TextBox)sender).Text.IndexOf(e.KeyChar) >= 0) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void tx_OverallRangeTo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '.' || ((TextBox)sender).Text.IndexOf(e.KeyChar) >= 0) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }
        #endregion

        private void Form1_SizeChanged(object sender, EventArgs e)
        {
        }

        private void MyDownloadButtonLoad(object sender, EventArgs e)
        {

        }

        private void MenuStrip1ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void MyCalendarButtonLoad(object sender, EventArgs e)
        {

        }

        private void Chart1MouseLeave(object sender, EventArgs e)
        {
            // Focus goes back to the parent on leave, so the chart stops taking wheel events once
            // the pointer is off it.
            if (chart1.Focused) chart1.Parent.Focus();
        }

        private void Chart1MouseEnter(object sender, EventArgs e)
        {
            // Windows Forms sends wheel events to the focused control, so the chart takes focus on
            // hover in order to receive them.
            if (!chart1.Focused) chart1.Focus();
        }

        private void Chart1MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // Zooming out steps back through the windows saved in axisXZoomSet. At step 0 it
                // resets the axis to its full range, and at step 0 any further zoom out is
                // ignored.
                if (e.Delta < 0)
                {//縮小
                    if (zoomStep == 0) return;
                    zoomStep -= 1;
                    if (zoomStep == 0)//最小時
                    {
                        chart1.ChartAreas[0].AxisX.ScaleView.ZoomReset();
                    }
                    else
                    {
                        // This restores the window that was saved when zooming in reached this
                        // step.
                        chart1.ChartAreas[0].AxisX.ScaleView.Zoom(axisXZoomSet[zoomStep, 0], axisXZoomSet[zoomStep, 1]);
                    }
                }

                if (e.Delta > 0)
                {//放大
                    // The current view's bounds are read before zooming, and its width sets the
                    // size of the new window.
                    double viewMin = chart1.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                    double viewMax = chart1.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                    // axisXZoomSet has two columns, min and max, so Length / 2 is its row count.
                    // Zooming in stops at the last row. For example, 6 rows give Length 12 and a
                    // maximum step of 5.
                    if (zoomStep >= axisXZoomSet.Length / 2 - 1) return;
                    zoomStep += 1;
                    // The new window is half the current width and centered on the pointer's axis
                    // value. For example, with a view of 0 to 100 and the pointer at 40, it
                    // becomes 15 to 65.
                    double zoomMin = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X) - (viewMax - viewMin) / 4;
                    double zoomMax = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X) + (viewMax - viewMin) / 4;
                    chart1.ChartAreas[0].AxisX.ScaleView.Zoom(zoomMin, zoomMax);
                    // The window is stored at the new step so that zooming out later can return to
                    // it.
                    axisXZoomSet[zoomStep, 0] = zoomMin;
                    axisXZoomSet[zoomStep, 1] = zoomMax;
                }
            }
            catch
            {

            }
        }

        private void CalendarMouseLeave(object sender, EventArgs e)
        {
            if (calendar1.Focused) calendar1.Parent.Focus();
        }

        private void CalendarMouseEnter(object sender, EventArgs e)
        {
            if (!calendar1.Focused) calendar1.Focus();
        }

        private void CalendarMouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // Wheel down pages the calendar forward through its right button, and wheel up
                // pages it back through its left button. Any exception is absorbed.
                if (e.Delta < 0)
                {
                    calendar1.clickCalendarRightBtn(this);
                }

                if (e.Delta > 0)
                {
                    calendar1.clickCalendarLeftBtn(this);
                }
            }
            catch
            {

            }
        }

        private void MyButtonCheck1Load(object sender, EventArgs e)
        {

        }

        private void Label1Click(object sender, EventArgs e)
        {

        }

        private void my_pl_export(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not from the
            // finalizer path, before the base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
