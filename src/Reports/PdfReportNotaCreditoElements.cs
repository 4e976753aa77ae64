/*
 * Builds the body of a credit-note PDF as a list of iTextSharp tables, drawn from the NotaCredito
 * property and the given Configuracion. createElements assembles a receptor block, a six-column
 * line-item grid and a two-column totals block. It then calls CrearTablaSellos for the
 * observations, resolution and bank rows and returns the tables in that order for the caller to
 * place. The constructor's fonts are shared by both methods, except that CrearTablaSellos makes
 * its own 8-point Helvetica for content text. NotaCredito must be assigned before createElements
 * runs, because several steps read it without a null-conditional.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;
using System.Collections.Generic;

namespace Reports
{
    public class PdfReportNotaCreditoElements
    {

        /// <summary>
        /// Source data for every table; set it before calling createElements, since the receptor
        /// e-mail, the exchange-rate test and the memo dereference it directly and a null value
        /// throws there.
        /// </summary>
        public NotaCreditoElectronica NotaCredito { get; set; }
        /// <summary>
        /// Caller-supplied fonts: standarFont for body text and standarWhiteBoldFont for the titles
        /// drawn on the navy (0, 0, 128) fill.
        /// </summary>
        private iTextSharp.text.Font standarFont;
        private iTextSharp.text.Font standarBoldFont;
        private iTextSharp.text.Font standarWhiteBoldFont;

        public PdfReportNotaCreditoElements(iTextSharp.text.Font standarFont,
                                      iTextSharp.text.Font standarBoldFont,
                                      iTextSharp.text.Font standarWhiteBoldFont
                                      )
        {
            this.standarFont = standarFont;
            this.standarBoldFont = standarBoldFont;
            this.standarWhiteBoldFont = standarWhiteBoldFont;
        }

        /**************************************
        //* Devuelve las tablas del cuerpo.   *
        //************************************/
        public List<PdfPTable> createElements(Configuracion configuracion)
        {
            List<PdfPTable> items = new List<PdfPTable>();

            // Otros
            PdfPTable tableOtros = new PdfPTable(2);
            tableOtros.WidthPercentage = 100;
            tableOtros.SpacingAfter = 10f;

            PdfPCell otrosTitleCell = new PdfPCell(new Phrase("Otros", standarWhiteBoldFont));
            otrosTitleCell.HorizontalAlignment = Element.ALIGN_LEFT;
            otrosTitleCell.VerticalAlignment = Element.ALIGN_TOP;
            otrosTitleCell.Colspan = 2;
            otrosTitleCell.Border = iTextSharp.text.Rectangle.BOX;
            otrosTitleCell.PaddingBottom = 3.0f;
            otrosTitleCell.BackgroundColor = new BaseColor(0, 0, 128); // Color azul

            string sOtrosContent = "";

            PdfPCell otrosContentCell = new PdfPCell(new Phrase(sOtrosContent, standarFont));
            otrosContentCell.HorizontalAlignment = Element.ALIGN_LEFT;
            otrosContentCell.VerticalAlignment = Element.ALIGN_TOP;
            otrosContentCell.Colspan = 2;
            otrosContentCell.PaddingBottom = 3.0f;

            tableOtros.AddCell(otrosTitleCell);
            tableOtros.AddCell(otrosContentCell);

            // Receptor
            PdfPTable tableDatosReceptor = new PdfPTable(2);
            // Both cells added below span the two columns, so the title and the content stack as
            // full-width rows.
            tableDatosReceptor.WidthPercentage = 100;
            tableDatosReceptor.SpacingAfter = 10f;


            PdfPCell datosReceptorTitleCell = new PdfPCell(new Phrase("Receptor", standarWhiteBoldFont));
            datosReceptorTitleCell.HorizontalAlignment = Element.ALIGN_LEFT;
            datosReceptorTitleCell.VerticalAlignment = Element.ALIGN_TOP;
            datosReceptorTitleCell.Colspan = 2;
            datosReceptorTitleCell.Border = iTextSharp.text.Rectangle.BOX;
            datosReceptorTitleCell.PaddingBottom = 3.0f;
            datosReceptorTitleCell.BackgroundColor = new BaseColor(0, 0, 128); // Color azul


            // Four labelled lines separated by \n; string.Format writes null arguments as empty
            // text, so a missing e-mail or address leaves only its label, and the ?? "" on name
            // and ID gives the same result for those.
            string sReceptor = string.Format("Nombre: {0}\nNumero de cédula jurídica: {1}\nCorreo electrónico: {2}\nDirección: {3}"
                                                      , NotaCredito?.Receptor?.Nombre ?? ""
                                                      , NotaCredito?.Receptor?.Identificacion?.Numero ?? ""
                                                      , NotaCredito.Receptor?.CorreoElectronico
                                                      , NotaCredito.Receptor?.OtrasSenas
                                                      );
            PdfPCell datosReceptorContentCell = new PdfPCell(new Phrase(sReceptor, standarFont));
            datosReceptorContentCell.HorizontalAlignment = Element.ALIGN_LEFT;
            datosReceptorContentCell.VerticalAlignment = Element.ALIGN_TOP;
            datosReceptorContentCell.Colspan = 2;
            datosReceptorContentCell.PaddingBottom = 3.0f;


            tableDatosReceptor.AddCell(datosReceptorTitleCell);
            tableDatosReceptor.AddCell(datosReceptorContentCell);

            // Líneas
            PdfPTable tableLinea = new PdfPTable(6);
            tableLinea.WidthPercentage = 100;
            tableLinea.HorizontalAlignment = Element.ALIGN_CENTER;
            // Relative widths summing to 19: the description column gets 9/19 (about 47%) of the
            // table and each of the other five gets 2/19 (about 10.5%).
            float[] widths = new float[] { 2, 2, 2, 9, 2, 2 };



            tableLinea.SetWidths(widths);
            tableLinea.WidthPercentage = 100;
            tableLinea.SpacingAfter = 5;


            // Header row of six navy cells, one per column, so the grid starts with exactly one
            // full row before any detail lines.
            tableLinea.AddCell(new PdfPCell(new Phrase("No. Línea", standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_CENTER,  // Centra el texto dentro de la celda
                VerticalAlignment = Element.ALIGN_CENTER
            });

            tableLinea.AddCell(new PdfPCell(new Phrase("Cantidad", standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_CENTER,
                VerticalAlignment = Element.ALIGN_CENTER
            });
            tableLinea.AddCell(new PdfPCell(new Phrase("UM", standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_CENTER,
                VerticalAlignment = Element.ALIGN_CENTER
            });

            tableLinea.AddCell(new PdfPCell(new Phrase("Descripción", standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_CENTER,
                VerticalAlignment = Element.ALIGN_CENTER
            });
            tableLinea.AddCell(new PdfPCell(new Phrase("Precio Unitario", standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_CENTER,
                VerticalAlignment = Element.ALIGN_CENTER
            });
            tableLinea.AddCell(new PdfPCell(new Phrase("Importe", standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_CENTER,
                VerticalAlignment = Element.ALIGN_CENTER
            });



            // With a null or empty detail array the grid holds only its header row; each detail
            // adds exactly six cells, one full row, so the columns stay aligned.
            if (NotaCredito?.DetalleServicio != null && NotaCredito?.DetalleServicio.Length > 0)
            {
                foreach (var detaserv in NotaCredito.DetalleServicio)
                {

                    tableLinea.AddCell(new PdfPCell(new Phrase($"{detaserv.NumeroLinea}", standarFont)) { HorizontalAlignment = Element.ALIGN_CENTER });
                    tableLinea.AddCell(new PdfPCell(new Phrase($"{detaserv.Cantidad}", standarFont)) { HorizontalAlignment = Element.ALIGN_CENTER });
                    // UnidadMedida is upper-cased directly, so each detail needs a non-null unit.
                    tableLinea.AddCell(new PdfPCell(new Phrase($"{detaserv.UnidadMedida.ToUpper()}", standarFont)) { HorizontalAlignment = Element.ALIGN_CENTER });
                    tableLinea.AddCell(new PdfPCell(new Phrase($"{detaserv.Detalle}", standarFont)));
                    // N2 follows the current culture with two decimals and group separators, e.g.
                    // 1234.5 becomes 1,234.50 under en-US; the money columns are right-aligned so
                    // the decimals line up.
                    tableLinea.AddCell(new PdfPCell(new Phrase($"{detaserv.PrecioUnitario.ToString("N2")}", standarFont)) { HorizontalAlignment = Element.ALIGN_RIGHT });
                    tableLinea.AddCell(new PdfPCell(new Phrase($"{detaserv.MontoTotalLinea.ToString("N2")}", standarFont)) { HorizontalAlignment = Element.ALIGN_RIGHT });
                }


            }




            // Totales
            PdfPTable tableDatosBasicos = new PdfPTable(2);
            // Two equal columns: the left cell lists currency, rate and taxed/exempt subtotals,
            // the right one sales, discounts, tax and the grand total.
            tableDatosBasicos.SetWidths(new[] { 1f, 1f });
            tableDatosBasicos.WidthPercentage = 100;
            tableDatosBasicos.SpacingAfter = 10f;

            string sDatosBasicos1 = "";
            // If NotaCredito or ResumenFactura is null, the whole ?. chain, ToString included,
            // yields null, which string.Format renders as empty text after the label.
            sDatosBasicos1 += string.Format("Código Moneda: {0}", NotaCredito?.ResumenFactura?.CodigoMoneda);
            sDatosBasicos1 += string.Format("\nTipo Cambio:{0}", NotaCredito?.ResumenFactura?.TipoCambio);
            sDatosBasicos1 += string.Format("\nTotal Mercancias Gravadas: {0}", NotaCredito?.ResumenFactura?.TotalMercanciasGravadas.ToString("N2"));
            sDatosBasicos1 += string.Format("\nTotal Mercancias Exentas: {0}", NotaCredito?.ResumenFactura?.TotalMercanciasExentas.ToString("N2"));
            sDatosBasicos1 += string.Format("\nTotal Gravado: {0}", NotaCredito?.ResumenFactura?.TotalGravado.ToString("N2"));
            sDatosBasicos1 += string.Format("\nTotal Exento:{0}", NotaCredito?.ResumenFactura?.TotalExento.ToString("N2"));

            string sDatosBasicos2 = "";
            sDatosBasicos2 += $"Total Venta: {NotaCredito?.ResumenFactura?.TotalVenta.ToString("N2")}";
            sDatosBasicos2 += $"\nTotal Descuentos:{NotaCredito?.ResumenFactura?.TotalDescuentos.ToString("N2")}";
            sDatosBasicos2 += $"\nTotal Venta Neta: {NotaCredito?.ResumenFactura?.TotalVentaNeta.ToString("N2")}";
            sDatosBasicos2 += $"\nTotal Impuesto: {NotaCredito?.ResumenFactura?.TotalImpuesto.ToString("N2")}";

            // By default the grand total is shown in colones, e.g. TotalComprobante 1500 gives
            // "CRC 1,500.00".
            string sTotalComprobante = "CRC ";
            sTotalComprobante += $"{NotaCredito?.ResumenFactura?.TotalComprobante.ToString("N2")}";
            // An exchange rate above 1 marks a dollar document: the text becomes the USD amount
            // plus a second line converted to colones, e.g. TipoCambio 510 and TotalComprobante
            // 100 give "USD 100.00" then "Total Comprobante: CRC 51,000.00".
            if (NotaCredito.ResumenFactura.TipoCambio > 1)
            {
                decimal tipoCambio = NotaCredito.ResumenFactura.TipoCambio;
                decimal totalcomprobante = (tipoCambio * NotaCredito?.ResumenFactura?.TotalComprobante) ?? 1m;

                sTotalComprobante = $"USD {NotaCredito?.ResumenFactura?.TotalComprobante.ToString("N2")}" + "\n";
                sTotalComprobante += "Total Comprobante: CRC " + totalcomprobante.ToString("N2");
            }

            // Because of this prefix, a dollar document shows two Total Comprobante lines: the USD
            // one and the converted CRC one.
            sDatosBasicos2 += string.Format("\nTotal Comprobante: {0}", sTotalComprobante);

            // Each block is one bordered cell with colspan 1, so the two cells fill the single row
            // side by side.
            PdfPCell datosBasicos1ContentCell = new PdfPCell(new Phrase(sDatosBasicos1, standarFont));
            datosBasicos1ContentCell.HorizontalAlignment = Element.ALIGN_LEFT;
            datosBasicos1ContentCell.VerticalAlignment = Element.ALIGN_TOP;
            datosBasicos1ContentCell.Colspan = 1;
            datosBasicos1ContentCell.PaddingBottom = 3.0f;
            datosBasicos1ContentCell.Border = iTextSharp.text.Rectangle.BOX;

            PdfPCell datosBasicos2ContentCell = new PdfPCell(new Phrase(sDatosBasicos2, standarFont));
            datosBasicos2ContentCell.HorizontalAlignment = Element.ALIGN_LEFT;
            datosBasicos2ContentCell.VerticalAlignment = Element.ALIGN_TOP;
            datosBasicos2ContentCell.Colspan = 1;
            datosBasicos2ContentCell.PaddingBottom = 3.0f;
            datosBasicos2ContentCell.Border = iTextSharp.text.Rectangle.BOX;

            tableDatosBasicos.AddCell(datosBasicos1ContentCell);
            tableDatosBasicos.AddCell(datosBasicos2ContentCell);


            // Returned order is receptor, lines, totals, then the seals table built from
            // configuracion.
            items.Add(tableDatosReceptor);
            items.Add(tableLinea); // Añadir tableLinea a la lista
            items.Add(tableDatosBasicos); // Añadir tableDatosBasicos a la lista

            items.Add(CrearTablaSellos(configuracion));

            return items;
        }


        /**************************************
        //* Devuelve la tabla de Sellos.       *
        //************************************/
        private PdfPTable CrearTablaSellos(Configuracion configuracion)
        {
            // This local 8-point black Helvetica shadows the standarFont field, so observation,
            // resolution and bank text use it, while the section titles reach the instance's white
            // bold font through this.
            Font standarFont = new Font(Font.FontFamily.HELVETICA, 8, Font.NORMAL, BaseColor.BLACK);

            PdfPTable table = new PdfPTable(6);
            // Widths sum to 19, but every cell below spans 6 or 3 columns, so the two bank cells
            // split their row 7/19 (2+2+3) and 12/19 (6+3+3).
            float[] widths = new float[] { 2, 2, 3, 6, 3, 3 };

            table.SetWidths(widths);
            table.WidthPercentage = 100;
            table.SpacingAfter = 5;

            // Observaciones
            PdfPCell cellObservaciones = new PdfPCell(new Phrase("Observaciones", this.standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3.0f,
                Border = iTextSharp.text.Rectangle.BOX
            };
            
            // A null or empty memo becomes a single space, so the Phrase always receives text.
            var observacion = string.IsNullOrEmpty(NotaCredito.Memo) ? " " : NotaCredito.Memo;
            PdfPCell cellObservacionesContent = new PdfPCell(new Phrase(observacion, standarFont))
            {
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3.0f,
                Border = iTextSharp.text.Rectangle.BOX
            };

            // Resolución
            PdfPCell cellResolucion = new PdfPCell(new Phrase("Resolución", this.standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3.0f,
                Border = iTextSharp.text.Rectangle.BOX
            };
            // A null Normativa or null fields leave blanks after RESOLUCIÓN and DE FECHA; the date
            // goes through string.Format's default formatting.
            var resolution = string.Format("AUTORIZADA MEDIANTE RESOLUCIÓN {0} DE FECHA {1} DE LA DIRECCION GENERAL DE TRIBUTACION.\n", NotaCredito?.Normativa?.NumeroResolucion, NotaCredito?.Normativa?.FechaResolucion);
            PdfPCell cellResolucionContent = new PdfPCell(new Phrase(resolution, standarFont))
            {
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3.0f,
                Border = iTextSharp.text.Rectangle.BOX
            };

            // Información bancaria
            PdfPCell cellBank = new PdfPCell(new Phrase("Información Bancaria", this.standarWhiteBoldFont))
            {
                BackgroundColor = new BaseColor(0, 0, 128),
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 6,
                PaddingBottom = 3.0f,
                Border = iTextSharp.text.Rectangle.BOX
            };
            // configuracion must be non-null; its two texts go into side-by-side cells, colones on
            // the left and dollars on the right.
            var IbanCRC = configuracion.InfoColones;
            var IbanUSD = configuracion.InfoDolares;

            PdfPCell cellBankIbanCRC = new PdfPCell(new Phrase(IbanCRC, standarFont))
            {
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 3,
                PaddingBottom = 3.0f,
                Border = iTextSharp.text.Rectangle.BOX
            };
            PdfPCell cellBankIbanUSD = new PdfPCell(new Phrase(IbanUSD, standarFont))
            {
                HorizontalAlignment = Element.ALIGN_LEFT,
                VerticalAlignment = Element.ALIGN_CENTER,
                Colspan = 3,
                PaddingBottom = 3.0f,
                Border = iTextSharp.text.Rectangle.BOX
            };


            // Seven cells form six rows: each title and each text takes its own full-width row,
            // and the two bank cells share the last row (3 + 3 columns).
            table.AddCell(cellObservaciones);
            table.AddCell(cellObservacionesContent);
            table.AddCell(cellResolucion);
            table.AddCell(cellResolucionContent);
            table.AddCell(cellBank);
            table.AddCell(cellBankIbanCRC);
            table.AddCell(cellBankIbanUSD);

            return table;
        }
    }
}
