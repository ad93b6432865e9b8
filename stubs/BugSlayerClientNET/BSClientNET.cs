// Stand-in for the crash reporter client (BugSlayerNETClient4.dll), which is not available here.
// Activate is where the real client hooks crash reporting; here it changes nothing.
namespace BugSlayerClientNET
{
    public static class BSClientNET
    {
        public static void Activate()
        {
        }
    }
}
