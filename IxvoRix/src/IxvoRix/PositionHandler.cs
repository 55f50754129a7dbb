/*
 * Callback type that reports a position as an unsigned 64-bit value.
 */
namespace IxvoRix
{
    public delegate void PositionHandler(ulong position);
}
