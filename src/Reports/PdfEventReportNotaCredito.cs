/*
 * Page event that, once set on a PDF writer, runs at the end of every page: it calls the watermark
 * action first, then draws the credit-note header with the company logo and the footer with the
 * second logo. It only holds what its constructor was given and does no layout itself.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Reports
{
	public class PdfEventReportNotaCredito : PdfPageEventHelper
	{
		private PdfReportNotaCreditoHeader header;
		private PdfReportFooter footer;
		private byte[] logoEmpresa;
		private byte[] logoGalteto;
		/// <summary>
		/// Called with no arguments, so it must already capture whatever it draws on.
		/// </summary>
		private Action waterMark;

		public PdfEventReportNotaCredito (PdfReportNotaCreditoHeader header, PdfReportFooter footer, byte[] logoEmpresa, byte[] logoGalteto, Action waterMark)
		{
			this.header = header;
			this.footer = footer;
			this.logoEmpresa = logoEmpresa;
			this.logoGalteto = logoGalteto;
			this.waterMark = waterMark;
		}

		//Encabezado, pie de página y marca de agua en cada página
		public override void OnEndPage (PdfWriter writer, Document document)
		{
			waterMark ();
			header.createHeader (logoEmpresa, writer, document);
			footer.createFooter (logoGalteto, writer, document);
		}
	}
}
