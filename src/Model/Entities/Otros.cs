/*
 * Purchase-order extras for an invoice; FechaOrdenCompra is a DateTime, so when unset it reads as
 * DateTime.MinValue.
 */
using System;

namespace Model.Entities
{
    public class Otros
    {
        public string OrdenCompra { get; set; }
        public DateTime FechaOrdenCompra { get; set; }
        public string NoRecibo { get; set; }
        public string ShipMethod { get; set; }
        public string Terminos { get; set; }
    }
}
