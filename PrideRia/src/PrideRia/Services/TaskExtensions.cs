/*
 * Lets a caller stop awaiting a task on cancellation: WaitOrCancel races the task against the task
 * that WhenCanceled completes once the token is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideRia.Services
{
    public static class TaskExtensions
    {
        public static async Task<T> WaitOrCancel<T>(this Task<T> task, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await Task.WhenAny(task, token.WhenCanceled());
            // Either task has finished here; if cancellation won, this throws, while the original
            // task keeps running unobserved.
            token.ThrowIfCancellationRequested();
            return await task;
        }

        public static Task WhenCanceled(this CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            cancellationToken.Register(s => ((TaskCompletionSource<bool>)s).SetResult(true), tcs);
            return tcs.Task;
        }
    }
}
