/*
 * Builds the body tables of an electronic invoice PDF from the Factura property and a
 * configuration object. The caller builds the class with three fonts, sets Factura, then calls
 * createElements. That call returns tables in order: an optional "Otros" block, receptor details,
 * one row per detail line, a two-column totals summary, and the notes, resolution and bank table
 * built by CrearTablaSellos. Most reads go through null-conditional access with empty or
 * placeholder text, so missing parts of the invoice mostly show up as blank fields. Section
 * headers use white bold text on a navy (0,0,128) background.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Reports
{
    public class PdfReportElements
    {
        private Font standarFont;
        private Font standarBoldFont;
        private Font standarWhiteBoldFont;
        /// <summary>
        /// Must be set before createElements is called; both createElements and CrearTablaSellos
        /// read their data from it.
        /// </summary>
        public Model.Entities.FacturaElectronica Factura { set; get; }
        /// <summary>
        /// standarFont is used for body text and standarWhiteBoldFont for header text on the navy
        /// cells.
        /// </summary>
        public PdfReportElements(Font standarFont, Font standarBoldFont, Font standarWhiteBoldFont)
        {
            this.standarFont = standarFont;
            this.standarBoldFont = standarBoldFont;
            this.standarWhiteBoldFont = standarWhiteBoldFont;
        }

        public List<PdfPTable> createElements(Model.Entities.Configuracion configuracion)
        {
            // Threshold for the exchange-rate check below: a TipoCambio above 1 switches the grand
            // total to a USD label plus a converted CRC line.
            int moneda = 1;
            List<PdfPTable> lista = new List<PdfPTable>();
            // Declared with two columns, but both cells span two, so each takes a full-width row.
            PdfPTable tOtros = new PdfPTable(2);
            tOtros.WidthPercentage = 100;
            tOtros.SpacingAfter = 10f;
            PdfPCell cTOtros = new PdfPCell(new Phrase("Otros", standarWhiteBoldFont));
            cTOtros.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cTOtros.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cTOtros.Colspan = 2;
            cTOtros.Border = Rectangle.BOX;
            cTOtros.PaddingBottom = 3;
            cTOtros.BackgroundColor = new BaseColor(0, 0, 128);
            string OtrosStr = "O.C: {0}\nFecha O.C.: {1}\nNúmero recepción: {2}\nCódigo GLN: {3}";
            // When Otros is null, each ?. chain yields null and ?? turns it into "", so the block
            // still renders with empty values. The order date is printed as a short date in the
            // current culture.
            var OtrosFormated = string.Format(OtrosStr, this.Factura?.Otros?.OrdenCompra ?? "", this.Factura?.Otros?.FechaOrdenCompra.ToShortDateString() ?? "", this.Factura?.Otros?.NoRecibo ?? "", this.Factura?.Otros?.ShipMethod ?? "");
            PdfPCell cOtros = new PdfPCell(new Phrase(OtrosFormated, standarFont));
            cOtros.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cOtros.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cOtros.Colspan = 2;
            cOtros.PaddingBottom = 3;
            tOtros.AddCell(cTOtros);
            tOtros.AddCell(cOtros);

            PdfPTable tReceptor = new PdfPTable(2);
            tReceptor.WidthPercentage = 100;
            tReceptor.SpacingAfter = 10f;
            PdfPCell cTReceptor = new PdfPCell(new Phrase("Receptor", standarWhiteBoldFont));
            cTReceptor.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cTReceptor.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cTReceptor.Colspan = 2;
            cTReceptor.Border = Rectangle.BOX;
            cTReceptor.PaddingBottom = 3;
            cTReceptor.BackgroundColor = new BaseColor(0, 0, 128);
            // A credit term starting with "0 d" is left out completely. Any other value gives a
            // full line ending in its own newline. A null PlazoCredito makes StartsWith return
            // null, so "== true" fails and the line is printed with an empty value.
            var PlazoCreditoStr = this.Factura?.PlazoCredito?.StartsWith("0 d") == true ? "" : string.Format("Plazo crédito: {0}\n", this.Factura?.PlazoCredito);
            // Placeholder {3} is either empty or a complete line with its newline, so the
            // Dirección line always follows directly with no blank line between.
            string receptorStr = string.Format("Nombre: {0}\nNumero de cédula jurídica: {1}\nCorreo electrónico: {2}\n{3}Dirección: {4}\nTérminos de pago: {5}\nMetodo de pago: {6}", this.Factura?.Receptor?.Nombre ?? "", this.Factura?.Receptor?.Identificacion?.Numero ?? "", this.Factura?.Receptor?.CorreoElectronico ?? "", PlazoCreditoStr, this.Factura?.Receptor?.OtrasSenas ?? "", this.Factura?.Otros?.Terminos ?? "", this.Factura?.MedioPago ?? "");
            PdfPCell cReceptor = new PdfPCell(new Phrase(receptorStr, standarFont));
            cReceptor.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cReceptor.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cReceptor.Colspan = 2;
            cReceptor.PaddingBottom = 3;
            tReceptor.AddCell(cTReceptor);
            tReceptor.AddCell(cReceptor);

            PdfPTable tLineas;
            tLineas = new PdfPTable(6);
            tLineas.WidthPercentage = 100;
            tLineas.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            // Relative widths that sum to 19, so Descripción gets 9/19 (about 47%) of the width
            // and each other column gets 2/19.
            float[] anchoColumnasDetalle = new float[] { 2, 2, 2, 9, 2, 2 };
            tLineas.SetWidths(anchoColumnasDetalle);
            tLineas.WidthPercentage = 100;
            tLineas.SpacingAfter = 5f;
            // These six header cells fill the first row. PdfPTable wraps cells into rows by count,
            // so the number of header cells must equal the six columns.
            tLineas.AddCell(new PdfPCell(new Phrase("No. Línea", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tLineas.AddCell(new PdfPCell(new Phrase("Cantidad", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tLineas.AddCell(new PdfPCell(new Phrase("UM", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tLineas.AddCell(new PdfPCell(new Phrase("Descripción", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tLineas.AddCell(new PdfPCell(new Phrase("PU", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            tLineas.AddCell(new PdfPCell(new Phrase("Importe", standarWhiteBoldFont)) { BackgroundColor = new BaseColor(0, 0, 128), HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_CENTER });
            // With no detail lines the table holds only the header row.
            if (this.Factura?.DetalleServicio != null && this.Factura?.DetalleServicio.Length > 0)
            {
                // Each detail line adds exactly six cells, which makes one row. Adding or dropping
                // a cell here would shift every following row by one column.
                foreach (var linea in this.Factura.DetalleServicio)
                {
                    tLineas.AddCell(new PdfPCell(new Phrase(linea?.NumeroLinea.ToString(), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    tLineas.AddCell(new PdfPCell(new Phrase(linea?.Cantidad.ToString(), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    // A missing unit shows "Sin unidad" and a missing description shows "Sin
                    // detalle". The unit is uppercased.
                    tLineas.AddCell(new PdfPCell(new Phrase(linea?.UnidadMedida?.ToUpper() ?? "Sin unidad", standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER });
                    tLineas.AddCell(new PdfPCell(new Phrase(linea?.Detalle ?? "Sin detalle", standarFont)));
                    // "N2" gives two decimals with group separators in the current culture; for
                    // example 1234.5 becomes "1,234.50" under en-US.
                    tLineas.AddCell(new PdfPCell(new Phrase(linea?.PrecioUnitario.ToString("N2"), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_RIGHT });
                    tLineas.AddCell(new PdfPCell(new Phrase(linea?.MontoTotalLinea.ToString("N2"), standarFont)) { HorizontalAlignment = PdfPCell.ALIGN_RIGHT });
                }
            }

            PdfPTable tTotales;
            tTotales = new PdfPTable(2);
            tTotales.SetWidths(new float[] { 1, 1 });
            tTotales.WidthPercentage = 100;
            tTotales.SpacingAfter = 10f;
            // Built by concatenation: the first item has no leading newline and every later item
            // starts with "\n", so the lines stack in the cell.
            string leftResume = "";
            leftResume += string.Format("Código Moneda: {0}", this.Factura?.ResumenFactura?.CodigoMoneda);
            leftResume += string.Format("\nTipo Cambio:{0}", this.Factura?.ResumenFactura?.TipoCambio);
            // The four category subtotals appear only when they are above zero. If ResumenFactura
            // is null the comparison is false and they are skipped.
            if (this.Factura?.ResumenFactura?.TotalServGravados > 0)
                leftResume += string.Format("\nTotal Serv. Gravados: {0}", this.Factura?.ResumenFactura?.TotalServGravados.ToString("N2"));
            if (this.Factura?.ResumenFactura?.TotalServExentos > 0)
                leftResume += string.Format("\nTotal Serv. Exentos: {0}", this.Factura?.ResumenFactura?.TotalServExentos.ToString("N2"));
            if (this.Factura?.ResumenFactura?.TotalMercanciasGravadas > 0)
                leftResume += string.Format("\nTotal Mercancias Gravadas: {0}", this.Factura?.ResumenFactura?.TotalMercanciasGravadas.ToString("N2"));
            if (this.Factura?.ResumenFactura?.TotalMercanciasExentas > 0)
                leftResume += string.Format("\nTotal Mercancias Exentas: {0}", this.Factura?.ResumenFactura?.TotalMercanciasExentas.ToString("N2"));
            // These two lines always appear. With a null ResumenFactura, string.Format prints the
            // null argument as empty, leaving just the label.
            leftResume += string.Format("\nTotal Gravado: {0}", this.Factura?.ResumenFactura?.TotalGravado.ToString("N2"));
            leftResume += string.Format("\nTotal Exento:{0}", this.Factura?.ResumenFactura?.TotalExento.ToString("N2"));

            string rightResume = "";
            rightResume += string.Format("Total Venta: {0}", this.Factura?.ResumenFactura?.TotalVenta.ToString("N2"));
            rightResume += string.Format("\nTotal Descuentos:{0}", this.Factura?.ResumenFactura?.TotalDescuentos.ToString("N2"));
            rightResume += string.Format("\nTotal Venta Neta: {0}", this.Factura?.ResumenFactura?.TotalVentaNeta.ToString("N2"));
            rightResume += string.Format("\nTotal Impuesto: {0}", this.Factura?.ResumenFactura?.TotalImpuesto.ToString("N2"));
            // CRC is the default label for the grand total.
            var totalComprobanteStr = "CRC " + this.Factura?.ResumenFactura?.TotalComprobante.ToString("N2");
            // Example: TipoCambio 540 and TotalComprobante 100 gives "USD 100.00" followed by
            // "Total Comprobante: CRC 54,000.00". A rate of 1 or less, or none, keeps the CRC
            // label.
            if (this.Factura.ResumenFactura?.TipoCambio > moneda)
            {
                // If either operand is null, the product is null and the ?? fallback makes the
                // converted amount 1.
                var totalAmountCod = this.Factura?.ResumenFactura?.TipoCambio * this.Factura?.ResumenFactura?.TotalComprobante ?? 1;

                totalComprobanteStr = "USD " + this.Factura?.ResumenFactura?.TotalComprobante.ToString("N2") + "\n";
                totalComprobanteStr += "Total Comprobante: CRC " + totalAmountCod.ToString("N2");
            }
            rightResume += string.Format("\nTotal Comprobante: {0}", totalComprobanteStr);

            // The left and right summaries sit side by side in one row, with equal widths from the
            // 1:1 setting above.
            PdfPCell cLeftTotales = new PdfPCell(new Phrase(leftResume, standarFont));
            cLeftTotales.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cLeftTotales.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cLeftTotales.Colspan = 1;
            cLeftTotales.Border = Rectangle.BOX;
            cLeftTotales.PaddingBottom = 3;
            PdfPCell cRightTotales = new PdfPCell(new Phrase(rightResume, standarFont));
            cRightTotales.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cRightTotales.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cRightTotales.Colspan = 1;
            cRightTotales.Border = Rectangle.BOX;
            cRightTotales.PaddingBottom = 3;
            tTotales.AddCell(cLeftTotales);
            tTotales.AddCell(cRightTotales);

            // The Otros table is included only when the receptor's uppercased name contains one
            // specific company string. ToUpper makes the match ignore case, and "== true" treats a
            // missing name as no match.
            if (this.Factura?.Receptor?.Nombre?.ToUpper().Contains("AUTO MERCADO S.A") == true)
            {
                lista.Add(tOtros);
            }
            // The list order is the section order the caller receives: receptor, detail lines,
            // totals, then notes.
            lista.Add(tReceptor);
            lista.Add(tLineas);
            lista.Add(tTotales);
            // configuracion is passed through only for the bank-information cells.
            lista.Add(CrearTablaSellos(configuracion));

            return lista;
        }
        private PdfPTable CrearTablaSellos(Model.Entities.Configuracion configuracion)
        {
            // A black 8-point Helvetica font is created here for the notes, resolution and bank
            // text instead of one of the constructor fonts.
            Font fontoBlackMemo = new Font(Font.FontFamily.HELVETICA, 8, Font.NORMAL, BaseColor.BLACK);

            PdfPTable tSellos;
            tSellos = new PdfPTable(6);
            // The widths sum to 19. The two bank cells each span three columns, so the colones
            // cell gets 2+2+3 = 7/19 of the width and the dollars cell gets 6+3+3 = 12/19.
            float[] anchoColumnasDetalle = new float[] { 2, 2, 3, 6, 3, 3 };
            tSellos.SetWidths(anchoColumnasDetalle);
            tSellos.WidthPercentage = 100;
            tSellos.SpacingAfter = 5f;

            //******** Observaciones ***********
            PdfPCell cTObservaciones = new PdfPCell(new Phrase("Observaciones", standarWhiteBoldFont));
            cTObservaciones.BackgroundColor = new BaseColor(0, 0, 128);
            cTObservaciones.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cTObservaciones.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            cTObservaciones.Colspan = 6;
            cTObservaciones.PaddingBottom = 3;
            cTObservaciones.Border = Rectangle.BOX;

            // An empty or missing memo becomes a single space, so the notes cell still has text.
            string memo = string.IsNullOrEmpty(this.Factura?.Memo) ? " " : this.Factura?.Memo;
            PdfPCell cObservaciones = new PdfPCell(new Phrase(memo, fontoBlackMemo));
            cObservaciones.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cObservaciones.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            cObservaciones.Colspan = 6;
            cObservaciones.PaddingBottom = 3;
            cObservaciones.Border = Rectangle.BOX;

            //***** Resolucion ************
            PdfPCell cTResolucion = new PdfPCell(new Phrase("Resolución", standarWhiteBoldFont));
            cTResolucion.BackgroundColor = new BaseColor(0, 0, 128);
            cTResolucion.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cTResolucion.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            cTResolucion.Colspan = 6;
            cTResolucion.PaddingBottom = 3;
            cTResolucion.Border = Rectangle.BOX;

            // The resolution number and date come in through string.Format's default formatting.
            // Null values leave blanks inside the fixed sentence.
            string resolucion = string.Format("AUTORIZADA MEDIANTE RESOLUCIÓN {0} DE FECHA {1} DE LA DIRECCION GENERAL DE TRIBUTACION.\n",
                this.Factura?.Normativa?.NumeroResolucion, this.Factura?.Normativa?.FechaResolucion);
            PdfPCell cResolucion = new PdfPCell(new Phrase(resolucion, fontoBlackMemo));
            cResolucion.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cResolucion.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            cResolucion.Colspan = 6;
            cResolucion.PaddingBottom = 3;
            cResolucion.Border = Rectangle.BOX;

            //********** Bancos ***************
            PdfPCell cTBancos = new PdfPCell(new Phrase("Información Bancaria", standarWhiteBoldFont));
            cTBancos.BackgroundColor = new BaseColor(0, 0, 128);
            cTBancos.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cTBancos.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            cTBancos.Colspan = 6;
            cTBancos.PaddingBottom = 3;
            cTBancos.Border = Rectangle.BOX;


            // A null configuration or a null field puts a visible error text in the PDF instead of
            // failing.
            string infoColones = configuracion?.InfoColones ?? "Error campo Colones";
            string infoDolares = configuracion?.InfoDolares ?? "Error campo Dolares";
            PdfPCell cBancosColones = new PdfPCell(new Phrase(infoColones, fontoBlackMemo));
            cBancosColones.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cBancosColones.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            cBancosColones.Colspan = 3;
            cBancosColones.PaddingBottom = 3;
            cBancosColones.Border = Rectangle.BOX;
            PdfPCell cBancosDolares = new PdfPCell(new Phrase(infoDolares, fontoBlackMemo));
            cBancosDolares.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cBancosDolares.VerticalAlignment = PdfPCell.ALIGN_CENTER;
            cBancosDolares.Colspan = 3;
            cBancosDolares.PaddingBottom = 3;
            cBancosDolares.Border = Rectangle.BOX;

            // Cells are added in row order: each header and body pair spans all six columns and
            // takes a row of its own. The last two cells span three columns each and share the
            // final row.
            tSellos.AddCell(cTObservaciones);
            tSellos.AddCell(cObservaciones);
            tSellos.AddCell(cTResolucion);
            tSellos.AddCell(cResolucion);
            tSellos.AddCell(cTBancos);
            tSellos.AddCell(cBancosColones);
            tSellos.AddCell(cBancosDolares);
            return tSellos;

        }
    }
}
