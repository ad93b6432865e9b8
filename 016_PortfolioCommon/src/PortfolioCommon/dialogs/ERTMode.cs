/*
 * Two-value enum with members eRTMBT and eRTMAT, numbered 0 and 1.
 */
namespace PortfolioCommon.dialogs
{
    public enum ERTMode { eRTMBT, eRTMAT };
}
