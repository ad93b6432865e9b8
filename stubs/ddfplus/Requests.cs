// Stand-in for the historical data client library (ddfplus.Historical.Client), which is not
// available here: the request classes the history wrappers derive from, with the members they use.
namespace ddfplus.Historical.Client
{
    public abstract class Request
    {
        /// <summary>The symbol the request asks history for.</summary>
        public string Symbol { get; set; }
    }

    /// <summary>What an end-of-day request is made from.</summary>
    public class EODData
    {
    }

    public class EODRequest : Request
    {
        public EODRequest(EODData data)
        {
        }
    }

    public class MinuteRequest : Request
    {
    }

    public class NearbyMinuteRequest : Request
    {
    }

    public class TickRequest : Request
    {
    }
}
