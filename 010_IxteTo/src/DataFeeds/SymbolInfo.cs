/*
 * Declares a fixed-size record of one instrument's descriptive text, price parameters and fourteen
 * session slots, laid out in declaration order with no padding so every field sits at a fixed byte
 * offset that outside code can match.
 */
namespace IxteTo.DataFeeds
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Pack=1 removes alignment padding: the five text buffers before strike total 32+80+10+32+32 =
    /// 186 bytes, so strike starts at offset 186 instead of being moved up to 192.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public unsafe struct SymbolInfo
    {
        /// <summary>
        /// Text fields are inline single-byte arrays of fixed length, read or written only in an
        /// unsafe, fixed context, and resizing any of them shifts every later offset.
        /// </summary>
        public fixed sbyte root[0x20];
        public fixed sbyte description[80];
        public fixed sbyte secType[10];
        public fixed sbyte expiry[0x20];
        public fixed sbyte interval[0x20];
        public double strike;
        public fixed sbyte option_type[0x10];
        public fixed sbyte exchange[0x20];
        public fixed sbyte currency[10];
        public fixed sbyte symbol_name[0x20];
        public fixed sbyte market_name[0x20];
        public SSessionInfo session0;
        public SSessionInfo session1;
        public SSessionInfo session2;
        public SSessionInfo session3;
        public SSessionInfo session4;
        public SSessionInfo session5;
        public SSessionInfo session6;
        public SSessionInfo session7;
        public SSessionInfo session8;
        public SSessionInfo session9;
        public SSessionInfo session10;
        public SSessionInfo session11;
        public SSessionInfo session12;
        public SSessionInfo session13;
        public int sessions_num;
        public int priceScale;
        public double pointValue;
        public double minMovement;
        public int dailyLimit;
        public fixed sbyte scusip[15];
        public fixed sbyte country[0x10];
    }
}
