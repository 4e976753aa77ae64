namespace Model.Entities
{
    // El emisor de la nota de crédito: la misma empresa que emite la factura.
    public class NotaCreditoElectronicaEmisor : Empresa
    {
    }
}
