/*
 * Credit note model: the invoice's fields without PlazoCredito, MedioPago and Otros, with the
 * issuer typed NotaCreditoElectronicaEmisor rather than Empresa.
 */
using System;

namespace Model.Entities
{
    public class NotaCreditoElectronica
    {
        public string Clave { get; set; }
        public string NumeroConsecutivo { get; set; }
        public DateTime FechaEmision { get; set; }
        public NotaCreditoElectronicaEmisor Emisor { get; set; }
        public Receptor Receptor { get; set; }
        public LineaDetalle[] DetalleServicio { get; set; }
        public ResumenFactura ResumenFactura { get; set; }
        public Normativa Normativa { get; set; }
        public string Memo { get; set; }
    }
}
