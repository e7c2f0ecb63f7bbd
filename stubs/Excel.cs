// Stand-in for Microsoft.Office.Interop.Excel, which drives the Excel host program. Written from
// Form1.ToXls: a workbook of one sheet whose cells SaveAs writes as tab-separated text.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlWorkbookNormal = -4143 }

    public enum XlSaveAsAccessMode { xlExclusive = 3 }

    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks { get { return workbooks; } }

        /// <summary>Ends the application: its workbooks are dropped.</summary>
        public void Quit()
        {
            workbooks.Clear();
        }
    }

    public class Workbooks : List<Workbook>
    {
        /// <summary>Adds an empty workbook with one sheet; the template argument is not read.</summary>
        public Workbook Add(object template)
        {
            Workbook book = new Workbook();
            base.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        private readonly Worksheet sheet = new Worksheet();
        private string savedName;

        public object ActiveSheet { get { return sheet; } }

        /// <summary>Writes the sheet to Filename; the other arguments are Excel's options.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            savedName = Filename.ToString();
            File.WriteAllLines(savedName, sheet.ToLines());
        }

        /// <summary>With SaveChanges true, saves again to Filename if given, else to the SaveAs name.</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            string name = Filename as string ?? savedName;
            if (SaveChanges is bool && (bool)SaveChanges && name != null)
                File.WriteAllLines(name, sheet.ToLines());
        }
    }

    public class Worksheet
    {
        private readonly Range range;

        public Worksheet()
        {
            range = new Range();
        }

        /// <summary>Cells[row, column], both counted from 1.</summary>
        public Range Cells { get { return range; } }

        public Range Columns { get { return range; } }

        internal string[] ToLines()
        {
            return range.ToLines();
        }
    }

    public class Range
    {
        private readonly Dictionary<Tuple<int, int>, object> cells = new Dictionary<Tuple<int, int>, object>();
        private int maxRow, maxCol;

        public object HorizontalAlignment { get; set; }

        public object this[int row, int col]
        {
            get
            {
                object v;
                return cells.TryGetValue(Tuple.Create(row, col), out v) ? v : null;
            }
            set
            {
                cells[Tuple.Create(row, col)] = value;
                maxRow = Math.Max(maxRow, row);
                maxCol = Math.Max(maxCol, col);
            }
        }

        /// <summary>Returns each column's width in characters: its longest cell text.</summary>
        public object AutoFit()
        {
            int[] widths = new int[maxCol];
            foreach (KeyValuePair<Tuple<int, int>, object> kv in cells)
                widths[kv.Key.Item2 - 1] = Math.Max(widths[kv.Key.Item2 - 1], Convert.ToString(kv.Value).Length);
            return widths;
        }

        internal string[] ToLines()
        {
            string[] lines = new string[maxRow];
            for (int r = 1; r <= maxRow; r++)
            {
                string[] row = new string[maxCol];
                for (int c = 1; c <= maxCol; c++) row[c - 1] = Convert.ToString(this[r, c]);
                lines[r - 1] = string.Join("\t", row);
            }
            return lines;
        }
    }
}
