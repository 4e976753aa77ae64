/*
 * Carries one image as its raw file bytes in Source.
 */
namespace Model.Entities
{
    public class Imagen
    {
        public byte[] Source { get; set; }
    }
}
