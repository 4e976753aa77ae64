/*
 * Invoice model in which the issuer is an Empresa and the buyer a Receptor, with lines, totals,
 * resolution and purchase-order extras. FechaEmision is a non-nullable DateTime, so an unset date
 * reads as DateTime.MinValue rather than null.
 */
using System;

namespace Model.Entities
{
    public class FacturaElectronica
    {
        public string Clave { get; set; }
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        public Empresa Emisor { get; set; }
        public Receptor Receptor { get; set; }
        public string PlazoCredito { get; set; }
        public string MedioPago { get; set; }
        public LineaDetalle[] DetalleServicio { get; set; }
        public ResumenFactura ResumenFactura { get; set; }
        public Normativa Normativa { get; set; }
        public Otros Otros { get; set; }
        public string Memo { get; set; }
    }
}
