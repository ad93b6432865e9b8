// Stand-in for the platform's data-feed supplier type library, which is not available here: the
// supplier interface the host calls on a data feed, and the portfolio the feed adds symbols to.
namespace DorroNia
{
    /// <summary>
    /// Unlike an imported type library, this has no ComImport or Guid attribute, so it is reached
    /// only as a plain .NET interface.
    /// </summary>
    public interface ItsSupplier
    {
        string Name { get; }
        string ShortName { get; }
        string Description { get; }
        string Version { get; }
        string Vendor { get; }
        int ConnectionsNumber { get; }
        int ProvideStatusLine { get; }
        int IsAscDataFeed { get; }
        string get_ConnectionName(int Index);
        int CanSaveToStorage();
        int CanReadFromStorage();

        void Advise(object pSink);
        void Unadvise();
        void AdviseConnectionsStatus(int Datafeed, object pSink);
        void UnadviseConnectionsStatus(int Datafeed, object pSink);

        void AdviseTransaction(int Id, int Datafeed, int Symbol, string SymbolName, string Description, int Category,
            int ResolutionSize, int Resolution, int Field, int Exchange, string ExchangeName, int StartDate, int StartTime,
            int FinishDate, int FinishTime, string Sessions, string SessionsTimeZoneInformation, string ExchangeTimeZoneInformation);
        void UnadviseTransaction(int Id);
        void AdviseStatusLine(int Id, int Datafeed, int Symbol, string SymbolName, string Description, int Category,
            int ResolutionSize, int Resolution, int Field, int Exchange, string ExchangeName, string Sessions, string SessionsTimeZoneInformation);
        void UnadviseStatusLine(int Id);

        void IsProvide(int Mode, int Symbol, int Category, int ResolutionSize, int Resolution, int Field, out int pVal);
        void GetResolutions(int Mode, int Datafeed, int Symbol, string SymbolName, string Description, int Category, int Exchange, string ExchangeName, out object Answer);
        void GetResolutionSizes(int Mode, int Datafeed, int Symbol, string SymbolName, string Description, int Category, int Resoln, int Exchange, string ExchangeName, out object Answer);
        void GetFields(int Mode, int Datafeed, int Symbol, string SymbolName, string Description, int Category, int ResolutionSize, int Resolution, int Exchange, string ExchangeName, out object Answer);

        void ShowProperties(int Datafeed);
        void IsProvideAddingSymbols(out int pVal);
        void DoAddingSymbols(int Datafeed, object Portfolio);
    }

    /// <summary>The host's symbol list that a data feed adds symbols to.</summary>
    public interface IqmAddingSymbol
    {
        void AddSymbol(int Datafeed, string SymbolName, string Description, int Category, string ExchangeName);
    }
}
