internal sealed class UnusedSink
{
}
