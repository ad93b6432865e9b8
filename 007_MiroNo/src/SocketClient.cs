/*
 * Connects one TCP socket and reads it on a background thread. Each chunk read is handed to
 * MessageRecived, and when the peer closes or the read fails, Disconncted is raised. m_socket is
 * the socket Send and Disconnect act on. It is cleared by the receive thread only if it still
 * refers to that thread's socket.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace MiroNo
{
    /// <summary>
    /// A TCP client that reports its connection, each chunk it reads, and its disconnection.
    /// </summary>
    public class SocketClient
    {
        public TCPTerminal_ConnectDel Connected;
        public TCPTerminal_DisconnectDel Disconncted;
        public TCPTerminal_MessageRecivedDel MessageRecived;

        Socket m_socket;

        /// <summary>
        /// Only a SocketException from the connect is caught, giving false. Connected runs on the
        /// caller's thread before the receive thread starts, so no chunk is delivered before it
        /// returns.
        /// </summary>
        public bool Connect(string host, int port)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(host, port);
            }
            catch (SocketException)
            {
                socket.Close();
                return false;
            }
            m_socket = socket;
            if (Connected != null)
                Connected(socket);
            new Thread(() => Receive(socket)) { IsBackground = true, Name = "SocketClient" }.Start();
            return true;
        }

        /// <summary>
        /// The one buffer is reused for every read, so a handler must use the first count bytes
        /// before returning. Receive returning 0 means the peer closed the connection.
        /// </summary>
        void Receive(Socket socket)
        {
            var buffer = new byte[65536];
            try
            {
                int count;
                while ((count = socket.Receive(buffer)) > 0)
                {
                    if (MessageRecived != null)
                        MessageRecived(socket, buffer, count);
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }
            socket.Close();
            if (ReferenceEquals(m_socket, socket))
                m_socket = null;
            if (Disconncted != null)
                Disconncted(socket);
        }

        /// <summary>
        /// Returns false when no socket is connected; an error raised by Send reaches the caller.
        /// </summary>
        public bool SendMessage(byte[] data)
        {
            var socket = m_socket;
            if (socket == null)
                return false;
            socket.Send(data);
            return true;
        }

        /// <summary>
        /// Shutdown does not close the socket; the receive thread ends its loop, closes it and
        /// raises Disconncted.
        /// </summary>
        public void Disconnect()
        {
            var socket = m_socket;
            if (socket != null)
                socket.Shutdown(SocketShutdown.Both);
        }
    }
}
