/*
 * Tests of reading meter downloads into SENSER_DATA_SET, checked through the stored rows. The USB
 * path runs from the download button, with a text dump file named by an environment variable. The
 * serial decoders are fed directly: Decode resets Form1's static receive buffer and byte counter
 * by reflection, appends the bytes, and calls the decoder with the buffer split on
 * myRS232.spliteFilter. The tests cover record wrap and Hi/Lo clamping, a count-driven binary
 * reply, AM/PM hours with mmol/L storage, an invalid date, and an update on a repeated time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Diabetes_Management_APP;
using Diabetes_Management_APP.myClassFun;
using Xunit;

namespace Tests
{
    public class DownloadTests
    {
        // Stored readings as "DATE TIME VALUE UNIT", in time order.
        static List<string> Rows()
        {
            // SQLite's || joins the columns with spaces into one text value, so each row is a
            // single string.
            return CalendarTests.Rows("select DATE||' '||TIME||' '||VALUE||' '||BloodGlucose_Unit from SENSER_DATA_SET order by DATE_TIME");
        }

        static object Static(string name)
        {
            // The static fields outlive each test's form, so their state carries over between
            // Decode calls unless it is reset.
            return typeof(Form1).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        // The bytes appended as the port handler appends them to fresh buffers, then the decoder
        // called with the split text, as timer1_Tick calls it once the end marker is in.
        static void Decode(Ui ui, string decoder, byte[] bytes, bool asText, bool keepBytes)
        {
            // The buffer and counter are cleared before appending, so bytes from an earlier decode
            // never reach this one.
            ui.Messages.Clear();
            ((StringBuilder)Static("saveRS232_Data")).Clear();
            typeof(Form1).GetField("saveRS232_byte_counter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
            ui.Call("appendMeterBytes", bytes, asText, keepBytes);
            // The cast keeps the split string array a single argument where it passes through a
            // params object[] parameter.
            ui.Call(decoder, (object)Static("saveRS232_Data").ToString().Split(myRS232.spliteFilter, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void DownloadFromTheUsbMeterStoresItsReadingsOnce()
        {
            string dump = Path.Combine(Path.GetTempPath(), "dma_test_usb_meter");
            // The dump has a \x01 header, \x02 before the records, one
            // "n,yyyy,MM,dd,HH,mm,value,unit" line per reading, and \x03\x04 at the end.
            File.WriteAllText(dump, "\x01Glucose\r\n\x02" + "1,2024,03,05,08,30,120,mg/dL\r\n2,2024,03,05,21,15,250,mg/dL\r\n\x03\x04");
            string[] stored = { "2024/03/05 08:30 120 mg/dL", "2024/03/05 21:15 250 mg/dL" };
            Ui.Run(ui =>
            {
                ui.Click("myDownloadButton");
                Patient.Add(ui, "Lea", "mg/dL");
                ui.Click("myDownloadButton");   // no USB meter, and no serial meter set in this process
                Assert.Equal(new[] { "Pls choice an user or add a new one.", "Connect meter Error" },
                    new[] { ui.Messages[0], ui.Messages[ui.Messages.Count - 1] });
                Assert.False(ui.Get<Panel>("pl_connectMeter").Visible);
                Environment.SetEnvironmentVariable(UsbLibrary.UsbMeterDevice.DumpVariable, dump);
                try
                {
                    // Two downloads of the same dump must leave the same two rows, so a repeated
                    // reading is not stored twice.
                    for (int n = 1; n <= 2; n++)
                    {
                        ui.Messages.Clear();
                        ui.Click("myDownloadButton");
                        Assert.True(ui.Get<Panel>("pl_connectMeter").Visible);
                        // Up to 50 pumps, stopping at the first message the download reports.
                        for (int i = 0; i < 50 && ui.Messages.Count == 0; i++) ui.Pump();
                        Assert.Equal(new[] { "Download status:Success" }, ui.Messages);
                        Assert.Equal(stored, Rows(), StringComparer.OrdinalIgnoreCase);
                        Assert.False(ui.Get<Panel>("pl_connectMeter").Visible);
                    }
                }
                finally { Environment.SetEnvironmentVariable(UsbLibrary.UsbMeterDevice.DumpVariable, null); File.Delete(dump); }
                // After one more pump, the calendar shows the downloaded day.
                ui.Pump();
                Assert.Equal(new[] { "08:30 120 mg/dL", "21:15 250 mg/dL" },
                    CalendarTests.Entries(ui)[new DateTime(2024, 3, 5)], StringComparer.OrdinalIgnoreCase);
            });
        }

        [Fact]
        public void The19200DumpWrapsPastItsLastSlotAndClampsHiAndLo()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Lea", "mmol/L");
                // Slot k starts at 24 + 6k. Slot 118 starts at 732 and slot 119 at 738, so the
                // last slot ends just before 744.
                byte[] dump = new byte[752];
                dump[11] = 4;     // records
                dump[20] = 118;   // first slot; slots 118, 119, then 0 and 1
                dump[744] = 250;
                dump[751] = 248;
                // year | PM flag, month << 4 | 12-hour hour, day, minute, value high, value low
                Array.Copy(new byte[] { 24, 0x38, 5, 30, 2, 188 }, 0, dump, 24 + 6 * 118, 6);   // 08:30 AM, 700
                Array.Copy(new byte[] { 24 | 128, 0x39, 5, 0, 2, 88 }, 0, dump, 24 + 6 * 119, 6); // 09:00 PM, 600
                Array.Copy(new byte[] { 24, 0x3B, 6, 45, 0, 20 }, 0, dump, 24, 6);               // 11:45 AM, 20
                Array.Copy(new byte[] { 24 | 128, 0x3C, 6, 5, 0, 19 }, 0, dump, 30, 6);          // 12:05 PM, 19
                Decode(ui, "DisplayMyStringArray19200", dump, false, true);
                // 2 × 256 + 188 = 700 is stored as 601; 600 stays. 20 stays, and 19 becomes 0.
                // 0x38 is month 3 with hour 8. With the PM flag, hour 9 becomes 21:00, while 12 PM
                // stays 12:05. The readings are stored in mg/dL even though the profile uses
                // mmol/L.
                Assert.Equal(new[] { "2024/03/05 08:30 601 mg/dL", "2024/03/05 21:00 600 mg/dL",
                    "2024/03/06 11:45 20 mg/dL", "2024/03/06 12:05 0 mg/dL" }, Rows());
                // Without choosing the user again, the chart converts them into the profile's mmol/L.
                Patient.SetRanges(ui);
                ui.Click("myChartButton");
                ChartTests.View(ui, 0, 0, new DateTime(2024, 3, 5), new DateTime(2024, 3, 7));
                // The 08:30 reading, stored as 601, falls in the breakfast-after window, yet the
                // maximum is 1.1. So only the 11:45 reading counts: 20 / 18 = 1.11, shown as 1.1.
                Assert.Equal(new[] { "mmol/L", "1.1" }, new[] { ui.Get<Chart>("chart1").Titles[0].Text, ui.Get<Label>("lb_Chart_Max_text").Text });
            });
        }

        [Fact]
        public void TheGalrovikReplyStoresAsManyRecordsAsItsCount()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Lea", "mg/dL");
                // The count's decimal digits in bytes 3 and 4: 12.
                List<byte> reply = new List<byte> { 0xAE, 0xC4, 0, 1, 2, 0 };
                // Each record is 11 bytes: year, month, day i, hour 14, minute 5, then the value's
                // high and low bytes. For i = 12 that is 1 × 256 + 12 = 268 on 2024/03/12.
                for (int i = 1; i <= 12; i++) reply.AddRange(new byte[] { 24, 3, (byte)i, 14, 5, 1, (byte)i, 0, 0, 0, 0 });
                Decode(ui, "DisplayMyStringArray9600_GALROVIK", reply.ToArray(), false, false);
                List<string> rows = Rows();
                Assert.Equal(12, rows.Count);
                Assert.Equal("2024/03/12 14:05 268 mg/dL", rows[11]);
                // A meter with no readings sends the header alone, which ends the transfer too.
                Decode(ui, "DisplayMyStringArray9600_GALROVIK", new byte[] { 0xAE, 0xC4, 0, 0, 0, 0 }, false, false);
                // The header with a zero count is recognised as the end of the transfer.
                Assert.True(myRS232.checkGALROVIKByteIsEndFlag(Static("saveRS232_Data").ToString()));
            });
        }

        [Fact]
        public void The1200MeterReadsAmPmAndStoresMmolPerLitre()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Lea", "mmol/L");
                // Count 4 (low digit first), then year, month, day, hour, minute, value high, low, AM/PM, two more.
                byte[] dump = { 4, 0,
                    24, 3, 5, 12, 5, 0, 72, 0xAA, 0, 0,      // 12:05 AM, 72 mg/dL
                    24, 3, 5, 8, 30, 0, 180, 0xAA, 0, 0,     // 08:30 AM, 180
                    24, 3, 5, 12, 10, 0, 99, 0x55, 0, 0,     // 12:10 PM, 99
                    24, 3, 5, 9, 15, 0, 250, 0x55, 0, 0 };   // 09:15 PM, 250
                Decode(ui, "DisplayMyStringArray1200", dump, false, false);
                // 12 AM becomes 00 and 12 PM stays 12. 0xAA marks AM and 0x55 PM, so 9 PM is
                // 21:15. The values are divided by 18 into the profile's mmol/L: 72 → 4, 180 → 10,
                // 99 → 5.5, 250 → 13.89, shown as 13.9.
                Assert.Equal(new[] { "2024/03/05 00:05 4 mmol/L", "2024/03/05 08:30 10 mmol/L",
                    "2024/03/05 12:10 5.5 mmol/L", "2024/03/05 21:15 13.9 mmol/L" }, Rows());
                Assert.Equal(new[] { "Download status:Success" }, ui.Messages);
            });
        }

        [Fact]
        public void The9600MeterKeepsEachRecordsUnitAndDropsOnlyAnImpossibleDate()
        {
            Ui.Run(ui =>
            {
                Patient.Add(ui, "Lea", "mg/dL");
                string text = "\x01Glucose\r\n\x02" + "1,2024,03,05,07,45,112,mg/dL\r\n" + "2,2024,02,30,08,00,140,mg/dL\r\n"
                    + "3,2024,03,05,19,20,7.8,mmol/L\r\n" + "\x03\x04";
                Decode(ui, "DisplayMyStringArray9600", Encoding.ASCII.GetBytes(text), true, false);
                // 30 February is dropped with a message. The 7.8 mmol/L record keeps its own unit
                // although the profile is mg/dL.
                Assert.Equal(new[] { "2024/03/05 07:45 112 mg/dL", "2024/03/05 19:20 7.8 mmol/L" }, Rows(), StringComparer.OrdinalIgnoreCase);
                Assert.Equal(2, ui.Messages.Count);
                Assert.StartsWith("Date Time invalid!", ui.Messages[0]);
                Assert.Equal("Download status:Success", ui.Messages[1]);
                // The same time again with another value updates its row.
                Decode(ui, "DisplayMyStringArray9600", Encoding.ASCII.GetBytes(text.Replace(",112,", ",118,")), true, false);
                // The 07:45 row now holds 118, and there are still two rows.
                Assert.Equal(new[] { "2024/03/05 07:45 118 mg/dL", "2024/03/05 19:20 7.8 mmol/L" }, Rows(), StringComparer.OrdinalIgnoreCase);
            });
        }
    }
}
