namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Where a sent driver message is on its way to the receiver.
	/// </summary>
	public enum DriverMessageStatus
	{
		Undelivered,
		PendingDelivery,
		Delivered,
		Failed
	}
}
