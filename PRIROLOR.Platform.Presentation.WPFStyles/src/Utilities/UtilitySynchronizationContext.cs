/*
 * Runs delegates on a captured main thread through its SynchronizationContext. The type
 * initializer captures the context and thread of whichever thread first touches the class.
 * UpdateUISyncronization recaptures them from the calling thread, so it should run on the UI
 * thread before work is marshalled. Every Execute and Post method runs the delegate inline when
 * CanRunDirectly allows it. Otherwise, Execute methods block on Send until the main thread has run
 * the delegate, and Post methods queue it with Post and return at once.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    internal static class UtilitySynchronizationContext
    {
        private static SynchronizationContext syncContext;
        private static Thread syncThread;

        static UtilitySynchronizationContext()
        {
            syncContext = SynchronizationContext.Current;
            syncThread = Thread.CurrentThread;
        }

        internal static void UpdateUISyncronization()
        {
            // Recaptures when nothing usable was captured or when the caller is on another thread.
            // On the already captured thread, the stored context is kept.
            if (syncContext == null || syncThread == null)
            {
                syncContext = SynchronizationContext.Current;
                syncThread = Thread.CurrentThread;
            }
            else if (syncThread != Thread.CurrentThread)
            {
                syncContext = SynchronizationContext.Current;
                syncThread = Thread.CurrentThread;
            }
        }

        private static SynchronizationContext syncronizationContext
        {
            get
            {
                return syncContext;
            }
        }

        private static Thread syncronizationThread
        {
            get
            {
                return syncThread;
            }
        }

        private static bool CanRunDirectly()
        {
            // Runs inline when already on the captured thread, when no context was captured, or
            // when the context is the base SynchronizationContext class, whose Send would simply
            // run the delegate on the calling thread.
            return syncThread == Thread.CurrentThread
                || syncContext == null
                || syncContext.GetType() == typeof(SynchronizationContext);
        }

        internal static void ExecuteActionInMainThread(Action action)
        {
            if (CanRunDirectly())
            {
                action();
                return;
            }
            syncContext.Send(state => action(), null);
        }

        internal static void ExecuteActionInMainThread<T>(Action<T> action, T arg)
        {
            if (CanRunDirectly())
            {
                action(arg);
                return;
            }
            syncContext.Send(state => action(arg), null);
        }

        internal static TResult ExecuteFunctionInMainThread<TResult>(Func<TResult> fct)
        {
            if (CanRunDirectly())
            {
                return fct();
            }
            // Send returns nothing, so the marshalled delegate writes the result to this captured
            // local, which is read after Send returns.
            TResult bRetVal = default(TResult);
            syncContext.Send(state => { bRetVal = fct(); }, null);
            return bRetVal;
        }

        internal static TResult ExecuteFunctionInMainThread<T, TResult>(Func<T, TResult> fct, T arg)
        {
            if (CanRunDirectly())
            {
                return fct(arg);
            }
            TResult bRetVal = default(TResult);
            syncContext.Send(state => { bRetVal = fct(arg); }, null);
            return bRetVal;
        }

        internal static TResult ExecuteFunctionInMainThread<T1, T2, TResult>(Func<T1, T2, TResult> fct, T1 arg1, T2 arg2)
        {
            if (CanRunDirectly())
            {
                return fct(arg1, arg2);
            }
            TResult bRetVal = default(TResult);
            syncContext.Send(state => { bRetVal = fct(arg1, arg2); }, null);
            return bRetVal;
        }

        internal static TResult ExecuteFunctionInMainThread<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> fct, T1 arg1, T2 arg2, T3 arg3)
        {
            if (CanRunDirectly())
            {
                return fct(arg1, arg2, arg3);
            }
            TResult bRetVal = default(TResult);
            syncContext.Send(state => { bRetVal = fct(arg1, arg2, arg3); }, null);
            return bRetVal;
        }

        internal static TResult ExecuteFunctionInMainThread<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> fct, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            if (CanRunDirectly())
            {
                return fct(arg1, arg2, arg3, arg4);
            }
            TResult bRetVal = default(TResult);
            syncContext.Send(state => { bRetVal = fct(arg1, arg2, arg3, arg4); }, null);
            return bRetVal;
        }

        internal static void PostActionToMainThread(Action action)
        {
            if (CanRunDirectly())
            {
                action();
                return;
            }
            // Post returns before the action runs. On the main thread, though, the action runs
            // inline, so the ordering differs from a queued call.
            syncContext.Post(state => action(), null);
        }

        internal static void PostActionToMainThread<T1>(Action<T1> action, T1 arg1)
        {
            if (CanRunDirectly())
            {
                action(arg1);
                return;
            }
            syncContext.Post(state => action(arg1), null);
        }

        internal static void PostActionToMainThread<T1, T2, T3, T4>(Action<T1, T2, T3, T4> action, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            if (CanRunDirectly())
            {
                action(arg1, arg2, arg3, arg4);
                return;
            }
            syncContext.Post(state => action(arg1, arg2, arg3, arg4), null);
        }

        internal static bool IsExecutingInMainThread
        {
            get
            {
                // Compares contexts, not threads. With no captured context, any thread whose
                // current context is also null counts as the main thread.
                return SynchronizationContext.Current == syncronizationContext;
            }
        }

        /// <summary>
        /// Calls are compiled in only when the symbol "Debug" is defined, and the body is empty, so
        /// it has no effect either way.
        /// </summary>
        [Conditional("Debug")]
        internal static void DebugAssertMainThreadAccess()
        {
        }
    }
}
