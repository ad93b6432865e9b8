using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using IxteTo.DataFeeds;
using PluginCommon;

namespace MiroNo
{
    /// <summary>
    /// Steps of the feed engine's connection cycle; the feed is online once it is connected.
    /// </summary>
    public enum FeedState
    {
        FEED_DICONNECTED,
        FEED_HTTPESTABLISHED,
        FEED_AUTHENFICATED,
        FEED_AUTHFAILED,
        FFED_WAITSOCKET,
        FEED_SOCKETESTABLISHED,
        FEED_CONNECTED,
        FEED_SHUTDOWN,
        CONNECTION_ONLINE = FEED_CONNECTED
    }

    // What the feed engine reports to its owner.
    public delegate void OnLogMessageDelegate(string message);
    public delegate void OnFeedStatusDelegate(ConnectionStatus status);
    public delegate void OnRtDelegate(object list);
    public delegate void OnHistoryDataDelegate(HistoryData data);
    public delegate void OnNoDataDelegate(int id);
    public delegate void OnTransactionStatusDelegate(int id, RequestMode mode, ConnectionStatus status);
    public delegate void OnSocketEventDelegate();

    // What a socket client reports.
    public delegate void TCPTerminal_ConnectDel(Socket socket);
    public delegate void TCPTerminal_DisconnectDel(Socket socket);
    public delegate void TCPTerminal_MessageRecivedDel(Socket socket, byte[] data, int count);

    /// <summary>
    /// A message read from a pipe: the bytes, how many of them, and the pipe they came from. A
    /// message on the pipe starts with its type as four bytes.
    /// </summary>
    public class BufferEventArgs : EventArgs
    {
        public byte[] Buffer;
        public int Length;
        public int PipeId;
        /// <summary>The bytes gathered so far of a message read in several parts.</summary>
        public List<byte> list;

        public BufferEventArgs(byte[] buffer, int length, int pipe_id)
        {
            Buffer = buffer;
            Length = length;
            PipeId = pipe_id;
        }

        /// <summary>
        /// The message without its type, which it gives out: the payload's four-byte length and
        /// the payload, up to that length.
        /// </summary>
        public byte[] CrackedBuffer(out int iMessageType)
        {
            iMessageType = BitConverter.ToInt32(Buffer, 0);
            int size = Length >= 8 ? BitConverter.ToInt32(Buffer, 4) : 0;
            return Buffer.Skip(4).Take(Math.Min(Length - 4, 4 + Math.Max(size, 0))).ToArray();
        }
    }
}
