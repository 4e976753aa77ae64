// Stand-in for Microsoft Excel, a host program that is not on these machines, and for its interop
// assemblies: just the members that XLSWriter calls. It shows nothing: each worksheet keeps what is
// written into its cells, and Application.Running lists the Excels started, as Excel's running
// instances, so that a caller can read what Excel would show.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1 }
}

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate { xlWBATWorksheet = -4167 }

    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }

    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }

    public enum XlHAlign { xlHAlignCenter = -4108 }

    public class Application
    {
        public static readonly List<Application> Running = new List<Application>();

        public Application() { Running.Add(this); }

        public bool Visible { get; set; }
        public string StandardFont { get; set; }
        public double StandardFontSize { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        public Workbook this[int index] => workbooks[index - 1];

        // Only the template xlWBATWorksheet is used: a workbook with one worksheet.
        public Workbook Add(object Template)
        {
            var workbook = new Workbook();
            workbooks.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();
        public Sheets Worksheets => Sheets;
    }

    public class Sheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet> { new Worksheet() };

        public int Count => sheets.Count;
        public Worksheet this[int index] => sheets[index - 1];

        public Worksheet Add(Worksheet After)
        {
            var sheet = new Worksheet();
            sheets.Insert(sheets.IndexOf(After) + 1, sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        // What each cell holds, by its address ("A8") and the property's name.
        internal readonly Dictionary<string, Dictionary<string, object>> Cells = new Dictionary<string, Dictionary<string, object>>();
        internal readonly Dictionary<string, object> ColumnWidths = new Dictionary<string, object>();

        public Shapes Shapes { get; } = new Shapes();

        /// <summary>
        /// Only the two-corner form is read: a single argument such as "A1:C3" is not split at the
        /// colon, unlike Excel, which takes it as the whole block.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2 = null) => new Range(this, (string)Cell1, (string)(Cell2 ?? Cell1));
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly List<string> columns = new List<string>();
        private readonly List<string> cells = new List<string>();

        // The cells from one corner to the other, as Excel addresses them ("A8").
        internal Range(Worksheet sheet, string from, string to)
        {
            this.sheet = sheet;
            int firstColumn = ColumnNumber(from), lastColumn = ColumnNumber(to);
            for (int column = Math.Min(firstColumn, lastColumn); column <= Math.Max(firstColumn, lastColumn); column++)
            {
                columns.Add(ColumnName(column));
            }
            int firstRow = RowNumber(from), lastRow = RowNumber(to);
            for (int row = Math.Min(firstRow, lastRow); row <= Math.Max(firstRow, lastRow); row++)
            {
                cells.AddRange(columns.Select(column => column + row));
            }
        }

        public object Value2 { get => Get(nameof(Value2)); set => Set(nameof(Value2), value); }
        public object NumberFormat { get => Get(nameof(NumberFormat)); set => Set(nameof(NumberFormat), value); }
        public object HorizontalAlignment { get => Get(nameof(HorizontalAlignment)); set => Set(nameof(HorizontalAlignment), value); }
        /// <summary>
        /// A cell that was never merged reads null here; Excel returns False.
        /// </summary>
        public object MergeCells => Get(nameof(MergeCells));
        public Font Font => new Font(this);
        public Borders Borders => new Borders(this);
        public Interior Interior => new Interior(this);

        public object ColumnWidth
        {
            // A column that was never sized reads null here, while Excel returns the sheet's
            // standard width.
            get => sheet.ColumnWidths.TryGetValue(columns[0], out var width) ? width : null;
            set => columns.ForEach(column => sheet.ColumnWidths[column] = value);
        }

        public void Merge() => Set(nameof(MergeCells), true);

        // A range reads as its first cell, and what is set on it is set on each of its cells.
        internal object Get(string name) => sheet.Cells.TryGetValue(cells[0], out var cell) && cell.TryGetValue(name, out var value) ? value : null;

        internal void Set(string name, object value)
        {
            foreach (var address in cells)
            {
                if (!sheet.Cells.TryGetValue(address, out var cell))
                {
                    sheet.Cells[address] = cell = new Dictionary<string, object>();
                }
                cell[name] = value;
            }
        }

        private static int ColumnNumber(string address) => address.Where(char.IsLetter).Aggregate(0, (number, c) => number * 26 + char.ToUpperInvariant(c) - 'A' + 1);

        private static int RowNumber(string address) => int.Parse(new string(address.Where(char.IsDigit).ToArray()));

        private static string ColumnName(int number)
        {
            string name = "";
            for (; number > 0; number = (number - 1) / 26)
            {
                name = (char)('A' + (number - 1) % 26) + name;
            }
            return name;
        }
    }

    public class Font
    {
        private readonly Range range;

        internal Font(Range range) { this.range = range; }

        /// <summary>
        /// An unset value reads null here; Excel returns False for cells that are not bold.
        /// </summary>
        public object Bold { get => range.Get("Font.Bold"); set => range.Set("Font.Bold", value); }
    }

    public class Borders
    {
        private readonly Range range;

        internal Borders(Range range) { this.range = range; }

        public Border this[XlBordersIndex Index] => new Border(range, "Borders[" + Index + "].");
    }

    public class Border
    {
        private readonly Range range;
        private readonly string name;

        internal Border(Range range, string name)
        {
            this.range = range;
            this.name = name;
        }

        public object Color { get => range.Get(name + nameof(Color)); set => range.Set(name + nameof(Color), value); }
        public object Weight { get => range.Get(name + nameof(Weight)); set => range.Set(name + nameof(Weight), value); }
    }

    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range) { this.range = range; }

        public object Color { get => range.Get("Interior.Color"); set => range.Set("Interior.Color", value); }
    }

    public class Shapes
    {
        private readonly List<Shape> shapes = new List<Shape>();

        public int Count => shapes.Count;
        public Shape this[int index] => shapes[index - 1];

        /// <summary>
        /// The file is never opened, so a missing file does not fail as it would in Excel, and a
        /// Width or Height of -1 is stored as given rather than taken as the picture's own size.
        /// </summary>
        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            var shape = new Shape { Filename = Filename, Left = Left, Top = Top, Width = Width, Height = Height };
            shapes.Add(shape);
            return shape;
        }
    }

    // A picture on the sheet: the file it was taken from, and where it stands.
    public class Shape
    {
        /// <summary>
        /// Excel's Shape has no Filename; here it keeps the path that was given to AddPicture.
        /// </summary>
        public string Filename { get; internal set; }
        public float Left { get; internal set; }
        public float Top { get; internal set; }
        public float Width { get; internal set; }
        public float Height { get; internal set; }
    }
}
