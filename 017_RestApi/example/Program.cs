using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RestApi;

namespace RestExample
{
    /// <summary>
    /// Plays a caller of the REST request states: a request of the given URL read through its
    /// state's buffer, a request that times out against a port on this machine that never answers,
    /// and an account's details, positions and transactions (all three of the same URL here).
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: RestExample.exe URL");
                return 1;
            }
            var state = new RequestState();
            Ask(state, args[0], 100000, s => { });
            Console.WriteLine("body: " + state.requestData);
            Console.WriteLine("IsCompleted {0}, IsTimeouted {1}", state.IsCompleted(), state.IsTimeouted());
            state.Stop();

            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            var slow = new RequestState();
            Ask(slow, "http://" + silent.LocalEndpoint + "/", 500, s => { });
            Console.WriteLine("silent port, timeout 500 ms: IsCompleted {0}, IsTimeouted {1}", slow.IsCompleted(), slow.IsTimeouted());
            slow.Stop();
            Console.WriteLine("after Stop: IsCompleted {0}, IsTimeouted {1}", slow.IsCompleted(), slow.IsTimeouted());
            silent.Stop();

            var account = new AccountDetailsState(1, 0, new AccountCallbacks
            {
                account_details_callback = (id, data) => Console.WriteLine("account {0} details: {1}", id, data),
                account_positions_callback = (id, data) => Console.WriteLine("account {0} positions: {1}", id, data),
                account_transactions_callback = (id, data) => Console.WriteLine("account {0} transactions: {1}", id, data)
            });
            var callbacks = account.account_callbacks;
            Ask(account.account_details_state, args[0], 100000, s => callbacks.account_details_callback(s.id, s.requestData.ToString()));
            Ask(account.account_positions_state, args[0], 100000, s => callbacks.account_positions_callback(s.id, s.requestData.ToString()));
            Ask(account.account_transactions_state, args[0], 100000, s => callbacks.account_transactions_callback(s.id, s.requestData.ToString()));
            Console.WriteLine("account: IsCompleted {0}, IsTimeouted {1}", account.IsCompleted(), account.IsTimeouted());
            account.Stop();
            return 0;
        }

        /// <summary>
        /// Starts the state's request with a callback that reads the response through the state's
        /// buffer, hands it on and marks the state completed; waits until it completes or times out.
        /// The response stream is closed once read, so that the next request gets a connection.
        /// </summary>
        static void Ask<T>(T state, string url, int timeout, Action<T> done) where T : RequestState
        {
            state.request = (HttpWebRequest)WebRequest.Create(url);
            state.request.Timeout = timeout;
            string err = null;
            if (!state.Start(ar =>
            {
                try
                {
                    state.response = (HttpWebResponse)state.request.EndGetResponse(ar);
                    state.responseStream = state.response.GetResponseStream();
                    int read;
                    while ((read = state.responseStream.Read(state.bufferRead, 0, RequestState.BUFFER_SIZE)) > 0)
                        state.requestData.Append(Encoding.UTF8.GetString(state.bufferRead, 0, read));
                    state.responseStream.Close();
                    done(state);
                }
                catch (WebException ex) when (ex.Status == WebExceptionStatus.Timeout)
                {
                    // Mono ends a request at its Timeout itself; the state's IsTimeouted tells it.
                    return;
                }
                catch (Exception ex)
                {
                    err = ex.Message;
                }
                state.completed = true;
            }, ref err))
                Console.WriteLine("Start failed: " + err);
            while (!state.IsCompleted() && !state.IsTimeouted())
                Thread.Sleep(50);
            if (err != null)
                Console.WriteLine("request failed: " + err);
        }
    }
}
