/*
 * Connects as a client to a named pipe on the local machine in message mode and, once the
 * connection is confirmed, starts asynchronous reading through the base class; Stop closes the
 * stream. Start returns true only after a confirmed connection, and any exception is logged and
 * turned into a false result.
 */
using System;
using System.IO.Pipes;
using IxteTo;
using static SiAuto;

namespace MiroNo
{
    #region Named pipe
    /// <summary>
    /// Named pipe client
    /// </summary>
    public class ClientNamedPipe : NamedPipeBase
    {
        public ClientNamedPipe(string server_name, EventHandler<BufferEventArgs> messageReceived, EventHandler<BufferEventArgs> pipeDisconnected)
            : base(server_name, messageReceived, pipeDisconnected) { pipe = null; }

        #region public functions

        public bool Start()
        {
            bool result = false;
            try
            {
                Main.LogDebug("Trying to make client pipe to {0}", ServerName);
                // The "." server name targets the local machine, and Asynchronous opens the handle
                // for asynchronous I/O.
                pipe = new NamedPipeClientStream(".", ServerName, PipeDirection.InOut, PipeOptions.Asynchronous);
                if (!IsConnected())
                {
                    // Connect waits at most 500 ms and throws a TimeoutException when no server
                    // answers, which the catch logs. ReadMode can only be set on a connected pipe,
                    // so it must follow Connect.
                    Main.LogDebug("Trying to call connect");
                    if (pipe != null)
                    {
                        ((NamedPipeClientStream)pipe).Connect(500);
                        ((NamedPipeClientStream)pipe).ReadMode = PipeTransmissionMode.Message;
                        if (((NamedPipeClientStream)pipe).IsConnected)
                        {
                            // Reading starts only after the connected check, so a failed connect
                            // never starts a read.
                            ReadAsyncStart();
                            result = true;
                        }
                    }
                }
                else
                {
                    Main.LogDebug("Pipe is already connected");
                }
            }
            catch (Exception e)
            {
                Main.LogException(e);
            }
            return result;
        }

        public void Stop()
        {
            try
            {
                // Close is only attempted on a connected stream, and any error it raises is logged
                // rather than rethrown.
                if (pipe != null && pipe.IsConnected)
                {
                    pipe.Close();
                }
            }
            catch (Exception e)
            {
                Main.LogException(e);
            }
        }
        #endregion
    }
    #endregion
}
