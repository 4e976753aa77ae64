/*
 * Tests Program.EscribirFactura end to end: each test writes a PDF to a new temp file and asserts
 * on the text mutool extracts from it. The first uses the example invoice, configuration and logo;
 * the second edits the invoice, passes no configuration or logo and sets the last flag to true,
 * which turns the title into a debit note.
 */
using Example;
using Xunit;

namespace Reports.Tests
{
    // The header, elements and footer joined as the example joins them.
    public class PdfReportFacturaTests
    {
        [Fact]
        public void WritesTheInvoice()
        {
            string file = Pdf.NewFile();

            Program.EscribirFactura(file, Program.FacturaEjemplo(), Program.ConfiguracionEjemplo(), Pdf.Logo.Source, false);

            string text = Pdf.Text(file);
            Assert.Contains("FACTURA ELECTRÓNICA NO.", text);
            Assert.Contains("3-101-123456", text);
            Assert.Contains("O.C: OC-4521", text);
            Assert.Contains("Nombre: AUTO MERCADO S.A.", text);
            Assert.Contains("Plazo crédito: 30 días", text);
            Assert.Contains("Soporte técnico mensual", text);
            Assert.Contains("Licencia anual de contabilidad", text);
            // Expected amounts use N2 in the current culture, so they match only if the report
            // formats with that culture; the colones total is 904 × 510.25 = 461,266.00.
            Assert.Contains("Total Serv. Gravados: " + 300m.ToString("N2"), text);
            Assert.Contains("Total Comprobante: USD " + 904m.ToString("N2"), text);
            Assert.Contains("Total Comprobante: CRC " + (904m * 510.25m).ToString("N2"), text);
            Assert.Contains("cuenta en dólares IBAN CR27015100010098765432", text);
            Assert.Contains("Factura emitida por", text);
        }

        [Fact]
        public void DebitNoteWithoutLogoOtrosPlazoDollarsOrConfiguracion()
        {
            string file = Pdf.NewFile();
            var factura = Program.FacturaEjemplo();
            factura.Receptor.Nombre = "CLIENTE CONTADO S.A.";
            // With these edits and the true flag, the order-number and credit-term lines are
            // expected to be absent.
            factura.PlazoCredito = "0 días";
            // An exchange rate of 1 makes the report give the total in colones only, CRC 904.00,
            // with no USD line.
            factura.ResumenFactura.TipoCambio = 1;
            // A zero services total drops its summary line while the goods total of 500.00 still
            // shows.
            factura.ResumenFactura.TotalServGravados = 0;

            Program.EscribirFactura(file, factura, null, null, true);

            string text = Pdf.Text(file);
            Assert.Contains("NOTA DE DÉBITO ELECTRÓNICA NO.", text);
            Assert.Contains("3-101-123456", text);
            Assert.DoesNotContain("FACTURA ELECTRÓNICA", text);
            Assert.DoesNotContain("O.C:", text);
            Assert.DoesNotContain("Plazo crédito", text);
            Assert.DoesNotContain("Total Serv. Gravados", text);
            Assert.Contains("Total Mercancias Gravadas: " + 500m.ToString("N2"), text);
            Assert.Contains("Total Comprobante: CRC " + 904m.ToString("N2"), text);
            Assert.DoesNotContain("USD 904", text);
            // With a null configuration the report writes these error texts where the first test
            // finds the bank account details.
            Assert.Contains("Error campo Colones", text);
            Assert.Contains("Error campo Dolares", text);
        }
    }
}
