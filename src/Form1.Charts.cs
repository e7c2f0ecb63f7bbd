/*
 * Draws blood glucose charts, saves a daily note, polls meter downloads and guards the print view
 * for the main form. setLineChart calls changePieValue, which refills the point lists from a
 * readings table and drops values that checkBloodGlucose_Unit rejects as implausible.
 * changePieValueTest grades readings against the profile's before-meal and after-meal limits and
 * returns high, low and normal counts plus summary statistics. setPieChart binds string labels and
 * double counts of that shape as pie slices. changeChartSeries picks the chart type and draws the
 * overall-range band from the same per-profile settings table. The form-level sqliteIndfo
 * dictionary is shared as the parameter set for every query and is cleared before each reuse;
 * timer1_Tick waits for a receive to end, hands the buffer to a parser, and once nothing is
 * receiving it stops itself and restores the calendar view.
 */
using System;
using System.Collections.Generic;  // List<T>
using System.ComponentModel;        // ISupportInitialize
using System.Data;                  // DataSet, DataTable
using System.Diagnostics;           // EventLog
using System.Drawing;
using System.Drawing.Drawing2D;     // LinearGradientBrush
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
//------------
using System.Data.SQLite;

using System.Threading;


using System.IO.Ports;

using Excel = Microsoft.Office.Interop.Excel;

namespace Diabetes_Management_APP
{
    public partial class Form1 : Form
    {


        /// <summary>
        /// Configures Chart1 as a date-by-value plot. changePieValue runs first so that the axis
        /// maximum further down is computed from the freshly filtered values.
        /// </summary>
        private void setLineChart(DataTable DT, Chart Chart1, List<DateTime> xValues, List<double> yValues, string BloodGlucose_Unit)
        {
            // This refills xValues and yValues in place. It also appends points to the form's
            // chart1 field, not to the Chart1 parameter.
            changePieValue(DT, ref xValues, ref yValues, BloodGlucose_Unit);
            Chart1.Titles[0].Text = BloodGlucose_Unit;
            Chart1.Titles[0].Visible = false;
            Chart1.Legends[0].Enabled = false;
            // Dates are spaced automatically and labels are staggered, so dense readings do not
            // overlap on the X axis.
            Chart1.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Auto;
            Chart1.ChartAreas[0].AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            Chart1.ChartAreas[0].AxisX.LabelStyle.Format = "{MM/dd}";
            Chart1.ChartAreas[0].AxisX.LabelAutoFitStyle = LabelAutoFitStyles.StaggeredLabels;

            Chart1.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.FromArgb(150, 150, 150);             //設定主格線顏色  
            Chart1.ChartAreas[0].AxisY.Title = BloodGlucose_Unit;
            Chart1.ChartAreas[0].AxisY.TitleAlignment = StringAlignment.Center;
            Chart1.ChartAreas[0].AxisY.LabelAutoFitStyle = LabelAutoFitStyles.StaggeredLabels;


            // The series expects DateTime X values and double Y values, which matches the points
            // changePieValue adds.
            Chart1.Series[0].XValueType = ChartValueType.DateTime;
            Chart1.Series[0].YValueType = ChartValueType.Double;
            Chart1.Series[0].IsValueShownAsLabel = false;
            Chart1.Series[0].MarkerStyle = MarkerStyle.Circle;
            Chart1.Series[0].MarkerSize = 10;

            //設定放大級別
            zoomStep = 0;

            //-----------------------
            double maxYValue = 0;
            // The scan starts from 0, so an empty list leaves maxYValue at 0 and the axis tops out
            // at 10 or 2.
            foreach (double pp in yValues)
            {
                if (pp > maxYValue)
                {
                    maxYValue = pp;
                }
            }
            //-----------------------
            if (BloodGlucose_Unit.ToUpper() == ("mg/dL").ToUpper())
            {
                // The headroom depends on the unit. With a peak of 250 mg/dL the axis ends at 260
                // with gridlines every 30; with any other unit and a peak of 12.4 it ends at 14.4
                // with gridlines every 2.
                Chart1.ChartAreas[0].AxisY.Maximum = maxYValue + 10;
                Chart1.ChartAreas[0].AxisY.Interval = 30;
            }
            else
            {
                Chart1.ChartAreas[0].AxisY.Maximum = maxYValue + 2;
                Chart1.ChartAreas[0].AxisY.Interval = 2;
            }
            // Chart1ToolTip is a form member and is applied to every point of the series.
            Chart1.Series[0].ToolTip = Chart1ToolTip;
            Chart1.Update();
        }

        private void setChartText(Dictionary<string, string> tempDic)
        {
        }

        /// <summary>
        /// Turns Chart1 into a flat pie with a legend on the right. Each xValues entry becomes a
        /// slice label and the matching yValues entry becomes its size, so both lists must have the
        /// same length and order.
        /// </summary>
        private void setPieChart(Chart Chart1, List<string> xValues, List<double> yValues, string BloodGlucose_Unit)
        {
            // Clears any explicit value-label setting left on the series, so the per-point percent
            // labels below take effect.
            Chart1.Series[0].ResetIsValueShownAsLabel();

            Chart1.Titles[0].Text = BloodGlucose_Unit;
            Chart1.Titles[0].Visible = true;

            // 設定 顯示方塊 的狀態 為啟用

            Chart1.ChartAreas["ChartArea1"].Area3DStyle.Enable3D = false;
            Chart1.ChartAreas[0].AxisX.Interval = 1;
            Chart1.Legends[0].Enabled = true;
            Chart1.Legends[0].Docking = Docking.Right;
            Chart1.Legends[0].DockedToChartArea = "ChartArea1";
            Chart1.Series[0].XValueType = ChartValueType.String;            // Chart 資料的型別

            // DataBindXY replaces the existing points with one point per list entry.
            Chart1.Series["Series1"].Points.DataBindXY(xValues, yValues);
            // #VALX is a chart keyword, so each legend entry shows its own slice's X label.
            Chart1.Series["Series1"].LegendText = "#VALX";
            Chart1.Series["Series1"].LabelForeColor = Color.FromArgb(30, 30, 30);
            Chart1.Series["Series1"].Font = new Font("Arial", 10, FontStyle.Regular);
            Chart1.Series["Series1"].BorderColor = Color.FromArgb(101, 101, 101);
            Chart1.Series["Series1"]["PieLabelStyle"] = "Inside";  //位置:inside
            Chart1.Series["Series1"]["PieDrawingStyle"] = "Concave";  //切片效果:Concave
            // This loop must run after binding, because the binding creates new points that would
            // not carry labels set before it.
            foreach (DataPoint Point in Chart1.Series["Series1"].Points)
            {
                Point.Label = "#PERCENT";

            }
            // The chart substitutes each point's label, count and share for the keywords. A slice
            // of 3 out of 12 shows 25%.
            Chart1.Series[0].ToolTip = "#VALX, Total #VALY records, #PERCENT";

        }

        /// <summary>
        /// Rebuilds the line-chart lists from rows with VALUE, BloodGlucose_Unit and DATE_TIME
        /// columns. Each value is converted to the form-level BloodGlucose_Unit, and rows that fall
        /// outside the plausible range are skipped.
        /// </summary>
        private void changePieValue(DataTable DT, ref List<DateTime> valueX, ref List<double> valueY, string bloodGlucoseUnit)
        {
            double tempVal = 0;
            string sss = string.Empty;


            //-------------
            valueX.Clear();
            // Both lists are emptied first, so repeated calls do not pile up values in them.
            valueY.Clear();
            foreach (DataRow row in DT.Rows) //盤ID
            {
                // The row's own unit column is passed along with the form unit, so readings stored
                // in either unit land on one scale.
                tempVal = senserValue2Double(row["VALUE"].ToString(), BloodGlucose_Unit, row["BloodGlucose_Unit"].ToString());
                bool tempSwitch = checkBloodGlucose_Unit(BloodGlucose_Unit, tempVal, out sss);
                // Implausible readings are dropped from both the lists and the chart, which keeps
                // the X, Y and chart point counts equal.
                if (!tempSwitch) continue;

                // Convert.ToDateTime throws on a DATE_TIME text it cannot parse, and nothing here
                // catches that.
                valueX.Add(Convert.ToDateTime(row["DATE_TIME"].ToString()));
                valueY.Add(senserValue2Double(row["VALUE"].ToString(), BloodGlucose_Unit, row["BloodGlucose_Unit"].ToString()));

                // chart1's points are not cleared in this method; changeChartSeries clears them.
                chart1.Series[0].Points.AddXY(Convert.ToDateTime(row["DATE_TIME"].ToString()), (senserValue2Double(row["VALUE"].ToString(), BloodGlucose_Unit, row["BloodGlucose_Unit"].ToString()))); // chart 顯示用 值

            }
        }//changePieValue_Click  end


        /// <summary>
        /// Grades each reading in DT against the limits stored in the profile's settings row, then
        /// returns the counts and statistics as strings keyed by name. Pie labels and counts are
        /// appended to valueX and valueY, so the caller must pass empty lists or the pie gets extra
        /// slices.
        /// </summary>
        private Dictionary<string, string> changePieValueTest(DataTable DT, ref List<string> valueX, ref List<double> valueY, int maxTH, int minTH, string BloodGlucose_Unit, string userSetTable, string senserValueTable, string MY_PROFILE_INDEX)
        {
            string sss = string.Empty;
            Dictionary<string, string> tempDic = new Dictionary<string, string>() { };
            List<double> dtList = new List<double>() { };



            double highLimit = 0;
            double lowLimit = 0;
            int ascore_highTimes = 0;
            int ascore_lowTimes = 0;
            int ascore_normalTimes = 0;
            int ascore_total = 0;
            double avg1 = 0;
            double normalRangeLT = 0;
            double normalRangeGT = 0;
            double DAYS = 0;
            // These values act as sentinels that the first counted reading replaces. Any plausible
            // reading falls between them.
            double maximum = -1, minimum = 9999999;
            double sd = 0;

            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = MY_PROFILE_INDEX;
            // The table name is joined into the SQL text, while the profile index is sent as a
            // bound parameter through sqliteIndfo.
            DataTable DT_userSetIndex = myDB_temp.selectData("select * from " + userSetTable + " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);
            bool CDT = false;
            // When the profile has no settings row, nothing is counted. The dictionary then holds
            // zeros, except Maximum "-1" and Minimum "9999999", because the sentinel reset happens
            // only inside this block.
            if (DT_userSetIndex.Rows.Count > 0)
            {
                {
                    // The settings hold times such as 07:30. Adding ":00" makes 07:30:00, which
                    // parses as that time on today's date, so only the time of day matters in the
                    // comparisons.
                    DateTime Breakfast_BeforeTime = DateTime.Parse(DT_userSetIndex.Rows[0]["BreakfastBefore"].ToString() + ":00");
                    DateTime Breakfast_BeforeTimeTo = DateTime.Parse(DT_userSetIndex.Rows[0]["BreakfastBeforeTo"].ToString() + ":00");
                    DateTime Breakfast_AfterTime = DateTime.Parse(DT_userSetIndex.Rows[0]["BreakfastAfter"].ToString() + ":00");
                    DateTime Breakfast_AfterTimeTo = DateTime.Parse(DT_userSetIndex.Rows[0]["BreakfastAfterTo"].ToString() + ":00");

                    DateTime Lunch_BeforeTime = DateTime.Parse(DT_userSetIndex.Rows[0]["LunchBefore"].ToString() + ":00");
                    DateTime Lunch_BeforeTimeTo = DateTime.Parse(DT_userSetIndex.Rows[0]["LunchBeforeTo"].ToString() + ":00");
                    DateTime Lunch_AfterTime = DateTime.Parse(DT_userSetIndex.Rows[0]["LunchAfter"].ToString() + ":00");
                    DateTime Lunch_AfterTimeTo = DateTime.Parse(DT_userSetIndex.Rows[0]["LunchAfterTo"].ToString() + ":00");

                    DateTime Dinner_BeforeTime = DateTime.Parse(DT_userSetIndex.Rows[0]["DinnerBefore"].ToString() + ":00");
                    DateTime Dinner_BeforeTimeTo = DateTime.Parse(DT_userSetIndex.Rows[0]["DinnerBeforeTo"].ToString() + ":00");
                    DateTime Dinner_AfterTime = DateTime.Parse(DT_userSetIndex.Rows[0]["DinnerAfter"].ToString() + ":00");
                    DateTime Dinner_AfterTimeTo = DateTime.Parse(DT_userSetIndex.Rows[0]["DinnerAfterTo"].ToString() + ":00");



                    foreach (DataRow row in DT.Rows)  //<List> senserValue
                    {
                        // TIME must hold hours and minutes only, or the appended seconds make the
                        // text unparsable and DateTime.Parse throws.
                        DateTime readingTime = DateTime.Parse(row["TIME"].ToString() + ":00");


                        // B1 is true when the reading time falls within one of the three
                        // before-meal windows, as judged by checkValueInTimeRange.
                        bool B1 = Diabetes_Management_APP.myClassFun.myClass1.checkValueInTimeRange(readingTime, Breakfast_BeforeTime, Breakfast_BeforeTimeTo, Lunch_BeforeTime, Lunch_BeforeTimeTo, Dinner_BeforeTime, Dinner_BeforeTimeTo);
                        if (B1)
                        {
                            lowLimit = Convert.ToDouble(DT_userSetIndex.Rows[0]["BeforEachMeal"].ToString());
                            // The thresholds are stored in the profile's unit, the unit the reading is
                            // converted into, so both sides of the comparison below are in that unit.
                            lowLimit = senserValue2Double(DT_userSetIndex.Rows[0]["BeforEachMeal"].ToString(), BloodGlucose_Unit, BloodGlucose_Unit);
                            highLimit = Convert.ToDouble(DT_userSetIndex.Rows[0]["BeforEachMealTo"].ToString());
                            highLimit = senserValue2Double(DT_userSetIndex.Rows[0]["BeforEachMealTo"].ToString(), BloodGlucose_Unit, BloodGlucose_Unit);
                            CDT = true;
                        }

                        // This check runs after the before-meal one, so if a time falls in both
                        // kinds of window, the after-meal limits win.
                        bool B2 = Diabetes_Management_APP.myClassFun.myClass1.checkValueInTimeRange(readingTime, Breakfast_AfterTime, Breakfast_AfterTimeTo, Lunch_AfterTime, Lunch_AfterTimeTo, Dinner_AfterTime, Dinner_AfterTimeTo);
                        if (B2)
                        {
                            lowLimit = Convert.ToDouble(DT_userSetIndex.Rows[0]["AfterEachMeal"].ToString());
                            lowLimit = senserValue2Double(DT_userSetIndex.Rows[0]["AfterEachMeal"].ToString(), BloodGlucose_Unit, BloodGlucose_Unit);
                            highLimit = Convert.ToDouble(DT_userSetIndex.Rows[0]["AfterEachMealTo"].ToString());
                            highLimit = senserValue2Double(DT_userSetIndex.Rows[0]["AfterEachMealTo"].ToString(), BloodGlucose_Unit, BloodGlucose_Unit);
                            CDT = true;
                        }


                        // The reading is converted from its row's unit into BloodGlucose_Unit, the
                        // same unit the limits were put in.
                        double tempSenserDT = senserValue2Double(row["VALUE"].ToString(), BloodGlucose_Unit, row["BloodGlucose_Unit"].ToString());

                        bool tempSwitch = checkBloodGlucose_Unit(BloodGlucose_Unit, tempSenserDT, out sss);

                        // Implausible readings are skipped before any counting, so they never
                        // affect the totals, extremes or SD.
                        if (!tempSwitch) continue;

                        // A reading outside every meal window is not counted. Because of this
                        // skip, the limits used are always the ones set for the current row, never
                        // leftovers from an earlier row.
                        if (!(B1 || B2)) continue;
                        {
                            // highLimit is the upper bound and lowLimit the lower. A value equal to
                            // either bound counts as normal; with bounds 80 and 130, a reading of
                            // 130 is normal and 131 is high.
                            if (tempSenserDT > highLimit)
                                ascore_highTimes++;
                            else if (tempSenserDT < lowLimit)
                                ascore_lowTimes++;
                            else
                                ascore_normalTimes++;

                            if (minimum > tempSenserDT)
                            {
                                minimum = tempSenserDT;
                            }
                            if (maximum < tempSenserDT)
                            {
                                maximum = tempSenserDT;
                            }

                            // dtList keeps exactly the counted readings, so the SD below covers
                            // the same set as the average.
                            dtList.Add(tempSenserDT);
                            avg1 += tempSenserDT;
                            ascore_total++;
                        }

                    }//foreach DataTable   
                    // The sum becomes a mean rounded to one decimal. Readings 100, 150 and 131
                    // give 381 / 3 = 127. With no counted readings, the division is skipped and
                    // the average stays 0.
                    if (ascore_total > 0) avg1 = Math.Round(avg1 / ascore_total, 1);

                    // Untouched sentinels mean no reading was counted, so both extremes are
                    // reported as 0 rather than -1 and 9999999.
                    if (maximum == -1)
                    {
                        maximum = 0;
                    }
                    if (minimum == 9999999)
                    {
                        minimum = 0;
                    }
                    // GetSD works from the list of counted readings only.
                    sd = Diabetes_Management_APP.myClassFun.myClass1.GetSD(dtList);

                }//if count >0
            }
            // These are the keys the caller reads back, spelling included. Every value is stored
            // as text.
            tempDic.Add("HightLots", ascore_highTimes.ToString());
            tempDic.Add("LowLots", ascore_lowTimes.ToString());
            tempDic.Add("QualifiedLots", ascore_normalTimes.ToString());
            tempDic.Add("TotalLots", ascore_total.ToString());
            tempDic.Add("Average", Math.Round(avg1, 2).ToString());
            tempDic.Add("Maximum", maximum.ToString());
            tempDic.Add("Minimum", minimum.ToString());
            tempDic.Add("SD", sd.ToString());
            tempDic.Add("Days", DAYS.ToString());


            // Slice labels are added in high, low, normal order to match the counts below, so each
            // label lines up with its count by index.
            valueX.Add(valueHigh);
            valueX.Add(valueLow);
            valueX.Add(valueQualified);

            //**************************************************
            valueY.Add(ascore_highTimes);
            valueY.Add(ascore_lowTimes);
            valueY.Add(ascore_normalTimes);
            //**************************************************

            return tempDic;
        }//changePieValue_Click end

        // 檢查合理值方法
        private bool checkBloodGlucose_Unit(string setBloodGlucose_Unit, double inputValue, out string returnString)
        {
            bool returnBoolean = true;
        
            // The unit compare ignores case, so "MG/DL" also takes the mg/dL branch. Any other
            // unit text takes the second branch.
            if (setBloodGlucose_Unit.ToUpper() == ("mg/dL").ToUpper())
            {
                // Both bounds are inclusive: a value equal to GLUCOSE_VAL.LO or GLUCOSE_VAL.HI
                // passes, while one below or above returns false with "Lo" or "Hi" in
                // returnString.
                if (inputValue < (int)GLUCOSE_VAL.LO || inputValue > (int)GLUCOSE_VAL.HI)
                {
                    returnBoolean = false;
                    if (inputValue < (int)GLUCOSE_VAL.LO)
                    {
                        returnString = "Lo";
                    }
                    else
                    {
                        returnString = "Hi";
                    }
                }
                else
                    returnString = inputValue.ToString();
            }
            else
            {
                // For the other unit the accepted range is 1.1 to 33.3 inclusive. For example, 0.9
                // returns false with "Lo", 33.3 passes with "33.3", and 40 returns false with
                // "Hi".
                if (inputValue < 1.1|| inputValue > 33.3)
                {
                    returnBoolean = false;
                    if (inputValue < 1.1)
                    {
                        returnString = "Lo";
                    }
                    else
                    {
                        returnString = "Hi";
                    }
                }
                else
                    returnString = inputValue.ToString();
            }
            return returnBoolean;
        }
        /// <summary>
        /// Clears the chart's points, sets its type and adds a shaded overall-range band taken from
        /// the profile's settings row. selectIndex 0 gives a pie, 1 fast points and 2 a fast line;
        /// any other value keeps the current type.
        /// </summary>
        private void changeChartSeries(string ProfileIndex, string TABLE_USER_SET, int selectIndex, int minDT, int maxDT)
        {


            chart1.Series[0].Points.Clear();
            switch (selectIndex)
            {

                case 0:
                    chart1.Series[0].ChartType = SeriesChartType.Pie;
                    break;
                case 1:
                    chart1.Series[0].ChartType = SeriesChartType.FastPoint;
                    break;
                case 2:
                    chart1.Series[0].ChartType = SeriesChartType.FastLine;
                    break;
                default:
                    break;
            }

            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = ProfileIndex;
            DataTable DT_userSetIndex = myDB_temp.selectData("select * from " + TABLE_USER_SET + " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX ;", sqliteIndfo);

            // Rows[0] is read without a count check, so the profile must already have a settings
            // row or this line throws. Both bounds are converted into BloodGlucose_Unit.
            double kH = senserValue2Double(DT_userSetIndex.Rows[0]["OverallRange"].ToString(), BloodGlucose_Unit, BloodGlucose_Unit);
            double kL = senserValue2Double(DT_userSetIndex.Rows[0]["OverallRangeTo"].ToString(), BloodGlucose_Unit, BloodGlucose_Unit);

            //--------------------
            chart1.ChartAreas[0].BackColor = Color.LightBlue;
            chart1.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Transparent;
            chart1.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Transparent;
            Axis X_Axis = chart1.ChartAreas[0].AxisX;
            //X轴数值设置
            X_Axis.LabelStyle.ForeColor = Color.Black;
            X_Axis.LabelStyle.Format = "yyyy/MM/dd HH:mm";
            X_Axis.LineWidth = 2;
            // The strip line is filled in after it is added to the axis. This works because the
            // collection holds the same object.
            StripLine Stripline = new StripLine();
            // The band caption follows the language flag on myDownloadButton, in English or
            // French.
            if (myDownloadButton.isLanguage_EN)
                Stripline.Text = "OVERALL RANGE";

            else
                Stripline.Text = "GAMME GLOBALE";
            Stripline.ForeColor = Color.Purple;
            Stripline.BorderColor = Color.LightPink;   //功能类似于背景颜色     
            Stripline.BorderWidth = 5;                   //上下两条红线的粗细
            Stripline.TextAlignment = StringAlignment.Far;
            //-----------------
            chart1.ChartAreas[0].AxisY.StripLines.Add(Stripline);
            // The band starts at kH and spans kL - kH. With OverallRange 70 and OverallRangeTo
            // 180, it shades Y values 70 to 180, a width of 110.
            Stripline.IntervalOffset = kH;
            Stripline.StripWidth = kL - kH;
            Stripline.BackColor = Color.LightGray;

        }//changeChartSeries end


        public void FomMainTest(int typeIndex, int minDT, int maxDT)
        {

        }

        /// <summary>
        /// Saves the daily note for the selected profile and the date shown in lb_Print_SB. It
        /// updates the existing row for that profile and date, or inserts one if none exists, and
        /// then calls showButtonInfo with the calendar button's tag.
        /// </summary>
        private void bt_DailySave_Click(object sender, EventArgs e)
        {
            // A ProfileIndex of 0 or below means no user is chosen, so the method shows
            // choiceUserID and saves nothing.
            if (!(ProfileIndex > 0)) { MessageBox.Show(choiceUserID); return; }
            sqliteIndfo.Clear();
            sqliteIndfo["MY_PROFILE_INDEX"] = ProfileIndex;
            sqliteIndfo["DATE"] = lb_Print_SB.Text;
            // The label text is used as the DATE key, so the note is stored against whatever date
            // string the label currently shows.
            DataTable checkIndexDT = myDB_temp.selectData("select * from " + Diabetes_Management_APP.myClassFun.myDbSetting.TABLE_DAILY_REPORT_DATA + " where  MY_PROFILE_INDEX = @MY_PROFILE_INDEX AND DATE=@DATE ;", sqliteIndfo);
            if (checkIndexDT.Rows.Count > 0)
            {
                // sqliteIndfo is cleared and now holds only the column to change. The profile and
                // date that identify the row travel separately in tempDic.
                sqliteIndfo.Clear();
                sqliteIndfo["MESSAGE_TXT"] = rb_DailyMessage.Text;
                Dictionary<string, object> tempDic = new Dictionary<string, object>();
                tempDic["MY_PROFILE_INDEX"] = ProfileIndex;
                tempDic["DATE"] = lb_Print_SB.Text;
                myDB_temp.upLoadData(Diabetes_Management_APP.myClassFun.myDbSetting.TABLE_DAILY_REPORT_DATA, sqliteIndfo, tempDic);
            }
            else
            { 
                // For the insert, all three columns go in one parameter set.
                sqliteIndfo.Clear();
                sqliteIndfo["MY_PROFILE_INDEX"] = ProfileIndex;
                sqliteIndfo["DATE"] = lb_Print_SB.Text;
                sqliteIndfo["MESSAGE_TXT"] = rb_DailyMessage.Text;
                myDB_temp.insertData(Diabetes_Management_APP.myClassFun.myDbSetting.TABLE_DAILY_REPORT_DATA, sqliteIndfo);
                
            }
            // Runs after either branch, so the view changes only once the note has been written.
            Diabetes_Management_APP.myClassFun.myClass1.showButtonInfo(myCalendarButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);

        }//bt_DailySave_Click   end

        /// <summary>
        /// Leaves the daily note without saving, under the same profile check as the save button.
        /// </summary>
        private void bt_DailyExit_Click(object sender, EventArgs e)
        {
            if (!(ProfileIndex > 0)) { MessageBox.Show(choiceUserID); return; }
            Diabetes_Management_APP.myClassFun.myClass1.showButtonInfo(myCalendarButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
        }

        /// <summary>
        /// Polls the receive state on each tick. When the USB download or the active serial port
        /// reports its end, the tick stops that source and passes the split data to the matching
        /// parser; when nothing is receiving, it stops the timer and restores the calendar view.
        /// </summary>
        private void timer1_Tick(System.Object sender, System.EventArgs e)
        {
            // While a connected USB meter is still downloading, the tick returns at once, so
            // neither the animation nor the state changes until downloadFinish is set.
            if (usbmeter.Device.IsDeviceConnected)
            {
                if (!usbmeter.downloadFinish)
                    return;
            }


            string[] spt;
            DisplayStringArray myDetegate;

            string traceVal;
            try
            {
                // Each tick advances the waiting animation by one frame.
                pictureBox2.Visible = true; //gif
                pictureBox2.Image = gifImage.GetNextFrame();  //gif
                Thread.Sleep(10);  //gif

                // Because of the early return above, a connected device reaches this point only
                // after its download has finished.
                if (usbmeter.Device.IsDeviceConnected && usbmeter.downloading)
                {

                    if (usbmeter.downloadFinish)
                    {

                        usbmeter.downloading = false;
                        // The raw buffer is appended as hex text to saveRS232_Data, the same
                        // accumulator the serial branches read, and then split with spliteFilter,
                        // dropping empty pieces.
                        saveRS232_Data.Append(Diabetes_Management_APP.myClassFun.myRS232.ByteArrayToHexString(usbmeter.downloadBuf));
                        spt = saveRS232_Data.ToString().Split(Diabetes_Management_APP.myClassFun.myRS232.spliteFilter, StringSplitOptions.RemoveEmptyEntries);

                        //保險起見呼叫ui應該用delegate處理
                        myDetegate = new DisplayStringArray(DisplayMyStringArray9600);
                        // Invoke runs the parser synchronously on the form's thread before the
                        // tick continues.
                        this.Invoke(myDetegate, new object[] { spt });


                    }

                }
                else if (Diabetes_Management_APP.myClassFun.myRS232.receiving19200)
                {
                    // Nothing happens until the accumulated text holds the 19200 end marker, so
                    // later ticks keep waiting while data is still coming in.
                    if (Diabetes_Management_APP.myClassFun.myRS232.check19200ByteIsEndFlag(saveRS232_Data.ToString()))
                    {
                        // The handler is detached before the port closes, so no more data is
                        // appended to saveRS232_Data while it is being split. The receiving flag
                        // is cleared only when the port was still open.
                        Diabetes_Management_APP.myClassFun.myRS232.comport19200.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived19200);
                        if (Diabetes_Management_APP.myClassFun.myRS232.comport19200.IsOpen)
                        {
                            Diabetes_Management_APP.myClassFun.myRS232.receiving19200 = false;
                            Diabetes_Management_APP.myClassFun.myRS232.comport19200.Close();
                        }
                        //保險起見呼叫ui應該用delegate處理
                        spt = saveRS232_Data.ToString().Split(Diabetes_Management_APP.myClassFun.myRS232.spliteFilter, StringSplitOptions.RemoveEmptyEntries);
                        myDetegate = new DisplayStringArray(DisplayMyStringArray19200);
                        this.Invoke(myDetegate, new object[] { spt });
                    }


                }
                else if (Diabetes_Management_APP.myClassFun.myRS232.receiving9600 || Diabetes_Management_APP.myClassFun.myRS232.receiving1200_RBOKA)
                {
                    // The 1200 RBOKA and plain 9600 paths share the 9600 end check and parser.
                    // baudRate only decides which port and handler to shut down.
                    int baudRate = Diabetes_Management_APP.myClassFun.myRS232.receiving1200_RBOKA ? 1200 : 9600;
                    if (Diabetes_Management_APP.myClassFun.myRS232.check9600ByteIsEndFlag(saveRS232_Data.ToString()))
                    {
                        if (baudRate == 1200)
                        {

                            Diabetes_Management_APP.myClassFun.myRS232.comport1200_RBOKA.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived1200_RB);
                            if (Diabetes_Management_APP.myClassFun.myRS232.comport1200_RBOKA.IsOpen)
                            {
                                Diabetes_Management_APP.myClassFun.myRS232.receiving1200_RBOKA = false;
                                Diabetes_Management_APP.myClassFun.myRS232.comport1200_RBOKA.Close();
                            }
                        }
                        else
                        {

                            Diabetes_Management_APP.myClassFun.myRS232.comport9600.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived9600);
                            if (Diabetes_Management_APP.myClassFun.myRS232.comport9600.IsOpen)
                            {
                                Diabetes_Management_APP.myClassFun.myRS232.receiving9600 = false;
                                Diabetes_Management_APP.myClassFun.myRS232.comport9600.Close();
                            }
                        }
                        //保險起見呼叫ui應該用delegate處理
                        spt = saveRS232_Data.ToString().Split(Diabetes_Management_APP.myClassFun.myRS232.spliteFilter, StringSplitOptions.RemoveEmptyEntries);
                        // Both meter types in this branch are parsed by DisplayMyStringArray9600.
                        myDetegate = new DisplayStringArray(DisplayMyStringArray9600);
                        this.Invoke(myDetegate, new object[] { spt });

                    }
                }
                else if (Diabetes_Management_APP.myClassFun.myRS232.receiving1200)
                {
                    // The 1200 path has its own end-marker check and its own parser.
                    if (Diabetes_Management_APP.myClassFun.myRS232.check1200ByteIsEndFlag(saveRS232_Data.ToString()))
                    {
                        Diabetes_Management_APP.myClassFun.myRS232.comport1200.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived1200);
                        if (Diabetes_Management_APP.myClassFun.myRS232.comport1200.IsOpen)
                        {
                            Diabetes_Management_APP.myClassFun.myRS232.receiving1200 = false;
                            Diabetes_Management_APP.myClassFun.myRS232.comport1200.Close();
                        }
                        spt = saveRS232_Data.ToString().Split(Diabetes_Management_APP.myClassFun.myRS232.spliteFilter, StringSplitOptions.RemoveEmptyEntries);
                        //保險起見呼叫ui應該用delegate處理
                        myDetegate = new DisplayStringArray(DisplayMyStringArray1200);
                        this.Invoke(myDetegate, new object[] { spt });
                    }

                }

                //GALROVIK Bluetooth_9600
                else if (Diabetes_Management_APP.myClassFun.myRS232.receiving9600_GALROVIK)
                {
                    // The GALROVIK path follows the same pattern with its own port, end check and
                    // parser.
                    if (Diabetes_Management_APP.myClassFun.myRS232.checkGALROVIKByteIsEndFlag(saveRS232_Data.ToString()))
                    {
                        Diabetes_Management_APP.myClassFun.myRS232.comport9600_GALROVIK.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived9600_GALROVIK);
                        if (Diabetes_Management_APP.myClassFun.myRS232.comport9600_GALROVIK.IsOpen)
                        {
                            Diabetes_Management_APP.myClassFun.myRS232.receiving9600_GALROVIK = false;
                            Diabetes_Management_APP.myClassFun.myRS232.comport9600_GALROVIK.Close();
                        }
                        spt = saveRS232_Data.ToString().Split(Diabetes_Management_APP.myClassFun.myRS232.spliteFilter, StringSplitOptions.RemoveEmptyEntries);
                        //保險起見呼叫ui應該用delegate處理
                        myDetegate = new DisplayStringArray(DisplayMyStringArray9600_GALROVIK);
                        this.Invoke(myDetegate, new object[] { spt });
                    }

                }


                else
                {
                    // Reached once no flag is set, usually on the tick after a branch above has
                    // cleared its flag. This stops the polling, resets the animation to frame 1,
                    // hides the connect panel and shows the calendar again.
                    timer1.Stop();
                    pictureBox2.Image = gifImage.GetFrame(1);
                    pl_connectMeter.Visible = false;
                    pb_connectMeter.Visible = false;
                    calendar1.Visible = true;
                    // Clearing setIDFirstResult makes the next print click check the profile's
                    // settings in the database again.
                    setIDFirstResult = false;
                    if (Diabetes_Management_APP.myClassFun.myRS232.comport19200.IsOpen)
                    {
                        Diabetes_Management_APP.myClassFun.myRS232.receiving19200 = false;
                        Diabetes_Management_APP.myClassFun.myRS232.comport19200.Close();
                    }
                }

            }
            catch (Exception catchError)
            {
                // Any failure in the tick ends polling with the same view reset as the idle path.
                // The exception text is kept only in traceVal.
                traceVal = catchError.ToString();
                timer1.Stop();
                pictureBox2.Image = gifImage.GetFrame(1);
                pl_connectMeter.Visible = false;
                pb_connectMeter.Visible = false;
                calendar1.Visible = true;
                setIDFirstResult = false;
                return;
            }

        }//void end Timer1_Tick  

        #region 上傳資訊
        /// <summary>
        /// Opens the print view for the selected profile, but only after confirming that the
        /// profile has a settings row.
        /// </summary>
        private void myPrintButton_Click(object sender, EventArgs e)
        {//列印資訊
            if (!(ProfileIndex > 0)) { MessageBox.Show(choiceUserID); return; }

            // setIDFirstResult caches a passed settings check, so repeated clicks skip the query
            // until timer1_Tick clears the flag.
            if (!setIDFirstResult)
            {
                if (!checksUserSetIndex(Diabetes_Management_APP.myClassFun.myDbSetting.TABLE_USER_SET, ProfileIndex.ToString()))
                {
                    MessageBox.Show(setIDFirst);
                    Diabetes_Management_APP.myClassFun.myClass1.showButtonInfo(myIDButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
                    return;
                }
                setIDFirstResult = true;
            }
            // Reached only with a profile selected and its settings confirmed, and it calls
            // showButtonInfo with the print panel's tag.
            Diabetes_Management_APP.myClassFun.myClass1.showButtonInfo(MY_pl_print.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING, lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);


        }//myPrintButton_Click end


        #endregion
    }// Form1
}// namespace
