/*
 * Draws a fixed footer at an absolute position on the writer's current page and returns the table
 * it drew. A five-column table holds a full-width caption, an empty full-width spacer row, then a
 * row of five one-column cells: the optional logo, blank cells and an issuer line. The table is
 * written through the writer's DirectContent, so it does not take part in the document's flowing
 * layout.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Reports
{ 
    public class PdfReportFooter
    {
        private Font standarBoldFont;
        private Font standarFont;
        private Font standarGrayFont;
        private Font titleFontGray;
        /// <summary>
        /// The fonts are kept for the cells built in createFooter.
        /// </summary>
        public PdfReportFooter(Font standarBoldFont, Font standarFont, Font standarGrayFont, Font titleFontGray)
        {
            this.standarBoldFont = standarBoldFont;
            this.standarFont = standarFont;
            this.standarGrayFont = standarGrayFont;
            this.titleFontGray = titleFontGray;
        }

        /// <summary>
        /// imagenBytes may be null, which leaves the logo cell empty. The table is drawn onto the
        /// page before it is returned.
        /// </summary>
        public PdfPTable createFooter(byte[] imagenBytes, PdfWriter writer, Document document)
        {

            PdfPTable tFooter = new PdfPTable(5);

            Image logo = null;
            // The bytes must hold an image format iText can read, and the logo is scaled to 30% of
            // its native size.
            if (imagenBytes != null)
            {
                logo = Image.GetInstance(imagenBytes);
                logo.ScalePercent(30f);
            }


            PdfPCell cFooterProcessWith = new PdfPCell(new Phrase("Facturación Electrónica Costa Rica con QuickBooks Desktop", standarGrayFont));
            cFooterProcessWith.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            cFooterProcessWith.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cFooterProcessWith.Colspan = 5;
            cFooterProcessWith.Border = PdfPCell.NO_BORDER;
            cFooterProcessWith.PaddingBottom = 3;

            // The empty separator gives an otherwise blank full-width row that spaces the caption
            // from the logo row.
            string separador = "";

            PdfPCell cFooterSeparator = new PdfPCell(new Phrase(separador, standarGrayFont));
            cFooterSeparator.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            cFooterSeparator.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cFooterSeparator.Colspan = 5;
            cFooterSeparator.Border = PdfPCell.NO_BORDER;
            cFooterSeparator.PaddingBottom = 3;

            // The cell starts as an empty phrase, so the last row keeps all five cells even
            // without a logo. The five one-column cells must fill the five columns exactly, or the
            // row will not be complete.
            PdfPCell cFooterImage = new PdfPCell(new Phrase(""));
            if (logo != null)
            {
                cFooterImage = new PdfPCell(logo);
            }
            cFooterImage.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cFooterImage.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cFooterImage.Colspan = 1;
            cFooterImage.Border = PdfPCell.NO_BORDER;
            cFooterImage.PaddingTop = 3;
            cFooterImage.PaddingBottom = 3;

            PdfPCell cFooterSpace = new PdfPCell(new Phrase("", standarBoldFont));
            cFooterSpace.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cFooterSpace.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cFooterSpace.Colspan = 1;
            cFooterSpace.Border = PdfPCell.NO_BORDER;
            cFooterSpace.PaddingBottom = 3;

            PdfPCell cFooterP1 = new PdfPCell(new Phrase("Factura emitida por www.emisor.example", standarFont));
            cFooterP1.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
            cFooterP1.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cFooterP1.Colspan = 1;
            cFooterP1.Border = PdfPCell.NO_BORDER;
            cFooterP1.PaddingBottom = 3;

            PdfPCell cFooterF2 = new PdfPCell(new Phrase("", standarGrayFont));
            cFooterF2.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
            cFooterF2.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cFooterF2.Colspan = 1;
            cFooterF2.Border = PdfPCell.NO_BORDER;
            cFooterF2.PaddingBottom = 3;

            PdfPCell cFooterP2 = new PdfPCell(new Phrase("", standarFont));
            cFooterP2.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
            cFooterP2.VerticalAlignment = PdfPCell.ALIGN_TOP;
            cFooterP2.Colspan = 1;
            cFooterP2.Border = PdfPCell.NO_BORDER;
            cFooterP2.PaddingBottom = 3;


            tFooter.AddCell(cFooterProcessWith);
            tFooter.AddCell(cFooterSeparator);
            tFooter.AddCell(cFooterImage);
            tFooter.AddCell(cFooterSpace);
            tFooter.AddCell(cFooterP1);
            tFooter.AddCell(cFooterF2);
            tFooter.AddCell(cFooterP2);

            // The footer is 80 points narrower than the page and starts at x = 40, leaving a
            // 40-point margin on each side.
            tFooter.TotalWidth = document.PageSize.Width - 80;
            // The absolute write below uses TotalWidth. This percentage only applies if the
            // returned table is later laid out in the document flow.
            tFooter.WidthPercentage = 70;
            // Rows 0 to -1 means every row. The table's top edge is placed 100 points above the
            // page bottom, so the footer hangs down from there.
            tFooter.WriteSelectedRows(0, -1, 40, document.PageSize.Bottom + 100, writer.DirectContent);

            return tFooter;

        }
    }
}
