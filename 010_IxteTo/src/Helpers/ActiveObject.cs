using System;
using System.Threading;
using System.Windows.Forms;

namespace IxteTo.ActiveObject
{
    /// <summary>
    /// Runs calls on the one thread it owns, in the order they come: later (DoAsync) or waiting for
    /// them (DoSync).
    /// </summary>
    public abstract class ActiveObject : IDisposable
    {
        public abstract void DoAsync(Action action);

        public abstract void DoSync(Action action);

        public abstract void Dispose();
    }

    /// <summary>
    /// Runs the calls through window messages of the thread that created it, as that thread pumps
    /// its messages.
    /// </summary>
    public class ActiveObjectOnWindowMessages : ActiveObject
    {
        readonly Control m_window = new Control();

        /// <param name="bCreateNow">creates the message window at once, so that calls can be queued before the thread pumps</param>
        public ActiveObjectOnWindowMessages(bool bCreateNow)
        {
            if (bCreateNow)
                m_window.CreateControl();
        }

        public override void DoAsync(Action action)
        {
            if (!m_window.IsDisposed)
                m_window.BeginInvoke(action);
        }

        public override void DoSync(Action action)
        {
            if (m_window.InvokeRequired)
                m_window.Invoke(action);
            else
                action();
        }

        public override void Dispose()
        {
            m_window.Dispose();
        }
    }

    /// <summary>
    /// Runs the calls on a thread of its own.
    /// </summary>
    public class ActiveObjectOnThread : ActiveObject
    {
        readonly BlockingQueue m_queue = new BlockingQueue(int.MaxValue);
        readonly Thread m_thread;

        public ActiveObjectOnThread(bool bBackground, ApartmentState apartment)
        {
            m_thread = new Thread(Loop) { IsBackground = bBackground };
            m_thread.SetApartmentState(apartment);
            m_thread.Start();
        }

        void Loop()
        {
            Action action;
            while ((action = (Action)m_queue.Dequeue()) != null)
                action();
        }

        public override void DoAsync(Action action)
        {
            m_queue.Enqueue(action);
        }

        public override void DoSync(Action action)
        {
            if (Thread.CurrentThread == m_thread)
            {
                action();
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEvent(false))
            {
                m_queue.Enqueue((Action)(() =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    done.Set();
                }));
                done.WaitOne();
            }
            if (error != null)
                throw error;
        }

        public override void Dispose()
        {
            m_queue.Enqueue(null);
            if (Thread.CurrentThread != m_thread)
                m_thread.Join();
        }
    }
}
