/*
 * Provides message-mode named pipe messaging. A base class reads whole messages from a PipeStream
 * and raises MessageReceived for each one and PipeDisconnected when reading stops. A server item
 * owns one NamedPipeServerStream instance. Reading runs either as a blocking loop or as a chain of
 * BeginRead callbacks that gather message parts until IsMessageComplete, and Send prefixes every
 * buffer with a 4-byte message type. A server item waits for a client, serves it on a read thread
 * until it goes away, then disconnects and waits again, so each instance handles one client at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Pipes;
using System.Threading;

using static SiAuto;

namespace MiroNo
{
    public class NamedPipeBase
    {
        protected String ServerName;
        protected PipeStream pipe;
        /// <summary>
        /// Copied into every BufferEventArgs this object raises so handlers can tell pipes apart;
        /// only the second constructor sets it, otherwise it stays 0.
        /// </summary>
        protected int PipeId;

        public NamedPipeBase(string server_name, EventHandler<BufferEventArgs> messageReceived, EventHandler<BufferEventArgs> pipeDisconnected)
        {
            if (pipeDisconnected != null)
                PipeDisconnected += pipeDisconnected;
            MessageReceived += messageReceived;
            ServerName = server_name;
        }

        public NamedPipeBase(string server_name, EventHandler<BufferEventArgs> messageReceived, int pipe_id)
        {
            MessageReceived += messageReceived;
            ServerName = server_name;
            PipeId = pipe_id;
        }

        /// <summary>
        /// Both events start with an empty handler, so raising them never fails for lack of
        /// subscribers.
        /// </summary>
        public event EventHandler<BufferEventArgs> PipeDisconnected = (object d, BufferEventArgs e) => { };
        public event EventHandler<BufferEventArgs> MessageReceived = (object d, BufferEventArgs e) => { };

        public int GetPipeId()
        {
            return PipeId;
        }

        protected void ReadSyncStart()
        {
            try
            {
                byte[] Buffer = new byte[1000];
                int ByteRead = 0;
                List<byte> list = new List<byte>();

                do {
                    ByteRead = 0;
                    list.Clear();

                    // Each message is read in chunks of up to 1000 bytes until IsMessageComplete,
                    // so a 2500-byte message is read as 1000, 1000 and 500 and raised once as 2500
                    // bytes.
                    do {
                        ByteRead = pipe.Read(Buffer, 0, 1000);
                        list.AddRange(Buffer.Take(ByteRead));
                    } while (!pipe.IsMessageComplete);

                    // A last read of 0 bytes means the stream ended; the outer loop stops and
                    // PipeDisconnected is raised with a null buffer.
                    if (ByteRead != 0) {
                        BufferEventArgs arg = new BufferEventArgs(list.ToArray(), list.Count, PipeId);
                        MessageReceived(this, arg);
                    }
                    else
                        Thread.Sleep(1);
                } while (ByteRead != 0);
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
            }

            if (PipeDisconnected != null)
            {
                BufferEventArgs arg = new BufferEventArgs(null, 0, PipeId);
                PipeDisconnected(this, arg);
            }
        }

        protected void ReadAsyncStart()
        {
            if (IsConnected())
            {
                try
                {
                    // A fresh 10000-byte buffer per message; the BufferEventArgs holding it is the
                    // async state, so OnMessageReceived can continue the same message.
                    byte[] Buffer = new byte[10000];
                    BufferEventArgs arg = new BufferEventArgs(Buffer, Buffer.Length, PipeId);
                    pipe.BeginRead(Buffer, 0, Buffer.Length, new AsyncCallback(OnMessageReceived), arg);
                }
                catch(Exception exp)
                {
                    Main.LogException(exp);

                    if (PipeDisconnected != null)
                    {
                        BufferEventArgs arg = new BufferEventArgs(null, 0, PipeId);
                        PipeDisconnected(this, arg);
                    }
                }
            }
            else
            {
                // When the pipe is not connected no read starts and PipeDisconnected is raised
                // instead, which ends the callback chain.
                if (PipeDisconnected != null)
                {
                    BufferEventArgs arg = new BufferEventArgs(null, 0, PipeId);
                    PipeDisconnected(this, arg);
                }
            }           
        }

        public void OnMessageReceived(IAsyncResult result)
        {
            try
            {
                BufferEventArgs arg = (BufferEventArgs)result.AsyncState;

                int iCount = pipe.EndRead(result);

                if (pipe.IsMessageComplete)
                {
                    // A message that fit in one read is raised with only its iCount bytes; one
                    // that spanned reads is raised as the gathered parts plus this last part, so a
                    // 25000-byte message arrives as 10000 and 10000 gathered, then 5000 completing
                    // it.
                    if (arg.list == null)
                    {
                        BufferEventArgs arg_1 = new BufferEventArgs(arg.Buffer.Take(iCount).ToArray(), iCount, PipeId);
                        MessageReceived(this, arg_1);
                    }
                    else if (arg.list.Count > 0)
                    {
                        arg.list.AddRange(arg.Buffer.Take(iCount));
                        BufferEventArgs arg_1 = new BufferEventArgs(arg.list.ToArray(), arg.list.Count, PipeId);
                        MessageReceived(this, arg_1);
                    }
                    else
                    {
                        MessageReceived(this, arg);
                    }           
                    // A new read with a new buffer and state starts only after a complete message.
                    ReadAsyncStart();
                }
                else
                {
                    if (arg.list == null)
                    {
                        // Parts are gathered in arg.list while the same buffer is reused for the
                        // next read of this message.
                        arg.list = new List<byte>();
                    }
                    arg.list.AddRange(arg.Buffer.Take(iCount));

                    pipe.BeginRead(arg.Buffer, 0, arg.Length, new AsyncCallback(OnMessageReceived), arg);
                }
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
                try
                {
                    // After a failed read the chain is restarted; if the pipe has gone,
                    // ReadAsyncStart raises PipeDisconnected instead.
                    ReadAsyncStart();
                }
                catch (Exception)
                {
                }
            }
        }

        public bool Send(int iMessageType, byte[] buffer, bool bSync=false)
        {
            bool bRes = false;

            try
            {
                if (pipe != null && pipe.IsConnected)
                {
                    List<byte> bytes = buffer.ToList();
                    // The 4-byte message type in BitConverter order goes in front: type 7 with a
                    // 9-byte buffer sends 13 bytes.
                    bytes.InsertRange(0, BitConverter.GetBytes(iMessageType));

                    byte[] sendBytes = bytes.ToArray();
                    if (bSync)
                        pipe.Write(sendBytes, 0, sendBytes.Length);
                    else pipe.BeginWrite(sendBytes, 0, sendBytes.Length, new AsyncCallback(MessageSend), this);

                    // True means the write finished or, when bSync is false, only started; an
                    // asynchronous write failure is logged by MessageSend and not returned.
                    bRes = true;
                }
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
            }

            return bRes;
        }

        public void MessageSend(IAsyncResult result)
        {
            try
            {
                pipe.EndWrite(result);
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
            }
        }

        public bool IsConnected()
        {
            try
            {
                if (pipe != null)
                    return pipe.IsConnected;
                return false;
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
                return false;
            }
        }
    }

    class ServerNamedPipePoolItem : NamedPipeBase
    {
        /// <summary>
        /// Created per client session in ServerReadAsyncStart and set by ReadThread once that
        /// client's pipe is no longer connected.
        /// </summary>
        protected ManualResetEvent autoEvent;
        public ServerNamedPipePoolItem(string server_name, EventHandler<BufferEventArgs> messageReceived, EventHandler<BufferEventArgs> pipeDisconnected, int pipe_id)
            : base(server_name, messageReceived, pipe_id)
        {
            if (pipeDisconnected != null)
                PipeDisconnected += pipeDisconnected;
            PipeSecurity pipeSecurity = CreateSystemIOPipeSecurity();

            try
            {
                Main.LogDebug("Create pipe item of server {0} (with lite security)", server_name);

                // MaxAllowedServerInstances lets several items share one pipe name, message mode
                // is what IsMessageComplete relies on, and the asynchronous option serves
                // BeginWaitForConnection and BeginRead. If this throws, pipe stays null and Start
                // returns false.
                pipe = new NamedPipeServerStream(ServerName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                    PipeTransmissionMode.Message, PipeOptions.Asynchronous, m_maxInputBufferSize, m_maxOutputBufferSize, pipeSecurity);
            }
            catch (Exception exp)
            {
                Main.LogException("Pool iteam create exception!", exp);
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these sizes are set when the
        /// server stream is created.
        /// </summary>
        private int m_maxInputBufferSize = (1000 * 1000);
        private int m_maxOutputBufferSize = (1000 * 1000);

        private PipeSecurity CreateSystemIOPipeSecurity()
        {
            PipeSecurity pipeSecurity = new PipeSecurity();

            // Grants full control to users logged on interactively and adds no other rule.
            var id = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.InteractiveSid, null);
            var pa = new PipeAccessRule(id, PipeAccessRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
            pipeSecurity.SetAccessRule(pa);

            return pipeSecurity;
        }

        public bool Start()
        {
            bool bRes = false;
            if (pipe != null)
            {
                ((NamedPipeServerStream)pipe).BeginWaitForConnection(new AsyncCallback(OnClientConnected), this);
                bRes = true;
            }
            return bRes;
        }

        public void Stop()
        {
            ((NamedPipeServerStream)pipe).Flush();
            ((NamedPipeServerStream)pipe).Disconnect();
        }

        protected void ReadThread()
        {
            ReadAsyncStart();

            try
            {
                // Polls every 500 ms while the async read chain runs on its own; the loop ends
                // when the client disconnects or the check throws.
                while (pipe.IsConnected)
                {
                    Thread.Sleep(500);
                }
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
            }

            autoEvent.Set();
        }

        protected void ServerReadAsyncStart()
        {
            Thread t = new Thread(ReadThread);
            t.IsBackground = true;
            t.Name = "ServerPipePoolItemThread";
            // The event is created before the thread starts so ReadThread can always set it, and
            // WaitOne keeps the connection callback's thread blocked for the whole session.
            autoEvent = new ManualResetEvent(false);

            t.Start();

            autoEvent.WaitOne();
        }

        private void OnClientConnected(IAsyncResult result)
        {
            try
            {
             
                ((NamedPipeServerStream)pipe).EndWaitForConnection(result);

                ServerReadAsyncStart();                
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
            }

            // Whether the session ended or failed, the instance is flushed and disconnected so it
            // can accept a new client, and waiting starts again, so each item serves clients one
            // after another.
            try
            {
                ((NamedPipeServerStream)pipe).Flush();
                ((NamedPipeServerStream)pipe).Disconnect();
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
            }

            try
            {
                ((NamedPipeServerStream)pipe).BeginWaitForConnection(new AsyncCallback(OnClientConnected), this);    
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
            }
        }
    }
}
