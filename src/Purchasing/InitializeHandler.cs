/*
 * Callback that reports whether purchasing initialization succeeded.
 */
namespace peldador.Purchasing
{
    public delegate void InitializeHandler(bool success);
}
