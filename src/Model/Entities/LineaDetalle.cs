/*
 * Plain data for one numbered detail line, with decimal quantity, unit price and line total and
 * text unit and description.
 */
namespace Model.Entities
{
    public class LineaDetalle
    {
        public int NumeroLinea { get; set; }
        public decimal Cantidad { get; set; }
        public string UnidadMedida { get; set; }
        public string Detalle { get; set; }
        public decimal PrecioUnitario { get; set; }
        public decimal MontoTotalLinea { get; set; }
    }
}
