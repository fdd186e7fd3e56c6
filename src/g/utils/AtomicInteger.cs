using System.Threading;

namespace g.utils
{
    /// <summary>
    /// Thread-safe counter, as the upload serials need.
    /// </summary>
    public class AtomicInteger
    {
        private int value;

        public AtomicInteger(int value)
        {
            this.value = value;
        }

        /// <summary>
        /// Returns the value before the increment.
        /// </summary>
        public int GetAndIncrement()
        {
            return Interlocked.Increment(ref value) - 1;
        }
    }
}
