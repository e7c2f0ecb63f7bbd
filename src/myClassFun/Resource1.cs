using System.Drawing;
using System.IO;
using System.Reflection;

namespace Diabetes_Management_APP
{
    /// <summary>
    /// 讀取內嵌在程式中的圖片 (src/Resources)
    /// </summary>
    internal static class Resource1
    {
        internal static Image myMeterSetting_FR_1
        {
            get { return LoadImage("myMeterSetting_FR_1.png"); }
        }

        internal static Image myMeterSetting_EN_1
        {
            get { return LoadImage("myMeterSetting_EN_1.png"); }
        }

        internal static Image myMeter_gif
        {
            get { return LoadImage("myMeter.gif"); }
        }

        private static Image LoadImage(string fileName)
        {
            // The stream stays open: an Image read from a stream needs it for its whole life.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Diabetes_Management_APP.Resources." + fileName);
            return Image.FromStream(stream);
        }
    }
}
