internal sealed class UnusedCarrier
{
}
