/*
 * A flat, owner-drawn button face that shows Text_EN or Text_FR, depending on isLanguage_EN. Mouse
 * enter and leave toggle a hover flag and repaint. OnPaint fills the face, lighter while hovered,
 * draws a darker border and centres the chosen caption with word wrapping.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Diabetes_Management
{
    /// <summary>
    /// 選單按鈕: 依語系顯示英文或法文標題
    /// </summary>
    public class myButtonCheck : UserControl
    {
        private bool languageEN = true;
        private bool isHover = false;

        public myButtonCheck()
        {
            DoubleBuffered = true;
            BackColor = SystemColors.Control;
        }

        /// <summary>
        /// true: 顯示 Text_EN, false: 顯示 Text_FR
        /// </summary>
        public bool isLanguage_EN
        {
            get { return languageEN; }
            // Invalidate makes the caption change show at once, since the text is drawn only in
            // OnPaint.
            set { languageEN = value; Invalidate(); }
        }

        /// <summary>
        /// Setting Text_EN or Text_FR does not repaint, so new text appears only at the next paint.
        /// </summary>
        public string Text_EN { get; set; }

        public string Text_FR { get; set; }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            isHover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            isHover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width - 1 and Height - 1 keep the right and bottom border lines inside the control.
            Rectangle face = new Rectangle(0, 0, Width - 1, Height - 1);
            Color faceColor = isHover ? ControlPaint.Light(BackColor) : BackColor;
            using (SolidBrush brush = new SolidBrush(faceColor))
            {
                e.Graphics.FillRectangle(brush, face);
            }
            using (Pen pen = new Pen(ControlPaint.Dark(BackColor)))
            {
                e.Graphics.DrawRectangle(pen, face);
            }
            string caption = isLanguage_EN ? Text_EN : Text_FR;
            // A null caption is drawn as empty text.
            TextRenderer.DrawText(e.Graphics, caption ?? "", Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
