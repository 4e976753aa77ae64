/*
 * Issuer data: name, identification, phone, email and location; each nested object stays null
 * unless it is set.
 */
namespace Model.Entities
{
    public class Empresa
    {
        public string Nombre { get; set; }
        public Identificacion Identificacion { get; set; }
        public Telefono Telefono { get; set; }
        public string CorreoElectronico { get; set; }
        public Ubicacion Ubicacion { get; set; }
    }
}
