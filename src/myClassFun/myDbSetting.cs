/*
 * Holds program-wide settings as static fields: the database path, name and table names, the
 * lookup arrays, the unit choices of the profile being edited, the mail account, the language and
 * the version. Nothing here loads or checks these values. The strings and arrays stay null until
 * other code assigns them, while the units start at kg, cm, Male, No and mg/dL.
 */
using System;

namespace Diabetes_Management_APP.myClassFun
{
    /// <summary>
    /// 資料庫與個人資料單位的設定值(由 aboutPathInfo 與表單填入)
    /// </summary>
    public static class myDbSetting
    {
        public static string MyDB_PATH;
        public static string DB_NAME;
        public static string TABLE_PROFILE_SET;
        public static string TABLE_USER_SET;
        public static string TABLE_OPERATOR_SET;
        public static string TABLE_SENSER_DATA_SET;
        public static string TABLE_DAILY_REPORT_DATA;
        public static string TABLE_LANGUAGE_SET;
        public static bool IS_FIND_DB_DLL;

        /// <summary>
        /// These three arrays are null until assigned, so any code that reads them needs them
        /// filled first.
        /// </summary>
        public static String[] MY_Frequent_Doing;
        public static String[] MY_Frequent_Day;
        public static String[] MY_Type;

        // Units of the profile being edited, set by the unit radio buttons.
        public static string Weight_Unit = "kg";
        public static string Height_Unit = "cm";
        public static string Gender_Unit = "Male";
        public static string Smoker_Unit = "No";
        public static string BloodGlucose_Unit = "mg/dL";
    }

    //郵件設定
    public static class myMailSetting
    {
        public static string mailAccount;
        public static string mailPwd;
    }

    //語系設定
    public static class myLanguageSetting
    {
        public static string MyLanguage;
    }

    //軟體版本
    public static class myVersion
    {
        public static string MyVersion;
    }
}
