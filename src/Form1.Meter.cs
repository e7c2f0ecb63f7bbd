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
		    MEM_END			= 0x2E7, //743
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

        #region Meter download

        // The port handlers: DataReceived under .NET, and the same read from the poller that
        // startMeterReader runs (Mono never raises DataReceived). The 19200 dump is also kept as
        // bytes; the 9600 and 1200 RBOKA meters send text.
        private void port_DataReceived19200(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            readMeterPort((System.IO.Ports.SerialPort)sender, false, true);
        }

        private void port_DataReceived9600_GALROVIK(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            readMeterPort((System.IO.Ports.SerialPort)sender, false, false);
        }

        private void port_DataReceived1200(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            readMeterPort((System.IO.Ports.SerialPort)sender, false, false);
        }

        private void port_DataReceived9600(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            readMeterPort((System.IO.Ports.SerialPort)sender, true, false);
        }

        private void port_DataReceived1200_RB(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            readMeterPort((System.IO.Ports.SerialPort)sender, true, false);
        }

        /// <summary>
        /// Reads what the port holds and appends it on the UI thread, where timer1_Tick reads the
        /// buffers, in the order read. False once the port is closed or cannot be read.
        /// </summary>
        private bool readMeterPort(System.IO.Ports.SerialPort port, bool asText, bool keepBytes)
        {
            try
            {
                lock (port)
                {
                    if (!port.IsOpen) return false;
                    byte[] buf = new byte[port.BytesToRead];
                    if (buf.Length == 0) return true;
                    Array.Resize(ref buf, port.Read(buf, 0, buf.Length));
                    this.BeginInvoke((MethodInvoker)delegate { appendMeterBytes(buf, asText, keepBytes); });
                }
                return true;
            }
            catch (Exception)
            {
                // Closed by timer1_Tick (or unplugged) while being read.
                return false;
            }
        }

        private void appendMeterBytes(byte[] buf, bool asText, bool keepBytes)
        {
            if (keepBytes)
            {
                int n = Math.Min(buf.Length, saveRS232_byte.Length - saveRS232_byte_counter);
                Array.Copy(buf, 0, saveRS232_byte, saveRS232_byte_counter, n);
                saveRS232_byte_counter += n;
            }
            saveRS232_Data.Append(asText ? myRS232.ByteArrayToHexString(buf) : myRS232.stringTo1200Data(buf));
        }

        /// <summary>
        /// Polls the port while it is open, as Mono never raises DataReceived.
        /// </summary>
        private void startMeterReader(System.IO.Ports.SerialPort port, bool asText, bool keepBytes)
        {
            System.Threading.Thread reader = new System.Threading.Thread(delegate ()
            {
                while (readMeterPort(port, asText, keepBytes))
                    System.Threading.Thread.Sleep(20);
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>
        /// Text records "n,yyyy,mm,dd,hh,mm,value,unit" (9600, 1200 RBOKA and USB meters); the
        /// "\x01Glucose" header and the \x03\x04 end are not records and are skipped.
        /// </summary>
        private void DisplayMyStringArray9600(string[] stringValue)
        {
            bool syncSuccess = false;
            try
            {
                foreach (string line in stringValue)
                {
                    string[] f = line.Split(',');
                    if (f.Length < 8) continue;
                    syncSuccess |= storeMeterReading(f[1] + "/" + f[2] + "/" + f[3] + " " + f[4] + ":" + f[5], f[6], f[7]);
                }
                finishMeterDownload(syncSuccess);
            }
            catch (Exception UnknownException)
            {
                MessageBox.Show("error:\n" + UnknownException.ToString());
            }
        }

        /// <summary>
        /// Decimal tokens: the count as two digits, second token first, then 10 tokens a record:
        /// year after 2000, month, day, hour (12-hour), minute, value high and low byte, 0xAA for
        /// AM (else PM), two unused. The value in mg/dL is stored in mmol/L: 00 B4 (180) gives 10.
        /// </summary>
        private void DisplayMyStringArray1200(string[] stringValue)
        {
            bool syncSuccess = false;
            try
            {
                int count = Convert.ToInt32(stringValue[1] + stringValue[0], 10);
                for (int i = 0; i < count; i++)
                {
                    int[] r = new int[8];
                    for (int j = 0; j < r.Length; j++)
                        r[j] = Convert.ToInt32(stringValue[2 + 10 * i + j], 10);
                    string when = (2000 + r[0]) + "/" + r[1] + "/" + r[2] + " " + r[3] + ":" + r[4] + (r[7] == 0xAA ? " AM" : " PM");
                    syncSuccess |= storeMeterReading(when, Math.Round((r[5] * 256 + r[6]) / 18.0, 1).ToString(), "mmol/L");
                }
                finishMeterDownload(syncSuccess);
            }
            catch (Exception UnknownException)
            {
                MessageBox.Show("error:\n" + UnknownException.ToString());
            }
        }

        /// <summary>
        /// Stores one reading as "yyyy/MM/dd" and "HH:mm"; an impossible date drops only this
        /// reading, with a message.
        /// </summary>
        private bool storeMeterReading(string when, string value, string unit)
        {
            DateTime checkT;
            try
            {
                checkT = Convert.ToDateTime(when);
            }
            catch (FormatException)
            {
                MessageBox.Show("Date Time invalid! The data will be dropped.\n" + when, "ERROR");
                return false;
            }
            string NEW_DATE = checkT.ToString("yyyy/MM/dd");
            string NEW_TIME = checkT.ToString("HH:mm");
            this.UpdateSensorData(ProfileIndex, NEW_DATE, NEW_TIME, Convert.ToDateTime(NEW_DATE + " " + NEW_TIME), value,
                                        myDbSetting.TABLE_SENSER_DATA_SET, unit);
            return true;
        }

        /// <summary>
        /// The end of DisplayMyStringArray19200: when something was stored, reload the calendar,
        /// stop the timer, restore the view and report success.
        /// </summary>
        private void finishMeterDownload(bool syncSuccess)
        {
            if (syncSuccess)
            {
                pictureBox1.Visible = pl_connectMeter.Visible = isShowMeterFlag = false;
                this.Update();
                this.BeginInvoke(
                    new loadValueFromDB(getSelectValue_byMY_PROFILE_INDEX),
                    new Object[] { myDbSetting.TABLE_SENSER_DATA_SET, ProfileIndex });
                timer1.Stop();
                pictureBox2.Image = gifImage.GetFrame(1);
                pb_connectMeter.Visible = false;
                pl_connectMeter.Visible = false;
                calendar1.Visible = true;
                MessageBox.Show(Download_Status + Success, string.Empty, MessageBoxButtons.OK);
            }
            isShowMeterFlag = false;
        }

        /// <summary>
        /// Starts a download from the USB meter when one is connected, else from the serial meter
        /// that the MyMeterPort and MyMeterKind settings name; timer1_Tick takes it from there.
        /// </summary>
        private void myDownloadButton_Click(object sender, EventArgs e)
        {
            if (!(ProfileIndex > 0)) { MessageBox.Show(choiceUserID); return; }
            // timer1_Tick's idle branch reads comport19200 whatever the meter kind.
            if (myRS232.comport19200 == null) myRS232.comport19200 = new System.IO.Ports.SerialPort();
            saveRS232_Data.Clear();
            saveRS232_byte_counter = 0;
            Array.Clear(saveRS232_byte, 0, saveRS232_byte.Length);

            myClass1.showButtonInfo(myDownloadButton.Tag.ToString(), calendar1, MY_CHART, MY_PROFILE, MY_ID_SETTING,
                                    lb_Print_SB, pl_connectMeter, MY_pl_print, comboBox1, myButtonCheck1);
            pl_connectMeter.Visible = pb_connectMeter.Visible = pictureBox1.Visible = pictureBox2.Visible = true;
            pictureBox2.Image = gifImage.GetFrame(0);
            isShowMeterFlag = true;

            if (usbmeter.Device.IsDeviceConnected)
            {
                usbmeter.StartDownload();
                timer1.Start();
                return;
            }

            string kind = System.Configuration.ConfigurationManager.AppSettings["MyMeterKind"];
            System.IO.Ports.SerialPort port = null;
            try
            {
                int rate = kind == "19200" ? 19200 : (kind == "9600" || kind == "9600_GALROVIK") ? 9600 : 1200;
                port = new System.IO.Ports.SerialPort(System.Configuration.ConfigurationManager.AppSettings["MyMeterPort"],
                                    rate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                switch (kind)
                {
                    case "19200":
                        closeMeterPort(myRS232.comport19200);
                        myRS232.comport19200 = port;
                        port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived19200);
                        myRS232.receiving19200 = true;
                        break;
                    case "9600_GALROVIK":
                        closeMeterPort(myRS232.comport9600_GALROVIK);
                        myRS232.comport9600_GALROVIK = port;
                        port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived9600_GALROVIK);
                        myRS232.receiving9600_GALROVIK = true;
                        break;
                    case "9600":
                        closeMeterPort(myRS232.comport9600);
                        myRS232.comport9600 = port;
                        port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived9600);
                        myRS232.receiving9600 = true;
                        break;
                    case "1200_RBOKA":
                        closeMeterPort(myRS232.comport1200_RBOKA);
                        myRS232.comport1200_RBOKA = port;
                        port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived1200_RB);
                        myRS232.receiving1200_RBOKA = true;
                        break;
                    case "1200":
                        closeMeterPort(myRS232.comport1200);
                        myRS232.comport1200 = port;
                        port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived1200);
                        myRS232.receiving1200 = true;
                        break;
                    default:
                        throw new ArgumentException("MyMeterKind: " + kind);
                }
                port.Open();
                if (kind == "9600_GALROVIK")
                {
                    byte[] request = { (byte)GALROVIK_DESC.START, (byte)GALROVIK_DESC.OPCODE, (byte)GALROVIK_DESC.D3,
                                       (byte)GALROVIK_DESC.D2, (byte)GALROVIK_DESC.D1, (byte)GALROVIK_DESC.D0,
                                       (byte)GALROVIK_DESC.CKS_M, (byte)GALROVIK_DESC.CKS_L };
                    port.Write(request, 0, request.Length);
                }
                startMeterReader(port, kind == "9600" || kind == "1200_RBOKA", kind == "19200");
                timer1.Start();
            }
            catch (Exception)
            {
                myRS232.receiving19200 = myRS232.receiving9600_GALROVIK = myRS232.receiving9600 = false;
                myRS232.receiving1200_RBOKA = myRS232.receiving1200 = false;
                closeMeterPort(port);
                pictureBox2.Image = gifImage.GetFrame(1);
                pl_connectMeter.Visible = pb_connectMeter.Visible = isShowMeterFlag = false;
                calendar1.Visible = true;
                MessageBox.Show(connect_Meter_Error);
            }
        }

        /// <summary>
        /// Closes a port left open by an earlier download that never finished; its poller ends.
        /// </summary>
        private static void closeMeterPort(System.IO.Ports.SerialPort port)
        {
            if (port != null && port.IsOpen) port.Close();
        }

        #endregion
    }
}
