// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program that is not here):
// only the members that AppFunctions.ExportExcelFile calls. SaveCopyAs writes the cells
// that were set as text, one row a line, cells separated by tabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps each workbook's one worksheet as cells keyed by row and column, set through the Range
    /// indexer and read back by SaveCopyAs.
    /// </summary>
    public class Application
    {
        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Add(object Template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        readonly Worksheet m_clSheet = new Worksheet();

        public Sheets Worksheets
        {
            get { return new Sheets(m_clSheet); }
        }

        public void SaveCopyAs(object Filename)
        {
            var dicCells = m_clSheet.m_dicCells;
            int nRows = dicCells.Keys.Select(k => k.Item1).DefaultIfEmpty(0).Max();
            int nCols = dicCells.Keys.Select(k => k.Item2).DefaultIfEmpty(0).Max();
            var arrLines = Enumerable.Range(1, nRows).Select(nRow => string.Join("\t",
                Enumerable.Range(1, nCols).Select(nCol => dicCells.TryGetValue(Tuple.Create(nRow, nCol), out object objValue) ? Convert.ToString(objValue) : "")));
            File.WriteAllLines((string)Filename, arrLines);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Sheets
    {
        readonly Worksheet m_clSheet;

        internal Sheets(Worksheet clSheet)
        {
            m_clSheet = clSheet;
        }

        /// <summary>
        /// Any index gives the one sheet in this stub, whereas Excel throws for a sheet that does
        /// not exist.
        /// </summary>
        public object this[object Index]
        {
            get { return m_clSheet; }
        }
    }

    public class Worksheet
    {
        internal readonly Dictionary<Tuple<int, int>, object> m_dicCells = new Dictionary<Tuple<int, int>, object>();

        public Range Cells
        {
            get { return new Range(this); }
        }

        public Range UsedRange
        {
            get { return new Range(this); }
        }
    }

    public class Range
    {
        readonly Worksheet m_clSheet;

        internal Range(Worksheet clSheet)
        {
            m_clSheet = clSheet;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            set { m_clSheet.m_dicCells[Tuple.Create(Convert.ToInt32(RowIndex), Convert.ToInt32(ColumnIndex))] = value; }
        }

        public Range Columns
        {
            get { return this; }
        }

        public object AutoFit()
        {
            return null;
        }
    }
}
