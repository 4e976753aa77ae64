/*
 * Holds only the free-text address OtrasSenas that Empresa nests.
 */
namespace Model.Entities
{
    public class Ubicacion
    {
        public string OtrasSenas { get; set; }
    }
}
