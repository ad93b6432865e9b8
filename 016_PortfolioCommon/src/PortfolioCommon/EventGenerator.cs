using PMAdapterInterface.environment;
using IxteTo.ActiveObject;

namespace PortfolioCommon
{
    /// <summary>
    /// generator of events
    /// </summary>
    internal class EventGenerator : IEventGenerator
    {

        public event ChangesHandler Changes;

        public EventGenerator(ActiveObject _eventQueue)
        {
            eventQueue = _eventQueue;
        }

        /// <summary>
        /// Notification sources must set up form the context of the owner thread
        /// </summary>
        public void Generate(object data)
        {
            if (null != Changes)
            {
                Changes(data);
            }
        }

        /// <summary>
        /// Queued on the window-message queue, so handlers run later on the queue's thread rather
        /// than the caller's.
        /// </summary>
        public void GenerateAsync(object data)
        {
            eventQueue.DoAsync(() => Generate(data));
        }

        readonly ActiveObject eventQueue;
    }
}
