namespace Dalvaria.WasteOnBoard.Model.Config
{
	/// <summary>
	/// App used when the driver calls from the device.
	/// </summary>
	public enum CallMethod
	{
		None,
		Phone,
		Skype,
		/// <summary>
		/// A phone number called through Skype.
		/// </summary>
		SkypeOut,
		Viber
	}
}
