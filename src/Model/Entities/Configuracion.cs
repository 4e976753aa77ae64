/*
 * Carries two free-text lines, InfoColones and InfoDolares, which the example fills with bank
 * accounts.
 */
namespace Model.Entities
{
    public class Configuracion
    {
        public string InfoColones { get; set; }
        public string InfoDolares { get; set; }
    }
}
