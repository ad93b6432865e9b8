// Stand-in for the broker's trading terminal (see Terminal.cs): starts it on the address given, and
// reads quote commands on its input.
using System;
using System.Globalization;

namespace BrokerTerminal
{
    static class Program
    {
        /// <summary>
        /// BrokerTerminal.exe [address]: serves on the address (127.0.0.1 by default), ports 12366
        /// and 12367, until "quit" or the end of input; "quote SYMBOL BID ASK LAST" moves a quote.
        /// </summary>
        static int Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "127.0.0.1";
            using (var terminal = new Terminal(address))
            {
                terminal.Start();
                Console.WriteLine("terminal on {0}: HTTP 12366, prices 12367", address);
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        if (w.Length == 5 && w[0] == "quote")
                            terminal.Quote(w[1], double.Parse(w[2], CultureInfo.InvariantCulture), double.Parse(w[3], CultureInfo.InvariantCulture), double.Parse(w[4], CultureInfo.InvariantCulture));
                        else if (w.Length > 0)
                            Console.WriteLine("commands: quote SYMBOL BID ASK LAST, quit");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("error: " + ex.Message);
                    }
                }
            }
            return 0;
        }
    }
}
