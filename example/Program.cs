/*
 * Runs the report library end to end on fixed sample data. Main takes an output folder and a logo
 * file path. It writes an invoice and a debit note through EscribirFactura and a credit note
 * through PdfReportNotaCredito, then builds the invoice history in Excel and prints back what the
 * sheet holds. EscribirFactura joins the header, footer and body builders into one iTextSharp
 * document, and EventoFactura draws the header and footer as each page ends. Each Ejemplo method
 * returns new objects on every call, so no sample object is shared between documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Office.Interop.Excel;
using Model.Entities;
using Reports;
using Document = iTextSharp.text.Document;
using Font = iTextSharp.text.Font;

namespace Example
{
    // Ejemplo: hace la parte de quien llama a la biblioteca para cada trabajo.
    // Uso: mono Example.exe CARPETA_SALIDA LOGO
    public static class Program
    {
        public static void Main(string[] args)
        {
            // A missing argument throws IndexOutOfRangeException; the logo file is read whole into
            // memory once and its bytes are reused for every document.
            string carpeta = args[0];
            var logo = new Imagen { Source = File.ReadAllBytes(args[1]) };
            // Does nothing if the folder already exists, in which case earlier PDFs in it are
            // replaced.
            Directory.CreateDirectory(carpeta);

            // Both calls get the same invoice data; the flag is passed only to PdfReportHeader.
            EscribirFactura(Path.Combine(carpeta, "factura.pdf"), FacturaEjemplo(), ConfiguracionEjemplo(), logo.Source, false);
            EscribirFactura(Path.Combine(carpeta, "nota-debito.pdf"), FacturaEjemplo(), ConfiguracionEjemplo(), logo.Source, true);

            // Unlike EscribirFactura, this report gets its path at construction and its data
            // through a property before create; the same Imagen is passed for both image
            // parameters.
            var notaCredito = new PdfReportNotaCredito(Path.Combine(carpeta, "nota-credito.pdf"));
            notaCredito.NotaCredito = NotaCreditoEjemplo();
            notaCredito.create(ConfiguracionEjemplo(), logo, logo);
            Console.WriteLine("Escritos factura.pdf, nota-debito.pdf y nota-credito.pdf en " + carpeta);

            List<RegistroHistorial> historial = HistorialEjemplo();
            // create is given no file path; its result is read back below from the Excel
            // application it started.
            new XlsReportHistorial().create(historial, EmisorEjemplo(), logo);
            // Takes the most recently started Excel from the stub's Application.Running list, so
            // it relies on create having constructed an Application; Workbooks and Worksheets are
            // indexed from 1, as in Excel.
            Worksheet hoja = Application.Running.Last().Workbooks[1].Worksheets[1];
            Console.WriteLine("Historial de facturas en Excel:");
            // Scans columns A to O of rows 1 through 8 plus the record count, which is rows 1 to
            // 10 for the two sample records.
            for (int fila = 1; fila <= 8 + historial.Count; fila++)
            {
                for (char columna = 'A'; columna <= 'O'; columna++)
                {
                    object valor = hoja.get_Range(columna.ToString() + fila).Value2;
                    // Only text values are printed: empty cells, numbers and dates give null from
                    // Value2 or from the as cast and are skipped.
                    if (!string.IsNullOrEmpty(valor as string))
                    {
                        Console.WriteLine("  {0}{1}: {2}", columna, fila, valor);
                    }
                }
            }
            // Shapes is indexed from 1, so this is the first picture the report placed; it throws
            // if none was added.
            Shape imagen = hoja.Shapes[1];
            Console.WriteLine("  Imagen: {0}, en ({1}, {2}), {3} x {4}", imagen.Filename, imagen.Left, imagen.Top, imagen.Width, imagen.Height);
        }

        // Une encabezado, cuerpo y pie de página de una factura o nota de débito en una hoja carta,
        // con las fuentes y márgenes de PdfReportNotaCredito.
        public static void EscribirFactura(string fileName, FacturaElectronica factura, Configuracion configuracion, byte[] logo, bool isNotaDeDebito)
        {
            // All five fonts are Helvetica; the 8-point ones go to the header, footer and body
            // builders, and the 12-point gray one only to the footer.
            Font standarBoldFont = new Font(Font.FontFamily.HELVETICA, 8, Font.BOLD, BaseColor.BLACK);
            Font standarWhiteBoldFont = new Font(Font.FontFamily.HELVETICA, 8, Font.BOLD, BaseColor.WHITE);
            Font standarFont = new Font(Font.FontFamily.HELVETICA, 8, Font.NORMAL, BaseColor.BLACK);
            Font standarGrayFont = new Font(Font.FontFamily.HELVETICA, 8, Font.NORMAL, BaseColor.GRAY);
            Font titleFontGray = new Font(Font.FontFamily.HELVETICA, 12, Font.BOLD, BaseColor.GRAY);

            // FileMode.Create replaces any existing file, and FileShare.None keeps other readers
            // out until the PDF is finished.
            using (var file = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var doc = new Document();
                PdfWriter writer = PdfWriter.GetInstance(doc, file);
                doc.SetPageSize(PageSize.LETTER);
                // Letter size with margins in points (left 40, right 40, top 130, bottom 100); set
                // before Open, they apply from the first page, and the body tables flow only
                // inside them.
                doc.SetMargins(40, 40, 130, 100);

                var header = new PdfReportHeader(standarBoldFont, standarFont, isNotaDeDebito) { Factura = factura };
                var footer = new PdfReportFooter(standarBoldFont, standarFont, standarGrayFont, titleFontGray);
                // Registered before Open so every page, the first included, gets its header and
                // footer when it ends.
                writer.PageEvent = new EventoFactura(header, footer, logo);

                doc.Open();
                var elements = new PdfReportElements(standarFont, standarBoldFont, standarWhiteBoldFont) { Factura = factura };
                // Tables are added in the order createElements returns them; when content no
                // longer fits, iTextSharp starts a new page, which raises OnEndPage for the page
                // it leaves.
                foreach (PdfPTable tabla in elements.createElements(configuracion))
                {
                    doc.Add(tabla);
                }
                // Close ends the last page, so that page's header and footer are drawn here, and
                // then finishes the PDF before the stream is disposed.
                doc.Close();
            }
        }

        // Dibuja el encabezado y el pie de página de la factura en cada página.
        private class EventoFactura : PdfPageEventHelper
        {
            private readonly PdfReportHeader header;
            private readonly PdfReportFooter footer;
            private readonly byte[] logo;

            public EventoFactura(PdfReportHeader header, PdfReportFooter footer, byte[] logo)
            {
                this.header = header;
                this.footer = footer;
                this.logo = logo;
            }

            /// <summary>
            /// iTextSharp calls this once for each page as it ends, after that page's body content;
            /// the header and the footer both get the same logo bytes.
            /// </summary>
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                header.createHeader(logo, writer, document);
                footer.createFooter(logo, writer, document);
            }
        }

        public static Configuracion ConfiguracionEjemplo() => new Configuracion
        {
            InfoColones = "Banco Nacional, cuenta en colones IBAN CR05015100010012345678",
            InfoDolares = "Banco Nacional, cuenta en dólares IBAN CR27015100010098765432"
        };

        /// <summary>
        /// Used as the issuer of both sample documents and of the Excel report, so
        /// FacturaElectronica.Emisor, which is typed Empresa, also takes this
        /// NotaCreditoElectronicaEmisor.
        /// </summary>
        public static NotaCreditoElectronicaEmisor EmisorEjemplo() => new NotaCreditoElectronicaEmisor
        {
            Nombre = "EMPRESA EJEMPLO S.A.",
            Identificacion = new Identificacion { Numero = "3101123456" },
            Telefono = new Telefono { CodigoPais = "506", NumTelefono = "22223333" },
            CorreoElectronico = "facturas@empresa.example",
            Ubicacion = new Ubicacion { OtrasSenas = "San José, calle 1, avenida 2" }
        };

        /// <summary>
        /// Each line total is quantity times unit price: 2 × 150 = 300 and 1 × 500 = 500.
        /// </summary>
        private static LineaDetalle[] LineasEjemplo() => new[]
        {
            new LineaDetalle { NumeroLinea = 1, Cantidad = 2, UnidadMedida = "Sp", Detalle = "Soporte técnico mensual", PrecioUnitario = 150m, MontoTotalLinea = 300m },
            new LineaDetalle { NumeroLinea = 2, Cantidad = 1, UnidadMedida = "Unid", Detalle = "Licencia anual de contabilidad", PrecioUnitario = 500m, MontoTotalLinea = 500m }
        };

        /// <summary>
        /// The totals agree with LineasEjemplo: 300 of services plus 500 of goods gives 800, the
        /// tax of 104 is 13% of 800, and 800 + 104 = 904; the exempt and discount totals stay 0.
        /// </summary>
        private static ResumenFactura ResumenEjemplo() => new ResumenFactura
        {
            CodigoMoneda = "USD",
            TipoCambio = 510.25m,
            TotalServGravados = 300m,
            TotalMercanciasGravadas = 500m,
            TotalGravado = 800m,
            TotalVenta = 800m,
            TotalVentaNeta = 800m,
            TotalImpuesto = 104m,
            TotalComprobante = 904m
        };

        private static Normativa NormativaEjemplo() => new Normativa { NumeroResolucion = "DGT-R-033-2019", FechaResolucion = "20-06-2019 08:00:00" };

        private static Receptor ReceptorEjemplo() => new Receptor
        {
            Nombre = "AUTO MERCADO S.A.",
            Identificacion = new Identificacion { Numero = "3101654321" },
            CorreoElectronico = "compras@cliente.example",
            OtrasSenas = "Escazú, San José"
        };

        // Una factura en dólares con dos líneas y plazo de crédito.
        public static FacturaElectronica FacturaEjemplo() => new FacturaElectronica
        {
            Clave = "50611122600310112345600100001010000000123100000001",
            NumeroConsecutivo = "00100001010000000123",
            FechaEmision = new DateTime(2026, 12, 11),
            Emisor = EmisorEjemplo(),
            Receptor = ReceptorEjemplo(),
            PlazoCredito = "30 días",
            MedioPago = "Transferencia",
            Otros = new Otros { OrdenCompra = "OC-4521", FechaOrdenCompra = new DateTime(2026, 12, 1), NoRecibo = "R-88", ShipMethod = "7401234567890", Terminos = "Neto 30" },
            DetalleServicio = LineasEjemplo(),
            ResumenFactura = ResumenEjemplo(),
            Normativa = NormativaEjemplo(),
            Memo = "Gracias por su compra"
        };

        // Una nota de crédito en dólares con dos líneas.
        public static NotaCreditoElectronica NotaCreditoEjemplo() => new NotaCreditoElectronica
        {
            Clave = "50611122600310112345600100001030000000045100000001",
            NumeroConsecutivo = "00100001030000000045",
            FechaEmision = new DateTime(2026, 12, 11),
            Emisor = EmisorEjemplo(),
            Receptor = ReceptorEjemplo(),
            DetalleServicio = LineasEjemplo(),
            ResumenFactura = ResumenEjemplo(),
            Normativa = NormativaEjemplo(),
            Memo = "Devolución de la factura 00100001010000000123"
        };

        /// <summary>
        /// Two rows whose consecutive numbers and keys match FacturaEjemplo and NotaCreditoEjemplo;
        /// they are written out separately, not derived from those objects.
        /// </summary>
        public static List<RegistroHistorial> HistorialEjemplo() => new List<RegistroHistorial>
        {
            new RegistroHistorial { TipoDocumento = "Factura", NumeroConsecutivo = "00100001010000000123", Clave = "50611122600310112345600100001010000000123100000001", FechaEmision = new DateTime(2026, 12, 11), NombreEmpresaEmisor = "EMPRESA EJEMPLO S.A.", TipoIdentificacion = "Jurídica", CedulaJuridica = "3101654321", CorreoElectronico = "compras@cliente.example", InvoiceQbs = "INV-1001", NumeroItems = 2, Total = 904m, Moneda = "USD", Terminos = "Neto 30", EstatusFactura = "Enviada", EstadoFactura = "Aceptada" },
            new RegistroHistorial { TipoDocumento = "Nota de crédito", NumeroConsecutivo = "00100001030000000045", Clave = "50611122600310112345600100001030000000045100000001", FechaEmision = new DateTime(2026, 12, 11), NombreEmpresaEmisor = "EMPRESA EJEMPLO S.A.", TipoIdentificacion = "Jurídica", CedulaJuridica = "3101654321", CorreoElectronico = "compras@cliente.example", InvoiceQbs = "CM-2002", NumeroItems = 2, Total = 1234.5m, Moneda = "USD", Terminos = "Contado", EstatusFactura = "Enviada", EstadoFactura = "Rechazada" }
        };
    }
}
