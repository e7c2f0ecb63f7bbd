/*
 * Converts serial data between hex text, byte arrays and decimal text, decides whether text
 * received so far forms a complete frame for each baud-rate variant, and parses complete 9600 and
 * 1200 frames into lists of strings. The public static flags and SerialPort fields give one port
 * and one receiving flag per variant for callers to share, and nothing in this class reads them.
 * Every end-flag check and both parsers catch all exceptions, so malformed or partial input gives
 * false or a shorter list instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO.Ports;
using System.Windows.Forms;

namespace Diabetes_Management_APP.myClassFun
{
    public class myRS232
    {
        public static Boolean receiving1200 = false;
        public static Boolean receiving1200_RBOKA = false;
        public static Boolean receiving9600 = false;
        public static Boolean receiving9600_GALROVIK = false;
        public static Boolean receiving19200 = false;

        public static SerialPort comport1200;
        public static SerialPort comport1200_RBOKA;
        public static SerialPort comport9600;
        public static SerialPort comport9600_GALROVIK;
        public static SerialPort comport19200;

        /// <summary>
        /// Separators for the decimal-token checks; RemoveEmptyEntries drops the empty pieces left
        /// by runs of separators.
        /// </summary>
        public static string[] spliteFilter = new String[] {"\r\n"," ","\n\r"};

        private enum OKP
        {
            DOWNLOAD_SIZE=752
        };
        /// <summary>
        /// Strips spaces and reads each pair of hex digits, so "0A FF" gives {0x0A, 0xFF}; an odd
        /// digit count makes the last Substring throw.
        /// </summary>
        public static Byte[] HexStringToByteArray(String s)
        {
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        /// <summary>
        /// BitConverter yields "0A-FF"; removing the dashes gives "0AFF".
        /// </summary>
        public static String ByteArrayToString(byte[] ba)
        {
            string hex = BitConverter.ToString(ba);
            return hex.Replace("-", "");
        }

        /// <summary>
        /// Decodes the bytes as text in the system default code page and upper-cases it, with no
        /// hex conversion.
        /// </summary>
        public static String ByteArrayToHexString(byte[] data)
        {
            return Encoding.Default.GetString(data).ToUpper();
        }

        /// <summary>
        /// Writes each byte in decimal followed by a space, so {10, 255} gives "10 255 " with a
        /// trailing space.
        /// </summary>
        public static string stringTo1200Data(Byte[] data)
        {
            string stringDatahex = "";
            foreach (Byte a in data)
            {
                stringDatahex = stringDatahex + a + " ";
            }
            return stringDatahex;
        }

        /// <summary>
        /// Complete when there are more than 24 decimal tokens, the eighth-from-last is 250 and the
        /// last is 248; a non-numeric token throws and yields false.
        /// </summary>
        public static bool check19200ByteIsEndFlag(string data)
        {
            bool result = false;
            try
            {
                string[] stringMessage = data.Split(spliteFilter, StringSplitOptions.RemoveEmptyEntries);

                int stringLength = stringMessage.Length;
                if (stringLength > 24)
                {
                    if (Convert.ToUInt16(stringMessage[stringLength - 8]) == 250 && Convert.ToUInt16(stringMessage[stringLength - 1]) == 248) result = true;
                }
            }
            catch (Exception ex)
            {
                string s1 = ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Compares raw characters, not hex text: true only when the last two chars are the control
        /// codes 0x03 then 0x04.
        /// </summary>
        public static bool check9600ByteIsEndFlag(string data)
        {
            bool result = false;
            try
            {
                if (data.Length > 1)
                {
                    if (data[data.Length - 2] == 0x03 && data[data.Length - 1] == 0x04)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                string s1 = ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Tokens 1 and 0 are joined as decimal text to give the record count, so ["5","1",...]
        /// gives 15; the rest are 10-token records. Integer division lets a trailing partial record
        /// still match, and fewer than two tokens throws and yields false.
        /// </summary>
        public static bool check1200ByteIsEndFlag(string data)
        {
            bool result = false;
            int stringLength = 0;

            try
            {
                string[] stringMessage = data.Split(spliteFilter, StringSplitOptions.RemoveEmptyEntries);
                stringLength = Convert.ToInt32(stringMessage[1] + stringMessage[0], 10);
                int recLength = (stringMessage.Length - 2) / 10;

                if (recLength == stringLength)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                string s1 = ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// An 8-token frame starting with 174 and ending with 115 is complete on its own. Otherwise
        /// tokens 3 and 4 joined in decimal give the record count, checked against 11-token records
        /// after 6 other tokens.
        /// </summary>
        public static bool checkGALROVIKByteIsEndFlag(string data)
        {
            bool result = false;
            int stringLength = 0;

            try
            {
                string[] stringMessage = data.Split(spliteFilter, StringSplitOptions.RemoveEmptyEntries);

                if (stringMessage.Length == 8)
                {
                    if (Convert.ToUInt16(stringMessage[0]) == 174 && Convert.ToUInt16(stringMessage[7]) == 115) result = true;
                }
                else
                {
                    stringLength = Convert.ToInt32(stringMessage[3] + stringMessage[4], 10);
                    int recLength = (stringMessage.Length - 6) / 11;
                    if (recLength == stringLength)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                string s1 = ex.ToString();
            }
            return result;
        }


        /// <summary>
        /// Accepts hex text only when it starts with the fixed header pattern and ends with "03
        /// 04"; otherwise the list stays empty.
        /// </summary>
        public static List<string> stringToValueBaud9600(string Rs232Value)
        {
            List<String> list = new List<String>();
            String[] value = null;
            String pattern = @"^01 47 6C 75 63 6F 73 65 0D 0A 02";
            String pattern1 = @"03 04$";
            String[] separateText = new[] { "0D 0A" };
            String[] separateText1 = new[] { "," };
            String setText = String.Empty;
            try
            {
                Match m = Regex.Match(Rs232Value, pattern, RegexOptions.IgnoreCase);
                Match m1 = Regex.Match(Rs232Value, pattern1, RegexOptions.IgnoreCase);
                if (m.Success && m1.Success)
                {
                    // One Replace removes both anchored patterns, leaving only the body between
                    // header and trailer.
                    setText = Regex.Replace(Rs232Value, pattern + "|" + pattern1, "");
                    // Splits the body into lines on the "0D 0A" token pair; each line's hex tokens
                    // become ASCII text.
                    value = setText.Trim().Split(separateText, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var a in value)
                    {
                        list.Add(myRS232.HexToASC(a));
                    }
                }
            }
            catch (Exception ex1)
            {
            }
            // After an exception the list keeps only the lines converted before it.
            return list;
        }

        /// <summary>
        /// Reads hex tokens; tokens 1 and 0 joined form the record count, so "02 00" gives 0x0002 =
        /// 2 records of up to 10 tokens starting at index 2. Each record yields "20"+byte0, bytes
        /// 1–4 in decimal, AM or PM from byte 7, then the value from bytes 5–6.
        /// </summary>
        public static List<string> stringToValueBaud1200(string Rs232Value)
        {
            string[] splieText = Rs232Value.Trim().Split(' ');
            string setText = String.Empty;
            int amountData = 0;
            // With fewer than 10 tokens the record size becomes the whole token count.
            int splitByteSize = splieText.Length > 10 ? 10 : splieText.Length;
            List<string> list = new List<string>();
            string[] tempByteData = null;
            string tempHbA1cValue = "";

            try
            {
                if (splieText.Length > 2)
                {
                    amountData = Convert.ToInt32(splieText[1] + splieText[0], 16);
                    for (int i = 0; i < amountData; i++)
                    {
                        tempByteData = new string[splitByteSize];
                        // Throws once a record would run past the tokens; the catch returns the
                        // records already added.
                        Array.Copy(splieText, ((2) + (splitByteSize * i)), tempByteData, 0, splitByteSize);
                        setText = String.Empty;
                        // Stays "-1" unless byte 5 is reached.
                        tempHbA1cValue = "-1";
                        for (int j = 0; j < tempByteData.Length; j++)
                        {
                            if (j == 0)
                            {
                                // Byte 0 in decimal after a literal "20": "18" is 24, giving "2024
                                // ".
                                setText = setText + "20" + Convert.ToInt32(tempByteData[j], 16).ToString() + " ";
                            }
                            else if (j == 5)
                            {
                                // Bytes 5 and 6 form one big-endian value divided by 18 and
                                // rounded to one place: "00 B4" is 180, giving 10; the j++ skips
                                // byte 6.
                                tempHbA1cValue = Math.Round((Convert.ToInt32((tempByteData[j] + tempByteData[j + 1]), 16) / 18.0), 1).ToString();
                                j++;
                            }
                            else if (j == 7)
                            {
                                // 0xAA (170) writes AM; any other value writes PM.
                                if (Convert.ToInt32(tempByteData[j], 16) == 170)
                                {
                                    setText = setText + "AM ";
                                }
                                else
                                {
                                    setText = setText + "PM ";
                                }
                            }
                            else if (j == 8)
                            {
                                // Bytes 8 and 9 of a record are ignored.
                                break;
                            }
                            else
                            {
                                setText = setText + Convert.ToInt32(tempByteData[j], 16).ToString() + " ";
                            }
                        }
                        setText = setText + tempHbA1cValue;
                        list.Add(setText);
                    }
                }
            }
            catch (Exception ex1)
            {
            }
            return list;
        }

        /// <summary>
        /// Turns each space-separated hex token into one character: "41 42" gives "AB".
        /// </summary>
        private static string HexToASC(string HexString)
        {
            string str = string.Empty;
            foreach (string par in HexString.Trim().Split(' '))
            {
                str += Convert.ToChar(Convert.ToUInt32(par, 16)).ToString();
            }
            return str;
        }

    }

    class mySerialPortFun
    {
    }
}
