/*
 * A position collection that can request updates and reports each trade's profit and account name.
 */
using System.Collections.Generic;

namespace PaperTrading
{
    public delegate void TOnTrade(double Profit, string Account);

    public interface IPositions : ICollection<Position>, IQueryProcessor
    {
        event TOnTrade OnTrade;
    }
}
