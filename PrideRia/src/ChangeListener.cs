/// <summary>
/// Receives change notifications (see NullChangeListener).
/// </summary>
internal interface ChangeListener
{
    void OnChanged(bool changed);
}

/// <summary>
/// Receives the begin and end of a range of samples (see NullObserver).
/// </summary>
internal interface ObserverBase
{
    void OnRangeBegin(long first, long last);

    void OnRangeEnd(long first, long last);
}
