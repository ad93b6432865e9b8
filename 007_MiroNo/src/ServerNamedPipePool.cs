/*
 * Manages a fixed array of named-pipe server items that share one server name and the same message
 * and disconnect handlers, and gives each item its array index as its id. Start and Stop apply to
 * every item, SendAll sends its own copy of the buffer to each connected item, and Send targets a
 * single item by index.
 */
namespace MiroNo
{
    using System;

    public class ServerNamedPipePool
    {
        ServerNamedPipePoolItem[] pool;
        int iPoolSize;

        //we'll make connection pool and won't be holding connections;

        public ServerNamedPipePool(string server_name, int pool_size,
            System.EventHandler<BufferEventArgs> messageReceived,
            System.EventHandler<BufferEventArgs> pipeDisconnected)
        {
            SiAuto.Main.LogDebug("Trying to make pipe server pool {0} for {1} clients", server_name, pool_size);
            iPoolSize = pool_size;
            // The pool is capped at 254 items; for example, a pool_size of 300 builds 254 items. A
            // size of 0 gives an empty pool in which every operation does nothing.
            if (iPoolSize > 254)
            {
                iPoolSize = 254;
            }
            pool = new ServerNamedPipePoolItem[iPoolSize];
            for (int i = 0; i < pool.Length; i++)
            {
                // The index i becomes the item's id, which is the value Send expects as pipe_id.
                pool[i] = new ServerNamedPipePoolItem(server_name, messageReceived, pipeDisconnected, i);
            }
        }
        public void Start()
        {
            // A single try covers the whole loop, so an exception from one item stops the
            // remaining items from starting. Stop works the same way.
            try
            {
                foreach (ServerNamedPipePoolItem item in pool)
                {
                    item.Start();
                }
            }
            catch (Exception e)
            {
                SiAuto.Main.LogException(e);
            }
        }
        public void Stop()
        {
            try
            {
                foreach (ServerNamedPipePoolItem item in pool)
                {
                    item.Stop();
                }
            }
            catch (Exception e)
            {
                SiAuto.Main.LogException(e);
            }
        }
        public int GetConnectedCount()
        {
            int connected = 0;
            foreach (ServerNamedPipePoolItem item in pool)
            {
                // Each item is checked once, so the count can be out of date as soon as it is
                // returned.
                if (item.IsConnected())
                {
                    connected++;
                }
            }
            return connected;
        }
        private byte[] Clone(byte[] RealObject)
        {
            if (RealObject == null)
                return null;
            byte[] copy = new byte[RealObject.Length];
            Buffer.BlockCopy(RealObject, 0, copy, 0, RealObject.Length);
            return copy;
        }
        /// <summary>
        /// Every connected item receives its own array, so no two pipes share the buffer; a null
        /// buffer is passed on as null. Exceptions are not caught here.
        /// </summary>
        public void SendAll(int iMessageType, byte[] buffer, bool bSync = false)
        {
            //clone for each pipe since we use multithreaded
            //there might be a conflict if we want to send the message with the same num

            foreach (ServerNamedPipePoolItem item in pool)
            {
                if (item.IsConnected())
                {
                    item.Send(iMessageType, Clone(buffer), bSync);
                }
            }
        }
        public bool Send(int iMessageType, int pipe_id, byte[] buffer)
        {
            bool result = false;

            try
            {
                // An index past the end or a disconnected item returns false; a negative index
                // throws IndexOutOfRangeException, which is logged, and false is returned.
                if (pipe_id < pool.Length && pool[pipe_id] != null && pool[pipe_id].IsConnected())
                {
                    // Unlike SendAll, the caller's array is passed through without copying, and
                    // the item's own result is returned.
                    return pool[pipe_id].Send(iMessageType, buffer);
                }
            }
            catch (Exception e)
            {
                SiAuto.Main.LogException(e);
            }

            return result;
        }
    }
}
