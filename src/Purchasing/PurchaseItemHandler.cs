/*
 * Callback that receives the identifier string of a purchased item.
 */
namespace peldador.Purchasing
{
    public delegate void PurchaseItemHandler(string itemIdentifier);
}
