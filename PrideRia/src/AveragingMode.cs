/// <summary>
/// How the directivity plot combines the levels of several curves: not at all, by their average
/// or by their maximum.
/// </summary>
internal enum AveragingMode
{
    none,
    avg,
    max
}
