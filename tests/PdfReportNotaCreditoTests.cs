/*
 * Tests PdfReportNotaCredito: each test builds the report on a new temp file, sets NotaCredito,
 * calls create with the example configuration and two logos, and reads the PDF back with mutool.
 * create returns true when it writes and false when NotaCredito was never set. A true third
 * constructor argument puts "Rechazado" on the pages, which the last test checks on the first and
 * last page of a long note.
 */
using System.Linq;
using Example;
using Model.Entities;
using Xunit;

namespace Reports.Tests
{
    public class PdfReportNotaCreditoTests
    {
        [Fact]
        public void CreateWritesTheCreditNote()
        {
            string file = Pdf.NewFile();
            var report = new PdfReportNotaCredito(file) { NotaCredito = Program.NotaCreditoEjemplo() };

            // The one-argument constructor leaves out "Rechazado", checked at the end.
            Assert.True(report.create(Program.ConfiguracionEjemplo(), Pdf.Logo, Pdf.Logo));

            string text = Pdf.Text(file);
            Assert.Contains("NOTA DE CRÉDITO ELECTRÓNICA NO.", text);
            Assert.Contains("00100001030000000045", text);
            Assert.Contains("3-101-123456", text);
            Assert.Contains("Nombre: AUTO MERCADO S.A.", text);
            Assert.Contains("Soporte técnico mensual", text);
            Assert.Contains("Licencia anual de contabilidad", text);
            Assert.Contains("Total Comprobante: USD " + 904m.ToString("N2"), text);
            Assert.Contains("Total Comprobante: CRC " + (904m * 510.25m).ToString("N2"), text);
            Assert.Contains("cuenta en dólares IBAN CR27015100010098765432", text);
            Assert.Contains("Factura emitida por", text);
            Assert.DoesNotContain("Rechazado", text);
        }

        [Fact]
        public void RechazadoInColonesAndMissingNotaCredito()
        {
            string file = Pdf.NewFile();
            var nota = Program.NotaCreditoEjemplo();
            // An exchange rate of 1 makes the total show only in colones, CRC 904.00, with no USD
            // line.
            nota.ResumenFactura.TipoCambio = 1;
            var report = new PdfReportNotaCredito(file, false, true) { NotaCredito = nota };

            Assert.True(report.create(Program.ConfiguracionEjemplo(), Pdf.Logo, Pdf.Logo));

            string text = Pdf.Text(file);
            Assert.Contains("Rechazado", text);
            Assert.Contains("Total Comprobante: CRC " + 904m.ToString("N2"), text);
            Assert.DoesNotContain("USD 904", text);

            // A report whose NotaCredito was never set returns false from create.
            Assert.False(new PdfReportNotaCredito(Pdf.NewFile()).create(Program.ConfiguracionEjemplo(), Pdf.Logo, Pdf.Logo));
        }

        [Fact]
        public void RechazadoOnEveryPageWithoutLogoOrCedula()
        {
            string file = Pdf.NewFile();
            var nota = Program.NotaCreditoEjemplo();
            // With the company identification null, the legal ID label is still expected on the
            // first page.
            nota.Emisor.Identificacion = null;
            // Sixty copies of the first detail line push the note past one page, so page "1" and
            // page "N" differ.
            nota.DetalleServicio = Enumerable.Repeat(nota.DetalleServicio[0], 60).ToArray();
            var report = new PdfReportNotaCredito(file, false, true) { NotaCredito = nota };

            // An Imagen whose Source is null goes in as the first logo, and create must still
            // return true.
            Assert.True(report.create(Program.ConfiguracionEjemplo(), new Imagen(), Pdf.Logo));

            string firstPage = Pdf.Text(file, "1");
            string lastPage = Pdf.Text(file, "N");
            Assert.Contains("Rechazado", firstPage);
            Assert.Contains("Número de cédula juridica", firstPage);
            Assert.Contains("Rechazado", lastPage);
            Assert.NotEqual(firstPage, lastPage);
        }
    }
}
