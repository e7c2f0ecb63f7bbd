/*
 * Steps through the time frames of an animated image: GetFrame selects a frame on the one shared
 * Image and returns it copied into a new Bitmap, and GetNextFrame asks for the frame after the
 * last one requested, wrapping to 0 after the last.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Diabetes_Management_APP.myClassFun
{
    /// <summary>
    /// 逐格取出 GIF 動畫的畫面
    /// </summary>
    public class GifImage
    {
        private readonly Image gifImage;
        private readonly int frameCount;
        /// <summary>
        /// Starts at -1 so that the first GetNextFrame call returns frame 0.
        /// </summary>
        private int currentFrame = -1;

        public GifImage(Image gif)
        {
            gifImage = gif;
            frameCount = gif.GetFrameCount(FrameDimension.Time);
        }

        /// <summary>
        /// 回傳第 index 格畫面的複本
        /// </summary>
        public Image GetFrame(int index)
        {
            currentFrame = index;
            gifImage.SelectActiveFrame(FrameDimension.Time, index);
            return new Bitmap(gifImage);
        }

        /// <summary>
        /// 回傳下一格畫面, 到最後一格後從頭開始
        /// </summary>
        public Image GetNextFrame()
        {
            return GetFrame((currentFrame + 1) % frameCount);
        }
    }
}
