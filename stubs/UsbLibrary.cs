// Stand-in for the USB HID meter library (UsbLibrary). The meter is a device; here it is a dump
// file: the meter counts as connected while the environment variable DMA_USB_METER_DUMP names an
// existing file, and a download reads that file.
using System;
using System.IO;

namespace UsbLibrary
{
    public class UsbMeterDevice
    {
        public const string DumpVariable = "DMA_USB_METER_DUMP";

        /// <summary>True while DMA_USB_METER_DUMP names an existing file.</summary>
        public bool IsDeviceConnected
        {
            get { return DumpPath != null; }
        }

        internal string DumpPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DumpVariable);
                return !string.IsNullOrEmpty(path) && File.Exists(path) ? path : null;
            }
        }
    }

    public class UsbMeter
    {
        public UsbMeterDevice Device = new UsbMeterDevice();
        public bool downloading;
        public bool downloadFinish;
        public byte[] downloadBuf;

        /// <summary>Reads the whole dump into downloadBuf and sets downloadFinish; does nothing unconnected.</summary>
        public void StartDownload()
        {
            string path = Device.DumpPath;
            if (path == null) return;
            downloading = true;
            downloadFinish = false;
            downloadBuf = File.ReadAllBytes(path);
            downloadFinish = true;
        }
    }
}
