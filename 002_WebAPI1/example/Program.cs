/*
 * Builds a limit order and an OCO compound order (a limit and a stop order) from at least six
 * command-line arguments. It serializes each with protobuf-net into memory, prints the bytes in
 * hex, reads them back and prints the fields that came back. Main makes every Order through one
 * lambda, which shares the account, contract, side and quantity arguments. RoundTrip writes and
 * reads any message, and Print shows one order with its numeric codes cast back to enum names.
 */
using System;
using System.IO;
using System.Linq;
using WebAPI_1;

namespace WebApiExample
{
    /// <summary>
    /// Plays a caller of the order messages: builds a new order and a compound order (an OCO of a
    /// limit and a stop order) from the command line, writes them with protobuf-net as their
    /// contracts declare, reads them back and prints what came back.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Arguments past the sixth are ignored; with fewer, nothing is built and the exit code
            // is 1.
            if (args.Length < 6)
            {
                Console.WriteLine("usage: WebApiExample.exe ACCOUNT CONTRACT buy|sell QTY LIMIT STOP (prices in ticks)");
                return 1;
            }
            // Only the exact text "sell" gives SELL; "buy", "Sell" or anything else gives BUY.
            var side = args[2] == "sell" ? Order.Side.SELL : Order.Side.BUY;
            // The lambda parses args[0], args[1] and args[3] on every call, so a non-numeric value
            // throws FormatException when the first order is built.
            Func<string, Order.OrderType, int, Order> order = (id, type, price) =>
            {
                var o = new Order
                {
                    account_id = int.Parse(args[0]), contract_id = uint.Parse(args[1]), side = (uint)side, qty = uint.Parse(args[3]),
                    cl_order_id = id, order_type = (uint)type, duration = (uint)Order.Duration.DAY, when_utc_time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    is_manual = true
                };
                // A stop order gets only stop_price and every other type gets only limit_price.
                // With LIMIT 1500 and STOP 1490, orders "1" and "2" get limit 1500 and order "3"
                // gets stop 1490.
                if (type == Order.OrderType.STP) o.stop_price = price; else o.limit_price = price;
                return o;
            };
            var new_order = new NewOrder { order = order("1", Order.OrderType.LMT, int.Parse(args[4])) };
            var compound = new CompoundOrder { type = (uint)CompoundOrder.Type.OCO, cl_compound_id = "oco-1" };
            compound.compound_order_entry.Add(new CompoundOrderEntry { order = order("2", Order.OrderType.LMT, int.Parse(args[4])) });
            compound.compound_order_entry.Add(new CompoundOrderEntry { order = order("3", Order.OrderType.STP, int.Parse(args[5])) });
            var new_compound = new NewCompoundOrder { compound_order = compound, partial_fills_handling = false };

            var read_order = RoundTrip(new_order);
            // suspend is never set here, so this prints whatever the round trip gives for an unset
            // field.
            Console.WriteLine("NewOrder: suspend={0}", read_order.suspend);
            Print(read_order.order);
            var read_compound = RoundTrip(new_compound);
            Console.WriteLine("NewCompoundOrder: {0} {1}, partial_fills_handling={2}, {3} entries", (CompoundOrder.Type)read_compound.compound_order.type,
                read_compound.compound_order.cl_compound_id, read_compound.partial_fills_handling, read_compound.compound_order.compound_order_entry.Count);
            foreach (var entry in read_compound.compound_order.compound_order_entry)
                Print(entry.order);
            return 0;
        }

        /// <summary>Writes a message as its contract declares and reads it back.</summary>
        static T RoundTrip<T>(T message)
        {
            using (var stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(stream, message);
                Console.WriteLine("{0}: {1} bytes: {2}", typeof(T).Name, stream.Length, string.Join(" ", stream.ToArray().Select(b => b.ToString("x2"))));
                // Serialize leaves the position at the end of the stream; without rewinding,
                // Deserialize would start at the end and read nothing.
                stream.Position = 0;
                return ProtoBuf.Serializer.Deserialize<T>(stream);
            }
        }

        static void Print(Order o)
        {
            Console.WriteLine("  order {0}: account {1}, contract {2}, {3} {4} {5} limit={6} stop={7} {8}, manual={9}, at {10}", o.cl_order_id, o.account_id, o.contract_id,
                (Order.Side)o.side, o.qty, (Order.OrderType)o.order_type, o.limit_price, o.stop_price, (Order.Duration)o.duration, o.is_manual, o.when_utc_time);
        }
    }
}
