/*
 * Plain data for a phone number with its country code, both strings.
 */
namespace Model.Entities
{
    public class Telefono
    {
        public string CodigoPais { get; set; }
        public string NumTelefono { get; set; }
    }
}
