// Namespaces that files here import and use nothing from.
namespace adapterCommon { }
namespace PLDataManager { }
namespace TradingLib.ELTrader { }
namespace PMAdapterInterface.common { }
namespace PMAdapterInterface.signals { }
namespace PLTypes { }
namespace PortfolioCommon.dialogs.Presenter.tabs { }
