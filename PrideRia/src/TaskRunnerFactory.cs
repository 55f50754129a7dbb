/// <summary>
/// Returns a runner that executes work one item at a time on the calling thread, and throws
/// NotSupportedException when IsClientStudio is true.
/// </summary>
static class TaskRunnerFactory
{
	internal static ParallelExecutor CreateRunner(bool IsClientStudio)
	{
		if (IsClientStudio)
			throw new System.NotSupportedException("NUllInteraction cannot handle BlockRun, use dummy class instead!");

		return new SequentialTaskRunner();
	}


	#region Null pattern class
	private sealed class SequentialTaskRunner : ParallelExecutor
	{
		internal override void Invoke(params System.Action[] actions)
		{
			foreach (var action in actions)
			{
				action();
			}
		}

		/// <summary>
		/// Runs i from a1 up to a2 minus one in ascending order; nothing runs when a2 &lt;= a1.
		/// </summary>
		internal override void For(int a1, int a2, System.Action<int> action)
		{
			for (int i = a1; i < a2; i++)
			{
				action(i);
			}
		}
	}
	#endregion
}
