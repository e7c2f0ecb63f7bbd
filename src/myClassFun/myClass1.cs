/*
 * Static helpers for a Windows Forms program, with no instance state of their own. A startup step
 * reads app settings into the static holders myMailSetting, myLanguageSetting, myVersion and
 * myDbSetting. It also creates the database folder, replaces the SQLite library beside the
 * executable, and sets combo-box word lists, so it must run before code that reads those fields.
 * Other helpers decide which panels are visible, push one language flag onto a set of buttons, and
 * grant folder rights. Numeric helpers give a mean and a population standard deviation, half-hour
 * time labels, a time-of-day slot index, fixed-length rows of value strings, and meal-window
 * checks.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Diabetes_Management;
using Excel = Microsoft.Office.Interop.Excel;
using _selection = System.String;

#endregion

namespace Diabetes_Management_APP.myClassFun
{
    //自定義函式集
    public class myClass1
    {
        /// <summary>
        /// 設置帳戶的access
        /// </summary>
        /// <param name="user">帳戶</param>
        /// <param name="folder">路徑位置</param>
        /// <returns></returns>
        public static bool SetAccess(string user, String folder)
        {
            // Command line: cacls c:\test  /e /g Administrator:f

            FileSystemAccessRule rule = new FileSystemAccessRule(user,
                       FileSystemRights.FullControl,
                       InheritanceFlags.None,
                       PropagationFlags.NoPropagateInherit,
                       AccessControlType.Allow
                       );

            // DirectoryInfo does not check that the folder exists; a missing folder makes
            // GetAccessControl throw, and only PlatformNotSupportedException is caught below.
            DirectoryInfo info = new DirectoryInfo(folder);

            DirectorySecurity security;
            try
            {
                // Only the Access section is read, so owner and audit entries are neither loaded
                // here nor written back by SetAccessControl.
                security = info.GetAccessControl(
                    AccessControlSections.Access);
            }
            catch (PlatformNotSupportedException)
            {
                // No access-control lists on this platform (Mono): nothing is modified.
                return false;
            }


            bool modified;
            // Set replaces this user's existing Allow rules with this one, which has no
            // inheritance flags and so covers only the folder itself.
            security.ModifyAccessRule(
                AccessControlModification.Set, rule, out modified);
            // Returning here, before SetAccessControl, leaves the folder's rights on disk exactly
            // as they were.
            if (modified == false)
                return false;


            // Command line: cacls c:\test  /t /e /g Administrator:f

            rule = new FileSystemAccessRule(user,
                       FileSystemRights.FullControl,
                       InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                       PropagationFlags.InheritOnly,
                       AccessControlType.Allow
                       );

            // Add merges a second, inherit-only rule. It grants nothing on the folder itself, but
            // sub-folders and files beneath it inherit full control.
            security.ModifyAccessRule(
                AccessControlModification.Add, rule, out modified);
            if (modified == false)
                return false;

            // The rules edited in memory take effect only here. Any early return above writes
            // nothing.
            info.SetAccessControl(security);

            return true;

        }


        /// <summary>
        /// 縮放影像檔案
        /// </summary>
        /// <param name="originImage">影像檔案</param>
        /// <param name="times">倍數</param>
        /// <returns></returns>
        public static Bitmap Resize(Bitmap originImage, double times)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even number. A
            // 200×100 image at 1.5 becomes 300×150, and a width of 201 at 0.5 gives 100.5, which
            // becomes 100. A factor that yields 0 makes new Bitmap throw ArgumentException.
            int newWidth = Convert.ToInt32(originImage.Width * times);
            int newHeight = Convert.ToInt32(originImage.Height * times);
            // Both sides use the same factor, so the aspect ratio is kept. The whole source is
            // passed as the source rectangle.
            return Process(originImage, originImage.Width, originImage.Height, newWidth, newHeight);
        }
        //中間處理，裡面是真正生成縮略圖的程式
        private static Bitmap Process(Bitmap originImage, int oriwidth, int oriheight, int width, int height)
        {
            // The new bitmap is 32-bit ARGB, so the transparent clear below keeps an alpha
            // channel. The caller owns and disposes the returned bitmap; originImage is only read.
            Bitmap bitmap = new Bitmap(width, height);
            Graphics graphic = Graphics.FromImage(bitmap);
            //設置高質量查值法
            graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            //設置高質量，低速度呈現平滑程度
            graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            //用指定背景色清除整個繪圖面。
            graphic.Clear(System.Drawing.Color.Transparent);
            //在指定位置並且按指定大小繪製指定的 Image 的指定部分。
            graphic.DrawImage(originImage, new System.Drawing.Rectangle(0, 0, width, height), new System.Drawing.Rectangle(0, 0, oriwidth, oriheight), System.Drawing.GraphicsUnit.Pixel);
            // Only the Graphics is released; the bitmap it drew on stays valid for the caller.
            graphic.Dispose();
            return bitmap;
        }








        /// <summary>
        /// 使用Regex檢查Email格式
        /// </summary>
        /// <param name="InputEmail"></param>
        /// <returns></returns>
        private static bool IsValidEmailId(string InputEmail)
        {
            Regex re = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
            // A null input makes Regex.Match throw ArgumentNullException.
            Match match = re.Match(InputEmail);
            if (match.Success)
                return true;
            else
                return false;
        }


        /// <summary>
        /// 檢查字串是否符合使用需求
        /// 檢查條件(email驗證=0)
        /// </summary>
        /// <param name="inputString"></param>
        /// <param name="checkIndex"></param>
        /// <returns></returns>
        public static bool checkInputString(string inputString, int checkIndex)
        {
            //輸出變數
            bool isOK = true;

            //檢查條件
            switch (checkIndex)
            {
                //Email格式驗證
                case 0:
                    // Code 0 is the only check; the result is exactly what IsValidEmailId returns.
                    isOK = IsValidEmailId(inputString) ? true : false;
                    break;
                default:
                    break;
            }

            // Any checkIndex other than 0 returns true without looking at the string.
            return isOK;
        }



        /// <summary>
        /// 標準差。
        /// </summary>
        /// <param name="val">數量.</param>
        /// <returns>double.</returns>
        public static double GetSD(List<double> val)
        {
            // This is the population deviation, dividing by Count rather than Count−1. For
            // {2,4,4,4,5,5,7,9} the mean is 5 and the squares sum to 32; 32/8 = 4, and the square
            // root gives 2.00.
            double average = AVG(val);
            double squaresSum = val.Select(a => Math.Pow(a - average, 2)).Sum(); //差平方的總和。                 
            // For an empty list the mean is NaN (0/0), but the empty sum of squares is 0. The
            // guard then yields 0, so an empty list returns 0 rather than NaN.
            double tempResult = squaresSum == 0 ? 0 : squaresSum / val.Count;           //平均
            double sqrt = Math.Sqrt(tempResult);                //開根號求得標準差。
            // Math.Round rounds midpoints to even here, so 2.345 becomes 2.34.
            return Math.Round(sqrt, 2);       //標準差。
        }


        /// <summary>
        /// 平均數
        /// </summary>
        /// <param name="val">數量.</param>
        /// <returns>double.</returns>
        public static double AVG(List<double> val)
        {
            // An empty list gives 0.0/0, which is NaN rather than an exception; a null list throws
            // from the LINQ call in SUM.
            return SUM(val) / val.Count;
        }


        /// <summary>
        /// 加總
        /// </summary>
        /// <param name="val">數量.</param>
        /// <returns>double.</returns>
        public static double SUM(List<double> val)
        {
            // Sum over an empty list is 0.
            return val.Select(g => g).Sum(); //加總。
        }







        /// <summary>
        /// 「一天」從00:00 到23:30依次排列
        /// </summary>
        /// <returns></returns>
        public static List<string> iniTimeArray()
        {
            //輸出結果
            List<string> tempStringTime = new List<string>();
            //csv檔案時間排序
            DateTime dateTime1 = DateTime.ParseExact("00:00", "HH:mm", System.Globalization.CultureInfo.InvariantCulture);
            // 48 steps of 30 minutes cover one day. Index 0 is "00:00", 1 is "00:30" and 47 is
            // "23:30", and the HH format keeps 24-hour labels.
            for (int i = 0; i < 48; i++)
            {
                tempStringTime.Add(dateTime1.AddMinutes(i * 30).ToString("HH:mm"));
            }

            return tempStringTime;
        }




        #region !!! iniMyControl 設置Button與使用時的相關訊息 !!!



        /// <summary>
        /// 前置作業
        /// 取得app.config的設定值
        /// </summary>
        public static void aboutPathInfo()
        {
            //郵件設定
            myMailSetting.mailAccount = ConfigurationManager.AppSettings["MyMail"] != null ? ConfigurationManager.AppSettings["MyMail"] : "";      //帳號
            // Each setting falls back to an empty string when its key is absent, so the holder
            // fields are never null after this runs.
            myMailSetting.mailPwd = ConfigurationManager.AppSettings["MyPW"] != null ? ConfigurationManager.AppSettings["MyPW"] : "";            //密碼

            myLanguageSetting.MyLanguage = ConfigurationManager.AppSettings["MyLanguage"] != null ? ConfigurationManager.AppSettings["MyLanguage"] : "";           //語系設定
            myVersion.MyVersion = ConfigurationManager.AppSettings["MyVersion"] != null ? ConfigurationManager.AppSettings["MyVersion"] : "";            //軟體版本


            //檔案路徑
            myDbSetting.MyDB_PATH = Path.Combine(Application.StartupPath, @"myDB");
            // The folder is created beside the executable on the first run and reused afterwards.
            if (!Directory.Exists(myDbSetting.MyDB_PATH))
            {
                Directory.CreateDirectory(myDbSetting.MyDB_PATH);
            }



            //database info
            myDbSetting.DB_NAME = "DMA.db";
            // Only names are stored here; nothing in this method opens or checks the database.
            myDbSetting.TABLE_PROFILE_SET = "PROFILE_SET";
            myDbSetting.TABLE_USER_SET = "USER_SET";
            myDbSetting.TABLE_OPERATOR_SET = "OPERATOR_SET";
            myDbSetting.TABLE_SENSER_DATA_SET = "SENSER_DATA_SET";
            myDbSetting.TABLE_DAILY_REPORT_DATA = "DAILY_REPORT_DATA";
            myDbSetting.TABLE_LANGUAGE_SET = "LANGUAGE_SET";



            // The delete must come first. moveDbFile copies without overwrite, and FileInfo.CopyTo
            // then throws IOException if the target name already exists.
            deleteFile(Application.StartupPath, "System.Data.SQLite.DLL");
            // This is true whenever the SQLite\x86 folder exists, even if no matching file was
            // found. It is false, with nothing copied, when that folder is missing.
            myDbSetting.IS_FIND_DB_DLL = moveDbFile(Path.Combine(Application.StartupPath, @"SQLite\x86"), Application.StartupPath, "System.Data.SQLite.DLL");


            //comboBox
            myDbSetting.MY_Frequent_Doing = new String[] { "0 WK", "1-3 WK", "3-5 WK", "Over 5 Per WK" }; //每周做幾次
            // These arrays only hold the word lists for other code; MY_Type has five entries.
            myDbSetting.MY_Frequent_Day = new String[] { "0", "1", "2", "3", "4", "5", "6 or more" }; //頻率
            myDbSetting.MY_Type = new String[] { "Type I", "Type II", "Gestational", "pre-diabetes", "no diabetes" }; //糖尿病類型
        }


        /// <summary>
        /// 所有控制項的預設顯示訊息
        /// </summary>
        /// <param name="Frequent_Doing"></param>
        /// <param name="Frequent_Day"></param>
        /// <param name="Type"></param>
        /// <param name="addUserStatus"></param>
        public static void iniMyControal(ComboBox Frequent_Doing, ComboBox Frequent_Day, ComboBox Type, ComboBox addUserStatus)
        {
            // Items are appended without clearing, so a second call adds every entry again. Type
            // receives three entries whose wording differs from MY_Type.
            Frequent_Doing.Items.Add("0 WK"); //每周做幾次
            Frequent_Doing.Items.Add("1-3 WK"); //每周做幾次
            Frequent_Doing.Items.Add("3-5 WK"); //每周做幾次
            Frequent_Doing.Items.Add("Over 5 Per WK"); //每周做幾次
            Frequent_Day.Items.Add("0"); //頻率
            Frequent_Day.Items.Add("1"); //頻率
            Frequent_Day.Items.Add("2"); //頻率
            Frequent_Day.Items.Add("3"); //頻率
            Frequent_Day.Items.Add("4"); //頻率
            Frequent_Day.Items.Add("5"); //頻率
            Frequent_Day.Items.Add("6 or more"); //頻率
            Type.Items.Add("Type I Diabetes"); //第1型糖尿病還是第2型糖尿病
            Type.Items.Add("Type II Diabetes"); //第1型糖尿病還是第2型糖尿病
            Type.Items.Add("Gestational Diabetes"); //第1型糖尿病還是第2型糖尿病
            addUserStatus.Items.Add("Home User"); //居家照護
        }


        #endregion


        #region !!!===取得資料==================================================!!!!!!

        /// <summary>
        /// 檢查內部DB檔案是否存在
        /// </summary>
        /// <param name="myDB_Path">所有DB檔案的資料夾</param>
        /// <returns></returns>
        public static bool checkDBFile(String myDB_Path)
        {
            // The result is true only when exactly one file matches; zero or several files both
            // give false.
            var isHaveDBfile = false;


            //判斷是否只有一個資料庫
            var temp = Directory.GetFiles(myDB_Path, "*.DB");
            isHaveDBfile = (temp.Length == 1) ? true : false;

            return isHaveDBfile;
        }

        /// <summary>
        /// 判斷32/64位元系統
        /// </summary>
        /// <returns></returns>
        public static bool GetBitIs32()
        {
            // This tests the operating system, not the running process, so a 32-bit process on
            // 64-bit Windows still returns false.
            if (Environment.Is64BitOperatingSystem)
                return false;
            else
                return true;
        }


        /// <summary>
        /// 複製對應檔案到另一個資料夾
        /// </summary>
        /// <param name="FormDirectory"></param>
        /// <param name="ToDirectory"></param>
        /// <param name="Filter"></param>
        /// <returns></returns>
        public static bool moveDbFile(string FormDirectory, string ToDirectory, string Filter)
        {
            bool isFind = false;

            // A missing source folder skips everything: no target folder is created and false is
            // returned.
            if (Directory.Exists(FormDirectory))
            {
                // Filter is a search pattern, so it may hold wildcards; the startup call passes an
                // exact file name.
                string[] isDBfileArray = Directory.GetFiles(FormDirectory, Filter);   //搜尋目錄，回傳一個檔名list
                if (!Directory.Exists(ToDirectory))
                {
                    Directory.CreateDirectory(ToDirectory);
                }

                foreach (var fileName in isDBfileArray)
                {
                    var originFile = new FileInfo(fileName);
                    // CopyTo does not overwrite, so an existing target throws IOException. Files
                    // copied before the failure stay in place.
                    originFile.CopyTo(Path.Combine(ToDirectory, originFile.Name));
                }
                // isFind marks only that the source folder existed, not that anything was copied.
                isFind = true;
            }

            return isFind;
        }


        /// <summary>
        /// 刪除對應檔案
        /// </summary>
        /// <param name="FormDirectory"></param>
        /// <param name="Filter"></param>
        /// <returns></returns>
        public static void deleteFile(string FormDirectory, string Filter)
        {
            // A missing folder is created so that GetFiles below does not throw; a new folder has
            // nothing to delete.
            if (!Directory.Exists(FormDirectory))
            {
                Directory.CreateDirectory(FormDirectory);
            }

            string[] sqlDLLfileArray = Directory.GetFiles(FormDirectory, Filter);   //搜尋目錄，回傳一個檔名list

            foreach (var fileName in sqlDLLfileArray)
            {
                var originFile = new FileInfo(fileName);
                // A locked or protected file makes Delete throw, which ends the loop and leaves
                // later matches in place.
                originFile.Delete();
            }
        }



        /// <summary>
        /// 按鈕的語系切換
        /// </summary>
        /// <param name="isEN"></param>
        /// <param name="myDownload"></param>
        /// <param name="myCalendar"></param>
        /// <param name="chart1"></param>
        /// <param name="MY_PROFILE"></param>
        /// <param name="MY_SETTING"></param>
        /// <param name="myPrint"></param>
        public static void changeButtonLanguage(bool isEN, myButtonCheck myDownload, myButtonCheck myCalendar, myButtonCheck chart1, myButtonCheck MY_PROFILE, myButtonCheck MY_SETTING, myButtonCheck myPrint)
        {
            // All six buttons get the same flag, so they always switch language together.
            myDownload.isLanguage_EN = isEN;
            myCalendar.isLanguage_EN = isEN;
            chart1.isLanguage_EN = isEN;
            MY_PROFILE.isLanguage_EN = isEN;
            MY_SETTING.isLanguage_EN = isEN;
            myPrint.isLanguage_EN = isEN;
        }


        /// <summary>
        /// 按鈕的功能性
        /// </summary>
        /// <param name="buttonName">檔案名稱</param>
        /// <param name="myCalendar"></param>
        /// <param name="chart1"></param>
        /// <param name="MY_PROFILE"></param>
        /// <param name="MY_SETTING"></param>
        public static void showButtonInfo(string buttonName, Calendar.NET.Calendar myCalendar, GroupBox chart1, GroupBox MY_PROFILE, GroupBox MY_SETTING, GroupBox MY_DailyReport, Panel myConnectMeter, Panel myPrint, ComboBox CB, myButtonCheck mBC)
        {
            //function active
            CB.Visible = false;
            // CB is hidden and the Tag set on every call, whatever buttonName is.
            mBC.Tag = "SHOW";

            // Each known name shows at most one panel. "Download" hides the six panels it touches
            // but leaves myConnectMeter as it was, and unknown names change nothing beyond CB and
            // the Tag.
            switch (buttonName)
            {
                case "Download":

                    myCalendar.Visible = false;
                    chart1.Visible = false;
                    MY_PROFILE.Visible = false;
                    MY_SETTING.Visible = false;
                    MY_DailyReport.Visible = false;
                    myPrint.Visible = false;
                    break;
                case "Calendar":

                    myCalendar.Visible = true;
                    chart1.Visible = false;
                    MY_PROFILE.Visible = false;
                    MY_SETTING.Visible = false;
                    MY_DailyReport.Visible = false;
                    myConnectMeter.Visible = false;
                    myPrint.Visible = false;
                    break;
                case "Chart":

                    myCalendar.Visible = false;
                    MY_PROFILE.Visible = false;
                    MY_SETTING.Visible = false;
                    chart1.Visible = true;
                    MY_DailyReport.Visible = false;
                    myConnectMeter.Visible = false;
                    myPrint.Visible = false;
                    break;
                case "Profile":

                    myCalendar.Visible = false;
                    chart1.Visible = false;
                    MY_PROFILE.Visible = true;
                    MY_SETTING.Visible = false;
                    MY_DailyReport.Visible = false;
                    myConnectMeter.Visible = false;
                    myPrint.Visible = false;
                    break;
                case "ID":

                    myCalendar.Visible = false;
                    chart1.Visible = false;
                    MY_PROFILE.Visible = false;
                    MY_SETTING.Visible = true;
                    MY_DailyReport.Visible = false;
                    myConnectMeter.Visible = false;
                    myPrint.Visible = false;
                    break;
                case "DailyReport":
                    myCalendar.Visible = false;
                    chart1.Visible = false;
                    MY_PROFILE.Visible = false;
                    MY_SETTING.Visible = false;
                    MY_DailyReport.Visible = true;
                    myConnectMeter.Visible = false;
                    myPrint.Visible = false;
                    break;
                case "MyPrint":
                    myCalendar.Visible = false;
                    chart1.Visible = false;
                    MY_PROFILE.Visible = false;
                    MY_SETTING.Visible = false;
                    MY_DailyReport.Visible = false;
                    myConnectMeter.Visible = false;
                    myPrint.Visible = true;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 将时间（時-分）转换为对应的項目索引。
        /// </summary>
        /// <param name="DT"></param>
        /// <returns></returns>
        public static int changeTimeToIndex(DateTime DT)
        {
            // Hours 0–23 are all handled below, so the result lies in 0–17. For example, 05:59
            // gives 0, 06:10 gives 1, 17:45 gives 12 and 23:59 gives 17.
            int Result = -1;
            int HH = DT.Hour;
            int MM = DT.Minute;

            switch (HH)
            {
                // Midnight through 05:59 all fall into slot 0.
                case 0:
                case 1:
                case 2:
                case 3: //0時
                case 4: //0時
                case 5:
                    Result = 0;
                    break; //0時
                case 6:
                    Result = 1;
                    break;
                case 7:
                    Result = 2;
                    break;
                case 8:
                    Result = 3;
                    break;
                case 9:
                    Result = 4;
                    break;
                case 10:
                    Result = 5;
                    break;
                case 11:
                    Result = 6;
                    break;
                case 12:
                    Result = 7;
                    break;
                case 13:
                    Result = 8;
                    break;
                case 14:
                    Result = 9;
                    break;
                case 15:
                    Result = 10;
                    break;
                case 16:
                case 17:
                    // Only the time of day is compared: 16:00–17:29 maps to 11, and 17:30–18:59
                    // maps to 12.
                    if (DT.TimeOfDay.Subtract(DateTime.Parse("17:30").TimeOfDay).Ticks < 0)
                        Result = 11;
                    else
                        Result = 12;
                    break;
                // Hour 18 shares slot 12 with 17:30–17:59, so that slot spans 90 minutes.
                case 18:
                    Result = 12;
                    break;
                case 19:
                    Result = 13;
                    break;
                case 20:
                    Result = 14;
                    break;
                case 21:
                    Result = 15;
                    break;
                case 22:
                    Result = 16;
                    break;
                case 23:
                    Result = 17;
                    break;
            }

            return Result;
        }

        /// <summary>
        /// 初始化我的測量類別(預設為"")
        /// </summary>
        /// <returns></returns>
        public static List<string> iniMyValue()
        {
            List<string> tempMyValue = new List<string>();

            // The row holds 19 empty strings, one per slot index.
            for (int i = 0; i < 19; ++i)
            {
                tempMyValue.Add("");
            }

            return tempMyValue;
        }

        /// <summary>
        /// 初始化我的測量類別(預設為"")並填入對應的值
        /// </summary>
        /// <returns></returns>
        public static List<string> printMyValue(Dictionary<int, string> tempMyValue)
        {
            List<string> tempMyValueResult = new List<string>();

            // Only 17 slots, indices 0–16, are made. A dictionary key outside that range throws
            // ArgumentOutOfRangeException on assignment, and slots without a key stay empty.
            for (int i = 0; i < 17; ++i)
            {
                tempMyValueResult.Add("");
            }

            foreach (var eachValue in tempMyValue)
            {
                tempMyValueResult[eachValue.Key] = eachValue.Value;
            }



            return tempMyValueResult;
        }




        /// <summary>
        /// 使用Date與count取得各自值
        /// </summary>
        /// <param name="myDic"></param>
        /// <param name="FindMe"></param>
        /// <returns></returns>
        public static bool FindInDictionary(Dictionary<DateTime, double> myDic, DateTime FindMe)
        {
            // DateTime keys match only on equal ticks, so a reading one second off is not found; a
            // null dictionary throws.
            if (myDic.ContainsKey(FindMe))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 使用Date與count取得各自值
        /// </summary>
        /// <param name="myDic"></param>
        /// <param name="FindMe"></param>
        /// <returns></returns>
        public static bool FindInDictionary(Dictionary<DateTime, string> myDic, DateTime FindMe)
        {
            // Same exact-tick lookup as the overload above, for string values.
            if (myDic.ContainsKey(FindMe))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 搜尋dictionary(string)-string
        /// </summary>
        /// <param name="myDic"></param>
        /// <param name="FindMe"></param>
        /// <returns></returns>
        static bool FindInDictionary(Dictionary<string, string> myDic, string FindMe)
        {
            // This overload has no modifier, so it is private; a null key throws
            // ArgumentNullException.
            if (myDic.ContainsKey(FindMe))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 检查日期是否落在時間区（早餐，晚餐，睡前）
        /// </summary>
        /// <param name="inputDate"></param>
        /// <param name="breakfastStart"></param>
        /// <param name="breakfastEnd"></param>
        /// <param name="lunchStart"></param>
        /// <param name="lunchEnd"></param>
        /// <param name="dinnerStart"></param>
        /// <param name="dinnerEnd"></param>
        /// <returns></returns>
        public static bool checkValueInTimeRange(DateTime inputDate, DateTime breakfastStart, DateTime breakfastEnd, DateTime lunchStart, DateTime lunchEnd, DateTime dinnerStart, DateTime dinnerEnd)
        {
            // Both ends are inclusive, and the full DateTime is compared, including the date, so
            // each window must carry inputDate's date. An input at 07:30 with breakfast
            // 06:00–09:00 on the same day sets B to true.
            bool B = ((inputDate.Subtract(breakfastStart).Ticks >= 0) && (inputDate.Subtract(breakfastEnd).Ticks <= 0)) ? true : false;
            bool L = ((inputDate.Subtract(lunchStart).Ticks >= 0) && (inputDate.Subtract(lunchEnd).Ticks <= 0)) ? true : false;
            bool D = ((inputDate.Subtract(dinnerStart).Ticks >= 0) && (inputDate.Subtract(dinnerEnd).Ticks <= 0)) ? true : false;

            // Falling in any one of the three windows is enough; gaps between windows return
            // false.
            return ((B || L || D)) ? true : false;
        }


        #endregion

    }
}
