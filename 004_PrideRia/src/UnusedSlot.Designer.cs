internal sealed class UnusedSlot
{
}
