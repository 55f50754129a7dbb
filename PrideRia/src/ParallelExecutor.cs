/*
 * Abstract contract for running a set of actions or an index range.
 */
using System;

internal abstract class ParallelExecutor
{
	internal abstract void Invoke(Action[] actions);
	internal abstract void For(int fromInclusive, int toExclusive, Action<int> body);
}
