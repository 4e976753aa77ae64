/*
 * Builds the top block of an invoice or debit-note PDF as a 13-column table and draws it straight
 * onto the current page. createHeader assembles a first row holding the number, dates and key
 * table, then a second row with the logo, the issuer name and ID, and the issuer contact data.
 * Each sub-table reads the Factura property, which must be set before createHeader runs. Small
 * helpers build text, nested-table and image cells that share alignment, padding and border rules,
 * and isNotaDeDebito only changes the document title.
 */
using System;
using Model.Entities;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Reports
{
	public class PdfReportHeader
	{
		private Font standarBoldFont;
		private Font standarFont;
		private bool isNotaDeDebito;

		public PdfReportHeader(Font standarBoldFont, Font standarFont, bool isNotaDeDebito = false)
		{
			this.standarBoldFont = standarBoldFont;
			this.standarFont = standarFont;
			this.isNotaDeDebito = isNotaDeDebito;
		}

		/// <summary>
		/// Rows fill left to right: the first cell spans all 13 columns, and the next three span 4
		/// + 5 + 4 = 13, completing the second row. The table is both written at a fixed position
		/// on the page and returned to the caller.
		/// </summary>
		public PdfPTable createHeader(byte[] imagenBytes, PdfWriter writer, Document document) {

			PdfPTable headerTable = new PdfPTable(13);
			headerTable.TotalWidth = 516;
			headerTable.LockedWidth = true;
			headerTable.SetWidths( new float[] { 1f,  1f,  1f,  1f,  1f,  1f,  1f,  1f,  1f,  1f,  1f,  1f,  1f});

			//Tipo y número de documento, fechas y clave
			headerTable.AddCell (getCellWrapper(tableCsdEmisor(), 13, false, false));

			//Logo Emisor
			headerTable.AddCell (getCellImage(imagenBytes, 4, true, true));

			//Nombre y número de cédula del emisor
			headerTable.AddCell (getCellWrapper(tableDatosTitulo(), 5, true, true));
			//Teléfono, correo y dirección del emisor
			headerTable.AddCell (getCellWrapper(tableDatosEmisor(), 4, true, true));


			// WriteSelectedRows needs a total width; a 612-point-wide page gives 532, placed 40
			// from the left edge and 20 below the top, and rows 0 to -1 mean all rows.
			headerTable.TotalWidth = document.PageSize.Width - 80;
			headerTable.WidthPercentage = 70;
			headerTable.WriteSelectedRows (0, -1, 40, document.PageSize.Height - 20, writer.DirectContent);

			return headerTable;
		}

		private PdfPTable tableDatosTitulo()
		{
			PdfPTable table = new PdfPTable (2);

			// The name falls back to a fixed placeholder when there is no invoice or issuer, but
			// the ID has no fallback and may stay null.
			String nombreEmisor = Factura?.Emisor?.Nombre ?? "EMPRESA EJEMPLO S.A.";
			String identificacionEmisor = Factura?.Emisor?.Identificacion?.Numero;

			// Splits the ID as 1-3-rest, so 3101123456 becomes 3-101-123456, and 1234 becomes
			// 1-234- with an empty last group; shorter values are shown as they are.
			if (identificacionEmisor != null && identificacionEmisor.Length >= 4) {
				identificacionEmisor = String.Format("{0}-{1}-{2}",
					identificacionEmisor.Substring(0, 1),
					identificacionEmisor.Substring(1, 3),
					identificacionEmisor.Substring (4));
			}

			table.SetWidths (new float[] { 6f, 4f });
			table.AddCell(getCellBoldSuperTitle(nombreEmisor, 2, 1, false));
			table.AddCell(getCellBoldTitle(" ", 2, 1, false));
			//Numero de cedula jurudica
			table.AddCell(getCellBoldTitle("Número de cédula juridica ", 1, 2, false));
			table.AddCell(getCellBoldContent(identificacionEmisor, 1, 0, false));

			return table;
		}

		private PdfPTable tableCsdEmisor()
		{
			PdfPTable table = new PdfPTable (4);

			String documentTitle = isNotaDeDebito ? "NOTA DE DÉBITO ELECTRÓNICA NO. " : "FACTURA ELECTRÓNICA NO. ";

			table.SetWidths (new float[] { 5.0f, 7.0f, 3.0f, 2.0f });
			table.AddCell(getCellBoldTitle(documentTitle, 1, 0, true));
			table.AddCell(getCellBoldContent(Factura?.NumeroConsecutivo??"", 1, 2));
			table.AddCell(getCellBoldTitle("FECHA DE EMISIÓN ", 1, 2));
			table.AddCell(getCellBoldContent(Factura.FechaEmision.ToShortDateString() ?? "", 1, 2));
			table.AddCell(getCellBoldTitle("CLAVE NUMÉRICA ", 1, 0));
			table.AddCell(getCellBoldContent(Factura?.Clave, 1, 2));
			table.AddCell(getCellBoldTitle("FECHA DE VENCIMIENTO ", 1, 2));
			table.AddCell(getCellBoldContent(Factura.FechaEmision.ToShortDateString() ?? "", 1, 2));

			return table;
		}

		private PdfPTable tableDatosEmisor()
		{
			PdfPTable table = new PdfPTable (5);
			// Null parts format as empty text, so 506 and 22223333 give +(506)22223333, and a
			// missing phone still prints +().
			String phoneNumber =  String.Format("+({0}){1}", Factura?.Emisor?.Telefono?.CodigoPais, Factura?.Emisor?.Telefono?.NumTelefono);

			// Each line is a 1-column spacer, a 2-column label and a 2-column value, filling
			// exactly 5 columns.
			table.SetWidths (new float[] { 0f, 5f, 5f,10f, 10f});
			table.AddCell(getCellBoldTitle("", 1, 0, false));
			table.AddCell(getCellBoldTitle("Teléfono: ", 2, 0, false));
			table.AddCell(getCellBoldContent(phoneNumber, 2, 2, false));
			table.AddCell(getCellBoldTitle("", 1, 0, false));
			table.AddCell(getCellBoldTitle("Correo: ", 2, 0, false));
			table.AddCell(getCellBoldContent(Factura?.Emisor?.CorreoElectronico ?? "", 2, 2, false));
			table.AddCell(getCellBoldTitle("", 1, 0, false));
			table.AddCell(getCellBoldTitle("Dirección: ", 2, 0, false));

			table.AddCell(getCellBoldContent(Factura?.Emisor?.Ubicacion?.OtrasSenas ?? "", 2, 2, false));

			return table;
		}

		private PdfPCell getCellBoldSuperTitle(String textCell, int colspan = 1, int horizontalAlignment = 0, bool includeBorder = false)
		{
			// Each text helper stores a newly built font in the standarBoldFont field before using
			// it, so the font passed to the constructor is not the one rendered.
			standarBoldFont = new Font (Font.FontFamily.HELVETICA, 15, Font.BOLD, BaseColor.BLACK);

			PdfPCell cell = new PdfPCell (new Phrase (textCell, standarBoldFont));
			cell.HorizontalAlignment = horizontalAlignment;
			cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
			// Alignment uses iText's element constants, where 0 is left, 1 is center and 2 is
			// right.
			cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
			cell.PaddingBottom = 3;
			cell.Colspan = colspan;

			return cell;
		}

		private PdfPCell getCellBoldTitle(String textCell, int colspan = 1, int horizontalAlignment = 0, bool includeBorder = true)
		{
			standarBoldFont = new Font (Font.FontFamily.HELVETICA, 7, Font.BOLD, BaseColor.BLACK);

			PdfPCell cell = new PdfPCell (new Phrase (textCell, standarBoldFont));
			cell.HorizontalAlignment = horizontalAlignment;
			cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
			cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
			cell.PaddingBottom = 3;
			cell.Colspan = colspan;

			return cell;
		}

		private PdfPCell getCellBoldContent(String textCell, int colspan = 1, int horizontalAlignment = 0, bool includeBorder = true)
		{
			standarBoldFont = new Font (Font.FontFamily.HELVETICA, 7, Font.NORMAL, BaseColor.BLACK);

			PdfPCell cell = new PdfPCell (new Phrase (textCell, standarBoldFont));
			cell.HorizontalAlignment = horizontalAlignment;
			cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
			cell.Border = includeBorder ? PdfPCell.TOP_BORDER : PdfPCell.NO_BORDER;
			cell.PaddingBottom = 3;
			cell.Colspan = colspan;

			return cell;
		}

		/// <summary>
		/// Top and bottom borders are always enabled; a false flag paints that edge white instead
		/// of removing it.
		/// </summary>
		private PdfPCell getCellWrapper(PdfPTable table, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
		{
			PdfPCell cell = new PdfPCell (table);
			cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
			cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
			cell.Border = PdfPCell.TOP_BORDER | PdfPCell.BOTTOM_BORDER;
			cell.BorderColorTop = includeBorderTop ? BaseColor.BLACK : BaseColor.WHITE;
			cell.BorderColorBottom = includeBorderBottom ? BaseColor.BLACK : BaseColor.WHITE;
			cell.PaddingBottom = 3;
			cell.Colspan = colspan;

			return cell;
		}

		/// <summary>
		/// If the bytes are null or not a readable image, GetInstance throws, the error goes to the
		/// console and an empty cell is used, so the header still renders without a logo.
		/// </summary>
		private PdfPCell getCellImage(byte[] bytes, int colspan = 1, bool includeBorderTop = false, bool includeBorderBottom = false)
		{
			PdfPCell cell = new PdfPCell ();
			try {
				Image image = Image.GetInstance (bytes);
				image.ScaleAbsolute(80, 100);
				// The true argument fits the image to the cell, which can override the 80 by 100
				// scale.
				cell = new PdfPCell(image, true);
			} catch (Exception ex) {
				Console.WriteLine ("ex: " + ex.ToString ());
			}
			cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
			cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
			cell.Colspan = colspan;
			cell.Border = PdfPCell.TOP_BORDER | PdfPCell.BOTTOM_BORDER;
			cell.BorderColorTop = includeBorderTop ? BaseColor.BLACK : BaseColor.WHITE;
			cell.BorderColorBottom = includeBorderBottom ? BaseColor.BLACK : BaseColor.WHITE;
			cell.PaddingBottom = 7;
			cell.PaddingTop = 7;

			return cell;

		}


		public FacturaElectronica Factura { get; set; }
	}
}
