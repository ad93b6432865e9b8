/*
 * Holds the state for one asynchronous HTTP symbol-list download: the request, its response
 * stream, a read buffer, accumulated text, and the symbol, exchange, count and completion flag.
 */
using System.IO;
using System.Text;
using System.Net;
using System.Threading;

namespace bc_api
{
    public class SymListRequestState
    {
        /// <summary>
        /// 1048576 bytes is 1024 × 1024, so each read fills at most 1 MiB.
        /// </summary>
        public const int BUFFER_SIZE = 1048576;
        public StringBuilder requestData;
        public byte[] bufferRead;
        public HttpWebRequest request;
        public Stream responseStream;
        /// <summary>
        /// Created unsignaled, so a thread waiting on it blocks until it is set.
        /// </summary>
        public ManualResetEvent allDone = new ManualResetEvent(false);
        public string symbol;
        public string exchange;
        public int count;
        public bool completed;

        public SymListRequestState()
        {
            bufferRead = new byte[BUFFER_SIZE];
            requestData = new StringBuilder("");
            request = null;
            responseStream = null;
            symbol = "";
            exchange = "";
            count = 0;
            completed = false;
        }
    }
}
