/*
 * Writes a credit-note PDF to a file. The constructor creates the file and binds an iText writer
 * to a new document. create then sets fonts and Letter page size, wires a page event with the
 * header, footer, logos and a watermark callback, and adds the element tables before closing the
 * document. NotaCredito must be set before create, since the header and elements read it.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;
using Model.Entities;

namespace Reports
{
	public class PdfReportNotaCredito
	{
		private Document doc;
		private PdfWriter writer;
		private Font standarBoldFont;
		private Font standarRedBoldFont;
		private Font standarWhiteBoldFont;
		private Font standarFont;
		private Font smallFont;
		private Font standarGrayFont;
		private Font titleFontGray;
		private bool isPreview = false;
		private bool isRechazado = false;

		public PdfReportNotaCredito (string fileName, bool isPreview = false, bool isRechazado = false)
		{
			this.isPreview = isPreview;
			this.isRechazado = isRechazado;
			// FileMode.Create overwrites any existing file, and FileShare.None blocks other access
			// while the stream is open.
			FileStream file = new FileStream (fileName, FileMode.Create, FileAccess.Write, FileShare.None);
			doc = new Document();
			writer = PdfWriter.GetInstance(doc, file);
		}

		public bool create(Configuracion configuracion, Imagen logoEmpresa, Imagen logoGalteto, string waterMarkText = "")
		{
			bool response = true;

			try{

				// Fonts and page size are set before the header, footer and elements are built and
				// before Open, so the first page already uses Letter size and these margins.
				setFonts();
				setSize();

				PdfReportNotaCreditoHeader headerNotaCredito = new PdfReportNotaCreditoHeader (standarBoldFont, standarFont);
				headerNotaCredito.NotaCreditoElectronica = NotaCredito;

				PdfReportFooter footerPdf = new PdfReportFooter (standarBoldFont, standarFont, standarGrayFont, titleFontGray);
				PdfReportNotaCreditoElements pdfElements = new PdfReportNotaCreditoElements (standarFont, standarBoldFont, standarWhiteBoldFont);
				pdfElements.NotaCredito = NotaCredito;

				// The page event decides when this callback runs; with both flags set, the preview
				// text and the rejected label are drawn over each other.
				writer.PageEvent = new PdfEventReportNotaCredito (headerNotaCredito, footerPdf, logoEmpresa.Source, logoGalteto.Source, () => {
					if (isPreview)
					{
						setWaterMark(waterMarkText);
					}

					if (isRechazado)
					{
						setWaterMark("Rechazado");
					}
				});

				doc.Open ();

				PdfPTable topTable = new PdfPTable(3);
				doc.Add(topTable.AddCell(new PdfPCell(new Phrase("", new Font(Font.FontFamily.HELVETICA, 8, Font.BOLD, BaseColor.BLACK)))));

				List<PdfPTable> tableElements = pdfElements.createElements(configuracion);
				foreach (var element in tableElements) {
					doc.Add(element);
				}

				doc.Close();

			}
			catch(Exception ex){
				// Any failure, such as a null logo or an error while building elements, surfaces
				// only as false plus a console message.
				response = false;
				Console.WriteLine ("Error: " + ex);
			}

			return response;

		}

		private void setWaterMark(String waterMarkText)
		{
			//Color and font to watermark
			float waterMarkFontSize = 80;
			float waterMarkXPosition = 300;
			float waterMarkYPosition = 400;
			float waterMarkAngle = 45;

			//Write in water mark into pdf file...
			try
			{
				PdfContentByte waterMark;
				// DirectContentUnder draws beneath the regular page content, so tables and text
				// stay readable over the watermark.
				waterMark = writer.DirectContentUnder;
				BaseFont baseFont = BaseFont.CreateFont (BaseFont.HELVETICA, BaseFont.CP1252, true);
				waterMark.BeginText();
				waterMark.SetColorFill(BaseColor.LIGHT_GRAY);
				waterMark.SetFontAndSize(baseFont, waterMarkFontSize);
				// The text is centered at 300,400 and rotated 45 degrees, near the middle of a 612
				// by 792 Letter page.
				waterMark.ShowTextAligned(Element.ALIGN_CENTER, waterMarkText, waterMarkXPosition, waterMarkYPosition, waterMarkAngle);
				waterMark.EndText();
			}
			catch(Exception ex)
			{
				Console.Error.WriteLine(ex.Message);
			}
		}

		private void setSize()
		{
			doc.SetPageSize(PageSize.LETTER);
			// The margins are 40 left and right, 130 top and 100 bottom, leaving room above and
			// below the body tables.
			doc.SetMargins (40, 40, 130, 100);
		}


		private void setFonts()
		{
			standarBoldFont = new Font (Font.FontFamily.HELVETICA, 8, Font.BOLD, BaseColor.BLACK);
			standarRedBoldFont = new Font (Font.FontFamily.HELVETICA, 8, Font.BOLD, BaseColor.RED);
			standarWhiteBoldFont = new Font (Font.FontFamily.HELVETICA, 8, Font.BOLD, BaseColor.WHITE);
			standarFont = new Font (Font.FontFamily.HELVETICA, 8, Font.NORMAL, BaseColor.BLACK);
			smallFont = new Font (Font.FontFamily.HELVETICA, 7, Font.BOLD, BaseColor.BLACK);
			standarGrayFont = new Font (Font.FontFamily.HELVETICA, 8, Font.NORMAL, BaseColor.GRAY);
			titleFontGray = new Font(Font.FontFamily.HELVETICA, 12, Font.BOLD, BaseColor.GRAY);
		}

		public NotaCreditoElectronica NotaCredito { get; set; }
		public NotaCreditoElectronicaEmisor EmpresaEmisor { get; set; }
	}
}
