/*
 * Buyer data: unlike Empresa it has no phone, and its address is the OtrasSenas string itself.
 */
namespace Model.Entities
{
    public class Receptor
    {
        public string Nombre { get; set; }
        public Identificacion Identificacion { get; set; }
        public string CorreoElectronico { get; set; }
        public string OtrasSenas { get; set; }
    }
}
