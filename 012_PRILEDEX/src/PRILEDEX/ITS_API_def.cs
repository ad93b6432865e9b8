/*
 * Declares the two COM contracts of the API: ITS_APIInterface, whose int-returning methods a
 * client calls to initialize, connect, subscribe, request history, contracts and positions, and
 * place or cancel orders; and ITS_APIEvents, the callbacks through which connection changes,
 * accounts, prices, ticks, bars, DOM rows, contract data and order and position events come back.
 * Connect takes no arguments, so in this interface the server, port and login it uses can only
 * come from the TORLAFENConnectParams given to Initialize.
 */
using System;
using System.Runtime.InteropServices;

namespace PRILEDEX
{

	#region ITS_APIEvents interface

	/// <summary>
	/// Dual means callers may bind through either the vtable or IDispatch, and the interface ID
	/// string comes from TORLAFEN_UIDS.
	/// </summary>
	[Guid(TORLAFEN_UIDS.UUID_DEFINE_API4Events)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	public interface ITS_APIEvents : IDisposable
	{
		void OnConnected();

		void OnConnectFailed(string strReason);

		void OnDisconnected(bool Unexpected);

		void OnAccountList(string[] Accounts, string[] AccountNames);

		void OnPriceChanged(OECRTDataArr RTData);

		void OnTicksReceived(TORLAFENDataInfo DataInfo, TORLAFENTickData TickData);

		void OnBarsReceived(TORLAFENDataInfo DataInfo, TORLAFENBarData BarData);

		void OnError(string strMessage);

		void OnContractData(TORLAFENContractData ContractData);

		void OnOrderState(TORLAFENOrderStateEvent OrderStateEvent);

		void OnOrderFilled(TORLAFENOrderFilledEvent OrderFilledEvent);

		void OnOrderConfirmed(TORLAFENOrderConfirmedEvent OrderConfirmedEvent);

		void OnAvgPositionChanged(TORLAFENAvgPositionChangedEvent AvgPositionChangedEvent);

		void OnDOMChanged(String Contr, OECDOMRowArr DOMData);

		void OnContractStatus(string Contr, string FullName, bool bReady);
	}

	#endregion

	#region ITS_APIInterface

	[Guid(TORLAFEN_UIDS.UUID_DEFINE_API4Interface)]
	public interface ITS_APIInterface
	{
		int Initialize(TORLAFENConnectParams ConnectParams);

		int UnInitialize();

		int RequestAccountList();

		int Connect();

		int Disconnect();

		int IsContractReady(string strContract);

		/// <summary>
		/// Subscribe and Unsubscribe take the same TORLAFENDataInfo, so unsubscribing means passing
		/// the same contract and subscription type.
		/// </summary>
		int Subscribe(TORLAFENDataInfo SubscrInfo);
			
		int Unsubscribe(TORLAFENDataInfo SubscrInfo);

		int RequestHistory(TORLAFENHistoryRequestParams HistoryRequestParams);

		int RequestSymbolList();

		int RequestContractList(TORLAFENContractData ContractData);

		/// <summary>
		/// The contract is passed separately because TORLAFENOrderParams carries no contract field.
		/// </summary>
		int PlaceOrder(string strContract, TORLAFENOrderParams OrderParams);

		int PlaceOrderColl(string strContract, TORLAFENOrderCollParams OrderCollParams);

		int CancelOrder(int IntOrderID);


		int RequestPositionInfo(string strContract);

		int SendCurrentPrices();

		int StartReplay(TORLAFENReplayType ReplayType);
		
		int SetReconnectPeriod(int ReconnectPeriod);


		int IsRemoteHostingEnabled();

		int IsConnectionClosed();
	}

	#endregion
}
