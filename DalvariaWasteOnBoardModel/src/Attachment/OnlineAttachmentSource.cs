namespace Dalvaria.WasteOnBoard.Model.Attachment
{
	/// <summary>
	/// Owner of an online attachment; the numbers are fixed values.
	/// </summary>
	public enum OnlineAttachmentSource
	{
		Booking = 0,
		BookingCustomer = 1,
		Customer = 2,
		Route = 3,
		Company = 4,
		Vehicle = 5,
		/// <summary>
		/// Attached to the job on the device.
		/// </summary>
		FromJob = 6,
		/// <summary>
		/// Drawn or taken on the device.
		/// </summary>
		FromTouch = 7,
	}
}
