/*
 * Wraps a single identification number as text, used by both Empresa and Receptor.
 */
namespace Model.Entities
{
    public class Identificacion
    {
        public string Numero { get; set; }
    }
}
