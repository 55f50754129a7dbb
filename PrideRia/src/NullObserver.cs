/// <summary>
/// Shared do-nothing observer; both range callbacks ignore their arguments.
/// </summary>
sealed class NullObserver : ObserverBase
{
	internal static readonly NullObserver Instance = new NullObserver();

	public NullObserver()
	{
	}

	public void OnRangeBegin(long first, long last)
	{
	}

	public void OnRangeEnd(long first, long last)
	{
	}
}
