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

		public PdfEventReportNotaCredito (PdfReportNotaCreditoHeader header, PdfReportFooter footer, byte[] logoEmpresa, byte[] logoGalteto)
		{
			this.header = header;
			this.footer = footer;
			this.logoEmpresa = logoEmpresa;
			this.logoGalteto = logoGalteto;
		}

		//Encabezado y pie de página en cada página
		public override void OnEndPage (PdfWriter writer, Document document)
		{
			header.createHeader (logoEmpresa, writer, document);
			footer.createFooter (logoGalteto, writer, document);
		}
	}
}
