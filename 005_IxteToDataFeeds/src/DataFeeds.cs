using System;
using System.Runtime.InteropServices;

namespace IxteTo.DataFeeds
{
    /// <summary>
    /// Platform symbol categories, as the host passes them by number.
    /// </summary>
    public enum SymbolCategory
    {
        UNDEFINED = -1,
        Stocks = 0,
        Futures = 1,
        StockOption = 2,
        IndexOption = 3,
        CurrencyOption = 4,
        Index = 5,
        Forex = 6,
        Bond = 7
    }

    /// <summary>
    /// Bar resolutions. The feeds spell them both ways, so each upper-case name is the same value.
    /// </summary>
    public enum Resolution
    {
        Tick = 0,
        Minute = 1,
        Hour = 2,
        Day = 3,
        Week = 4,
        Month = 5,
        Quarter = 6,
        MINUTE = Minute,
        HOUR = Hour,
        DAY = Day,
        WEEK = Week,
        MONTH = Month
    }

    /// <summary>
    /// Data fields of a request or a tick; REALTIME is the trade price (Last).
    /// </summary>
    public enum Field
    {
        Last = 0,
        Bid = 1,
        Ask = 2,
        REALTIME = Last,
        BID = Bid,
        ASK = Ask
    }

    public enum RequestMode
    {
        RM_HISTORICAL = 0,
        RM_REALTIME = 1
    }

    public enum ConnectionStatus
    {
        CS_DISCONNECTED = 0,
        CS_CONNECTING = 1,
        CS_CONNECTED = 2
    }

    /// <summary>
    /// Price scale codes are the letters of the scale table ('a' upward); EMini is the quarter-point
    /// scale.
    /// </summary>
    public enum PriceScaleCodes
    {
        BASECODE_A = 'a', BASECODE_B, BASECODE_C, BASECODE_D, BASECODE_E, BASECODE_F, BASECODE_G,
        BASECODE_H, BASECODE_I, BASECODE_J, BASECODE_K, BASECODE_L, BASECODE_M, BASECODE_N,
        BASECODE_O, BASECODE_P, BASECODE_S = 's', BASECODE_U = 'u',
        EMini = BASECODE_G
    }

    /// <summary>
    /// Status-line mask bits; bit 0 marks the record itself.
    /// </summary>
    [Flags]
    public enum StatusLineFields
    {
        StatusFieldDate = 1 << 1,
        StatusFieldLast = 1 << 2,
        StatusFieldAsk = 1 << 3,
        StatusFieldBid = 1 << 4,
        StatusFieldOpen = 1 << 5,
        StatusFieldHigh = 1 << 6,
        StatusFieldLow = 1 << 7,
        StatusFieldClose = 1 << 8,
        StatusFieldTotalVolume = 1 << 9,
        StatusFieldInstrTradingStatus = 1 << 10,
        StatusFieldInactive = 1 << 11
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SSessionInfo
    {
    }

    /// <summary>
    /// A bar as the host reads it: Julian day number and seconds of the day.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SBar
    {
        public enum Stat : int { NEWBAR = 0, UPDATE = 1 }

        public int Date;
        public int Time;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public float TotalVolume;
        public float UpVolume;
        public float DownVolume;
        public float UnchangedVolume;
        public uint TotalTicks;
        public uint UpTicks;
        public uint DownTicks;
        public uint UnchangedTicks;
        public Stat Status;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SBarEx
    {
        public int Date;
        public int Time;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public float TotalVolume;
        public float UpVolume;
        public float DownVolume;
        public float UnchangedVolume;
        public uint TotalTicks;
        public uint UpTicks;
        public uint DownTicks;
        public uint UnchangedTicks;
        public SBar.Stat Status;
        public float OpenInterest;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct STick
    {
        public int Date;
        public int Time;
        public double Price;
        public float Volume;
        public int Status;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SStatusLine
    {
        public int Date;
        public int Time;
        public double Last;
        public double Ask;
        public double Bid;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public float TotalVolume;
    }

    /// <summary>
    /// Packs bar, tick and status-line records into the byte blocks the host listener takes.
    /// </summary>
    public static class BarsPack
    {
        public static byte[] Bars2Bytes<T>(T[] items) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] result = new byte[size * items.Length];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                for (int i = 0; i < items.Length; i++)
                {
                    Marshal.StructureToPtr(items[i], buffer, false);
                    Marshal.Copy(buffer, result, i * size, size);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return result;
        }

        public static byte[] StatusLine2Bytes(SStatusLine line)
        {
            return Bars2Bytes(new[] { line });
        }
    }
}
