using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static SiAuto;
using System.Threading;

using System.Net.Sockets;

// Server class (Data Broker)
namespace MiroNo
{   
    public class IWPipeServer
    {
        private ServerNamedPipePool pool = null;
        private EventWaitHandle mutex = null;
        private SocketClient socket_client = null;
        private bool bDebug = false;
        private bool bConnected = false;

        /// <summary>
        /// Seconds between connection attempts, used by CheckRecoonnectTimeout.
        /// </summary>
        private static double ReconnectInterval = 20;

        private bool bPendingConnect = false;

        public IWPipeServer(int _port, TCPTerminal_DisconnectDel disconncted)
        {
            port = _port;
            Disconncted = disconncted;
            socket_client = new SocketClient();

            this.socket_client.Connected = new TCPTerminal_ConnectDel(OnConnect);
            this.socket_client.Disconncted = new TCPTerminal_DisconnectDel(OnDisconnect);
            this.socket_client.MessageRecived = new TCPTerminal_MessageRecivedDel(OnData);
        }

        /// <summary>
        /// The write lock is held both around a connection attempt in ControlLoop and around each
        /// relay in OnData, so socket data is not pushed to the pool during an attempt and relays
        /// do not interleave.
        /// </summary>
        ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim();

        /// <summary>
        /// Starts at DateTime's default value, so the first timeout check passes and the first
        /// attempt happens on the loop's first pass.
        /// </summary>
        DateTime LastConnectTime = new DateTime();

        bool bPoolStarted = false;

        /// <summary>
        /// Cleared by Close to end ControlLoop, which checks it once per second.
        /// </summary>
        bool bThreadActive = true;
        Thread ControlThread = null;

        public bool TryCreate()
        {
            bool bRes = false;

            try
            {
                try
                {
                    // If the named event already exists, OpenExisting succeeds, nothing else is
                    // created and TryCreate returns false, so only the first holder per port
                    // builds a pool.
                    mutex = EventWaitHandle.OpenExisting(String.Format("IW_DATAFEED_NAMED_PPIPE_PROXY{0}EVENT", port));
                }
                catch (Exception exp)
                {
                    if (mutex != null)
                        mutex.Close();
                    // Reaching this catch means no event was found; the new event is created
                    // signaled and manual-reset, and while it stays open later TryCreate calls for
                    // this port find it.
                    mutex = new EventWaitHandle(true, EventResetMode.ManualReset, String.Format("IW_DATAFEED_NAMED_PPIPE_PROXY{0}EVENT", port));

                    pool = new ServerNamedPipePool(String.Format("IW_DATAFEED_NAMED_PPIPE_PROXY{0}", port), 
                        10, OnMessage, OnPipeClosed);

                    // For port 12366 no control thread runs and the pool starts at once; for any
                    // other port the pool starts only after the socket is reported connected.
                    if (port != 12366)
                    {
                        ControlThread = new Thread(ControlLoop);
                        ControlThread.Start();
                    }
                    else
                        pool.Start();
                    
                    bRes = true;
                }
            }
            catch (Exception exp)
            {
                // A failure while creating leaves pool null and closes the event handle, so the
                // method returns false.
                Main.LogException(exp);
                pool = null;

                if (mutex != null)
                    try
                    {
                        mutex.Close();
                    }
                    catch (Exception exp_1)
                    {
                    }
            }
            return bRes;
        }

        public void Close()
        {
            // Cleared first so ControlLoop leaves its loop; Join then waits for it, which can take
            // up to the one-second sleep plus any attempt in progress.
            bThreadActive = false;

            try
            {
                if (ControlThread != null)
                {
                    ControlThread.Join();
                }
            }
            catch (Exception exp)
            {
            }

            if (pool != null)
            {
                pool.Stop();

                try
                {
                    pool = null;

                    if (mutex != null)
                        try
                        {
                            mutex.Close();
                        }
                        catch (Exception exp_1)
                        {
                        }
                }
                catch (Exception exp)
                {
                }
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
                    int size = BitConverter.ToInt32(buf, 0);

                    List<byte> list = buf.ToList();
                    list.RemoveRange(0, 4);

                    // Messages with pipe id 12366 are not forwarded; they trigger CallAuthenficate
                    // with the stored name and password, and the result is sent through
                    // pool.SendAll with that same id.
                    if (iPipeId == 12366)
                    {
                        Main.LogDebug("Received authernfication request");

                        try
                        {
                            string name, password;
                            IWUtils.ReadSettings(out name, out password, out bDebug);

                            IWCommands cmd = new IWCommands();
                            string authenfication_result = cmd.CallAuthenficate(name, password);
                            authenfication_result = "AUTHENFICATION RESULT: " + authenfication_result;

                            byte[] send_bytes = Encoding.ASCII.GetBytes(authenfication_result);
                            List<byte> list_1 = send_bytes.ToList();
                            // The reply uses the same framing as other traffic: a 4-byte length of
                            // the ASCII text, then the text.
                            list_1.InsertRange(0, BitConverter.GetBytes(send_bytes.Length));
                            pool.SendAll(iPipeId, list_1.ToArray(), true);
                        }
                        catch (Exception exp)
                        {
                            // A failure in reading settings or authenticating is reported as
                            // result 0 and is not propagated.
                            string authenfication_result = "AUTHENFICATION RESULT: 0";

                            byte[] send_bytes = Encoding.ASCII.GetBytes(authenfication_result);

                            List<byte> list_1 = send_bytes.ToList();

                            list_1.InsertRange(0, BitConverter.GetBytes(send_bytes.Length));

                            pool.SendAll(iPipeId, list_1.ToArray(), true);
                        }
                    }
                    else
                    {
                        if (this.socket_client != null)
                        {
                            try
                            {
                                string text = Encoding.ASCII.GetString(list.ToArray());
                                // Forwards everything except text that starts with "stop" without
                                // going on as "stop O": "buy" and "stop ORDER" pass, while "stop"
                                // and "stop X" are dropped.
                                if (text.IndexOf("stop") != 0 || text.IndexOf("stop O") == 0)
                                {
                                    this.socket_client.SendMessage(list.ToArray());
                                }
                            }
                            catch (Exception exp)
                            {
                                // If decoding the payload throws, the raw bytes are forwarded
                                // anyway.
                                this.socket_client.SendMessage(list.ToArray());
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Main.LogException(exp);
            }
           
        }


        protected void OnPipeClosed(object sender, BufferEventArgs e)
        {
        }

        private int port = 0;
        private TCPTerminal_DisconnectDel Disconncted = null;        

        public void OnConnect(Socket socket)
        {
            // Marks the socket up and ends the pending attempt, then restarts the pool and sets
            // bPoolStarted so ControlLoop does not start it a second time.
            bConnected = true;
            bPendingConnect = false;

            if (pool != null)
            {
                pool.Stop();
                pool.Start();
                bPoolStarted = true;
            }
        }

        public void OnDisconnect(Socket socket)
        {
            try
            {
                // Clearing both flags lets ControlLoop try again after the reconnect interval, and
                // clearing bPoolStarted makes it start the pool after the next connection; the
                // pool itself is not stopped here.
                bPendingConnect = false;
                bConnected = false;

                if (pool != null)
                {                    
                    bPoolStarted = false;
                }

                if (Disconncted != null)
                {
                    Disconncted(socket);
                }
            }
            catch (Exception exp)
            {
            }
        }

        public void OnData(Socket socket, byte[] data, int iCount)
        {
            if (pool != null)
            {
                try
                {   
                    m_lock.EnterWriteLock();

                    try
                    {
                        // Only the first iCount bytes of data are used; they are copied, given a
                        // 4-byte iCount prefix and passed to SendAll with the port as first
                        // argument, so 3 bytes become 7.
                        byte[] pipe_class_bytes = new byte[iCount];
                        data.Take(iCount).ToArray().CopyTo(pipe_class_bytes, 0);

                        List<byte> bytes_1 = pipe_class_bytes.ToList();

                        bytes_1.InsertRange(0, BitConverter.GetBytes(iCount));

                        pool.SendAll(port, bytes_1.ToArray(), true);
                    }
                    catch (Exception exp)
                    {
                        Main.LogException(exp);
                    }

                    m_lock.ExitWriteLock();
                }
                catch (Exception exp)
                {
                    Main.LogException(exp);
                }
            }
        }

        private bool CheckRecoonnectTimeout()
        {
            DateTime cur_time = DateTime.Now;
            // True when more than ReconnectInterval seconds have passed since the last attempt, or
            // when LastConnectTime lies in the future after a clock change: with a last attempt at
            // 10:00:00 it is false at 10:00:15 and true at 10:00:21.
            bool bYes = LastConnectTime.AddSeconds(ReconnectInterval) < cur_time || LastConnectTime > cur_time;
            return bYes;
        }

        public void ControlLoop()
        {
            while (true == bThreadActive)
            {
                if (this.socket_client != null)
                {
                    if (false == bConnected &&
                        false == bPendingConnect &&
                        CheckRecoonnectTimeout())
                    {
                        m_lock.EnterWriteLock();
                        try
                        {
                            // Set before connecting so later iterations do not start a second
                            // attempt. OnConnect, OnDisconnect and a failed attempt clear it.
                            bPendingConnect = true;
                            if (port != 12366)
                            {
                                string name, password;
                                IWUtils.ReadSettings(out name, out password, out bDebug);

                                // The attempt time is recorded before authenticating and
                                // connecting, so a failed attempt still waits the full interval
                                // before the next one.
                                LastConnectTime = DateTime.Now;

                                IWCommands cmd = new IWCommands();

                                string authenfication_result = cmd.CallAuthenficate(name, password);

                                socket_client.Connect("127.0.0.1", port);
                            }
                        }
                        catch (Exception exp)
                        {
                            Main.LogException(exp);
                            bPendingConnect = false;
                        }
                        m_lock.ExitWriteLock();
                    }

                    // Starts the pool once per connection if OnConnect has not already done so;
                    // bPoolStarted is set first so the next pass does not start it again.
                    if (bConnected == true && false == bPoolStarted)
                    {
                        bPoolStarted = true;
                        pool.Start();
                    }
                }

                Thread.Sleep(1000);
            }
        }
    }
}
