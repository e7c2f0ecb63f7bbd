using System;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Calendar.NET;
using System.Data.SQLite;
using Microsoft.Office.Interop.Excel;
using Diabetes_Management_APP.myClassFun;
using System.Timers;


namespace Diabetes_Management_APP
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// D3, D2 and D1 share 0x00, and D0 shares 0x01 with CKS_M, so a byte cast back to this
        /// enum cannot tell them apart.
        /// </summary>
        private enum GALROVIK_DESC : int   
        {
            START = 0xAE,
            OPCODE = 0xC4,
            D3 = 0x00,
            D2 = 0x00,
            D1 = 0x00,
            D0 = 0x01,
            CKS_M = 0x01,
            CKS_L = 0x73
        };

        private delegate void Display(byte[] buffer);
        private delegate void DisplayStringArray(string[] buffer);

        private enum  GLUCOSE_VAL:int
        {
 		    LO= 20,
            HI=600
        }
        
        /*------------------------------------
		// OK9P connection and data processing
		//------------------------------------*/
        private enum OK9Pplus_DESC : int
        {
            OK9P_CMD0		= 0x00,  //0
		    OK9P_CMD1		= 0x03,  //3
		    CN_OFFSET		= 0x0B,	 //11
		    OG_OFFSET		= 0x14,  //20
		    /// <summary>
		    /// Records span bytes 24 to 3023: 3000 bytes, or 500 records of 6 bytes.
		    /// </summary>
		    MEM_BEGIN		= 0x18,  //24
		    MEM_END			= 0xBCF, //3023
		    OK9P_MEM_LEN	= 0x6,   //6
		    OK9P_TOTALSIZE	= 0xBD8
        }

        /*------------------------------------
		// OKP connection and data processing
		//------------------------------------*/
        private enum OKP_DESC : int
        {
            OKP_CMD0		= 0x00,  //0
		    OKP_CMD1		= 0x03,  //3
		    CN_OFFSET		= 0x0B,	 //11
		    OG_OFFSET		= 0x14,  //20
		    /// <summary>
		    /// Records span bytes 24 to 743: 720 bytes, or 120 records of 6 bytes.
		    /// </summary>
		    MEM_BEGIN		= 0x18,  //24
		    MEM_END			= 0x2EF, //743
		    OKP_MEM_LEN		= 0x6,   //6
		    OKP_TOTALSIZE	= 0x2F0  //752
        }

        #region Public variables

        // Delegate set with arguments needed to access text boxes (can't be accessed directly, cross thread operation)
        private delegate void SetTextDeleg(byte[] text);

        private delegate void loadValueFromDB(string table, int profileid);


        #endregion

        private static int saveRS232_byte_counter = 0;
        /// <summary>
        /// 6144 bytes, room for a whole 3032-byte OK9P dump; static, so every Form1 shares this
        /// buffer and counter.
        /// </summary>
        private static byte[] saveRS232_byte = new byte[6 * 1024];//*6K
        private static StringBuilder saveRS232_Data = new StringBuilder();
    }
}
