/*
 * Records the form's size and each direct child control's bounds once, then on resize scales each
 * child's position and size by the ratio of the form's current size to that record.
 * controllInitializeSize must run first; both methods share oldCtrl, where entry 0 is the form and
 * entry k is the k-th control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Diabetes_Management_APP.myClassFun
{
    class myAutoSize
    {
        public struct controlRect
        {
            public int Left;
            public int Top;
            public int Width;
            public int Height;
        }
        public List<controlRect> oldCtrl;
        /// <summary>
        /// Calling this again replaces the record, so later scaling is measured from the new sizes.
        /// </summary>
        public void controllInitializeSize(Form mForm)
        {
            oldCtrl = new List<controlRect>();
            controlRect cR;
            cR.Left = mForm.Left;
            cR.Top = mForm.Top;
            cR.Width = mForm.Width;
            cR.Height = mForm.Height;
            oldCtrl.Add(cR);
            foreach (Control C in mForm.Controls)
            {
                controlRect objCtrl;
                objCtrl.Left = C.Left;
                objCtrl.Top = C.Top;
                objCtrl.Width = C.Width;
                objCtrl.Height = C.Height;
                oldCtrl.Add(objCtrl);
            }
        }
        public void controlAutoSize(Form mForm)
        {
            //窗体大小改变后的值除以改变前的值就是放大的倍数
            float wScale = (float)mForm.Width / (float)oldCtrl[0].Width;
            // A form recorded 800 wide and now 1200 gives wScale 1.5, so Left 100 becomes 150.
            float hScale = (float)mForm.Height / (float)oldCtrl[0].Height;
            int ctrLeft0, ctrTop0, ctrWidth0, ctrHeight0;
            int ctrNo = 1;//oldCtrl[0]存储的是Form，所以从oldCtrl[1]开始
            // Controls must keep the recorded count and order, or the wrong entry is used or the
            // index runs past oldCtrl.
            foreach (Control C in mForm.Controls)
            {
                ctrLeft0 = oldCtrl[ctrNo].Left;
                ctrTop0 = oldCtrl[ctrNo].Top;
                ctrWidth0 = oldCtrl[ctrNo].Width;
                ctrHeight0 = oldCtrl[ctrNo].Height;
                //根据比例计算出控件放大后的新的大小
                C.Left = checked((int)(ctrLeft0 * wScale));
                // The cast truncates, and checked throws OverflowException when a scaled value
                // leaves the int range.
                C.Top = checked((int)(ctrTop0 * hScale));
                C.Width = checked((int)(ctrWidth0 * wScale));
                C.Height = checked((int)(ctrHeight0 * hScale));
                ctrNo = checked(ctrNo + 1);
            }
        }

    }
}
