using System;
using System.Collections.Generic;
using System.IO.Pipes;

namespace MiroNo
{
    /// <summary>
    /// Thrown when a wait on a queue runs out of time.
    /// </summary>
    public class QueueTimeoutException : Exception
    {
         /// <summary>
        /// Instantiates a new instance of the QueueTimeoutException class.
        /// </summary>
        public QueueTimeoutException()
            : base("Queue method timed out on wait.")
        {
        }
    }
}
