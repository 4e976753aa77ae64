/*
 * Builds an Excel sheet listing invoice history records, using an XLSWriter that opens its own
 * visible workbook on the first sheet. create runs header, then body, and the two share the row
 * field. header fills title rows 2 to 5 and the fifteen column headings in row 8, then sets row to
 * 8. body writes one record per row from row 9 down.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using Model.Entities;
using Microsoft.CSharp;

namespace Reports
{
    public class XlsReportHistorial
    {
        private XLSWriter xlsWriter;

        /// <summary>
        /// Current sheet row. header leaves it on the heading row, 8, and body advances it before
        /// and after each record.
        /// </summary>
        private int row;

        public XlsReportHistorial()
        {
            row = 1;
            // Each report instance starts its own Excel application and workbook, shown on screen
            // because of true.
            xlsWriter = new XLSWriter(true);
        }

        /// <summary>
        /// header must run first, because body only increments row. Called alone, body would start
        /// at row 2 over the title area. An empty list yields a sheet with only the header.
        /// </summary>
        public void create(List<RegistroHistorial> historial, Empresa emisor, Imagen img)
        {
            header(emisor, img);
            body(historial);
        }

        private void header(Empresa emisor, Imagen img)
        {
            //Imagen
            xlsWriter.writeImageInCell(img.Source, 1, 1);
            // The image is placed from row 1 of the sheet. Columns B and C are widened to hold the
            // consecutive number and the key.
            xlsWriter.changeWidthCell("B1", 27f);
            xlsWriter.changeWidthCell("C1", 37f);

            // Rows 2 to 5 are each merged across A to F, so the bold, centered title text spans
            // six columns.
            xlsWriter.mergeCells("A2", "F2");
            xlsWriter.mergeCells("A3", "F3");
            xlsWriter.mergeCells("A4", "F4");
            xlsWriter.mergeCells("A5", "F5");


            xlsWriter.boldTextCell("A2", "F2");
            xlsWriter.boldTextCell("A3", "F3");
            xlsWriter.boldTextCell("A4", "F4");
            xlsWriter.boldTextCell("A5", "F5");

            xlsWriter.centerHorizontalRange("A2", "F2");
            xlsWriter.centerHorizontalRange("A3", "F3");
            xlsWriter.centerHorizontalRange("A4", "F4");
            xlsWriter.centerHorizontalRange("A5", "F5");

            //Cabecera
            xlsWriter.writeTextInCell("A2", emisor.Nombre, "");
            // Row 3 is written as an empty string and stays blank between the company name and the
            // title.
            xlsWriter.writeTextInCell("A3", "", "");
            xlsWriter.writeTextInCell("A4", "Historial de facturas", "");
            xlsWriter.writeTextInCell("A5", "Fecha: " + DateTime.Now.ToShortDateString(), "MM/DD/YYYY");


            // Each heading cell gets its own medium black box. colorBorder only sets the four
            // outer edges of its range, so one call over A8:O8 would leave the inner dividers
            // unset.
            xlsWriter.colorBorder("A8", "A8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("B8", "B8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("C8", "C8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("D8", "D8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("E8", "E8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("F8", "F8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("G8", "G8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("H8", "H8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("I8", "I8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("J8", "J8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("K8", "K8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("L8", "L8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("M8", "M8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("N8", "N8", Color.Black, XlBorderWeight.xlMedium);
            xlsWriter.colorBorder("O8", "O8", Color.Black, XlBorderWeight.xlMedium);

            xlsWriter.boldTextCell("A8", "O8");
            xlsWriter.centerHorizontalRange("A8", "O8");
            xlsWriter.backgroundCell("A8", "O8", Color.AliceBlue);

            xlsWriter.writeTextInCell("A8", "Tipo Documento", "");
            xlsWriter.writeTextInCell("B8", "Número", "");
            xlsWriter.writeTextInCell("C8", "Clave", "");
            xlsWriter.writeTextInCell("D8", "Fecha Emisión", "");
            xlsWriter.writeTextInCell("E8", "Nombre Empresa", "");
            xlsWriter.writeTextInCell("F8", "Tipo Identificación", "");
            xlsWriter.writeTextInCell("G8", "Cédula Jurídica", "");
            xlsWriter.writeTextInCell("H8", "Correo Electrónico", "");
            xlsWriter.writeTextInCell("I8", "Invoice QBS", "");
            xlsWriter.writeTextInCell("J8", "No. Items", "");
            xlsWriter.writeTextInCell("K8", "Total", "");
            xlsWriter.writeTextInCell("L8", "Moneda", "");
            xlsWriter.writeTextInCell("M8", "Terminos", "");
            xlsWriter.writeTextInCell("N8", "Estatus", "");
            xlsWriter.writeTextInCell("O8", "Estado", "");

            row = 8;
        }

        private void body(List<RegistroHistorial> historial)
        {
            // Moves from the heading row 8 to the first data row 9. The n-th record lands on row 8
            // + n, so the third record goes to row 11.
            row++;

            foreach (var p in historial)
            {
                // If writing a record throws, for example on a null entry, the error is printed
                // and the loop goes on. finally still advances row, so the failed record leaves a
                // partly filled row and the next record is not shifted up.
                try
                {
                    xlsWriter.writeTextInCell("A" + row, p.TipoDocumento, "");

                    xlsWriter.writeTextInCell("B" + row, p.NumeroConsecutivo, "");

                    xlsWriter.writeTextInCell("C" + row, p.Clave, "");

                    // ToString() follows the current culture's date format before the cell format
                    // is applied.
                    xlsWriter.writeTextInCell("D" + row, p.FechaEmision.ToString(), "MM/DD/YYYY");

                    xlsWriter.writeTextInCell("E" + row, p.NombreEmpresaEmisor, "");

                    xlsWriter.writeTextInCell("F" + row, p.TipoIdentificacion, "");

                    xlsWriter.writeTextInCell("G" + row, p.CedulaJuridica, "");

                    xlsWriter.writeTextInCell("H" + row, p.CorreoElectronico, "");

                    xlsWriter.writeTextInCell("I" + row, p.InvoiceQbs, "");

                    xlsWriter.writeTextInCell("J" + row, p.NumeroItems.ToString(), "");

                    // N2 gives two decimals with group separators, so 1234.5 becomes 1,234.50
                    // under an en-US culture. The value is written as text.
                    xlsWriter.writeTextInCell("K" + row, p.Total.ToString("N2"), "");

                    xlsWriter.writeTextInCell("L" + row, p.Moneda, "");
                    
                    xlsWriter.writeTextInCell("M" + row, p.Terminos, "");

                    xlsWriter.writeTextInCell("N" + row, p.EstatusFactura, "");

                    xlsWriter.writeTextInCell("O" + row, p.EstadoFactura, "");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error al escribir factura: {0}", ex);
                }
                finally
                {
                    row++;
                }
            }
        }
    }
}
