using System.Runtime.Serialization;

namespace BridaRoDataFeed
{
    // The data contracts that the BridaRo service and its callback exchange.

    [DataContract]
    public class ConnectionParams { }

    [DataContract]
    public class Order { }

    [DataContract]
    public class Symbol { }

    [DataContract]
    public class RTTick { }

    [DataContract]
    public class SLData { }

    [DataContract]
    public class HTick { }

    [DataContract]
    public class HBar { }

    [DataContract]
    public class DOMData { }
}
