/*
 * One flat row of the history list that is given to the Excel report, with no nested objects.
 * Every field is text except FechaEmision, NumeroItems (an int) and Total (a decimal);
 * EstatusFactura and EstadoFactura are separate strings.
 */
using System;

namespace Model.Entities
{
    public class RegistroHistorial
    {
        public string TipoDocumento { get; set; }
        public string NumeroConsecutivo { get; set; }
        public string Clave { get; set; }
        public DateTime FechaEmision { get; set; }
        public string NombreEmpresaEmisor { get; set; }
        public string TipoIdentificacion { get; set; }
        public string CedulaJuridica { get; set; }
        public string CorreoElectronico { get; set; }
        public string InvoiceQbs { get; set; }
        public int NumeroItems { get; set; }
        public decimal Total { get; set; }
        public string Moneda { get; set; }
        public string Terminos { get; set; }
        public string EstatusFactura { get; set; }
        public string EstadoFactura { get; set; }
    }
}
