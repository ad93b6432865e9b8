/*
 * Wraps one client named pipe, whose name is built from the port, and adapts it to the Connected,
 * Disconncted and MessageRecived delegates. Connect starts the pipe and reports the result through
 * one of the two connection delegates. Send frames a string as ASCII behind a 4-byte length and
 * hands it to the pipe with the port as the first argument. OnMessage removes that framing from
 * incoming data before calling MessageRecived. Delegates fire only if they are assigned before the
 * event happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;

namespace MiroNo
{
    public class IWPipeClient
    {
        public ClientNamedPipe m_pipe;
        public TCPTerminal_MessageRecivedDel MessageRecived;
        public TCPTerminal_ConnectDel Connected;
        public TCPTerminal_DisconnectDel Disconncted;
        int port;

        public IWPipeClient(int _port)
        {
            port = _port;
            // The name must match the one IWPipeServer builds for the same port so both ends meet
            // on one pipe; OnMessage and OnPipeClosed are passed in as the pipe's callbacks.
            m_pipe = new ClientNamedPipe(String.Format("IW_DATAFEED_NAMED_PPIPE_PROXY{0}", port), OnMessage, OnPipeClosed);
        }

        public bool Connect()
        {
            bool res = false;
            try
            {
                SiAuto.Main.LogDebug("Starting pipe client");
                res = m_pipe.Start();

                // Once Start returns, one of Connected or Disconncted is raised if assigned, each
                // with a null socket; if Start throws, the exception is logged, neither is raised
                // and false is returned.
                if (true == res)
                {
                    SiAuto.Main.LogDebug("Client started");

                    if (Connected != null)
                    {
                        SiAuto.Main.LogDebug("Prepare to callback OnConnected");
                        Connected(null);
                        SiAuto.Main.LogDebug("OnConnected was called");
                    }
                }
                else
                {
                    SiAuto.Main.LogDebug("Client isn't started");
                    
                    if (Disconncted != null)
                        Disconncted(null);
                }
            }
            catch (Exception exp)
            {
                SiAuto.Main.LogException(exp);
            }

            return res;
        }

        public int Send(string str)
        {
            int res = 0;

            try
            {
                byte[] sendBuf = Encoding.ASCII.GetBytes(str);
                List<byte> bytes = sendBuf.ToList();
                // The prefix is the byte count in BitConverter order, so "hello" becomes 4 length
                // bytes holding 5 followed by 5 ASCII bytes, 9 in all; characters outside ASCII
                // are encoded as '?'.
                bytes.InsertRange(0, BitConverter.GetBytes(bytes.Count));

                SiAuto.Main.LogDebug("Trying to send to pipe");
                // Returns 1 when the pipe reports success and 0 otherwise, including when an
                // exception is logged.
                res = m_pipe.Send(port, bytes.ToArray(), true) ? 1 : 0;
                    SiAuto.Main.LogDebug("Pipe sent");                
            }
            catch (Exception exp)
            {
                SiAuto.Main.LogException(exp);
            }

            return res;
        }

        public void Disconnect()
        {
            try
            {
                m_pipe.Stop();
            }
            catch (Exception exp)
            {
            }
        }

        protected void OnMessage(object sender, BufferEventArgs e)
        {
            try
            {
                if (e.Buffer != null)
                {
                    int iPipeId;

                    byte[] buf = e.CrackedBuffer(out iPipeId);
                    // The first 4 bytes of the buffer from CrackedBuffer are the sender's length
                    // prefix; they are read as size and then removed, so MessageRecived gets only
                    // the payload plus that size.
                    int size = BitConverter.ToInt32(buf, 0);

                    List<byte> list = buf.ToList();
                    list.RemoveRange(0, 4);

                    if (this.MessageRecived != null)
                    {
                        this.MessageRecived.Invoke(null, list.ToArray(), size);
                    }

                }
            }
            catch (Exception exp)
            {
                SiAuto.Main.LogException(exp);
            }
        }

        protected void OnPipeClosed(object sender, BufferEventArgs e)
        {
            if (this.Disconncted != null)
            {
                this.Disconncted(null);
            }
        }

    }
}
