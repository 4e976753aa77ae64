using System;
using System.Drawing;
using System.IO;
using Microsoft.CSharp;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Border = Microsoft.Office.Interop.Excel.Border;
using Font = Microsoft.Office.Interop.Excel.Font;
using Image = System.Drawing.Image;
using Model.Entities;
namespace Reports
{
    /// <summary>
    /// Wraps one Excel application, one workbook and the worksheet that every write call targets.
    /// </summary>
    public class XLSWriter
    {
        private Application xlApp;
        private Workbook workbook;
        private Worksheet worksheet;

        private const int FIRST_SHEET = 1;

        /// <summary>
        /// init must come first because setSheet reads the workbook it creates.
        /// </summary>
        public XLSWriter(bool visible)
        {
            init();
            isVisible(visible);
            setSheet(FIRST_SHEET);
        }

        private void init()
        {
            xlApp = new Application();
            // This template makes a workbook with a single worksheet, so sheet 1 always exists.
            workbook = xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
        }

        /*
        * @params fontFamily = Familia de la fuente (Times New Roman, Calibri, Candara, etc)
        *         size       = Tamaño de la fuente
        */

        public void setDefaultFont(string fontFamily, int size)
        {
            xlApp.StandardFont = fontFamily;
            xlApp.StandardFontSize = size;
        }

        /*
        * @params visible = Visualiza Excel (True), No visualiza Excel (False)
        */

        public void isVisible(bool visible)
        {
            xlApp.Visible = visible;
        }

        /*
        * Metodo que Agrega una Hoja de Excel
        */

        public void addSheet()
        {
            // Appends after the last sheet but leaves the current worksheet unchanged; call
            // setSheet to write to the new one.
            workbook.Sheets.Add(After: workbook.Sheets[workbook.Sheets.Count]);
        }

        /*
        * @params numerSheet = Selecciona una Hoja de Excel
        */

        public void setSheet(int numberSheet)
        {
            // Worksheet indexes are 1-based.
            worksheet = workbook.Worksheets[numberSheet];
        }

        /*
        * @params data   = Arreglo de Bytes de Imagen (Jpeg o Png)
        *         row    = Fila para ubicar la imagen
        *         left   = Posición horizontal de la imagen
        *
        * Codigo de: https://msdn.microsoft.com/en-us/library/bb214076(v=office.12).aspx
        */

        public void writeImageInCell(byte[] data, int row, float left)
        {
            // Every call overwrites the same file, with a .jpg name whatever the image format.
            var path =  AppDomain.CurrentDomain.BaseDirectory + "tmp.jpg";

            File.WriteAllBytes(path, data);

            // FromFile keeps the file locked until the Dispose at the end.
            Image img = Image.FromFile(path);

            // Roughly one row height per row, e.g. row 3 gives 3 * 15.43 - 13 = 33.29 points.
            float top = (row * 15.43f) - 13;

            // Scaled to 70%, then each side is capped at 70 points on its own, so 200x50 becomes
            // 140x35, then 70x35.
            var w = img.Width * 0.7;
            var h = img.Height * 0.7;

           float px = 70f;
           float py = 70f;
        

            if (w > px)
            {
                w = px;
            }

            if (h > py)
            {
                h = py;
            }

            if (File.Exists(path))
            {
                // Not linked but saved with the document, so the picture stays after the temporary
                // file is overwritten.
                worksheet.Shapes.AddPicture(path, MsoTriState.msoFalse, MsoTriState.msoCTrue, left, top, (float) w, (float) h);
            }
            else
                writeTextInCell("A" + row, "No image: " + path, "");

            img.Dispose();
        }

        /*
        * @params cell   = Celda donde se escribe (A1, B2, etc)
        *         text   = Texto de la celda
        *         format = Formato de número de la celda (MM/DD/YYYY, etc), vacío para no cambiarlo
        */

        public void writeTextInCell(string cell, string text, string format)
        {
            Range range = worksheet.get_Range(cell);
            range.Value2 = text;

            // Null or empty format leaves the cell's current number format as it is.
            if (!string.IsNullOrEmpty(format))
            {
                range.NumberFormat = format;
            }
        }

        /*
        * @params cell  = Celda de la columna que cambia de ancho
        *         width = Ancho de la columna
        */

        public void changeWidthCell(string cell, float width)
        {
            worksheet.get_Range(cell).ColumnWidth = width;
        }

        /*
        * @params from = Celda inicial del rango
        *         to   = Celda final del rango
        */

        public void mergeCells(string from, string to)
        {
            worksheet.get_Range(from, to).Merge();
        }

        public void boldTextCell(string from, string to)
        {
            Font font = worksheet.get_Range(from, to).Font;
            font.Bold = true;
        }

        public void centerHorizontalRange(string from, string to)
        {
            worksheet.get_Range(from, to).HorizontalAlignment = XlHAlign.xlHAlignCenter;
        }

        /*
        * @params color  = Color de los cuatro bordes del rango
        *         weight = Grosor de los bordes
        */

        public void colorBorder(string from, string to, Color color, XlBorderWeight weight)
        {
            // Only the four outer edges of the range are set; inner lines are untouched.
            Borders borders = worksheet.get_Range(from, to).Borders;

            foreach (XlBordersIndex edge in new[] { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeRight, XlBordersIndex.xlEdgeBottom })
            {
                Border border = borders[edge];
                // Excel takes the OLE color value, not a System.Drawing color.
                border.Color = ColorTranslator.ToOle(color);
                border.Weight = weight;
            }
        }

        public void backgroundCell(string from, string to, Color color)
        {
            worksheet.get_Range(from, to).Interior.Color = ColorTranslator.ToOle(color);
        }

        /*
        * @return Error en el Objeto Global. Casi todos los objetos usan a excel o necesitan
        *         que tu versión de Office este correctamente instalada.
        */

        public string getError()
        {
            string message = "";

            if (xlApp == null)
            {
                message = "EXCEL could not be started. Check that your office installation and project references are correct.";
            }

            // Checked last, so its message wins when both objects are missing; an empty string
            // means both exist.
            if (worksheet == null)
            {
                message = "Worksheet could not be created. Check that your office installation and project references are correct.";
            }

            return message;
        }
    }
}
