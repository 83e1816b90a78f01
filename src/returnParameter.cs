using System.Threading;

namespace SysFrame
{
    /// <summary>
    /// One server of a speed test: what the pool thread probes and what it measured.
    /// </summary>
    public class returnParameter
    {
        /// <summary>
        /// The server's key in the list, which is also its grid row ID.
        /// </summary>
        public int ID;
        public string IP = string.Empty;
        public int Port = -1;
        public int SafePort = -1;
        /// <summary>
        /// The run mode key, RunMode as a decimal string.
        /// </summary>
        public string RunMode = string.Empty;
        /// <summary>
        /// Average connect time in ms.
        /// </summary>
        public long time;
        public bool IsSuccess;
        /// <summary>
        /// Set by the UI thread once the server's row is written.
        /// </summary>
        public AutoResetEvent Semaphores = new AutoResetEvent(false);
    }
}
