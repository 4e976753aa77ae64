/*
 * Resolution number and date, both kept as plain strings; the date is never parsed.
 */
namespace Model.Entities
{
    public class Normativa
    {
        public string NumeroResolucion { get; set; }
        public string FechaResolucion { get; set; }
    }
}
