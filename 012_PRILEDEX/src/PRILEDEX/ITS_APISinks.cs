/*
 * Delegates with the same signatures as the three order and position callbacks in ITS_APIEvents.
 */
namespace PRILEDEX
{
	public delegate void OnOrderFilledDelegate(TORLAFENOrderFilledEvent OrderFilledEvent);

	public delegate void OnOrderConfirmedDelegate(TORLAFENOrderConfirmedEvent OrderConfirmedEvent);

	public delegate void OnAvgPositionChangedDelegate(TORLAFENAvgPositionChangedEvent AvgPositionChangedEvent);
}
