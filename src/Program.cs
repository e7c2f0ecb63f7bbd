/*
 * Starts the Windows Forms application: passes the current user name and startup folder to
 * myClass1.SetAccess, sets visual styles and text rendering, then runs Form1 until it closes.
 */
using System;
using System.Windows.Forms;
using Diabetes_Management_APP.myClassFun;

namespace Diabetes_Management_APP
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            myClass1.SetAccess(Environment.UserName, Application.StartupPath);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
