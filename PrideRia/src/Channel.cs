/// <summary>
/// The channels of a stereo wave, by index.
/// </summary>
internal enum Channel : short
{
    Left = 0,
    Right = 1
}
