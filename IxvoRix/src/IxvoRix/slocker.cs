namespace IxvoRix
{
    using global::System.Threading;

    /// <summary>
    /// Process-wide lock around the licence checks; Enter and Exit pair up on one thread.
    /// </summary>
    public class slocker
    {
        private static readonly slocker _instance = new slocker();
        private readonly object _lock = new object();

        public static slocker Instance()
        {
            return _instance;
        }

        public void Enter()
        {
            Monitor.Enter(_lock);
        }

        public void Exit()
        {
            Monitor.Exit(_lock);
        }
    }
}
