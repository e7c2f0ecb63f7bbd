// Stand-in for the Calendar.NET month calendar control that Form1 shows readings in. Written from
// the callers: language switch, previous/next month, per-day text entries and a day-click event.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Calendar.NET
{
    /// <summary>
    /// Paints one month: a header with the month and year between two drawn arrow buttons (a click
    /// on one changes the month), the weekday names, and a 6x7 grid of days, each with its lines of
    /// text (as many as fit, then "…"). Days of other months are greyed and take no click.
    /// </summary>
    public class Calendar : UserControl
    {
        private const int HeaderHeight = 40;
        private const int DayNamesHeight = 22;

        private bool isLanguageEN = true;
        private DateTime calendarDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        private readonly Dictionary<DateTime, List<string>> entries = new Dictionary<DateTime, List<string>>();

        /// <summary>Raised with the date when the user clicks a day of the shown month.</summary>
        public event EventHandler<DateTime> DayClicked;

        public Calendar()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
        }

        /// <summary>English names when true, French when false; setting it redraws.</summary>
        public bool _isLanguageEN
        {
            get { return isLanguageEN; }
            set { isLanguageEN = value; Invalidate(); }
        }

        /// <summary>The shown month (its first day); setting it redraws.</summary>
        public DateTime CalendarDate
        {
            get { return calendarDate; }
            set { calendarDate = new DateTime(value.Year, value.Month, 1); Invalidate(); }
        }

        /// <summary>Shows the previous month. The form is the one the calendar sits on.</summary>
        public void clickCalendarLeftBtn(Form form)
        {
            CalendarDate = calendarDate.AddMonths(-1);
        }

        /// <summary>Shows the next month.</summary>
        public void clickCalendarRightBtn(Form form)
        {
            CalendarDate = calendarDate.AddMonths(1);
        }

        public void ClearEntries()
        {
            entries.Clear();
            Invalidate();
        }

        /// <summary>Adds one line of text to the day's cell; a day keeps its lines in order.</summary>
        public void AddEntry(DateTime day, string text)
        {
            List<string> list;
            if (!entries.TryGetValue(day.Date, out list))
            {
                list = new List<string>();
                entries[day.Date] = list;
            }
            list.Add(text);
            Invalidate();
        }

        private CultureInfo ShownCulture()
        {
            return new CultureInfo(isLanguageEN ? "en-US" : "fr-FR");
        }

        private DateTime FirstShownDay(DateTimeFormatInfo f)
        {
            int offset = ((int)calendarDate.DayOfWeek - (int)f.FirstDayOfWeek + 7) % 7;
            return calendarDate.AddDays(-offset);
        }

        private RectangleF CellBounds(int index)
        {
            float w = ClientSize.Width / 7f;
            float h = (ClientSize.Height - HeaderHeight - DayNamesHeight) / 6f;
            return new RectangleF(index % 7 * w, HeaderHeight + DayNamesHeight + index / 7 * h, w, h);
        }

        private Rectangle LeftButton()
        {
            return new Rectangle(6, 6, 32, 28);
        }

        private Rectangle RightButton()
        {
            return new Rectangle(ClientSize.Width - 38, 6, 32, 28);
        }

        private static void DrawArrow(Graphics g, Rectangle r, bool left)
        {
            g.FillRectangle(Brushes.Gainsboro, r);
            g.DrawRectangle(Pens.Gray, r);
            int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2, d = left ? 6 : -6;
            g.FillPolygon(Brushes.Black, new[] { new Point(cx - d, cy), new Point(cx + d, cy - 8), new Point(cx + d, cy + 8) });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            DateTimeFormatInfo f = ShownCulture().DateTimeFormat;
            using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (Font titleFont = new Font(Font.FontFamily, 14f, FontStyle.Bold))
            using (Font dayFont = new Font(Font.FontFamily, 9f, FontStyle.Bold))
            using (Font entryFont = new Font(Font.FontFamily, 7.5f))
            using (Pen gridPen = new Pen(Color.LightGray))
            {
                string month = f.GetMonthName(calendarDate.Month);
                string title = char.ToUpper(month[0]) + month.Substring(1) + " " + calendarDate.Year;
                g.DrawString(title, titleFont, Brushes.Black, new RectangleF(0, 0, ClientSize.Width, HeaderHeight), center);
                DrawArrow(g, LeftButton(), true);
                DrawArrow(g, RightButton(), false);

                DateTime first = FirstShownDay(f);
                float w = ClientSize.Width / 7f;
                g.FillRectangle(Brushes.SteelBlue, 0, HeaderHeight, ClientSize.Width, DayNamesHeight);
                for (int i = 0; i < 7; i++)
                    g.DrawString(f.AbbreviatedDayNames[(int)first.AddDays(i).DayOfWeek], dayFont, Brushes.White,
                        new RectangleF(i * w, HeaderHeight, w, DayNamesHeight), center);

                int lineHeight = entryFont.Height;
                for (int i = 0; i < 42; i++)
                {
                    DateTime day = first.AddDays(i);
                    RectangleF cell = CellBounds(i);
                    bool inMonth = day.Month == calendarDate.Month;
                    if (day == DateTime.Today) g.FillRectangle(Brushes.LightYellow, cell);
                    g.DrawRectangle(gridPen, cell.X, cell.Y, Math.Min(cell.Width, ClientSize.Width - 1 - cell.X), Math.Min(cell.Height, ClientSize.Height - 1 - cell.Y));
                    g.DrawString(day.Day.ToString(), dayFont, inMonth ? Brushes.Black : Brushes.Silver, cell.X + 2, cell.Y + 2);

                    List<string> lines;
                    if (!inMonth || !entries.TryGetValue(day, out lines)) continue;
                    int fit = Math.Max(0, (int)((cell.Height - dayFont.Height - 4) / lineHeight));
                    int shown = lines.Count > fit ? Math.Max(0, fit - 1) : lines.Count;
                    float y = cell.Y + dayFont.Height + 2;
                    for (int k = 0; k < shown; k++, y += lineHeight)
                        g.DrawString(lines[k], entryFont, Brushes.DarkBlue, new RectangleF(cell.X + 2, y, cell.Width - 4, lineHeight));
                    if (shown < lines.Count && fit > 0)
                        g.DrawString("…", entryFont, Brushes.DarkBlue, cell.X + 2, y);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (LeftButton().Contains(e.Location)) { clickCalendarLeftBtn(FindForm()); return; }
            if (RightButton().Contains(e.Location)) { clickCalendarRightBtn(FindForm()); return; }
            DateTime first = FirstShownDay(ShownCulture().DateTimeFormat);
            for (int i = 0; i < 42; i++)
            {
                if (!CellBounds(i).Contains(e.Location)) continue;
                DateTime day = first.AddDays(i);
                if (day.Month == calendarDate.Month && DayClicked != null) DayClicked(this, day);
                return;
            }
        }
    }
}
