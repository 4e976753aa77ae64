/*
 * Tests XlsReportHistorial and XLSWriter by inspecting the Excel application object afterwards:
 * Application.Running.Last() picks the newest instance, and its first workbook holds the sheets.
 * The first test checks the company header, the title, a header row 8 from A to O, two data rows
 * from row 9 and one picture 70 wide. The second adds a sheet, selects it and checks that a later
 * write lands only there.
 */
using System.Drawing;
using System.Linq;
using Example;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Reports.Tests
{
    // Reads what the Excel stand-in's sheets hold, as Excel would show it.
    public class XlsReportHistorialTests
    {
        [Fact]
        public void CreateWritesTheHistory()
        {
            new XlsReportHistorial().create(Program.HistorialEjemplo(), Program.EmisorEjemplo(), Pdf.Logo);

            // Last() takes the Application most recently added to Running, which must be the one
            // create just opened.
            Application excel = Application.Running.Last();
            Worksheet sheet = excel.Workbooks[1].Worksheets[1];
            Assert.True(excel.Visible);
            Assert.Equal("EMPRESA EJEMPLO S.A.", sheet.get_Range("A2").Value2);
            Assert.Equal(true, sheet.get_Range("F2").MergeCells);
            Assert.Equal(XlHAlign.xlHAlignCenter, sheet.get_Range("F5").HorizontalAlignment);
            Assert.Equal("Historial de facturas", sheet.get_Range("A4").Value2);
            // Width is checked on a cell far below the data because it belongs to all of column C.
            Assert.Equal(37f, sheet.get_Range("C20").ColumnWidth);

            Assert.Equal("Tipo Documento", sheet.get_Range("A8").Value2);
            Assert.Equal("Estado", sheet.get_Range("O8").Value2);
            Assert.Equal(true, sheet.get_Range("O8").Font.Bold);
            Assert.Equal(ColorTranslator.ToOle(Color.AliceBlue), sheet.get_Range("H8").Interior.Color);
            Assert.Equal(XlBorderWeight.xlMedium, sheet.get_Range("O8").Borders[XlBordersIndex.xlEdgeRight].Weight);
            // An empty P8 shows the header row stops at column O, fifteen columns.
            Assert.Null(sheet.get_Range("P8").Value2);

            Assert.Equal("00100001010000000123", sheet.get_Range("B9").Value2);
            // Amounts are stored as text already formatted with N2 in the current culture, not as
            // numbers.
            Assert.Equal(904m.ToString("N2"), sheet.get_Range("K9").Value2);
            Assert.Equal("MM/DD/YYYY", sheet.get_Range("D9").NumberFormat);
            Assert.Equal("Rechazada", sheet.get_Range("O10").Value2);
            Assert.Equal(1234.5m.ToString("N2"), sheet.get_Range("K10").Value2);
            // An empty A11 shows the example history has exactly two entries, rows 9 and 10.
            Assert.Null(sheet.get_Range("A11").Value2);

            Assert.Equal(1, sheet.Shapes.Count);
            Assert.Equal(70f, sheet.Shapes[1].Width);
        }

        [Fact]
        public void WritesOnTheSelectedSheet()
        {
            var writer = new XLSWriter(false);
            writer.setDefaultFont("Calibri", 11);
            writer.addSheet();
            // setSheet takes a 1-based index, matching Worksheets[2] below.
            writer.setSheet(2);
            writer.writeTextInCell("B3", "segunda", "");

            Application excel = Application.Running.Last();
            Assert.Equal("Calibri", excel.StandardFont);
            Assert.Equal(11d, excel.StandardFontSize);
            Assert.Equal(2, excel.Workbooks[1].Worksheets.Count);
            Assert.Equal("segunda", excel.Workbooks[1].Worksheets[2].get_Range("B3").Value2);
            Assert.Null(excel.Workbooks[1].Worksheets[1].get_Range("B3").Value2);
            // getError is expected to be empty after these calls succeed.
            Assert.Equal("", writer.getError());
        }
    }
}
