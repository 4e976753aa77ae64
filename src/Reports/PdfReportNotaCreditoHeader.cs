/*
 * Draws the credit-note page header straight onto the page canvas. createHeader builds a 13-column
 * table whose first row is a full-width strip with number, dates and key, and whose second row
 * holds the logo (4 columns), issuer name and ID (5) and issuer contact data (4). It writes that
 * table at a fixed position through the writer's DirectContent and also returns it. The private
 * helpers build the nested tables and cells: text cells create their own Helvetica fonts, and
 * black or white border colors decide which rules show. NotaCreditoElectronica must be set before
 * createHeader runs.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Model.Entities;
using System;

namespace Reports
{
    public class PdfReportNotaCreditoHeader : PdfPageEventHelper
    {
        public NotaCreditoElectronica NotaCreditoElectronica { get; set; }
        private iTextSharp.text.Font standarBoldFont;
        private iTextSharp.text.Font standarFont;


        public PdfReportNotaCreditoHeader(Font standarBoldFont, Font standarFont)
        {
            this.standarBoldFont = standarBoldFont;
            this.standarFont = standarFont;
        }

        public PdfPTable createHeader(byte[] imagenBytes, PdfWriter writer, Document document)
        {
            // Thirteen equal columns; the rows below span 13 and 4 + 5 + 4, so each row is filled
            // exactly.
            PdfPTable header = new PdfPTable(13); // A table to contain the Header
            header.TotalWidth = (540 - 24); // Ajusta el ancho de la tabla
            header.LockedWidth = true;
            header.SetWidths(new[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f });



            header.AddCell(getCellWrapper(tableCsdEmisor(), 13, false, false));
            header.AddCell(getCellImage(imagenBytes, 4, true, true));
            header.AddCell(getCellWrapper(tableDatosTitulo(), 5, true, true));
            header.AddCell(getCellWrapper(tableDatosEmisor(), 4, true, true));

            // This width replaces the earlier TotalWidth and, with LockedWidth on, is the one
            // used: on a 612-point-wide Letter page it is 532, leaving 40 points on each side once
            // drawn at x = 40.
            header.TotalWidth = document.PageSize.Width - 80;
            header.WidthPercentage = 70;
            // All rows (0 to -1) are written with the table's top edge 20 points below the page
            // top; because this goes to DirectContent rather than the document flow, body content
            // is not pushed down by it.
            header.WriteSelectedRows(0, -1, 40, document.PageSize.Height - 20, writer.DirectContent);

            return header;
        }


        private PdfPTable tableDatosTitulo()
        {
            PdfPTable table = new PdfPTable(2);


            var razonSocial = NotaCreditoElectronica?.Emisor?.Nombre ?? "EMPRESA EJEMPLO";
            var cedula = NotaCreditoElectronica?.Emisor?.Identificacion?.Numero;

            // Formats the ID as 1-3-rest when it has at least 4 characters, e.g. 3101123456
            // becomes 3-101-123456; shorter or null values pass through unchanged.
            if (cedula != null && cedula.Length >= 4)
            {
                cedula = $"{cedula.Substring(0, 1)}-{cedula.Substring(1, 3)}-{cedula.Substring(4)}";
            }

            table.SetWidths(new[] { 5f, 5f, });

            // The name spans both columns centered (alignment 1); the ID label is right-aligned
            // (2) next to its left-aligned (0) value.
            table.AddCell(getCellBoldSuperTitle(razonSocial, 2, 1));
            table.AddCell(getCellBoldTitle("Número de cédula juridica ", 1, 2, false));
            table.AddCell(getCellBoldContent(cedula, 1, 0, false));

            return table;
        }

        private PdfPTable tableCsdEmisor()
        {
            // Four columns sized 5:7:3:2 take two label/value pairs per row, so the eight cells
            // form two rows.
            PdfPTable table = new PdfPTable(4);

            table.SetWidths(new[] { 5f, 7f, 3f, 2f });
            table.AddCell(getCellBoldTitle("NOTA DE CRÉDITO ELECTRÓNICA NO. ", 1, 0, true));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.NumeroConsecutivo ?? " ", 1, 2, true));
            table.AddCell(getCellBoldTitle("FECHA DE EMISIÓN ", 1, 2, true));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica.FechaEmision.ToShortDateString() ?? "", 1, 2, true));
            table.AddCell(getCellBoldTitle("CLAVE NUMÉRICA ", 1, 0, true));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Clave, 1, 2, true));
            table.AddCell(getCellBoldTitle("FECHA DE VENCIMIENTO ", 1, 2, true));

            table.AddCell(getCellBoldContent(NotaCreditoElectronica.FechaEmision.ToShortDateString() ?? "", 1, 2, true));

            return table;
        }
        private PdfPTable tableDatosEmisor()
        {
            PdfPTable table = new PdfPTable(5); // Columna vacía y cuatro de contenido

            // Ajustamos los anchos de las columnas
            table.SetWidths(new[] { 2.0f, 10.0f, 10.0f, 10.0f, 10.0f });

            // Construcción del teléfono del emisor
            string sTelefono = string.Format("+({0}){1}"
                                            , NotaCreditoElectronica?.Emisor?.Telefono?.CodigoPais
                                            , NotaCreditoElectronica?.Emisor?.Telefono?.NumTelefono
                                            );


            // Agregar celdas vacias y de Contenido de la sección "Datos del Emisor"
            table.AddCell(getCellBoldTitle("", 1, 0, false));
            // Each of the three rows is an empty indent cell plus a label and a value spanning two
            // columns each, 1 + 2 + 2 = 5.
            table.AddCell(getCellBoldTitle("Teléfono: ", 2, 0, false));
            // Phone text is +(code)number, e.g. code 506 and number 22223333 give +(506)22223333;
            // missing parts leave +().
            table.AddCell(getCellBoldContent(sTelefono, 2, 2, false));

            table.AddCell(getCellBoldTitle("", 1, 0, false));
            table.AddCell(getCellBoldTitle("Correo: ", 2, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.CorreoElectronico ?? "", 2, 2, false));

            // Colocamos la dirección en la tercera fila
            table.AddCell(getCellBoldTitle("", 1, 0, false));
            table.AddCell(getCellBoldTitle("Dirección: ", 2, 0, false));
            table.AddCell(getCellBoldContent(NotaCreditoElectronica?.Emisor?.Ubicacion?.OtrasSenas ?? "", 2, 2, false));

            return table;
        }


        private PdfPCell getCellBoldSuperTitle(string textCell, int colspan = 1, int horizontalAlignment = PdfPCell.ALIGN_LEFT, bool includeBorder = false)
        {
            // Each call replaces the standarBoldFont field with a new 15-point bold Helvetica, so
            // these cells do not use the font passed to the constructor.
            standarBoldFont = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 15, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.BLACK);

            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
            cell.PaddingBottom = 3.0f;
            cell.Colspan = colspan;
            return cell;
        }

        private PdfPCell getCellBoldTitle(string textCell, int colspan = 1, int horizontalAlignment = PdfPCell.ALIGN_LEFT, bool includeBorder = true)
        {
            // Same pattern at 7-point bold; includeBorder draws only a top rule.
            standarBoldFont = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 7, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.BLACK);

            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
            cell.PaddingBottom = 3.0f;
            cell.Colspan = colspan;
            return cell;
        }

        private PdfPCell getCellBoldContent(string textCell, int colspan = 1, int horizontalAlignment = PdfPCell.ALIGN_LEFT, bool includeBorder = true)
        {
            // Stores a 7-point normal-weight Helvetica into the same field, so content text is
            // regular weight.
            standarBoldFont = new iTextSharp.text.Font(iTextSharp.text.Font.FontFamily.HELVETICA, 7, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.BLACK);
            PdfPCell cell = new PdfPCell(new Phrase(textCell, standarBoldFont));
            cell.HorizontalAlignment = horizontalAlignment;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
            cell.PaddingBottom = 3.0f;
            cell.Colspan = colspan;
            return cell;
        }

        private PdfPCell getCellWrapper(PdfPTable table, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell cell = new PdfPCell(table);
            cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
            // Top and bottom borders are always drawn; a rule is hidden by coloring it white
            // rather than removing it, e.g. the first header row passes false, false and gets
            // white lines.
            cell.Border = PdfPCell.TOP_BORDER + PdfPCell.BOTTOM_BORDER;
            cell.BorderColorTop = includeBorderTop ? iTextSharp.text.BaseColor.BLACK : iTextSharp.text.BaseColor.WHITE;
            cell.BorderColorBottom = includeBorderBottom ? iTextSharp.text.BaseColor.BLACK : iTextSharp.text.BaseColor.WHITE;
            cell.PaddingBottom = 3.0f;
            cell.Colspan = colspan;
            return cell;
        }

        private PdfPCell getCellImage(byte[] bytes, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
        {
            PdfPCell cellimage = new PdfPCell();

            // If the bytes cannot be read as an image, the exception lands in the catch below and
            // the empty cell created above is kept, so the row still gets its 4 columns.
            try
            {


                // Crear la imagen
                Image image = Image.GetInstance(bytes);
                // Sets 80 x 100 points, but the cell built with fit: true scales the image to fit
                // the cell.
                image.ScaleAbsolute(80, 100); // Tamaño de la imagen (ancho, alto en puntos)

                // Crear la celda; su alineación y tamaño se establecen abajo, también sin imagen
                cellimage = new PdfPCell(image, fit: true); // Ajustar la imagen dentro de la celda
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; the header is still produced without a
                // logo.
                Console.WriteLine("ex: " + ex.ToString());
            }

            cellimage.HorizontalAlignment = PdfPCell.ALIGN_CENTER; // Centrar horizontalmente
            cellimage.VerticalAlignment = PdfPCell.ALIGN_TOP;      // Alinear arriba
            cellimage.Colspan = colspan;
            cellimage.Border = PdfPCell.TOP_BORDER + PdfPCell.BOTTOM_BORDER; // Añadir borde para referencia
            cellimage.BorderColorTop = includeBorderTop ? iTextSharp.text.BaseColor.BLACK : iTextSharp.text.BaseColor.WHITE;
            cellimage.BorderColorBottom = includeBorderBottom ? iTextSharp.text.BaseColor.BLACK : iTextSharp.text.BaseColor.WHITE;
            // Extra 7-point padding above and below separates the logo from the surrounding rules.
            cellimage.PaddingBottom = 7.0f;
            cellimage.PaddingTop = 7.0f;

            // Retornar la celda
            return cellimage;
        }
    }
}
