/*
 * Prints a DataGridView as a report through a print preview. Print_DataGridView stores the grid
 * and the label-value header lines in static fields, then builds a PrintDocument whose PrintPage
 * handler calls DrawPage once per page. DrawPage reads and advances the shared rowIndex and
 * pageNumber, so these carry the position from one page to the next; BeginPrint resets them before
 * each pass. Every page repeats the column header, while only the first carries the title and the
 * patient lines. All of this state is static and shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Diabetes_Management_APP.myClassFun
{
    /// <summary>
    /// 列印 DataGridView: 標題, 病患資料, 表格, 頁碼. 先顯示預覽, 由預覽視窗列印
    /// </summary>
    public static class MY_PrintDGV
    {
        /// <summary>
        /// Chooses English (true) or French (false) for the field labels, the document name and the
        /// title; the "Page" text is the same in both.
        /// </summary>
        public static bool isLanguageEN = true;

        /// <summary>
        /// Print_DataGridView and the print handlers set these four fields, and DrawPage reads
        /// them, since they are its only way to reach the grid, the header lines and the print
        /// position.
        /// </summary>
        private static DataGridView printDGV;
        private static string[] headerLines;
        private static int rowIndex;
        private static int pageNumber;

        public static void Print_DataGridView(DataGridView dgv, string name, string birthday, string gender, string mail,
            string phone, string address, string glucoseRange)
        {
            printDGV = dgv;
            // The labels must stay in the same order as the values array below, because line i
            // joins labels[i] with values[i], giving for example "Name: " followed by the name.
            string[] labels = isLanguageEN
                ? new string[] { "Name", "Birthday", "Gender", "Email", "Phone", "Address", "Range" }
                : new string[] { "Nom", "Anniversaire", "Genre", "Email", "Téléphone", "Adresse", "Gamme" };
            string[] values = new string[] { name, birthday, gender, mail, phone, address, glucoseRange };
            headerLines = new string[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                headerLines[i] = labels[i] + ": " + values[i];
            }

            using (PrintDocument document = new PrintDocument())
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                document.DocumentName = isLanguageEN ? "Blood Glucose Report" : "Rapport sur la glycémie";
                // The preview renders all pages once, and the toolbar's print renders them again;
                // resetting here makes each pass start from row 0 and page 1 instead of past the
                // last row.
                document.BeginPrint += (s, e) => { rowIndex = 0; pageNumber = 0; };
                // Each page is drawn on a bitmap (100 dpi, scaled twice, in the page's 1/100 inch units)
                // and printed as an image: Mono's printer graphics put text at another scale than lines.
                document.PrintPage += (s, e) =>
                {
                    // For example, page bounds of 850 by 1100 (8.5 by 11 inches) give a 1700 by
                    // 2200 bitmap, 200 pixels per inch, which DrawImage then shrinks back onto
                    // PageBounds.
                    using (Bitmap page = new Bitmap(e.PageBounds.Width * 2, e.PageBounds.Height * 2))
                    {
                        page.SetResolution(100, 100);
                        using (Graphics g = Graphics.FromImage(page))
                        {
                            g.Clear(Color.White);
                            g.ScaleTransform(2, 2);
                            // DrawPage reports whether printable rows remain, and that tells the
                            // print system to raise PrintPage again for another page.
                            e.HasMorePages = DrawPage(g, e.MarginBounds);
                        }
                        e.Graphics.DrawImage(page, e.PageBounds);
                    }
                };
                preview.Document = document;
                preview.Width = 800;
                preview.Height = 600;
                // This must run before ShowDialog, which blocks until the preview is closed; the
                // using blocks dispose the dialog and document only after that.
                printFromPreviewToolBar(preview, document);
                preview.ShowDialog();
            }
        }

        /// <summary>
        /// Mono's preview dialog has an old ToolBar whose print button (the first) does not print: it
        /// prints the document here. The framework's own dialog has a ToolStrip and is left as it is.
        /// </summary>
        public static void printFromPreviewToolBar(PrintPreviewDialog preview, PrintDocument document)
        {
            // Only the dialog's direct child controls are searched, so a ToolBar nested deeper is
            // not hooked; when there is no ToolBar at all, the method does nothing.
            foreach (Control control in preview.Controls)
            {
                ToolBar toolBar = control as ToolBar;
                if (toolBar != null)
                {
                    toolBar.ButtonClick += (s, e) =>
                    {
                        if (toolBar.Buttons.IndexOf(e.Button) == 0)
                        {
                            // StandardPrintController sends the pages to the printer without a
                            // status dialog; Print raises BeginPrint again, so printing restarts
                            // from the first row.
                            document.PrintController = new StandardPrintController();
                            document.Print();
                        }
                    };
                }
            }
        }

        /// <summary>
        /// 畫一頁, 回傳是否還有下一頁
        /// </summary>
        private static bool DrawPage(Graphics g, Rectangle bounds)
        {
            // The counter is incremented before drawing, so the first call after BeginPrint draws
            // page 1 with its title and header block.
            pageNumber++;
            float y = bounds.Top;
            using (Font titleFont = new Font("Arial", 16, FontStyle.Bold))
            using (Font textFont = new Font("Arial", 10))
            using (Font boldFont = new Font("Arial", 10, FontStyle.Bold))
            {
                // Row height is the text font's height plus 6 units of padding, and the header
                // lines use the same spacing.
                float lineHeight = textFont.GetHeight(g) + 6;

                // 第一頁: 標題與病患資料
                if (pageNumber == 1)
                {
                    string title = isLanguageEN ? "Blood Glucose Report" : "Rapport sur la glycémie";
                    SizeF titleSize = g.MeasureString(title, titleFont);
                    // Centres the title within the margins: the left edge plus half of the width
                    // the title leaves over.
                    g.DrawString(title, titleFont, Brushes.Black, bounds.Left + (bounds.Width - titleSize.Width) / 2, y);
                    y += titleSize.Height + 10;
                    foreach (string line in headerLines)
                    {
                        g.DrawString(line, textFont, Brushes.Black, bounds.Left, y);
                        y += lineHeight;
                    }
                    y += 10;
                }

                // 欄寬依 DataGridView 的欄寬比例分配
                List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
                int totalWidth = 0;
                foreach (DataGridViewColumn column in printDGV.Columns)
                {
                    if (column.Visible)
                    {
                        columns.Add(column);
                        totalWidth += column.Width;
                    }
                }
                float[] widths = new float[columns.Count];
                for (int i = 0; i < columns.Count; i++)
                {
                    // Scales each visible column's screen width to the printable width; columns of
                    // 100 and 300 on an 800-wide margin become 200 and 600. Math.Max keeps the
                    // divisor at 1 or more when the visible columns have no total width.
                    widths[i] = (float)columns[i].Width * bounds.Width / Math.Max(totalWidth, 1);
                }

                // 表頭
                DrawRow(g, bounds.Left, y, lineHeight, widths, columns.ConvertAll(c => c.HeaderText), boldFont, Brushes.LightGray);
                y += lineHeight;

                // 資料列 (略過新增列)
                float bottom = bounds.Bottom - lineHeight;
                // Rows stop one line above the bottom margin, which leaves room for the page
                // number, and a row is drawn only if it fits whole above that limit.
                while (rowIndex < printDGV.Rows.Count && y + lineHeight <= bottom)
                {
                    DataGridViewRow row = printDGV.Rows[rowIndex];
                    // rowIndex advances before the new-row check, so skipping that row cannot
                    // stall the loop; the index carries over to the next page.
                    rowIndex++;
                    if (row.IsNewRow)
                    {
                        continue;
                    }
                    // c.Index is the column's position in the grid, so cells come from the right
                    // place even when hidden columns are left out; FormattedValue gives the text
                    // as the grid shows it.
                    List<string> cells = columns.ConvertAll(c => Convert.ToString(row.Cells[c.Index].FormattedValue));
                    DrawRow(g, bounds.Left, y, lineHeight, widths, cells, textFont, null);
                    y += lineHeight;
                }

                // 頁碼
                string page = "Page " + pageNumber;
                SizeF pageSize = g.MeasureString(page, textFont);
                g.DrawString(page, textFont, Brushes.Black, bounds.Left + (bounds.Width - pageSize.Width) / 2, bounds.Bottom - pageSize.Height);
            }

            // Looks for any remaining row that is not the new-row placeholder, so a grid whose
            // only unprinted row is that placeholder ends without an extra empty page.
            bool hasMore = false;
            for (int i = rowIndex; i < printDGV.Rows.Count; i++)
            {
                hasMore |= !printDGV.Rows[i].IsNewRow;
            }
            return hasMore;
        }

        /// <summary>
        /// Draws one table row from left to right. Each cell is filled when a background brush is
        /// given and outlined in black, and its text is clipped to the cell inset by 3 units. texts
        /// must hold at least as many entries as widths.
        /// </summary>
        private static void DrawRow(Graphics g, float x, float y, float height, float[] widths, List<string> texts, Font font, Brush background)
        {
            for (int i = 0; i < widths.Length; i++)
            {
                RectangleF cell = new RectangleF(x, y, widths[i], height);
                if (background != null)
                {
                    g.FillRectangle(background, cell);
                }
                g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                g.DrawString(texts[i], font, Brushes.Black, new RectangleF(cell.X + 3, cell.Y + 3, cell.Width - 6, cell.Height - 3));
                x += widths[i];
            }
        }
    }
}
